namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A comment on a news article (table site_newcomment); verifycode is its review state.
    /// </summary>
    public class Site_NewcommentInfo
    {
        public long id { get; set; }
        public int nid { get; set; }
        public int uid { get; set; }
        public string nickname { get; set; } = "";
        public int parentid { get; set; }
        public string message { get; set; } = "";
        public DateTime reviewtime { get; set; }
        public int zancount { get; set; }
        public int capingcount { get; set; }
        public string ip { get; set; } = "";
        public int verifycode { get; set; }
    }
}
