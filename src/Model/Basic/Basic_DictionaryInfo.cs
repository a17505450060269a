namespace Ralvovo.Model.Basic
{
    /// <summary>
    /// A dictionary entry (table basic_dictionary); belongid names the type entry it belongs to (0 = a type).
    /// </summary>
    public class Basic_DictionaryInfo
    {
        public long id { get; set; }
        public string name { get; set; } = "";
        public string describes { get; set; } = "";
        public long belongid { get; set; }
        public string labelname { get; set; } = "";
        public string labelvalue { get; set; } = "";
        public string labelicon { get; set; } = "";
        public int sort { get; set; }
        public DateTime addtime { get; set; }
        public long adduid { get; set; }
    }
}
