/*
 * Sorts a file into picture, sound, video or other by the extension of its name alone, and turns a
 * picture into an in-memory JPEG thumbnail. GetThumbFromMediaFile asks GetMediaType first, so a
 * picture with an unlisted extension gets no thumbnail. The class keeps no state, and the returned
 * stream belongs to the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Raltanex.Common
{
    public static class Media
    {
        /// <summary>
        /// Limits in pixels for the longer side of a small thumbnail and of a midsize one.
        /// </summary>
        private const int ThumbSize = 128;
        private const int MidsizeThumbSize = 800;

        /// <summary>
        /// The kind of media a file holds, told by the extension of its name.
        /// </summary>
        public static MediaType GetMediaType(string fileName)
        {
            // Lower-casing makes the match case-insensitive, so "Photo.JPG" is a picture; a null
            // name becomes empty, has no extension and gives Other.
            switch ((Path.GetExtension(fileName ?? string.Empty) ?? string.Empty).ToLower())
            {
                case ".jpg":
                case ".jpeg":
                case ".jpe":
                case ".png":
                case ".gif":
                case ".bmp":
                case ".tif":
                case ".tiff":
                    return MediaType.Picture;
                case ".mid":
                case ".midi":
                case ".mod":
                case ".mp3":
                case ".mpa":
                case ".flac":
                case ".wav":
                case ".wma":
                case ".ogg":
                    return MediaType.Sound;
                case ".avi":
                case ".avs":
                case ".moov":
                case ".mov":
                case ".movie":
                case ".mpe":
                case ".mpeg":
                case ".mpg":
                case ".mpga":
                case ".mv":
                case ".qt":
                case ".qtc":
                case ".3gp":
                case ".mp4":
                case ".flv":
                case ".wmv":
                    return MediaType.Video;
                default:
                    return MediaType.Other;
            }
        }

        /// <summary>
        /// A JPEG of the picture scaled to fit the thumbnail size (or the middle size when midsize
        /// is set), positioned at its start; null when the file is no picture or can't be read.
        /// </summary>
        public static Stream GetThumbFromMediaFile(string fileName, bool midsize)
        {
            if (GetMediaType(fileName) != MediaType.Picture || !File.Exists(fileName))
            {
                return null;
            }
            try
            {
                using (MemoryStream source = new MemoryStream(File.ReadAllBytes(fileName)))
                using (Image image = Image.FromStream(source))
                {
                    int maximum = midsize ? MidsizeThumbSize : ThumbSize;
                    // The scale is capped at 1, so small pictures are never enlarged. For example,
                    // 1600 x 1200 with the limit 128 gives min(0.08, 0.107) = 0.08, which is 128 x
                    // 96.
                    float scale = Math.Min(1f, Math.Min((float)maximum / image.Width, (float)maximum / image.Height));
                    // Each side is kept at least 1 pixel because truncation can give 0 for a thin
                    // picture: 4000 x 10 at 128 scales the height to 0.32.
                    Size size = new Size(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                    using (Bitmap thumb = new Bitmap(image, size))
                    {
                        // Not disposed here; the caller owns it, and it is rewound so reading
                        // starts at the first byte.
                        MemoryStream result = new MemoryStream();
                        thumb.Save(result, ImageFormat.Jpeg);
                        result.Position = 0;
                        return result;
                    }
                }
            }
            catch (ArgumentException)
            {
                // Image.FromStream throws ArgumentException for bytes that hold no image; other
                // exceptions, such as read errors, still propagate.
                return null;
            }
        }
    }
}
