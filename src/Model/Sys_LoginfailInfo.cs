namespace Ralvovo.Model
{
    /// <summary>
    /// The failed logins of one IP, as the login records them (table user_loginfaillogs).
    /// </summary>
    public class Sys_LoginfailInfo
    {
        public long id { get; set; }
        public string loginip { get; set; } = "";
        public int failtimes { get; set; }
        public DateTime lastlogintime { get; set; }
    }
}
