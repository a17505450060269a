/*
 * Holds one guestbook message row. createtime has no initialiser, so it reads DateTime.MinValue
 * until set.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// A guestbook message (table site_message); islook 1 = read.
    /// </summary>
    public class Site_MessageInfo
    {
        public long id { get; set; }
        public string title { get; set; } = "";
        public DateTime createtime { get; set; }
        public string contents { get; set; } = "";
        public string userName { get; set; } = "";
        public string email { get; set; } = "";
        public string phone { get; set; } = "";
        public int islook { get; set; }
        public int source { get; set; }
        /// <summary>
        /// user_id, sourcetype and modulecode have no counterpart in Site_MessageAddModel, so that
        /// form does not carry them.
        /// </summary>
        public long user_id { get; set; }
        public int sourcetype { get; set; }
        public int modulecode { get; set; }
    }
}
