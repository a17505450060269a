namespace Ralvovo.Model.Basic
{
    /// <summary>
    /// An industry (table basic_industry), a tree under fatherid (0 = top level); sn comes from Basic_Industry.GenerateNo.
    /// </summary>
    public class Basic_IndustryInfo
    {
        public long id { get; set; }
        public long fatherid { get; set; }
        public string sn { get; set; } = "";
        public string title { get; set; } = "";
        public string subtitle { get; set; } = "";
        public string listimg { get; set; } = "";
        public long adduid { get; set; }
        public DateTime addtime { get; set; }
        public int sort { get; set; }
    }

    /// <summary>
    /// An industry with the title of its parent, for the edit page.
    /// </summary>
    public class Basic_IndustryFullInfo : Basic_IndustryInfo
    {
        public string fathertitle { get; set; } = "";
    }
}
