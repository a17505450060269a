namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A section (paragraph) of a news article (table site_newssection), ordered by sort.
    /// </summary>
    public class Site_NewssectionInfo
    {
        public long id { get; set; }
        public string number { get; set; } = "";
        public long newsid { get; set; }
        public long newstypeid { get; set; }
        public int type { get; set; }
        public DateTime addtime { get; set; }
        public string title { get; set; } = "";
        public string subtitle { get; set; } = "";
        public string abstracts { get; set; } = "";
        public string body { get; set; } = "";
        public long paragraphid { get; set; }
        public int sort { get; set; }
    }
}
