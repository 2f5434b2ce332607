/*
 * Provides the one-argument multi-band GetBitmap by forwarding to the illumination overload with
 * the image's default natural spectra.
 */
using System.Drawing;
using IXRANEX.Image.IO;
using IXRANEX.Image.IppNew;
using IXRANEX.Image.NaturalColorConversion;

namespace IXRANEX.Image.ViewTransforms.MultiBand
{
    public partial class SRGBViewTransform : IMultiBandWithIluminationViewTransform
    {
        public Bitmap GetBitmap(VMImage image)
        {
            return GetBitmap(image,image.ImageSpectraNames.getDefaultNatural());
        }
    }
}
