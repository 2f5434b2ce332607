/*
 * Colours a label image through a palette that maps integer labels to colours. It is offered only
 * for images that carry custom-palette extra data. When built from an image, it takes its title
 * from the view transform embedded in that image and keeps the default title otherwise.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using IXRANEX.Image.ExtraData;
using IXRANEX.Image.IO;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ViewTransforms
{
    public class CustomPaletteViewTransform : ICustomPaletteViewTransform
    {
        /// <summary>
        /// Used as the title unless an embedded view transform supplies a non-empty one.
        /// </summary>
        private string _title = "Custom Palette";

        /// <summary>
        /// Initializes a new instance of the CustomPaletteViewTransform using any embeded transform from image.
        /// </summary>
        /// <param name="image"></param>
        public CustomPaletteViewTransform(VMImage image)
        {
            ViewTransformType? viewtransformType;
            int? customCharIndex;
            float? rgbCharMin,rgbCharMax;
            Dictionary<int, Color> customPalette;
            string title;

            // Only the title is used from the embedded data; the palette used for drawing comes in
            // later through GetBitmap.
            ImageViewMode.GetEmbededViewTransform(image, out viewtransformType, out customCharIndex, out rgbCharMin, out rgbCharMax, out customPalette, out title);

            if(!string.IsNullOrEmpty(title))
            {
                _title = title;
            }
        }

        public CustomPaletteViewTransform()
        {
        }

        public string Title
        {
            get
            {
                return _title;
            }
        }

        public bool IsValidFor(VMImage image)
        {
            // A null image is reported as not valid rather than throwing.
            if (image != null && image.HasExtradataParameters(ImageViewMode.CustomPaletteName))
            {
                return true;
            }

            return false;
        }

        public System.Drawing.Bitmap GetBitmap(VMImage labelImage, Dictionary<int, Color> customPalette)
        {
            int width = labelImage.ImageWidth;
            int height = labelImage.ImageHeight;

            // An empty palette makes Max throw InvalidOperationException. Example: the palette {1:
            // Red, 3: Blue} gives the table [Black, Red, Black, Blue], and keys below zero never
            // enter it.
            var maxLabel = customPalette.Keys.Max();
            var LUT = new Color[maxLabel + 1];
            for (int i = 0; i < LUT.Length; i++)
            {
                if (customPalette.ContainsKey(i))
                {
                    LUT[i] = customPalette[i];
                }
                else
                {
                    LUT[i] = Color.Black;
                }
            }

            var imageView = labelImage.CreateEqual(ImageDataFormat.Byte3x8u, 1);
            // Band 0 of the label image is looked up in the table.
            IppData.LUTPalette(labelImage, 0, imageView, 0, LUT);
            var returnBitmap = DotNetBitmapIO.GetBitmap(imageView);
            imageView.Free();
            return returnBitmap;
        }

        /// <summary>
        /// Returns the view transform title.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _title;
        }
    }
}
