namespace Ralvovo.Model
{
    /// <summary>
    /// A saved file as the editor upload reports it.
    /// </summary>
    public class Sys_FileInfo
    {
        public string filename { get; set; } = "";
        public string fileformat { get; set; } = "";
        public long filesize { get; set; }
        public string filepath { get; set; } = "";
    }
}
