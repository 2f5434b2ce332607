/*
 * Takes the RGB offsets and scales from fixed parameters stored with the image instead of
 * computing them from its pixels.
 */
using System;
using IXRANEX.Image.ExtraData;
using IXRANEX.Image.IO;

namespace IXRANEX.Image.ViewTransforms.MultiBand
{
    public class RGBNoScaleViewTransform : AbstractRGB123ViewTranform
    {
        public override string ToString()
        {
            return "RGB (No scaling)";
        }

        protected override void GetOffsetAndScale(VMImage image, out float[] offset, out float[] scale)
        {
            if (image.Bands < 3) throw new ArgumentException("Image must have at least three bands", "image");
            offset = new float[3];
            scale = new float[3];

            float rOffset, gOffset, bOffset, rScale, gScale, bScale;

            // Positions 0, 1 and 2 receive the r, g and b values, matching the band order of the
            // scaling loop.
            ExtraDataExtensions.GetRgbFixedScalingViewtransformParameters(image, out rOffset, out gOffset, out bOffset, out rScale, out gScale, out bScale);

            offset[0] = rOffset;
            offset[1] = gOffset;
            offset[2] = bOffset;

            scale[0] = rScale;
            scale[1] = gScale;
            scale[2] = bScale;
        }
    }
}
