namespace Ralvovo.Model.Basic
{
    /// <summary>
    /// A unit conversion (table basic_unittransform): one unitid is multiple tounitid.
    /// </summary>
    public class Basic_UnittransformInfo
    {
        public long id { get; set; }
        public long unitid { get; set; }
        public long tounitid { get; set; }
        public decimal multiple { get; set; }
        public int sort { get; set; }
        public DateTime addtime { get; set; }
        public long adduid { get; set; }
    }

    /// <summary>
    /// A unit conversion with the names of its two units, for the info and edit pages.
    /// </summary>
    public class Basic_UnittransformFullInfo : Basic_UnittransformInfo
    {
        public string unitname { get; set; } = "";
        public string tounitname { get; set; } = "";
    }
}
