using System;
using System.Drawing;
using System.Linq;
using IXRANEX.IPP;

namespace IXRANEX.Image.IppNew
{
    /// <summary>
    /// Copies and format conversions between images of the same size.
    /// </summary>
    public static class IppData
    {
        /// <summary>
        /// Copies the bands that <paramref name="dst"/> has from <paramref name="src"/> of the same
        /// format.
        /// </summary>
        public static void Copy(VMImage src, VMImage dst)
        {
            CheckSize(src, dst);
            CheckFormat(dst, src.DataFormat);
            if (src.Bands < dst.Bands)
                throw new IppException("The source image has fewer bands than the destination");
            for (int b = 0; b < dst.Bands; b++)
            {
                Array.Copy(src.GetBandData(b), dst.GetBandData(b), dst.GetBandData(b).Length);
            }
        }

        /// <summary>
        /// Scales the 16-bit range -32768..32767 of each band to 0..255.
        /// </summary>
        public static void Int16ToByteScale(VMImage src, VMImage dst)
        {
            CheckSize(src, dst);
            CheckFormat(src, ImageDataFormat.Int1x16s);
            CheckFormat(dst, ImageDataFormat.Byte1x8u);
            for (int b = 0; b < dst.Bands; b++)
            {
                Convert(src, b, dst, b, v => (v - short.MinValue) * 255.0 / (short.MaxValue - short.MinValue));
            }
        }

        public static void ByteToFloat(VMImage src, int srcBand, VMImage dst, int dstBand)
        {
            CheckFormat(src, ImageDataFormat.Byte1x8u);
            ConvertToFloat(src, srcBand, dst, dstBand);
        }

        public static void Int16ToFloat(VMImage src, int srcBand, VMImage dst, int dstBand)
        {
            CheckFormat(src, ImageDataFormat.Int1x16s);
            ConvertToFloat(src, srcBand, dst, dstBand);
        }

        /// <summary>
        /// Copies a band of a Byte1x8u, Int1x16s or Float1x32f image into a band of a float image.
        /// </summary>
        public static void ConvertToFloat(VMImage src, int srcBand, VMImage dst, int dstBand)
        {
            CheckFormat(src, ImageDataFormat.Byte1x8u, ImageDataFormat.Int1x16s, ImageDataFormat.Float1x32f);
            CheckFormat(dst, ImageDataFormat.Float1x32f);
            Convert(src, srcBand, dst, dstBand, v => v);
        }

        /// <summary>
        /// Converts a band of a float image to bytes, rounded and saturated to 0..255 (NaN gives
        /// 0).
        /// </summary>
        public static void FloatToByte(VMImage src, int srcBand, VMImage dst, int dstBand)
        {
            CheckFormat(src, ImageDataFormat.Float1x32f);
            CheckFormat(dst, ImageDataFormat.Byte1x8u);
            Convert(src, srcBand, dst, dstBand, v => v);
        }

        /// <summary>
        /// Writes bands bandMapping[0], [1] and [2] of a Byte1x8u image as R, G and B into band 0 of
        /// a packed RGB image.
        /// </summary>
        public static void ToRGB(VMImage byteImage, int[] bandMapping, VMImage rgbImage)
        {
            CheckSize(byteImage, rgbImage);
            CheckFormat(byteImage, ImageDataFormat.Byte1x8u);
            CheckFormat(rgbImage, ImageDataFormat.Byte3x8u);
            var rgb = rgbImage.GetBandData(0);
            for (int c = 0; c < 3; c++)
            {
                var plane = byteImage.GetBandData(bandMapping[c]);
                for (int i = 0; i < plane.Length; i++)
                {
                    rgb[i * 3 + c] = plane[i];
                }
            }
        }

        /// <summary>
        /// Gives each pixel of a label band the colour lut[label]; labels outside the table are
        /// black.
        /// </summary>
        public static void LUTPalette(VMImage labelImage, int labelBand, VMImage rgbImage, int rgbBand, Color[] lut)
        {
            CheckSize(labelImage, rgbImage);
            CheckFormat(labelImage, ImageDataFormat.Byte1x8u, ImageDataFormat.Int1x16s);
            CheckFormat(rgbImage, ImageDataFormat.Byte3x8u);
            var labels = labelImage.GetBandData(labelBand);
            var rgb = rgbImage.GetBandData(rgbBand);
            for (int i = 0; i < labels.Length; i++)
            {
                int label = (int)labels[i];
                var color = label >= 0 && label < lut.Length ? lut[label] : Color.Black;
                rgb[i * 3] = color.R;
                rgb[i * 3 + 1] = color.G;
                rgb[i * 3 + 2] = color.B;
            }
        }

        private static void Convert(VMImage src, int srcBand, VMImage dst, int dstBand, Func<double, double> convert)
        {
            CheckSize(src, dst);
            var from = src.GetBandData(srcBand);
            var to = dst.GetBandData(dstBand);
            for (int i = 0; i < from.Length; i++)
            {
                to[i] = dst.Saturate(convert(from[i]));
            }
        }

        internal static void CheckSize(VMImage a, VMImage b)
        {
            if (!a.CompareImageSize(b))
                throw new IppException("The images differ in size");
        }

        internal static void CheckFormat(VMImage image, params ImageDataFormat[] formats)
        {
            if (!formats.Contains(image.DataFormat))
                throw new IppException(string.Format("Image format {0} is not supported here", image.DataFormat));
        }
    }
}
