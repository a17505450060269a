namespace Ralvovo.Model
{
    /// <summary>
    /// A member's personal verification record (table user_authself), tied to its request by authen_id;
    /// ischeck follows the request's state.
    /// </summary>
    public class User_AuthselfInfo
    {
        public long id { get; set; }
        public long authen_id { get; set; }
        public long user_id { get; set; }
        public int ischeck { get; set; }
        public string avatar { get; set; } = "";
        public string realname { get; set; } = "";
        public int sex { get; set; }
        public string nation { get; set; } = "";
        public int culturename { get; set; }
        public DateTime birthday { get; set; }
        public string idcard { get; set; } = "";
        public string idcardpath { get; set; } = "";
        public string idcardbyhand { get; set; } = "";
        public int homecounty_id { get; set; }
        public string homeaddress { get; set; } = "";
        public int nowcounty_id { get; set; }
        public string nowaddress { get; set; } = "";
        public string bio { get; set; } = "";
    }
}
