/*
 * Holds one friend-link type row. Its parent id is named father_id, not fatherid as in
 * Site_DowntypeInfo, and islock and iscandel are unvalidated ints.
 */
namespace Ralvovo.Model.Site
{
    /// <summary>
    /// A friend-link type (table site_linktype).
    /// </summary>
    public class Site_LinktypeInfo
    {
        public int id { get; set; }
        public string name { get; set; } = "";
        public string listimg { get; set; } = "";
        public string introduce { get; set; } = "";
        public int father_id { get; set; }
        public int sort { get; set; }
        public DateTime createtime { get; set; }
        public int islock { get; set; }
        public int iscandel { get; set; }
    }
}
