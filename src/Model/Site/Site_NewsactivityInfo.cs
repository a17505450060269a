namespace Ralvovo.Model.Site
{
    /// <summary>
    /// What a member did with an article (table site_newsactivity), type 0..3; one row per member, article and type.
    /// </summary>
    public class Site_NewsactivityInfo
    {
        public long id { get; set; }
        public long uid { get; set; }
        public long newsid { get; set; }
        public int type { get; set; }
        public string ip { get; set; } = "";
        public DateTime createtime { get; set; } = new DateTime(1970, 1, 1);
    }
}
