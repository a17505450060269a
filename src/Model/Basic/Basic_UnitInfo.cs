namespace Ralvovo.Model.Basic
{
    /// <summary>
    /// A unit of measure (table basic_unit).
    /// </summary>
    public class Basic_UnitInfo
    {
        public long id { get; set; }
        public string name { get; set; } = "";
        public int sort { get; set; }
        public DateTime addtime { get; set; }
        public long adduid { get; set; }
    }
}
