/*
 * A bank account a member withdraws to, as a property bag; User_WithdrawInfo.userbankid holds its
 * id.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// A member's bank account for withdrawals (table user_bank).
    /// </summary>
    public class User_BankInfo
    {
        public long id { get; set; }
        public int bankid { get; set; }
        public long uid { get; set; }
        public int type { get; set; }
        public string username { get; set; } = "";
        public string bankname { get; set; } = "";
        public string bankdotname { get; set; } = "";
        public string bankcode { get; set; } = "";
        public int countyid { get; set; }
        /// <summary>
        /// isdefault is an int flag; nothing here keeps a member to one default account.
        /// </summary>
        public int isdefault { get; set; }
        public string description { get; set; } = "";
        public int sort { get; set; }
        /// <summary>
        /// Defaults to 1 January 1970 instead of DateTime's zero value, like liftbantime in
        /// Sys_UsersInfo.
        /// </summary>
        public DateTime createtime { get; set; } = new DateTime(1970, 1, 1);
        public string mobile { get; set; } = "";
    }
}
