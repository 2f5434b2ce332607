/*
 * Mono-band transform that draws with the Cold RgbMap, titled by that map's ToString.
 */
using System.Drawing;
using IXRANEX.Image.ColorConversion;
using IXRANEX.Image.Utils;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ViewTransforms.MonoBand
{
    public class ColdViewTransform : AbstractMonoBandViewTransform
    {
        public override RgbMap RgbMap { get { return RgbMap.Cold; } }

        public override string ToString() { return RgbMap.ToString(); }
    }
}
