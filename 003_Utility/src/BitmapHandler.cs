/*
 * Static image helpers for WinForms code: fit a bitmap inside a box by resampling, find GDI+
 * encoders and formats by extension or raw format, encode an image to bytes, pixelate a copy,
 * paint an alpha bitmap onto a layered window, and check a file's first two bytes. ScaleZoom works
 * out the target size and hands the drawing to BitMapZoom, which also disposes the source.
 * GetEncoder keeps a cached encoder list that ExtsToImageFormat reuses on every format it tests.
 * The other methods stand alone and share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Reflection;


namespace Utility
{
    public class BitmapHandler
    {
        /// <summary>
        /// Returns bmp itself, undisposed, when it is null or already fits the container; otherwise
        /// it returns a new bitmap and bmp is disposed inside BitMapZoom. The side that overflows
        /// relative to the box's shape is pinned to the container. Example: 800x400 into 300x300
        /// gives ratios 2.00 and 1.00, so the width is pinned, t = 0.375 and the result is 300x150.
        /// </summary>
        public static Bitmap ScaleZoom(Bitmap bmp, int container_Width, int container_Height)
        {
            if (bmp == null) return bmp;
            if (bmp.Width <= container_Width && bmp.Height <= container_Height) return bmp;
            double r_bmp = (double)bmp.Width / (double)bmp.Height;
            double r_container = (double)container_Width / (double)container_Height;
            // Ratios are compared at two decimals, so shapes that are nearly equal get stretched
            // to exactly the container size instead of being scaled from one side.
            r_bmp = Math.Round(r_bmp, 2);
            r_container = Math.Round(r_container, 2);
            double t;
            if (r_bmp == r_container) return BitMapZoom(bmp, container_Width, container_Height);
            if (r_bmp > r_container)
            {
                t = (double)container_Width / (double)bmp.Width;
                return BitMapZoom(bmp, container_Width, (int)(bmp.Height * t));
            }
            // The image is relatively taller than the box, so the height is pinned and the width
            // is scaled by the same factor.
            t = (double)container_Height / (double)bmp.Height;
            return BitMapZoom(bmp, (int)(bmp.Width * t), container_Height);
        }
        /// <summary>
        /// Draws the whole source into a new bitmap of the given size using bicubic interpolation.
        /// The source is disposed in finally whether drawing succeeds or fails, so callers must not
        /// use it afterwards. Any exception is swallowed: the partial target is disposed and null
        /// is returned.
        /// </summary>
        public static Bitmap BitMapZoom(Bitmap bmpSource, int bmpWidth, int bmpHeight)
        {
            Bitmap bmpTarget = null;
            try
            {
                bmpTarget = new Bitmap(bmpWidth, bmpHeight);
                using (Graphics g = Graphics.FromImage(bmpTarget))
                {
                    //设置高质量插值法
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    //设置高质量，低速度呈现平滑程度
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    //设置高质量,低速度根据alpha值的透明度
                    g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                    //设置高质量，低速度绘制图片
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    /* 绘制原图片 */
                    //在指定位置并且按指定大小绘制原图片的指定部分
                    g.DrawImage(bmpSource, new Rectangle(0, 0, bmpWidth, bmpHeight),
                        new Rectangle(0, 0, bmpSource.Width, bmpSource.Height), GraphicsUnit.Pixel);
                }
                return bmpTarget;
            }
            catch
            {
                if (bmpTarget != null) bmpTarget.Dispose();
            }
            finally
            {
                bmpSource.Dispose();
                // A full garbage collection runs on every call, on success and on failure.
                GC.Collect();
            }
            return null;
        }


        /// <summary>
        /// Filled once from the encoder list and reused. The lookup matches on the format GUID.
        /// </summary>
        private static ImageCodecInfo[] codecs = null;
        public static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            // The encoder list is fetched on first use and kept for later calls.
            if (codecs == null || codecs.Length == 0) codecs = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            // No installed encoder matches this format.
            return null;
        }
        /// <summary>
        /// Walks ImageFormat's public static properties and returns the first format whose
        /// encoder's FilenameExtension list contains imgExts, ignoring case. Because the match is
        /// by substring, "jpg" matches a list holding "*.JPG". Formats without an encoder are
        /// skipped, and null means nothing matched.
        /// </summary>
        public static ImageFormat ExtsToImageFormat(string imgExts)
        {
            Type t = typeof(System.Drawing.Imaging.ImageFormat);
            PropertyInfo[] p = t.GetProperties(BindingFlags.Static | BindingFlags.Public);
            for (int j = 0; j != p.Length; ++j)
            {
                ImageFormat format = (ImageFormat)p[j].GetValue(null, null);
                ImageCodecInfo codec = GetEncoder(format);
                if (codec == null) continue;
                if (codec.FilenameExtension.ToLower().Contains(imgExts.ToLower()))
                {
                    return format;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the name of the ImageFormat property whose GUID equals the image's RawFormat,
        /// for example "Png" for an image decoded from a PNG file, or an empty string when none
        /// matches.
        /// </summary>
        public static string GetImageExtension(Image img)
        {
            Type t = typeof(System.Drawing.Imaging.ImageFormat);
            PropertyInfo[] p = t.GetProperties(BindingFlags.Static | BindingFlags.Public);
            for (int j = 0; j != p.Length; ++j)
            {
                ImageFormat format = (ImageFormat)p[j].GetValue(null, null);
                if (format.Guid.Equals(img.RawFormat.Guid))
                {
                    return p[j].Name;
                }
            }
            return "";
        }

        /// <summary>
        /// Encodes the image into memory in the given format; a null image gives null, not an empty
        /// array.
        /// </summary>
        public static byte[] ImageToBytes(Image img, ImageFormat format)
        {
            byte[] imgBytes = null;
            if (img != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    img.Save(stream, format);
                    imgBytes = stream.ToArray();
                }
            }
            return imgBytes;
        }

        /// <summary>
        /// Pixelates a 24-bit copy of the image in square blocks of mosaicWidth pixels and leaves
        /// the input untouched. mosaicWidth must be positive, because zero makes the modulo throw.
        /// </summary>
        public static Bitmap Mosaic(Image m_PreImage, int mosaicWidth)
        {
            Bitmap m_Img = new Bitmap(m_PreImage);
            if (m_Img.Equals(null)) return null;
            int w = m_Img.Width;
            int h = m_Img.Height;
            int r = 0; int g = 0; int b = 0;
            BitmapData bmp = m_Img.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            unsafe
            {
                // The pointer walks pixels three bytes at a time, in blue, green, red order.
                byte* ptr = (byte*)(bmp.Scan0.ToPointer());
                byte* p;
                for (int i = 0; i < h; i++)
                {
                    for (int j = 0; j < w; j++)
                    {
                        // On the first row of each band of blocks, the pixel in each block's left
                        // column is sampled and the rest of that block's row is painted with it.
                        // Example with mosaicWidth 4: in row 0, columns 1 to 3 take column 0's
                        // colour and columns 5 to 7 take column 4's.
                        if ((i % mosaicWidth == 0))
                        {
                            if ((j % mosaicWidth == 0))
                            {
                                r = *(ptr + 2);
                                g = *(ptr + 1);
                                b = *(ptr);
                            }
                            else
                            {
                                *ptr = (byte)b;
                                *(ptr + 1) = (byte)g;
                                *(ptr + 2) = (byte)r;
                            }
                        }
                        else
                        {
                            // Every other row copies the pixel directly above it, so each row of a
                            // band repeats the band's first row.
                            p = ptr - bmp.Stride;
                            *ptr = *p;
                            *(ptr + 1) = *(p + 1);
                            *(ptr + 2) = *(p + 2);
                        }
                        ptr += 3;
                    }
                    // Skips the stride padding at the end of each row so that ptr lands on the
                    // first pixel of the next row.
                    ptr += (bmp.Stride - w * 3);
                }
                m_Img.UnlockBits(bmp);
            }
            return m_Img;
        }

        /// <summary>
        /// Pushes an alpha bitmap to the layered window hwnd at the given screen position through
        /// UpdateLayeredWindow. A bitmap whose pixel format is not canonical with alpha is ignored
        /// without any error.
        /// </summary>
        public static void SetBits(Bitmap bitmap, Point localtion, IntPtr hwnd)
        {
            if (!Image.IsCanonicalPixelFormat(bitmap.PixelFormat) || !Image.IsAlphaPixelFormat(bitmap.PixelFormat)) return;
            IntPtr oldBits = IntPtr.Zero;
            IntPtr screenDC = Win32API.GetDC(IntPtr.Zero);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr memDc = Win32API.CreateCompatibleDC(screenDC);
            try
            {
                Win32API.Point topLoc = new Win32API.Point(localtion.X, localtion.Y);
                Win32API.Size bitMapSize = new Win32API.Size(bitmap.Width, bitmap.Height);
                Win32API.BLENDFUNCTION blendFunc = new Win32API.BLENDFUNCTION();
                Win32API.Point srcLoc = new Win32API.Point(0, 0);
                // This GDI bitmap is a new handle owned by this method and freed in finally.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                oldBits = Win32API.SelectObject(memDc, hBitmap);
                blendFunc.BlendOp = 0;
                blendFunc.SourceConstantAlpha = 255;
                blendFunc.AlphaFormat = 1;
                blendFunc.BlendFlags = 0;
                Win32API.UpdateLayeredWindow(hwnd, screenDC, ref topLoc, ref bitMapSize, memDc, ref srcLoc, 0, ref blendFunc, 2);
            }
            finally
            {
                // The original object is selected back into the memory DC before the bitmap is
                // deleted, because a GDI object cannot be deleted while it is selected. Both DCs
                // are released on every path.
                if (hBitmap != IntPtr.Zero)
                {
                    Win32API.SelectObject(memDc, oldBits);
                    Win32API.DeleteObject(hBitmap);
                }
                Win32API.ReleaseDC(IntPtr.Zero, screenDC);
                Win32API.DeleteDC(memDc);
            }
        }
        /// <summary>
        /// Each entry is a file's first two bytes written as decimal numbers and joined with no
        /// separator.
        /// </summary>
        private static List<string> lstPicFormat = new List<string>() { "255216", "7173", "6677", "13780" };
        /// <summary>
        /// Reads the whole file, then checks its first two bytes against lstPicFormat. A missing or
        /// unreadable file, or one shorter than two bytes (Array.Copy throws), returns false.
        /// </summary>
        public static bool IsPicture(string filePath)
        {
            try
            {                
                byte[] buffer = new byte[2];
                byte[] bytes = File.ReadAllBytes(filePath);
                Array.Copy(bytes, buffer, 2);
                string fileclass = buffer[0].ToString() + buffer[1];
                return lstPicFormat.Contains(fileclass);
            }
            catch
            { return false; }
        }
     }
}
