namespace Ralvovo.Core
{
    public static class FileHelper
    {
        public static string WebRootPath { get; set; }

        /// <summary>
        /// Maps a site path ("/upload/…") to the physical path under the web root.
        /// </summary>
        public static string GetMapPath(string virtualPath)
        {
            string relative = (virtualPath ?? "").Replace('\\', '/').TrimStart('~').TrimStart('/');
            return Path.Combine(WebRootPath, relative);
        }

        public static bool FileExists(string physicalPath) => File.Exists(physicalPath);

        public static bool DeleteFile(string physicalPath)
        {
            if (!File.Exists(physicalPath)) return false;
            File.Delete(physicalPath);
            return true;
        }

        public static bool CheckDir(string physicalPath) => Directory.Exists(physicalPath);
    }
}
