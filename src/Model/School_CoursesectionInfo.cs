/*
 * Holds one section row, the widest of these course tables, with video fields, a liveid, author
 * text, publishuid and the viewtimes and liketimes counters. All of them are settable with no
 * logic, and strings default to empty.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 小节 (table school_coursesection).
    /// </summary>
    public class School_CoursesectionInfo
    {
        public long id { get; set; }
        public long courseid { get; set; }
        public long chapterid { get; set; }
        public string name { get; set; } = "";
        public string cover { get; set; } = "";
        public string videotitle { get; set; } = "";
        public string videourl { get; set; } = "";
        public long liveid { get; set; }
        public string contents { get; set; } = "";
        public string author { get; set; } = "";
        public long publishuid { get; set; }
        public int viewtimes { get; set; }
        public int liketimes { get; set; }
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
