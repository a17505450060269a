/*
 * Holds one download-type row whose properties match the first nine of Site_DownloadInfo by name
 * and type. createtime defaults to DateTime.MinValue.
 */
namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A download type (table site_downtype).
    /// </summary>
    public class Site_DowntypeInfo
    {
        public int id { get; set; }
        public string name { get; set; } = "";
        public string listimg { get; set; } = "";
        public string introduce { get; set; } = "";
        public int fatherid { get; set; }
        public int sort { get; set; }
        public int language { get; set; }
        public int islock { get; set; }
        public DateTime createtime { get; set; }
    }
}
