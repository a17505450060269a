/*
 * Holds one chapter row as settable properties with no behaviour. Strings start empty and addtime
 * starts at 1970-01-01, so no string property is null after construction.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 章节 (table school_coursechapter).
    /// </summary>
    public class School_CoursechapterInfo
    {
        public long id { get; set; }
        public long courseid { get; set; }
        public string name { get; set; } = "";
        public string cover { get; set; } = "";
        public string contents { get; set; } = "";
        public string author { get; set; } = "";
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
