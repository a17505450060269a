namespace Ralvovo.Model
{
    /// <summary>
    /// One API log record (table sys_apilog).
    /// </summary>
    public class Sys_ApilogInfo
    {
        public int id { get; set; }
        public DateTime createtime { get; set; }
        public string remark { get; set; } = "";
        public string ip { get; set; } = "";
    }
}
