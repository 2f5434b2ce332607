using System;
using System.Drawing;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.Utils
{
    /// <summary>
    /// Histogram of one band over the band's own range (min to max), in equal bins. NaN values
    /// are not counted.
    /// </summary>
    public class Histogram
    {
        private readonly long[] _counts;
        private readonly long _total;
        private readonly double _min;
        private readonly double _binWidth;
        private readonly bool _interpolate;

        /// <summary>
        /// Histogram of all pixels of a band.
        /// </summary>
        /// <param name="interpolate">Quantiles are interpolated within their bin when true, else
        /// given as the bin's lower edge.</param>
        public Histogram(VMImage image, int band, int bins, bool interpolate)
            : this(image, band, bins, null, interpolate)
        {
        }

        /// <summary>
        /// Histogram of the pixels of a band where band 0 of <paramref name="mask"/> is set.
        /// </summary>
        public Histogram(VMImage image, int band, int bins, VMImage mask, bool interpolate)
        {
            if (bins <= 0)
                throw new ArgumentException("A histogram needs at least one bin", "bins");
            _interpolate = interpolate;
            _counts = new long[bins];
            var data = image.GetBandData(band);
            var maskData = IppStatistics.GetMask(image, mask, 0);

            float min = 0, max = 0;
            Point minPos = default(Point), maxPos = default(Point);
            IppStatistics.MinMaxPosition(image, band, mask, 0, ref min, ref max, ref minPos, ref maxPos);
            _min = min;
            _binWidth = max > min ? ((double)max - min) / bins : 0;

            for (int i = 0; i < data.Length; i++)
            {
                if (!IppStatistics.Counts(data, maskData, i))
                    continue;
                int bin = _binWidth > 0 ? (int)((data[i] - _min) / _binWidth) : 0;
                _counts[Math.Min(bin, bins - 1)]++;
                _total++;
            }
        }

        /// <summary>
        /// The value below which the fraction <paramref name="fraction"/> of the counted pixels
        /// lie; 0 where no pixel is counted.
        /// </summary>
        public float LowerQuantile(float fraction)
        {
            if (_total == 0)
                return 0;
            double target = Math.Max(0, Math.Min(1, fraction)) * _total;
            long before = 0;
            for (int bin = 0; bin < _counts.Length; bin++)
            {
                if (_counts[bin] > 0 && before + _counts[bin] >= target)
                {
                    double within = _interpolate ? (target - before) / _counts[bin] : 0;
                    return (float)(_min + _binWidth * (bin + within));
                }
                before += _counts[bin];
            }
            return (float)(_min + _binWidth * _counts.Length);
        }

        /// <summary>
        /// The value above which the fraction <paramref name="fraction"/> of the counted pixels
        /// lie.
        /// </summary>
        public float UpperQuantile(float fraction)
        {
            return LowerQuantile(1 - fraction);
        }
    }
}
