/*
 * Mono-band transform that draws with the InverseJet RgbMap and is titled "Inverse Jet".
 */
using System.Drawing;
using IXRANEX.Image.ColorConversion;
using IXRANEX.Image.Utils;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ViewTransforms.MonoBand
{
    public class InverseJetViewTransform : AbstractMonoBandViewTransform
    {
        public override RgbMap RgbMap { get { return RgbMap.InverseJet; } }

        public override string ToString() { return "Inverse Jet"; }
    }
}
