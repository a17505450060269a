/*
 * Holds one study-line row with no behaviour and stores both a free-text author and a numeric
 * publishuid. Strings default to empty and addtime defaults to 1970-01-01.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 学习路线 (table school_studyline).
    /// </summary>
    public class School_StudylineInfo
    {
        public long id { get; set; }
        public long schoolid { get; set; }
        public string name { get; set; } = "";
        public string cover { get; set; } = "";
        public string author { get; set; } = "";
        public string des { get; set; } = "";
        public long publishuid { get; set; }
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
