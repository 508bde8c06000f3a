/*
 * Turns a picture into two encoded thumbnails. CreateImage reads a file fully into memory and
 * decodes it, returning null on any failure. CreatePictureThumb scales the image to fit a square
 * of aThumbSize, scales that result again to fit aThumbSizeFixed, and encodes both into new memory
 * streams. HasAlpha chooses a 32-bit ARGB surface and PNG for sources with alpha or translucency,
 * and 24-bit RGB and JPEG otherwise.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Zendavio.Common;
using Drawing = System.Drawing.Drawing2D;

namespace Zendavio.Common
{
    public static class PictureUtils
    {
        /// <summary>
        /// MD5 of the picture file, as FileUtils.CalculateFileHash.
        /// </summary>
        public static string CalculateHash(string aFileName)
        {
            return FileUtils.CalculateFileHash(aFileName);
        }

        /// <summary>
        /// Returns a new bitmap that the caller must dispose, or null with both sizes zero when the
        /// image is missing or empty or the size is not positive.
        /// </summary>
        private static Bitmap ChangePictureThumb(Image aImage, int aThumbSize, out int aThumbWidth, out int aThumbHeight)
        {
            if ((aImage == null) || (aImage.Width <= 0) || (aImage.Height <= 0) || (aThumbSize <= 0))
            {
                aThumbWidth = 0;
                aThumbHeight = 0;

                return null;
            }

            // We scale the image to square aThumbSize and keep zoom.
            float zoomW = (float)aThumbSize / aImage.Width;
            float zoomH = (float)aThumbSize / aImage.Height;
            // The smaller ratio fits the longer side to the square; e.g. 800x600 at size 100 gives
            // zoomW 0.125 and zoomH about 0.167, so a 100x75 thumbnail.
            float zoom = (zoomW < zoomH) ? zoomW : zoomH;

            // Convert.ToInt32 rounds to nearest with ties to even, so a tiny side can round down
            // to 0; no thumbnail is made then.
            aThumbWidth = Convert.ToInt32(aImage.Width * zoom);
            aThumbHeight = Convert.ToInt32(aImage.Height * zoom);
            if ((aThumbWidth <= 0) || (aThumbHeight <= 0))
            {
                aThumbWidth = 0;
                aThumbHeight = 0;

                return null;
            }

            // We create aThumbnail.
            Bitmap result;

            if (aImage.HasAlpha())
                result = new Bitmap(aThumbWidth, aThumbHeight, PixelFormat.Format32bppArgb);
            else
                result = new Bitmap(aThumbWidth, aThumbHeight, PixelFormat.Format24bppRgb);
            // Mono reports 0 dpi for a JPEG that stores no density, and SetResolution refuses 0.
            if (aImage.HorizontalResolution > 0 && aImage.VerticalResolution > 0)
                result.SetResolution(aImage.HorizontalResolution, aImage.VerticalResolution);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.InterpolationMode = Drawing.InterpolationMode.HighQualityBicubic;
                // The destination reaches one pixel past every edge, so the drawn picture
                // overfills the bitmap and its outermost ring is clipped off.
                g.DrawImage(aImage, new Rectangle(-1, -1, aThumbWidth + 2, aThumbHeight + 2), new Rectangle(0, 0, aImage.Width, aImage.Height), GraphicsUnit.Pixel);
            }

            return result;
        }

        /// <summary>
        /// All outputs stay null or zero unless both thumbnails can be made; on success the caller
        /// owns both streams.
        /// </summary>
        public static void CreatePictureThumb(Image aImage, int aThumbSize, int aThumbSizeFixed, out MemoryStream aMemoryStream, out int aThumbWidth, out int aThumbHeight, out MemoryStream aMemoryStreamFixed, out int aThumbWidthFixed, out int aThumbHeightFixed)
        {
            aMemoryStream = null;
            aMemoryStreamFixed = null;
            aThumbWidthFixed = 0;
            aThumbHeightFixed = 0;
            using (Bitmap thumb = ChangePictureThumb(aImage, aThumbSize, out aThumbWidth, out aThumbHeight))
            {
                if (thumb == null)
                    return;

                // The fixed thumbnail is scaled from the first thumbnail, not from the original
                // image.
                using (Bitmap thumbFixed = ChangePictureThumb(thumb, aThumbSizeFixed, out aThumbWidthFixed, out aThumbHeightFixed))
                {
                    if (thumbFixed == null)
                        return;

                    aMemoryStream = new MemoryStream(); ;
                    aMemoryStreamFixed = new MemoryStream();

                    // The encoder follows the original image's flags, so a transparent source
                    // keeps its alpha as PNG.
                    if (aImage.HasAlpha())
                    {
                        thumb.Save(aMemoryStream, ImageFormat.Png);
                        thumbFixed.Save(aMemoryStreamFixed, ImageFormat.Png);
                    }
                    else
                    {
                        thumb.Save(aMemoryStream, ImageFormat.Jpeg);
                        thumbFixed.Save(aMemoryStreamFixed, ImageFormat.Jpeg);
                    }
                }
            }
        }

        public static Image CreateImage(string aFileName)
        {
            Image result = null;

            try
            {
                using (FileStream fs = new FileStream(aFileName, FileMode.Open, FileAccess.Read))
                {
                    byte[] buffer = new byte[fs.Length];
                    // The file is copied into memory and decoded from there, so the image does not
                    // depend on the file staying open.
                    fs.Read(buffer, 0, (int)fs.Length);
                    MemoryStream mStream = new MemoryStream(buffer);
                    result = Image.FromStream(mStream);
                }
            }
            catch
            {
                if (result != null)
                    result.Dispose();
                result = null;
            }

            return result;
        }

        public static bool HasAlpha(this System.Drawing.Image aImage)
        {
            // Either flag counts, so partly transparent pixels alone make the image count as
            // having alpha.
            return ((aImage.Flags & (int)ImageFlags.HasAlpha) != 0) || ((aImage.Flags & (int)ImageFlags.HasTranslucent) != 0);
        }
    }
}
