/*
 * Carries one class row as plain settable properties with no logic. Strings default to empty, and
 * the three DateTime fields default to 1970-01-01, so an unset start, end or add time reads as
 * that date.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 班级 (table school_class).
    /// </summary>
    public class School_ClassInfo
    {
        public long id { get; set; }
        public long schoolid { get; set; }
        public string sn { get; set; } = "";
        public string name { get; set; } = "";
        public string introduce { get; set; } = "";
        public string cover { get; set; } = "";
        public string des { get; set; } = "";
        public int type { get; set; }
        public int limitcount { get; set; }
        public DateTime betime { get; set; } = new DateTime(1970, 1, 1);
        public DateTime endtime { get; set; } = new DateTime(1970, 1, 1);
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
