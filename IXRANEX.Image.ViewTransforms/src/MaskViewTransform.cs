using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace IXRANEX.Image.ViewTransforms
{
    /// <summary>
    /// Transform for Annotation/Mask as 1bpp indexed bitmap.
    /// </summary>
    public class MaskViewTransform : IMaskViewTransform
    {
        /// <summary>
        /// Bitmap transform for ImageLayer as 1bpp indexed bitmap.
        /// </summary>
        /// <param name="imageLayer"></param>
        /// <param name="inverse"></param>
        /// <returns></returns>
        public System.Drawing.Bitmap GetBitmap(ImageLayer imageLayer, bool inverse)
        {
            var fgColor = Color.White;
            var bgColor = Color.Black;

            // When inverse is false, palette index 0 (unset) is black and set pixels are white;
            // inverse swaps the two.
            if (inverse)
            {
                return GetBitmap(imageLayer, fgColor, bgColor);
            }
            else
            {
                return GetBitmap(imageLayer, bgColor, fgColor);
            }
        }

        /// <summary>
        /// Bitmap transform for ImageLayer as 1bpp indexed bitmap.
        /// </summary>
        /// <param name="imageLayer"></param>
        /// <param name="color0"></param>
        /// <param name="color1"></param>
        /// <returns></returns>
        public System.Drawing.Bitmap GetBitmap(ImageLayer imageLayer, Color color0, Color color1)
        {
            var pixelFormat = PixelFormat.Format1bppIndexed;
            var width = imageLayer.ImageWidth;
            var height = imageLayer.ImageHeight;
            // A new 1bpp bitmap starts with all bits zero, so only the listed pixels need to be
            // written.
            Bitmap bitmap = new Bitmap(width, height, pixelFormat);
            var bmpdata = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, pixelFormat);

            try
            {
                // Any exception is logged and the bitmap is still returned, holding whatever
                // pixels were written before the failure.
                for (int i = 0; i < imageLayer.Pixels.Length; i++)
                {
                    SetIndexedPixel(imageLayer.Pixels[i].X, imageLayer.Pixels[i].Y, bmpdata, true);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                // Unlocking happens in finally, because reading or changing the palette of a
                // locked bitmap is not allowed.
                bitmap.UnlockBits(bmpdata);
            }

            var palette = bitmap.Palette;
            palette.Entries[0] = color0;
            palette.Entries[1] = color1;
            bitmap.Palette = palette;

            return bitmap;
        }

        /// <summary>
        /// Method for set 1bit pixel value in array.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="bmd"></param>
        /// <param name="pixel"></param>
        unsafe void SetIndexedPixel(int x, int y, BitmapData bmd, bool pixel)
        {
            // Coordinates outside the bitmap are skipped, which keeps the pointer write inside the
            // locked buffer.
            if (x < 0 || y < 0 || x >= bmd.Width || y >= bmd.Height)
                return;

            byte* pixptr = (byte*)bmd.Scan0.ToPointer();
            // Eight pixels share one byte, with the leftmost pixel in the high bit: x=10 is byte 1
            // of the row, mask 0x80>>2 = 0x20.
            int index = y * bmd.Stride + (x >> 3);   // (x >> 3)  / 8    = (int)(x/8) 
            byte p = pixptr[index];

            byte mask = (byte)(0x80 >> (x & 0x7));   // (x & 0x7)  = x % 8
            if (pixel)
                pixptr[index] = (byte)(p | mask);
            else
                pixptr[index] = (byte)(p & (mask ^ 0xFF));
        }

        public bool IsValidFor(VMImage image)
        {
            if (image.ImageLayers.Count > 0)
            {
                return true;
            }
            return false;
        }

        public string Title
        {
            get
            {
                return "Reserved Layer";
            }
        }
    }
}
