/*
 * Holds one course-preference row as settable properties. courseid and chapterid are separate
 * longs, and nothing here checks that they agree or are non-zero.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 课程偏好 (table school_coursepreference).
    /// </summary>
    public class School_CoursepreferenceInfo
    {
        public long id { get; set; }
        public long courseid { get; set; }
        public long chapterid { get; set; }
        public string simplename { get; set; } = "";
        public int type { get; set; }
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
