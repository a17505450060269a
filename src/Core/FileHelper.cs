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
        /// <summary>
        /// Moves the file at a site path into the site folder destDir under a new name (a new id, same extension) and
        /// returns its new site path; a path with no file behind it comes back as it was.
        /// </summary>
        public static string MoveFileReNewPath(string virtualPath, string destDir)
        {
            string source = GetMapPath(virtualPath);
            if (!File.Exists(source)) return virtualPath;
            string folder = "/" + (destDir ?? "").Replace('\\', '/').Trim('/') + "/";
            Directory.CreateDirectory(GetMapPath(folder));
            string newPath = folder + RandomHelper.GetId() + Path.GetExtension(source).ToLower();
            File.Move(source, GetMapPath(newPath));
            return newPath;
        }

        /// <summary>
        /// The size of a file in bytes, 0 when there is none.
        /// </summary>
        public static long GetDirFileSize(string physicalPath) => File.Exists(physicalPath) ? new FileInfo(physicalPath).Length : 0;

        public static bool CheckFileIsAudio(string extension) => new[] { "mp3", "wav", "wma", "aac", "m4a", "ogg", "flac", "amr", "ape" }.Contains((extension ?? "").TrimStart('.').ToLower());

        /// <summary>
        /// The playing time of a WAV or MP3 (layer III) file in whole seconds; 0 for other files or when it cannot be read.
        /// </summary>
        public static int GetFileTime(string physicalPath)
        {
            try
            {
                byte[] b = File.ReadAllBytes(physicalPath);
                int Be(int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
                bool Tag(int i, string tag) => i + 4 <= b.Length && System.Text.Encoding.ASCII.GetString(b, i, 4) == tag;
                double seconds = 0;
                if (Tag(0, "RIFF") && Tag(8, "WAVE"))
                {
                    int byteRate = 0;
                    for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4) + (BitConverter.ToInt32(b, i + 4) & 1))
                    {
                        if (Tag(i, "fmt ")) byteRate = BitConverter.ToInt32(b, i + 16);
                        if (Tag(i, "data") && byteRate > 0) { seconds = (double)BitConverter.ToUInt32(b, i + 4) / byteRate; break; }
                    }
                }
                else
                {
                    int pos = b.Length > 10 && b[0] == 'I' && b[1] == 'D' && b[2] == '3' ? 10 + (b[6] << 21 | b[7] << 14 | b[8] << 7 | b[9]) : 0;
                    while (pos + 4 <= b.Length && !(b[pos] == 0xFF && (b[pos + 1] & 0xE0) == 0xE0)) pos++;
                    if (pos + 4 > b.Length || (b[pos + 1] >> 1 & 3) != 1) return 0;
                    int version = b[pos + 1] >> 3 & 3; // 3 MPEG1, 2 MPEG2, 0 MPEG2.5
                    int[] kbps = version == 3 ? new[] { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 } : new[] { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160 };
                    int[] rates = version == 3 ? new[] { 44100, 48000, 32000 } : version == 2 ? new[] { 22050, 24000, 16000 } : new[] { 11025, 12000, 8000 };
                    int bi = b[pos + 2] >> 4, ri = b[pos + 2] >> 2 & 3;
                    if (bi == 0 || bi == 15 || ri == 3) return 0;
                    int samples = version == 3 ? 1152 : 576, rate = rates[ri];
                    bool mono = (b[pos + 3] >> 6) == 3;
                    int xing = pos + 4 + (version == 3 ? (mono ? 17 : 32) : (mono ? 9 : 17));
                    if ((Tag(xing, "Xing") || Tag(xing, "Info")) && (Be(xing + 4) & 1) == 1) seconds = (double)Be(xing + 8) * samples / rate;
                    else if (Tag(pos + 36, "VBRI")) seconds = (double)Be(pos + 36 + 14) * samples / rate;
                    else seconds = (b.Length - pos) * 8.0 / (kbps[bi] * 1000);
                }
                return (int)Math.Round(seconds);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
