/*
 * Mono-band transform that draws with the InverseGrayscale RgbMap and is titled "Inverse
 * Grayscale".
 */
using System.Drawing;
using IXRANEX.Image.ColorConversion;
using IXRANEX.Image.Utils;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ViewTransforms.MonoBand
{
    public class InverseGrayscaleViewTransform : AbstractMonoBandViewTransform
    {
        public override RgbMap RgbMap { get { return RgbMap.InverseGrayscale; } }

        public override string ToString() { return "Inverse Grayscale"; }
    }
}
