namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A file attached to a news article (table site_newsfile): size in bytes, playtime in seconds for audio.
    /// </summary>
    public class Site_NewsfileInfo
    {
        public long id { get; set; }
        public string name { get; set; } = "";
        public DateTime createtime { get; set; }
        public string path { get; set; } = "";
        public string extension { get; set; } = "";
        public long size { get; set; }
        public int playtime { get; set; }
        public string description { get; set; } = "";
        public long article_id { get; set; }
        public int sort { get; set; }
        public long paragraph_id { get; set; }
        public int type { get; set; }
        public int down { get; set; }
        public string filecover { get; set; } = "";
        public int liketimes { get; set; }
        public int readtimes { get; set; }
        public string title { get; set; } = "";
    }
}
