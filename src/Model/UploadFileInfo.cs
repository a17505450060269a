using Microsoft.AspNetCore.Http;

namespace Ralvovo.Model
{
    /// <summary>
    /// An upload request (in…) and its outcome (upload…); uploadState 1 means saved.
    /// </summary>
    public class UploadFileInfo
    {
        public IFormFile inHttpPostedFile { get; set; }
        public string inFormats { get; set; } = "";
        public string inFilePath { get; set; } = "";
        public string inFileName { get; set; } = "";
        public int uploadState { get; set; }
        public string uploadFilePath { get; set; } = "";
        public string uploadFileFormat { get; set; } = "";
        public long uploadFileSize { get; set; }
    }
}
