using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using IXRANEX.FreehandLayer;

namespace IXRANEX.Image.ViewTransforms
{
    /// <summary>
    /// Transform for FreehandLayer as 1bpp indexed bitmap.
    /// </summary>
    public class FreehandLayerViewTransform : IFreehandLayerViewTransform
    {
        /// <summary>
        /// Bitmap transform for FreehandLayer as 1bpp indexed bitmap.
        /// </summary>
        /// <param name="freehandLayer"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public System.Drawing.Bitmap GetBitmap(FreehandLayerIOContainer freehandLayer, Color color)
        {
            // The layer pixels are treated as an encoded image stream, and the palette code below
            // expects at least two entries in it.
            // GDI+ may read the stream again while the bitmap lives, so the stream is left open;
            // a MemoryStream holds nothing else to release.
            var stream = new MemoryStream(freehandLayer.pixels);
            var bitmap = new Bitmap(stream);

            // Index 0 is fully transparent and index 1 is the given colour at alpha 128 (about
            // half opacity), so only drawn pixels tint what lies under them.
            var color0 = Color.FromArgb(0, 255, 255, 255);
            var color1 = Color.FromArgb(128, color.R, color.G, color.B);

            // Palette returns a copy, so the edited copy has to be assigned back before it takes
            // effect.
            var palette = bitmap.Palette;
            palette.Entries[0] = color0;
            palette.Entries[1] = color1;
            bitmap.Palette = palette;

            return bitmap;
        }

        /// <summary>
        /// Returns 'image' has valid FreehandLayerViewTransform.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public bool IsValidFor(VMImage image)
        {
            // Only the presence of freehand XML is checked; its content is not checked.
            if (image.FreehandLayersXML != null)
            {
                return true;
            }
            return false;
        }

        public string Title { get { return "FreehandLayer"; } }
    }
}
