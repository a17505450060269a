/*
 * Records one learning-record row as plain properties. The counters isview, videolength and
 * downloadtimes are ints that start at zero, and this class neither bounds nor updates them.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 学习记录 (table school_courselearnrecord).
    /// </summary>
    public class School_CourselearnrecordInfo
    {
        public long id { get; set; }
        public long courseid { get; set; }
        public long chapterid { get; set; }
        public long uid { get; set; }
        public int isview { get; set; }
        public int videolength { get; set; }
        public int downloadtimes { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
