namespace Ralvovo.Model
{
    /// <summary>
    /// A help page (table site_helps); a row with pid 0 is a help category.
    /// </summary>
    public class Site_HelpsInfo
    {
        public int id { get; set; }
        public int pid { get; set; }
        public string title { get; set; } = "";
        public string url { get; set; } = "";
        public string description { get; set; } = "";
        public int displayorder { get; set; }
        public int language { get; set; }
        public int state { get; set; }
    }
}
