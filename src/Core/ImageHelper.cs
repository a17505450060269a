namespace Ralvovo.Core
{
    /// <summary>
    /// Images sent as text.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Decodes a base64 image (a "data:image/...;base64," prefix is allowed), saves it in the folder as name + the
        /// extension its first bytes show (png, jpg, gif, bmp, webp) and returns the saved file name. Throws on text that
        /// is not base64 or not one of those images.
        /// </summary>
        public static string ImageToSave(string base64, string fileName, string physicalDir)
        {
            int comma = base64.IndexOf(',');
            if (base64.StartsWith("data:") && comma > 0) base64 = base64.Substring(comma + 1);
            byte[] bytes = Convert.FromBase64String(base64);
            string ext = ImageExtension(bytes) ?? throw new FormatException("not an image");
            Directory.CreateDirectory(physicalDir);
            string name = fileName + "." + ext;
            File.WriteAllBytes(Path.Combine(physicalDir, name), bytes);
            return name;
        }

        private static string ImageExtension(byte[] b)
        {
            bool Starts(params byte[] head) => b.Length >= head.Length && head.Select((x, i) => b[i] == x).All(x => x);
            if (Starts(0x89, 0x50, 0x4E, 0x47)) return "png";
            if (Starts(0xFF, 0xD8, 0xFF)) return "jpg";
            if (Starts(0x47, 0x49, 0x46, 0x38)) return "gif";
            if (Starts(0x42, 0x4D)) return "bmp";
            if (Starts(0x52, 0x49, 0x46, 0x46) && b.Length > 12 && b[8] == 0x57 && b[9] == 0x45 && b[10] == 0x42 && b[11] == 0x50) return "webp";
            return null;
        }
    }
}
