using System.Drawing;
using IXRANEX.Image.IO;
using IXRANEX.Image.IppNew;
using IXRANEX.Image.NaturalColorConversion;

namespace IXRANEX.Image.ViewTransforms.MultiBand
{
    /// <summary>
    /// Natural-colour view. Without an illuminant it uses the default natural one from the image's
    /// spectra names.
    /// </summary>
    public class SRGBViewTransform : IMultiBandWithIluminationViewTransform
    {
        public string Title { get { return ToString(); } }

        public Bitmap GetBitmap(VMImage image)
        {
            return GetBitmap(image,image.ImageSpectraNames.getDefaultNatural());
        }

        public Bitmap GetBitmap(VMImage image, SpectraNames iluminationType)
        {
            var rgbImage = image.CreateEqual(ImageDataFormat.Byte3x8u, image.Bands,false);
            var imageMapping = new ImageMapping(image.ImageSpectraNames, iluminationType);

            imageMapping.ConvertToSRGB(image, rgbImage,true);

            var res = DotNetBitmapIO.GetBitmap(rgbImage);
            rgbImage.Free();
            return res;
        }

        public string GetPixelValue(int x, int y)
        {
            return null;
        }

        /// <summary>
        /// Checks if the given image is valid for this view transform.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public bool IsValidFor(VMImage image)
        {
            // Also valid for images with fewer than three bands when spectra names are present.
            return (image != null && (image.Bands >= 3 || image.ImageSpectraNames != null));
        }

        public override string ToString()
        {
            return "Natural color";
        }
    }
}
