/*
 * Mono-band transform that draws with the Grayscale RgbMap and is titled "Grayscale".
 */
using System.Drawing;
using IXRANEX.Image.ColorConversion;
using IXRANEX.Image.Utils;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ViewTransforms.MonoBand
{
    public class GrayScaleViewTransform : AbstractMonoBandViewTransform
    {

        public override RgbMap RgbMap { get { return RgbMap.Grayscale; } }

        public override string ToString() { return "Grayscale"; }
    }
}
