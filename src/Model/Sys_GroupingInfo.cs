namespace Ralvovo.Model
{
    /// <summary>
    /// One grouping (分类组织, table sys_grouping); istop/ishot hold a time stamp when set, 0 when not.
    /// </summary>
    public class Sys_GroupingInfo
    {
        public int id { get; set; }
        public string name { get; set; } = "";
        public string subtitle { get; set; } = "";
        public string remark { get; set; } = "";
        public string listimg { get; set; } = "";
        public int fatherid { get; set; }
        public int islock { get; set; }
        public int sort { get; set; }
        public DateTime createtime { get; set; }
        public int istop { get; set; }
        public int isshow { get; set; }
        public int ishot { get; set; }
    }
}
