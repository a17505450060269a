/*
 * Holds one enrolment row that links course, chapter and student ids as settable longs. Nothing
 * here checks for duplicate or zero ids.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 课程学员 (table school_coursestudent).
    /// </summary>
    public class School_CoursestudentInfo
    {
        public long id { get; set; }
        public long courseid { get; set; }
        public long chapterid { get; set; }
        public long studentid { get; set; }
        public long uid { get; set; }
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
