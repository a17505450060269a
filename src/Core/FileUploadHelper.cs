using Ralvovo.Model;

namespace Ralvovo.Core
{
    public static class FileUploadHelper
    {
        /// <summary>
        /// Saves the posted file under the site folder inFilePath when its extension is one of inFormats (all when empty),
        /// named inFileName or a new id; sets uploadState 1 and the site path uploadFilePath.
        /// </summary>
        public static async Task UploadHttpPostedFileAsync(UploadFileInfo info)
        {
            info.uploadState = 0;
            var file = info.inHttpPostedFile;
            if (file == null || file.Length == 0) return;
            string ext = Path.GetExtension(file.FileName).TrimStart('.').ToLower();
            if (!string.IsNullOrEmpty(info.inFormats) && !StringHelper.SplitString(info.inFormats.ToLower()).Contains(ext)) return;
            string folder = "/" + info.inFilePath.Trim('/') + "/";
            string name = string.IsNullOrEmpty(info.inFileName) ? RandomHelper.GetId() + "." + ext : info.inFileName;
            Directory.CreateDirectory(FileHelper.GetMapPath(folder));
            using (var stream = File.Create(FileHelper.GetMapPath(folder + name)))
                await file.CopyToAsync(stream);
            info.uploadFilePath = folder + name;
            info.uploadFileFormat = ext;
            info.uploadFileSize = file.Length;
            info.uploadState = 1;
        }

        public static void UploadHttpPostedFile(UploadFileInfo info) => UploadHttpPostedFileAsync(info).GetAwaiter().GetResult();
    }
}
