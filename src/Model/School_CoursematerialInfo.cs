/*
 * Holds one material row without behaviour and carries both a courseid and a sectionid. type is an
 * unvalidated int, strings default to empty, and addtime defaults to 1970-01-01.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 课件 (table school_coursematerial).
    /// </summary>
    public class School_CoursematerialInfo
    {
        public long id { get; set; }
        public long courseid { get; set; }
        public long sectionid { get; set; }
        public string sn { get; set; } = "";
        public string name { get; set; } = "";
        public int type { get; set; }
        public string path { get; set; } = "";
        public string des { get; set; } = "";
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
