using System.Collections.Generic;
using System.Linq;

namespace IXRANEX.Image.NaturalColorConversion
{
    /// <summary>
    /// The illuminants that an image can be shown under, the first being its default.
    /// </summary>
    public class ImageSpectraNames
    {
        public ImageSpectraNames(params SpectraNames[] names)
        {
            Names = new List<SpectraNames>(names);
        }

        public List<SpectraNames> Names { get; private set; }

        /// <summary>
        /// The illuminant to show the image under: the first listed, else sRGB.
        /// </summary>
        public SpectraNames getDefaultNatural()
        {
            return Names.Count > 0 ? Names.First() : SpectraNames.sRGB;
        }
    }
}
