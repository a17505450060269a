/*
 * A plain data record for one position row, with no behaviour; createtime keeps DateTime.MinValue
 * until it is set.
 */
namespace Ralvovo.Model.Basic
{
    /// <summary>
    /// A position (table basic_position).
    /// </summary>
    public class Basic_PositionInfo
    {
        public long id { get; set; }
        public string sn { get; set; } = "";
        public string title { get; set; } = "";
        public string subtitle { get; set; } = "";
        public DateTime createtime { get; set; }
        public int sort { get; set; }
        public long adduid { get; set; }
    }
}
