namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A member's reading of an article (table site_newsbrowse): one row per member and article, count = times read.
    /// </summary>
    public class Site_NewsbrowseInfo
    {
        public long id { get; set; }
        public long uid { get; set; }
        public long newsid { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public int count { get; set; }
    }
}
