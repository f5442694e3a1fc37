// Stands in for ImageListView's (Manina.Windows.Forms) thumbnail extraction: makes a thumbnail
// of a photo, from the thumbnail embedded in its EXIF data when asked to, else from the image,
// turned as the photo's EXIF orientation says.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace Manina.Windows.Forms
{
    /// <summary>Whether a thumbnail comes from the one embedded in the file.</summary>
    public enum UseEmbeddedThumbnails { Auto, Always, Never }

    public static class ThumbnailExtractor
    {
        private const int TagOrientation = 0x0112;
        private const int TagThumbnailData = 0x501B;

        /// <summary>The turn that shows the photo upright, from its EXIF orientation.</summary>
        public static RotateFlipType GetRotation(string filename)
        {
            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (Image img = Image.FromStream(fs, false, false))
                {
                    if (!img.PropertyIdList.Contains(TagOrientation))
                        return RotateFlipType.RotateNoneFlipNone;
                    switch (img.GetPropertyItem(TagOrientation).Value[0])
                    {
                        case 3: return RotateFlipType.Rotate180FlipNone;
                        case 6: return RotateFlipType.Rotate90FlipNone;
                        case 8: return RotateFlipType.Rotate270FlipNone;
                        default: return RotateFlipType.RotateNoneFlipNone;
                    }
                }
            }
            catch (Exception)
            {
                return RotateFlipType.RotateNoneFlipNone;
            }
        }

        /// <summary>A thumbnail of the file no bigger than size, or null when the file is no image.</summary>
        public static Image ExtractThumbnailOrDefault(string filename, Size size, UseEmbeddedThumbnails useEmbeddedThumbnails, RotateFlipType rotation)
        {
            if (string.IsNullOrEmpty(filename) || size.Width < 1 || size.Height < 1 || !File.Exists(filename))
                return null;
            try
            {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (Image img = Image.FromStream(fs, false, false))
                {
                    Image source = img;
                    Image embedded = null;
                    if (useEmbeddedThumbnails != UseEmbeddedThumbnails.Never && img.PropertyIdList.Contains(TagThumbnailData))
                    {
                        embedded = Image.FromStream(new MemoryStream(img.GetPropertyItem(TagThumbnailData).Value));
                        // Auto takes the embedded thumbnail only when it is big enough.
                        if (useEmbeddedThumbnails == UseEmbeddedThumbnails.Always || (embedded.Width >= size.Width && embedded.Height >= size.Height))
                            source = embedded;
                    }
                    try
                    {
                        return Scale(source, size, rotation);
                    }
                    finally
                    {
                        if (embedded != null)
                            embedded.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Image GetDesiredAssociatedImage(string filename, Size size, UseEmbeddedThumbnails useEmbeddedThumbnails, RotateFlipType rotation)
        {
            return ExtractThumbnailOrDefault(filename, size, useEmbeddedThumbnails, rotation);
        }

        private static Image Scale(Image source, Size size, RotateFlipType rotation)
        {
            Bitmap turned = new Bitmap(source);
            turned.RotateFlip(rotation);
            float scale = Math.Min(1f, Math.Min((float)size.Width / turned.Width, (float)size.Height / turned.Height));
            int w = Math.Max(1, (int)(turned.Width * scale));
            int h = Math.Max(1, (int)(turned.Height * scale));
            Bitmap thumb = new Bitmap(w, h);
            using (Graphics g = Graphics.FromImage(thumb))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(turned, 0, 0, w, h);
            }
            turned.Dispose();
            return thumb;
        }
    }
}
