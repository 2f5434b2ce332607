using System;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ColorConversion
{
    /// <summary>
    /// Maps a band through a colour map into a packed RGB image.
    /// </summary>
    public class ColorConversion
    {
        /// <summary>
        /// Writes each pixel of a band as map((v - min) / (max - min)), the fraction clamped to
        /// 0..1, into band 0 of a packed RGB image. Where max is not above min, or v is NaN, the
        /// fraction is 0.
        /// </summary>
        public static void MapAndScaleImage(VMImage input, int band, VMImage rgbImage, RgbMap map, float min, float max)
        {
            IppData.CheckSize(input, rgbImage);
            IppData.CheckFormat(rgbImage, ImageDataFormat.Byte3x8u);
            var data = input.GetBandData(band);
            var rgb = rgbImage.GetBandData(0);
            double range = (double)max - min;
            for (int i = 0; i < data.Length; i++)
            {
                double t = range > 0 ? (data[i] - min) / range : 0;
                t = double.IsNaN(t) ? 0 : Math.Max(0, Math.Min(1, t));
                double r, g, b;
                MapColor(map, t, out r, out g, out b);
                rgb[i * 3] = (float)Math.Round(255 * r);
                rgb[i * 3 + 1] = (float)Math.Round(255 * g);
                rgb[i * 3 + 2] = (float)Math.Round(255 * b);
            }
        }

        private static void MapColor(RgbMap map, double t, out double r, out double g, out double b)
        {
            switch (map)
            {
                case RgbMap.Grayscale:
                    r = g = b = t;
                    break;
                case RgbMap.InverseGrayscale:
                    r = g = b = 1 - t;
                    break;
                case RgbMap.Hot:
                    r = Clamp(3 * t);
                    g = Clamp(3 * t - 1);
                    b = Clamp(3 * t - 2);
                    break;
                case RgbMap.Cold:
                    r = Clamp(3 * t - 2);
                    g = Clamp(3 * t - 1);
                    b = Clamp(3 * t);
                    break;
                case RgbMap.Jet:
                    r = Clamp(1.5 - Math.Abs(4 * t - 3));
                    g = Clamp(1.5 - Math.Abs(4 * t - 2));
                    b = Clamp(1.5 - Math.Abs(4 * t - 1));
                    break;
                case RgbMap.InverseJet:
                    MapColor(RgbMap.Jet, 1 - t, out r, out g, out b);
                    break;
                default:
                    throw new ArgumentException("Unknown colour map " + map);
            }
        }

        private static double Clamp(double v)
        {
            return Math.Max(0, Math.Min(1, v));
        }
    }
}
