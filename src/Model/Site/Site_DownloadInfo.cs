/*
 * Holds one download row as plain properties. fatherid and type_id are separate ints, and
 * createtime has no initialiser, so it is DateTime.MinValue until set.
 */
namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A download (table site_download) of a download type (type_id); loadtimes counts the downloads.
    /// </summary>
    public class Site_DownloadInfo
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
        public string filepath { get; set; } = "";
        public int loadtimes { get; set; }
        public string fileformat { get; set; } = "";
        /// <summary>
        /// This is an int, so a value above 2,147,483,647 cannot be stored here.
        /// </summary>
        public int filesize { get; set; }
        public int type_id { get; set; }
    }
}
