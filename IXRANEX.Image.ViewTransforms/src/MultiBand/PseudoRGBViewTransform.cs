/*
 * Renders an image of three or more bands through ImageMapping_Pseudo into an 8-bit RGB image,
 * then into a Bitmap, and frees the intermediate image.
 */
using System.Drawing;
using IXRANEX.Image.IO;
using IXRANEX.Image.IppNew;
using IXRANEX.Image.NaturalColorConversion;

namespace IXRANEX.Image.ViewTransforms.MultiBand
{
    public class PseudoRGBViewTransform : IMultiBandViewTransform
    {
        public string Title { get { return ToString(); } }

        public Bitmap GetBitmap(VMImage image)
        {
            var rgbImage = image.CreateEqual(ImageDataFormat.Byte3x8u, image.Bands, false);
            var imageMapping = new ImageMapping_Pseudo();

            imageMapping.ConvertToRgb(image, rgbImage, true);

            var res = DotNetBitmapIO.GetBitmap(rgbImage);
            rgbImage.Free();
            return res;
        }

        /// <summary>
        /// Checks if the given image is valid for this view transform.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public bool IsValidFor(VMImage image)
        {
            // A null image or one with fewer than three bands is rejected, so GetViewTransforms
            // leaves this transform out for such images.
            return (image != null && image.Bands >= 3);
        }

        public override string ToString()
        {
            return "Pseudo RGB";
        }
    }
}
