/*
 * Holds a course row, and through the derived School_CourseFullInfo the same row with one school
 * name added. The base carries every table column and the subclass adds only that one value, so
 * code that takes School_CourseInfo also accepts the full form.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 课程 (table school_course).
    /// </summary>
    public class School_CourseInfo
    {
        public long id { get; set; }
        public long schoolid { get; set; }
        public string sn { get; set; } = "";
        public string name { get; set; } = "";
        public int difficulty { get; set; }
        public string types { get; set; } = "";
        public string author { get; set; } = "";
        public string cover { get; set; } = "";
        public string functions { get; set; } = "";
        public string industrys { get; set; } = "";
        public long publishuid { get; set; }
        public string des { get; set; } = "";
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }

    /// <summary>
    /// A course with the name of its school (GetFullById).
    /// </summary>
    public class School_CourseFullInfo : School_CourseInfo
    {
        /// <summary>
        /// Empty by default, so a course read without its school reports an empty name rather than
        /// null.
        /// </summary>
        public string schoolname { get; set; } = "";
    }
}
