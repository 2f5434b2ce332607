using System;
using System.Linq;
using IXRANEX.Image.IppNew;
using IXRANEX.IPP;

namespace IXRANEX.Image.NaturalColorConversion
{
    /// <summary>
    /// Turns a multi-band image whose bands carry wavelengths into natural colour under an
    /// illuminant: each band is weighted by the CIE 1931 colour matching functions over the
    /// wavelengths it stands for, times the illuminant; the XYZ sum goes to linear sRGB, where each
    /// channel is scaled so that a flat reflectance of 1 is white, and then through the sRGB gamma
    /// to bytes. Float bands are reflectances, 8-bit ones are divided by 255, 16-bit ones by
    /// 32767.
    /// </summary>
    public class NaturalColorConversion : IDisposable
    {
        /// <summary>
        /// The visible range: the bands must reach below its start and above its end.
        /// </summary>
        public const float VisibleStart = 450, VisibleEnd = 650;

        private const int LambdaMin = 380, LambdaMax = 780;

        /// <summary>
        /// CIE D65 relative spectral power, 380 to 780 nm in steps of 10 nm.
        /// </summary>
        private static readonly double[] D65 =
        {
            49.98, 54.65, 82.75, 91.49, 93.43, 86.68, 104.86, 117.01, 117.81, 114.86, 115.92,
            108.81, 109.35, 107.80, 104.79, 107.69, 104.41, 104.05, 100.00, 96.33, 95.79,
            88.69, 90.01, 89.60, 87.70, 83.29, 83.70, 80.03, 80.21, 82.28, 78.28,
            69.72, 71.61, 74.35, 61.60, 69.89, 75.09, 63.59, 46.42, 66.81, 63.38
        };

        private readonly SpectraNames _illuminant;

        public NaturalColorConversion(SpectraNames illuminant, ConversionType conversionType)
        {
            _illuminant = illuminant;
        }

        /// <summary>
        /// True when at least three bands carry wavelengths reaching from VisibleStart or below to
        /// VisibleEnd or above.
        /// </summary>
        public bool CanConvert(VMImage image)
        {
            if (image == null)
                return false;
            var wavelengths = image.BandWavelengths.Where(w => w > 0).ToArray();
            return wavelengths.Length >= 3 && wavelengths.Min() <= VisibleStart && wavelengths.Max() >= VisibleEnd;
        }

        /// <summary>
        /// Writes R, G and B into bands 0, 1 and 2 of a Byte1x8u image of the same size.
        /// </summary>
        public void ConvertToByteRGB(VMImage image, VMImage byteImage)
        {
            if (!CanConvert(image))
                throw new ArgumentException("The image's bands don't cover the visible range", "image");
            IppData.CheckSize(image, byteImage);
            IppData.CheckFormat(byteImage, ImageDataFormat.Byte1x8u);
            if (byteImage.Bands < 3)
                throw new IppException("The RGB image needs three bands");

            var weights = GetRgbWeights(image);
            double unit = image.DataFormat == ImageDataFormat.Byte1x8u ? 255 : image.DataFormat == ImageDataFormat.Int1x16s ? 32767 : 1;
            var planes = Enumerable.Range(0, image.Bands).Select(b => image.GetBandData(b)).ToArray();
            for (int c = 0; c < 3; c++)
            {
                var output = byteImage.GetBandData(c);
                for (int i = 0; i < output.Length; i++)
                {
                    double linear = 0;
                    for (int b = 0; b < planes.Length; b++)
                    {
                        if (weights[b, c] != 0)
                            linear += weights[b, c] * planes[b][i] / unit;
                    }
                    output[i] = byteImage.Saturate(255 * Gamma(linear));
                }
            }
        }

        /// <summary>
        /// The weight of each band in each linear sRGB channel, scaled so that the weights of a
        /// channel add up to 1.
        /// </summary>
        private double[,] GetRgbWeights(VMImage image)
        {
            var order = Enumerable.Range(0, image.Bands).Where(b => image.BandWavelengths[b] > 0)
                .OrderBy(b => image.BandWavelengths[b]).ToArray();
            var weights = new double[image.Bands, 3];
            var sums = new double[3];
            for (int k = 0; k < order.Length; k++)
            {
                double from = k == 0 ? LambdaMin : (image.BandWavelengths[order[k - 1]] + image.BandWavelengths[order[k]]) / 2.0;
                double to = k == order.Length - 1 ? LambdaMax : (image.BandWavelengths[order[k]] + image.BandWavelengths[order[k + 1]]) / 2.0;
                double x = 0, y = 0, z = 0;
                for (double lambda = Math.Ceiling(from); lambda < to && lambda <= LambdaMax; lambda++)
                {
                    double s = Illuminant(lambda);
                    x += s * CieX(lambda);
                    y += s * CieY(lambda);
                    z += s * CieZ(lambda);
                }
                int band = order[k];
                weights[band, 0] = 3.2406 * x - 1.5372 * y - 0.4986 * z;
                weights[band, 1] = -0.9689 * x + 1.8758 * y + 0.0415 * z;
                weights[band, 2] = 0.0557 * x - 0.2040 * y + 1.0570 * z;
                for (int c = 0; c < 3; c++)
                    sums[c] += weights[band, c];
            }
            for (int b = 0; b < image.Bands; b++)
                for (int c = 0; c < 3; c++)
                    weights[b, c] = sums[c] > 0 ? weights[b, c] / sums[c] : 0;
            return weights;
        }

        private double Illuminant(double lambda)
        {
            switch (_illuminant)
            {
                case SpectraNames.A:
                    // Planck's law at 2856 K, relative to 560 nm.
                    return Planck(lambda, 2856) / Planck(560, 2856);
                case SpectraNames.E:
                    return 1;
                default:
                    double position = (Math.Max(LambdaMin, Math.Min(LambdaMax, lambda)) - LambdaMin) / 10;
                    int i = Math.Min((int)position, D65.Length - 2);
                    return D65[i] + (D65[i + 1] - D65[i]) * (position - i);
            }
        }

        private static double Planck(double lambdaNm, double kelvin)
        {
            double lambda = lambdaNm * 1e-9;
            return 1 / (Math.Pow(lambda, 5) * (Math.Exp(1.4388e-2 / (lambda * kelvin)) - 1));
        }

        /// <summary>
        /// The CIE 1931 colour matching functions as sums of piecewise Gaussians (the multi-lobe
        /// fit of Wyman, Sloan and Shirley, 2013).
        /// </summary>
        private static double CieX(double l)
        {
            return 1.056 * G(l, 599.8, 37.9, 31.0) + 0.362 * G(l, 442.0, 16.0, 26.7) - 0.065 * G(l, 501.1, 20.4, 26.2);
        }

        private static double CieY(double l)
        {
            return 0.821 * G(l, 568.8, 46.9, 40.5) + 0.286 * G(l, 530.9, 16.3, 31.1);
        }

        private static double CieZ(double l)
        {
            return 1.217 * G(l, 437.0, 11.8, 36.0) + 0.681 * G(l, 459.0, 26.0, 13.8);
        }

        private static double G(double l, double mu, double sigmaLow, double sigmaHigh)
        {
            double t = (l - mu) / (l < mu ? sigmaLow : sigmaHigh);
            return Math.Exp(-0.5 * t * t);
        }

        private static double Gamma(double linear)
        {
            linear = Math.Max(0, Math.Min(1, linear));
            return linear <= 0.0031308 ? 12.92 * linear : 1.055 * Math.Pow(linear, 1 / 2.4) - 0.055;
        }

        public void Dispose()
        {
        }
    }
}
