/*
 * Gives each of the first three bands its own offset and scale, stretching that band's minimum to
 * maximum over 0 to 255.
 */
using System;
using System.Threading.Tasks;
using IXRANEX.Image.IO;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ViewTransforms.MultiBand
{
    public class RGBIndividualScaleViewTransform : AbstractRGB123ViewTranform
    {
        /// <summary>
        /// Returns the view transform title.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "RGB (Individual scaling)";
        }

        protected override void GetOffsetAndScale(VMImage image, out float[] offset, out float[] scale)
        {
            if (image.Bands < 3) throw new ArgumentException("Image must have at least three bands", "image");
            float[] offsetL = new float[3];
            float[] scaleL = new float[3];

            // Locals are filled because out parameters cannot be used inside a lambda. Example:
            // min 20 and max 275 give scale 1 and offset 20. Each iteration writes only index i.
            Parallel.For(0, 3, (i) => { 
                double min;
                double max;
                IppStatistics.MinMax(image, i, out min, out max);
                double range = max - min;
                scaleL[i] = range > 0 ? 255.0f / (float)range : 0;
                offsetL[i] = (float)min;
            });

            scale = scaleL;
            offset = offsetL;
        }
    }
}
