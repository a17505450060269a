/*
 * Holds one row that ties a course to a study line through studylineid and courseid, with its own
 * name, cover and des values. sort is stored but not applied here.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 路线课程 (table school_studylinecourse).
    /// </summary>
    public class School_StudylinecourseInfo
    {
        public long id { get; set; }
        public long studylineid { get; set; }
        public long courseid { get; set; }
        public string name { get; set; } = "";
        public string cover { get; set; } = "";
        public string des { get; set; } = "";
        public long publishuid { get; set; }
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
