/*
 * A verification request whose authentype picks which detail record, personal or company, goes
 * with it.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// A member's verification request (table user_authen): state 0 waiting, 1 passed, 2 refused.
    /// </summary>
    public class User_AuthenInfo
    {
        public long id { get; set; }
        public long user_id { get; set; }
        public int authentype { get; set; }
        public DateTime requesttime { get; set; }
        public int state { get; set; }
        public int requesttimes { get; set; }
        public DateTime audittime { get; set; }
        public long audituid { get; set; }
        public string auditexplan { get; set; } = "";

        /// <summary>
        /// authentype is a plain int; cast it to this enum to read it, for example 1 gives
        /// CompanyAuthen.
        /// </summary>
        public enum AuthenTypeMenu
        {
            PersonalAuthen = 0,
            CompanyAuthen = 1,
            CreditcardAuthen = 2
        }
    }
}
