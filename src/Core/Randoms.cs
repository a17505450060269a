/*
 * Builds random codes from a character library that is read once from the system config and
 * cached, and draws a code into a PNG captcha with noise. The cache stays until ResetRandomLibrary
 * clears it, and the next code then reads the config again. The image is drawn on a bitmap, saved
 * to memory, and returned as bytes with its content type.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Ralvovo.Core
{
    /// <summary>
    /// Random codes drawn from the configured character library, and the captcha image.
    /// </summary>
    public static class Randoms
    {
        private static string _library;

        /// <summary>
        /// The library is read on first use. If the config gives null, the field stays null and the
        /// config is asked again on the next call.
        /// </summary>
        private static string Library => _library ??= ConfigHelper.GetSystemConfigInfo().RandomLibrary;

        /// <summary>
        /// Takes the character library from the system config again after it was saved.
        /// </summary>
        public static void ResetRandomLibrary() => _library = null;

        public static string CreateRandomValue(int length, bool onlyNumber = false)
        {
            // Digits are used when onlyNumber is set, or when the library is empty or missing.
            string chars = onlyNumber || string.IsNullOrEmpty(Library) ? "0123456789" : Library;
            return string.Concat(Enumerable.Range(0, length).Select(_ => chars[Random.Shared.Next(chars.Length)]));
        }

        /// <summary>
        /// Draws the value as a PNG with noise lines and dots.
        /// </summary>
        public static RandomImage CreateRandomImage(string value, int width, int height, Color background, Color foreground, Color noise)
        {
            using var bitmap = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(background);
                using var font = new Font(FontFamily.GenericSansSerif, Math.Max(8, height * 0.6f), FontStyle.Bold, GraphicsUnit.Pixel);
                using var pen = new Pen(noise);
                for (int i = 0; i < 4; i++)
                    g.DrawLine(pen, Random.Shared.Next(width), Random.Shared.Next(height), Random.Shared.Next(width), Random.Shared.Next(height));
                using var brush = new SolidBrush(foreground);
                // Each character gets an equal slot across the width, so a 4-character value on a
                // 100-pixel image has 25-pixel slots. Max keeps the divisor at least 1.
                float step = (float)width / Math.Max(1, value.Length);
                // Each glyph is drawn at its slot's left edge, shifted down by a random amount
                // below a sixth of the height (0 to 4 pixels for a 30-pixel image).
                for (int i = 0; i < value.Length; i++)
                    g.DrawString(value[i].ToString(), font, brush, i * step, Random.Shared.Next(Math.Max(1, height / 6)));
                // One noise dot is drawn per 20 pixels of area, so a 100×30 image gets 150 dots.
                for (int i = 0; i < width * height / 20; i++)
                    bitmap.SetPixel(Random.Shared.Next(width), Random.Shared.Next(height), noise);
            }
            // The Graphics block ends before this point, so all drawing is finished on the bitmap
            // before it is encoded.
            using var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            return new RandomImage { Image = stream.ToArray(), ContentType = "image/png" };
        }
    }

    public class RandomImage
    {
        public byte[] Image { get; set; }
        public string ContentType { get; set; }
    }
}
