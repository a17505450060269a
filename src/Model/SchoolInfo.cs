/*
 * Holds one school row as settable properties with no behaviour. Every string starts empty and
 * addtime starts at 1970-01-01 rather than DateTime.MinValue, so no string property is null after
 * construction.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// 学校 (table school).
    /// </summary>
    public class SchoolInfo
    {
        public long id { get; set; }
        public string sn { get; set; } = "";
        public string name { get; set; } = "";
        public string simplename { get; set; } = "";
        public int type { get; set; }
        public string adress { get; set; } = "";
        public string contactperson { get; set; } = "";
        public string tell { get; set; } = "";
        public string des { get; set; } = "";
        public long uid { get; set; }
        public int sort { get; set; }
        public DateTime addtime { get; set; } = new DateTime(1970, 1, 1);
        public long adduid { get; set; }
    }
}
