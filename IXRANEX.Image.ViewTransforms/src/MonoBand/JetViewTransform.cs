/*
 * Mono-band transform that draws with the Jet RgbMap, titled by that map's ToString.
 */
using System.Drawing;
using IXRANEX.Image.ColorConversion;
using IXRANEX.Image.IO;
using IXRANEX.Image.Utils;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ViewTransforms.MonoBand
{
    public class JetViewTransform : AbstractMonoBandViewTransform
    {
        public override RgbMap RgbMap { get { return RgbMap.Jet; } }

        public override string ToString() { return RgbMap.ToString(); }
    }
}
