/*
 * Writes the render engine's frames 0 to cycle-1 into an uncompressed AVI through SharpAvi, and
 * maps file extensions to GDI+ image formats. Each frame is fetched from RenderEngine.engine,
 * copied and flipped vertically, because uncompressed AVI frames store rows bottom-up. It is then
 * locked, copied into one byte buffer reused for every frame, and written as a key frame. The
 * 24-bit path takes the caller's frame rate and pads each row. The 32-bit path first converts to
 * premultiplied ARGB and always uses 24 fps. writer.Close finishes the file.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using SharpAvi;
using SharpAvi.Output;
using Norvetix.Models;
using Norvetix.Render;

namespace Norvetix.IO
{
    class VideoEncoder
    {
        /// <summary>
        /// The extension is compared in lower case. Any other extension, including ".tif" or none,
        /// gives JPEG.
        /// </summary>
        public static ImageFormat GetImageFormatFromFileName(string fileName)
        {
            ImageFormat imgFmt;
            var ext = Path.GetExtension(fileName).ToLower();
            switch (ext)
            {
                case ".tiff":
                    imgFmt = ImageFormat.Tiff;
                    break;
                case ".ico":
                    imgFmt = ImageFormat.Icon;
                    break;
                case ".gif":
                    imgFmt = ImageFormat.Gif;
                    break;
                case ".png":
                    imgFmt = ImageFormat.Png;
                    break;
                case ".jpg":
                case ".jpeg":
                    imgFmt = ImageFormat.Jpeg;
                    break;
                case ".bmp":
                    imgFmt = ImageFormat.Bmp;
                    break;
                default:
                    imgFmt = ImageFormat.Jpeg;
                    break;
            }
            return imgFmt;
        }

        public static void SaveVideo24bpp(int width, int height, int cycle, string fileName, int frameRate)
        {
            // One buffer is reused for every frame. Rows are padded to four bytes, as in the bitmap
            // and in an uncompressed AVI frame, e.g. 640x480 gives 921,600 bytes.
            byte[] pixelData = new byte[((width * 3 + 3) & ~3) * height];
            var rect = new Rectangle(0, 0, width, height);
            // EmitIndex1 also writes the AVI idx1 index that older players read.
            var writer = new AviWriter(fileName)
            {
                FramesPerSecond = frameRate,
                EmitIndex1 = true
            };
            // Width, height and bit depth given here are replaced by the property assignments that
            // follow.
            var stream = writer.AddVideoStream(1, 1, BitsPerPixel.Bpp32);
            stream.Width = width;
            stream.Height = height;
            stream.Codec = KnownFourCCs.Codecs.Uncompressed;
            stream.BitsPerPixel = BitsPerPixel.Bpp24;

            for (int n = 0; n < cycle; ++n)
            {
                var img = RenderEngine.engine.GetFrame(n);
                // Copy, so the flip below does not alter the engine's frame. A Clone, since
                // libgdiplus loses a vertical flip of a bitmap copied with new Bitmap(image).
                var frame = (Bitmap)img.bmp.Clone();
                // A 180° rotation followed by a horizontal flip is a vertical flip, which turns
                // the top-down bitmap into bottom-up rows.
                frame.RotateFlip(RotateFlipType.Rotate180FlipX);
                // The locked stride is the bitmap's padded row length, so one copy of
                // pixelData.Length fills every row. For example, a width of 641 gives 1923 bytes
                // padded to 1924.
                var bitmapData = frame.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
                Marshal.Copy(bitmapData.Scan0, pixelData, 0, pixelData.Length);
                frame.UnlockBits(bitmapData);
                frame.Dispose();
                // Every frame is marked as a key frame; uncompressed frames do not depend on each
                // other.
                stream.WriteFrame(true, pixelData, 0, pixelData.Length);
            }

            writer.Close();
        }

        public static void SaveVideo32bpp(int width, int height, int cycle, string fileName)
        {
            // Rows of 4-byte pixels are already 4-byte aligned, so no padding is needed: 640x480
            // gives 1,228,800 bytes.
            byte[] pixelData = new byte[width * height * 4];
            var rect = new Rectangle(0, 0, width, height);
            var writer = new AviWriter(fileName) {
                FramesPerSecond = 24,
                EmitIndex1 = true
            };
            var stream = writer.AddVideoStream(1, 1, BitsPerPixel.Bpp32);
            stream.Width = width;
            stream.Height = height;
            stream.Codec = KnownFourCCs.Codecs.Uncompressed;
            stream.BitsPerPixel = BitsPerPixel.Bpp32;

            for (int n = 0; n < cycle; ++n)
            {
                var img = RenderEngine.engine.GetFrame(n);
                var frame = ConvertBitmap24To32(img.bmp);
                frame.RotateFlip(RotateFlipType.Rotate180FlipX);
                // Locked in the format ConvertBitmap24To32 produces, so the lock itself does not
                // convert the pixels.
                var bitmapData = frame.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);
                Marshal.Copy(bitmapData.Scan0, pixelData, 0, pixelData.Length);
                frame.UnlockBits(bitmapData);
                frame.Dispose();
                stream.WriteFrame(true, pixelData, 0, pixelData.Length);
            }

            writer.Close();
        }

        /// <summary>
        /// Draws the source onto a new premultiplied-ARGB bitmap of the same size and leaves the
        /// source untouched; the caller owns and disposes the result.
        /// </summary>
        public static Bitmap ConvertBitmap24To32(Bitmap bmp)
        {
            Bitmap clone = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format32bppPArgb);
            using (Graphics gr = Graphics.FromImage(clone))
            {
                gr.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
            }

            return clone;
        }
    }
}
