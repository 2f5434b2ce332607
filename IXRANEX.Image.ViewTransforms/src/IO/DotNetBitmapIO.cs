using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using IXRANEX.IPP;

namespace IXRANEX.Image.IO
{
    /// <summary>
    /// Turns images into System.Drawing bitmaps.
    /// </summary>
    public static class DotNetBitmapIO
    {
        /// <summary>
        /// A 24-bit RGB bitmap: of band 0 for a packed RGB image, of bands 0, 1, 2 for a Byte1x8u
        /// image of three or more bands, and grey for a one-band Byte1x8u image.
        /// </summary>
        public static Bitmap GetBitmap(VMImage image)
        {
            float[] r, g, b;
            int step;
            if (image.DataFormat == ImageDataFormat.Byte3x8u)
            {
                r = g = b = image.GetBandData(0);
                step = 3;
            }
            else if (image.DataFormat == ImageDataFormat.Byte1x8u)
            {
                r = image.GetBandData(0);
                g = image.Bands >= 3 ? image.GetBandData(1) : r;
                b = image.Bands >= 3 ? image.GetBandData(2) : r;
                step = 1;
            }
            else
            {
                throw new IppException(string.Format("Image format {0} has no bitmap", image.DataFormat));
            }
            int offsetG = step == 3 ? 1 : 0, offsetB = step == 3 ? 2 : 0;

            int width = image.ImageWidth, height = image.ImageHeight;
            var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            var data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            try
            {
                var row = new byte[data.Stride];
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        int i = (y * width + x) * step;
                        // Bitmap rows hold blue, green, red.
                        row[x * 3] = (byte)b[i + offsetB];
                        row[x * 3 + 1] = (byte)g[i + offsetG];
                        row[x * 3 + 2] = (byte)r[i];
                    }
                    Marshal.Copy(row, 0, IntPtr.Add(data.Scan0, y * data.Stride), data.Stride);
                }
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }
    }
}
