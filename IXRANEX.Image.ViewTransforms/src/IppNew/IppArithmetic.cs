using IXRANEX.Image;

namespace IXRANEX.Image.IppNew
{
    /// <summary>
    /// Arithmetic on bands of float images.
    /// </summary>
    public static class IppArithmetic
    {
        /// <summary>
        /// dst[dstBand] = src[srcBand] - value.
        /// </summary>
        public static void SubScalar(VMImage src, int srcBand, VMImage dst, int dstBand, float value)
        {
            IppData.CheckSize(src, dst);
            IppData.CheckFormat(src, ImageDataFormat.Float1x32f);
            IppData.CheckFormat(dst, ImageDataFormat.Float1x32f);
            var from = src.GetBandData(srcBand);
            var to = dst.GetBandData(dstBand);
            for (int i = 0; i < from.Length; i++)
            {
                to[i] = from[i] - value;
            }
        }

        /// <summary>
        /// Multiplies a band by value, in place.
        /// </summary>
        public static void MulScalar(VMImage image, int band, float value)
        {
            IppData.CheckFormat(image, ImageDataFormat.Float1x32f);
            var data = image.GetBandData(band);
            for (int i = 0; i < data.Length; i++)
            {
                data[i] *= value;
            }
        }
    }
}
