namespace Ralvovo.Model
{
    /// <summary>
    /// 课堂讨论 (table school_coursecomment).
    /// </summary>
    public class School_CoursecommentInfo
    {
        public long id { get; set; }
        public long courseid { get; set; }
        public long chapterid { get; set; }
        public long commentuid { get; set; }
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
        public string contents { get; set; } = "";
    }

    /// <summary>
    /// A comment with the commenter's nickname (GetFullById).
    /// </summary>
    public class School_CoursecommentFullInfo : School_CoursecommentInfo
    {
        public string nickname { get; set; } = "";
    }
}
