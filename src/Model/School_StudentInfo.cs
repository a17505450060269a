/*
 * Holds one student row as plain properties with no validation. mobile is free text, strings
 * default to empty, and addtime defaults to 1970-01-01.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 学员 (table school_student).
    /// </summary>
    public class School_StudentInfo
    {
        public long id { get; set; }
        public long schoolid { get; set; }
        public string sn { get; set; } = "";
        public string name { get; set; } = "";
        public string mobile { get; set; } = "";
        public string cover { get; set; } = "";
        public string des { get; set; } = "";
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
