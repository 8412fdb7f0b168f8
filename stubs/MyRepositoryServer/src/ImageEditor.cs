// A stand-in for the repository server, which the project does not hold: the image changes it
// makes for the client (resize, rotate/flip, colour effect) and the thumbnails of their results.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using Raltanex.Common;

namespace Raltanex.MyRepositoryServer
{
    /// <summary>
    /// Pictures are read from and written to bytes, in the format their file name's extension tells.
    /// </summary>
    internal static class ImageEditor
    {
        public static byte[] Edit(byte[] file, string name, Func<Image, Image> operation)
        {
            using (MemoryStream source = new MemoryStream(file))
            using (Image original = Image.FromStream(source))
            using (Image edited = operation(original))
            using (MemoryStream target = new MemoryStream())
            {
                edited.Save(target, FormatOf(name));
                return target.ToArray();
            }
        }

        public static Image Resize(Image image, Size size) => new Bitmap(image, size);

        public static Image RotateFlip(Image image, RotateFlipType rotateFlipType)
        {
            Bitmap copy = (Bitmap)image.Clone();
            copy.RotateFlip(rotateFlipType);
            return copy;
        }

        /// <summary>
        /// effect holds the brightness (added, -1..1, 0 for none), the contrast (a factor around
        /// the middle grey, 1 for none) and the colour intensity (the saturation, 0 for grey, 1
        /// for none).
        /// </summary>
        public static Image ColorEffect(Image image, float[] effect)
        {
            float brightness = effect[0];
            float contrast = effect[1];
            float saturation = effect[2];
            float red = (1 - saturation) * 0.3086f;
            float green = (1 - saturation) * 0.6094f;
            float blue = (1 - saturation) * 0.0820f;
            float offset = brightness + (1 - contrast) / 2;
            ColorMatrix matrix = new ColorMatrix(new float[][]
            {
                new float[] { contrast * (red + saturation), contrast * red, contrast * red, 0, 0 },
                new float[] { contrast * green, contrast * (green + saturation), contrast * green, 0, 0 },
                new float[] { contrast * blue, contrast * blue, contrast * (blue + saturation), 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { offset, offset, offset, 0, 1 }
            });
            // Pixel by pixel: libgdiplus wraps a ColorMatrix's results below 0 instead of clamping them.
            Bitmap result = new Bitmap(image);
            for (int y = 0; y < result.Height; y++)
            {
                for (int x = 0; x < result.Width; x++)
                {
                    Color color = result.GetPixel(x, y);
                    int[] channels = new int[3];
                    for (int i = 0; i < 3; i++)
                    {
                        float value = color.R * matrix[0, i] + color.G * matrix[1, i] + color.B * matrix[2, i] + 255 * offset;
                        channels[i] = (int)Math.Round(Math.Max(0, Math.Min(255, value)));
                    }
                    result.SetPixel(x, y, Color.FromArgb(color.A, channels[0], channels[1], channels[2]));
                }
            }
            return result;
        }

        /// <summary>
        /// The small and the middle thumbnail of a picture, as the client makes them (empty when
        /// there is none).
        /// </summary>
        public static void MakeThumbnails(byte[] file, string extension, out byte[] thumb, out byte[] middleThumb)
        {
            string temporary = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            try
            {
                File.WriteAllBytes(temporary, file);
                thumb = ThumbOf(temporary, false);
                middleThumb = ThumbOf(temporary, true);
            }
            finally
            {
                File.Delete(temporary);
            }
        }

        public static string Dimensions(byte[] file)
        {
            try
            {
                using (MemoryStream source = new MemoryStream(file))
                using (Image image = Image.FromStream(source))
                {
                    return image.Width + " x " + image.Height;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static byte[] ThumbOf(string fileName, bool midsize)
        {
            using (Stream thumb = Media.GetThumbFromMediaFile(fileName, midsize))
            using (MemoryStream bytes = new MemoryStream())
            {
                if (thumb != null)
                {
                    thumb.CopyTo(bytes);
                }
                return bytes.ToArray();
            }
        }

        private static ImageFormat FormatOf(string name)
        {
            switch (Path.GetExtension(name).ToLower())
            {
                case ".png":
                    return ImageFormat.Png;
                case ".gif":
                    return ImageFormat.Gif;
                case ".bmp":
                    return ImageFormat.Bmp;
                case ".tif":
                case ".tiff":
                    return ImageFormat.Tiff;
                default:
                    return ImageFormat.Jpeg;
            }
        }
    }
}
