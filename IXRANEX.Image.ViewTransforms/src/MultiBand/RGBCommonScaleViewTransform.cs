using System;
using IXRANEX.Image.IO;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ViewTransforms.MultiBand
{
    public class RGBCommonScaleViewTransform : AbstractRGB123ViewTranform
    {
        public override string ToString()
        {
            return "RGB (Common scaling)";
        }

        /// <summary>
        /// Method to compute the offset and scale needed in the transformation of the image.
        /// </summary>
        /// <param name="image">Image to process</param>
        /// <param name="offset">Offset output</param>
        /// <param name="scale">Scale output</param>
        protected override void GetOffsetAndScale(VMImage image, out float[] offset, out float[] scale)
        {
            if (image.Bands < 3) throw new ArgumentException("Image must have at least three bands", "image");
            offset = new float[3];
            scale = new float[3];

            // One min and max are shared across the three bands, so their relative brightness is
            // kept.
            double min = double.MaxValue;
            double max = double.MinValue;

            double minbuf;
            double maxbuf;
            for (int i = 0; i < 3; i++)
            {
                IppStatistics.MinMax(image, i, out minbuf, out maxbuf);
                min = Math.Min(min, minbuf);
                max = Math.Max(max, maxbuf);       
            }
            // Example: min 10 and max 265 give range 255, so the scale is 1 and a value of 10 maps
            // to 0. When all values are equal the range is zero, and the scale 0 maps them to 0.
            var range = max - min;
            for (int i = 0; i < 3; i++)
            {
                scale[i] = range > 0 ? 255.0f / (float)range : 0;
                offset[i] = (float)min;
            }
        }
    }
}
