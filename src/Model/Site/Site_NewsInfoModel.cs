namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A news article with its sections, for the admin info page.
    /// </summary>
    public class Site_NewsInfoModel
    {
        public NewsInfo NewsInfo { get; set; }
        public List<Site_NewssectionInfo> NewsecctionList { get; set; }
    }
}
