using System.Globalization;

namespace IXRANEX.Image.ExtraData
{
    /// <summary>
    /// Reads view settings kept in an image's extra data.
    /// </summary>
    public static class ExtraDataExtensions
    {
        /// <summary>
        /// Name of the extra data that holds the fixed RGB scaling, as six invariant-culture
        /// numbers separated by ';': rOffset;gOffset;bOffset;rScale;gScale;bScale.
        /// </summary>
        public const string RgbFixedScalingName = "ViewTransform_RgbFixedScaling";

        /// <summary>
        /// The fixed offsets and scales of the R, G and B bands; offset 0 and scale 1 where the
        /// image has none.
        /// </summary>
        public static void GetRgbFixedScalingViewtransformParameters(this VMImage image, out float rOffset, out float gOffset, out float bOffset, out float rScale, out float gScale, out float bScale)
        {
            var values = new float[] { 0, 0, 0, 1, 1, 1 };
            string text;
            if (image.ExtraData.TryGetValue(RgbFixedScalingName, out text))
            {
                var parts = text.Split(';');
                for (int i = 0; i < values.Length && i < parts.Length; i++)
                {
                    values[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
                }
            }
            rOffset = values[0];
            gOffset = values[1];
            bOffset = values[2];
            rScale = values[3];
            gScale = values[4];
            bScale = values[5];
        }
    }
}
