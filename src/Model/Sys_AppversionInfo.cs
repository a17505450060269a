/*
 * Holds one app release row. versionCode is kept as a string with no parsing here, isMustUp is a
 * plain int, and both DateTime fields default to DateTime.MinValue.
 */
namespace Ralvovo.Model
{
    /// <summary>
    /// One app release (table sys_appversion).
    /// </summary>
    public class Sys_AppversionInfo
    {
        public int id { get; set; }
        public int appType { get; set; }
        public string versionCode { get; set; } = "";
        public int isMustUp { get; set; }
        public string path { get; set; } = "";
        public string title { get; set; } = "";
        public string updateLog { get; set; } = "";
        public DateTime createtime { get; set; }
        public DateTime releasetime { get; set; }
    }
}
