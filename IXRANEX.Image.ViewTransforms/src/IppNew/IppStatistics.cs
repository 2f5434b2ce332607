using System;
using System.Drawing;

namespace IXRANEX.Image.IppNew
{
    /// <summary>
    /// Statistics of one band, over the whole band or over the pixels where a mask is non-zero.
    /// NaN values are not counted.
    /// </summary>
    public static class IppStatistics
    {
        public static void MinMax(VMImage image, int band, out double min, out double max)
        {
            float fmin = 0, fmax = 0;
            Point minPos = default(Point), maxPos = default(Point);
            MinMaxPosition(image, band, null, 0, ref fmin, ref fmax, ref minPos, ref maxPos);
            min = fmin;
            max = fmax;
        }

        /// <summary>
        /// Min and max of a band and their first positions, over the pixels where band
        /// <paramref name="maskBand"/> of <paramref name="mask"/> is set (all pixels when the mask
        /// is null). Where no pixel counts, min and max are 0.
        /// </summary>
        public static void MinMaxPosition(VMImage image, int band, VMImage mask, int maskBand, ref float min, ref float max, ref Point minPos, ref Point maxPos)
        {
            var data = image.GetBandData(band);
            var maskData = GetMask(image, mask, maskBand);
            bool found = false;
            for (int i = 0; i < data.Length; i++)
            {
                var v = data[i];
                if (!Counts(data, maskData, i))
                    continue;
                var p = new Point(i % image.ImageWidth, i / image.ImageWidth);
                if (!found || v < min)
                {
                    min = v;
                    minPos = p;
                }
                if (!found || v > max)
                {
                    max = v;
                    maxPos = p;
                }
                found = true;
            }
            if (!found)
            {
                min = max = 0;
            }
        }

        public static void Mean_StdDev(VMImage image, int band, out double mean, out double std)
        {
            Mean_StdDev(image, band, out mean, out std, null);
        }

        /// <summary>
        /// Mean and (population) standard deviation of a band over the pixels where band 0 of the
        /// mask is set; 0 and 0 where no pixel counts.
        /// </summary>
        public static void Mean_StdDev(VMImage image, int band, out double mean, out double std, VMImage mask)
        {
            var data = image.GetBandData(band);
            var maskData = GetMask(image, mask, 0);
            double sum = 0, sumSquares = 0;
            long count = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (!Counts(data, maskData, i))
                    continue;
                sum += data[i];
                sumSquares += (double)data[i] * data[i];
                count++;
            }
            mean = count > 0 ? sum / count : 0;
            std = count > 0 ? Math.Sqrt(Math.Max(0, sumSquares / count - mean * mean)) : 0;
        }

        /// <summary>
        /// Whether pixel i counts: not NaN, and set in the mask where there is one.
        /// </summary>
        internal static bool Counts(float[] data, float[] maskData, int i)
        {
            return !float.IsNaN(data[i]) && (maskData == null || maskData[i] != 0);
        }

        internal static float[] GetMask(VMImage image, VMImage mask, int maskBand)
        {
            if (mask == null)
                return null;
            IppData.CheckSize(image, mask);
            return mask.GetBandData(maskBand);
        }
    }
}
