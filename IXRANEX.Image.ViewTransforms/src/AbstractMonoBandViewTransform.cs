/*
 * Turns one band of a VMImage into a Bitmap for display, either as plain 8-bit gray or as colour
 * through an RgbMap. With no settings, 16-bit signed data is scaled down to bytes and 8-bit data
 * is copied, and any other format is refused. With settings, the static MapAndScaleImage works out
 * a value range by the chosen ScaleViewTransformMethod and hands it to
 * ColorConversion.MapAndScaleImage. 8-bit and 16-bit inputs are first converted to a one-band
 * float image and fed back through the same method. Every temporary VMImage is freed before
 * returning, and the RGB image is also freed when mapping throws.
 */
using System;
using System.Drawing;
using IXRANEX.Image.ColorConversion;
using IXRANEX.Image.IO;
using IXRANEX.Image.Utils;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ViewTransforms
{
    /// <summary>
    /// Subclasses supply only the RgbMap and a ToString text; the band selection, scaling and
    /// Bitmap conversion all happen here.
    /// </summary>
    public abstract class AbstractMonoBandViewTransform : IMonoBandViewTransform
    {
        /// <summary>
        /// Method for transforming VMImage to Bitmap view
        /// </summary>
        /// <param name="image">Image to transform</param>
        /// <param name="band">Band to transorm</param>
        /// <param name="settings">Transform settings</param>
        /// <returns>Bitmap result of transformation</returns>
        public Bitmap GetBitmap(VMImage image, int band, MonoBandViewTransformSettings settings)
        {
            // Converts the temporary image and frees it, so callers receive only the Bitmap.
            Bitmap ConvertAndFree(VMImage monoImage)
            {
                var res = DotNetBitmapIO.GetBitmap(monoImage);
                monoImage.Free();
                return res;
            }

            // This path ignores both band and RgbMap and yields a plain grayscale byte image.
            if (settings == null)
            {
                var monoImage = image.CreateEqual(ImageDataFormat.Byte1x8u, 1, false);
                switch (image.DataFormat)
                {
                    case ImageDataFormat.Int1x16s:
                        IppData.Int16ToByteScale(image, monoImage);
                        break;
                    case ImageDataFormat.Byte1x8u:
                        IppData.Copy(image, monoImage);
                        break;
                    default:
                        // The byte image is freed before throwing, so an unsupported format does
                        // not leave it allocated.
                        monoImage.Free();
                        throw new NotImplementedException();
                }
                return ConvertAndFree(monoImage);
            }
            else
            {
                // The colour path writes into a Byte3x8u image; if mapping fails it is freed and
                // the exception passes on unchanged.
                var rgbImage = image.CreateEqual(ImageDataFormat.Byte3x8u, 1, false);
                try
                {
                    MapAndScaleImage(image, band, rgbImage, band, RgbMap, settings);
                }
                catch
                {
                    rgbImage.Free();
                    throw;
                }
                return ConvertAndFree(rgbImage);
            }
        }

        /// <summary>
        /// Accepts every image, null included, so GetViewTransforms can list the mono-band
        /// transforms unconditionally.
        /// </summary>
        public bool IsValidFor(VMImage image)
        {
            return true;
        }

        public abstract RgbMap RgbMap { get; }

        public abstract override string ToString();
        /// <summary>
        /// The title is whatever the subclass returns from ToString.
        /// </summary>
        public string Title { get { return ToString(); } }

        /// <summary>
        /// scaleSettings must not be null, because its ScaleUsingForegroundOnly is read here to
        /// start the private overload.
        /// </summary>
        public static void MapAndScaleImage(VMImage inputImage, int inputImageBand, VMImage outputRgbImage, int rgbImageBand, RgbMap map, MonoBandViewTransformSettings scaleSettings)
        {
            MapAndScaleImage(inputImage, inputImageBand, outputRgbImage, rgbImageBand, map, scaleSettings, scaleSettings.ScaleUsingForegroundOnly);
        }

        /// <summary>
        /// The foreground flag is passed explicitly so the recursive call made after float
        /// conversion keeps the caller's choice.
        /// </summary>
        private static void MapAndScaleImage(VMImage inputImage, int inputImageBand, VMImage outputRgbImage, int rgbImageBand, RgbMap map, MonoBandViewTransformSettings scaleSettings, bool scaleUsingForegroundOnly)
        {
            float scaleMin = scaleSettings.ScaleMin;
            float scaleMax = scaleSettings.ScaleMax;
            float scaleRobustMin = scaleSettings.ScaleRobustMin;
            float scaleRobustMax = scaleSettings.ScaleRobustMax;
            Point p1 = default(Point), p2 = default(Point);

            switch (inputImage.DataFormat)
            {
                case ImageDataFormat.Float1x32f:
                    VMImage foregroundMask = null;

                    // The mask is taken only when the flag is set and the image has a Foreground
                    // layer; otherwise it stays null and every method below measures the whole
                    // band.
                    if (scaleUsingForegroundOnly && inputImage.HasImageLayer(ImageLayerReservedType.Foreground))
                    {
                        foregroundMask = inputImage.GetImageLayer(ImageLayerReservedType.Foreground).Image;
                    }

                    switch (scaleSettings.ScaleViewTransformMethod)
                    {
                        // Uses the band's actual minimum and maximum, counting only masked pixels
                        // when a mask is present.
                        case ScaleViewTransformMethod.FullDynamicRange:
                            if (scaleUsingForegroundOnly && foregroundMask != null)
                            {
                                float min = 0, max = 0;
                                IppStatistics.MinMaxPosition(inputImage, inputImageBand, foregroundMask, 0, ref min, ref max, ref p1, ref p2);
                                scaleMin = min;
                                scaleMax = max;
                            }
                            else
                            {
                                double min, max;
                                IppStatistics.MinMax(inputImage, inputImageBand, out min, out max);
                                scaleMin = (float)min;
                                scaleMax = (float)max;
                            }
                            break;

                        // These are the values already loaded at the top, so the fixed range is
                        // the settings' range unchanged.
                        case ScaleViewTransformMethod.FixedDynamicRange:
                            scaleMin = scaleSettings.ScaleMin;
                            scaleMax = scaleSettings.ScaleMax;
                            break;

                        case ScaleViewTransformMethod.RobustDynamicRange:
                            {
                                // A 256-bin histogram, built over the mask when there is one.
                                int bins = 256;

                                Histogram h = null;
                                if (scaleUsingForegroundOnly && foregroundMask != null)
                                {
                                    h = new Histogram(inputImage, inputImageBand, bins, foregroundMask, true);
                                }
                                else
                                {
                                    h = new Histogram(inputImage, inputImageBand, bins, true);
                                }
                                scaleMin = h.LowerQuantile(scaleRobustMin);
                                // With the defaults, ScaleRobustMin 0.02 and ScaleRobustMax 0.98,
                                // both quantile calls receive about 0.02, trimming roughly 2% at
                                // each end.
                                scaleMax = h.UpperQuantile(1 - scaleRobustMax);
                            }
                            break;

                        case ScaleViewTransformMethod.SigmaX:
                            double mean, std;
                            if (scaleUsingForegroundOnly && foregroundMask != null)
                            {
                                IppStatistics.Mean_StdDev(inputImage, inputImageBand, out mean, out std, foregroundMask);
                                // Example: mean 100, std 10 and the default ScaleSigmaXValue 3
                                // give the range 70 to 130.
                                scaleMin = (float)(mean - (scaleSettings.ScaleSigmaXValue * std));
                                scaleMax = (float)(mean + (scaleSettings.ScaleSigmaXValue * std));
                            }
                            else
                            {
                                IppStatistics.Mean_StdDev(inputImage, inputImageBand, out mean, out std);
                                scaleMin = (float)(mean - (scaleSettings.ScaleSigmaXValue * std));
                                scaleMax = (float)(mean + (scaleSettings.ScaleSigmaXValue * std));
                            }
                            break;
                    }

                    // For a method with no matching case, scaleMin and scaleMax keep the settings'
                    // values read at the top.
                    ColorConversion.ColorConversion.MapAndScaleImage(inputImage, inputImageBand, outputRgbImage, map, scaleMin, scaleMax);
                    break;

                case ImageDataFormat.Byte1x8u:
                    {
                        // Integer bands are converted to a one-band float image, with the band
                        // info copied over, and then scaled by the float path. The temporary image
                        // is freed afterwards, also when that throws.
                        var tempInputImage32 = inputImage.CreateEqual(ImageDataFormat.Float1x32f, 1, false);
                        try
                        {
                            IppData.ByteToFloat(inputImage, inputImageBand, tempInputImage32, 0);
                            inputImage.CopyImageInfoWithoutBandInfo(tempInputImage32);
                            inputImage.CopyBandInfo(inputImageBand, tempInputImage32, 0);
                            MapAndScaleImage(tempInputImage32, 0, outputRgbImage, rgbImageBand, map, scaleSettings, scaleUsingForegroundOnly);
                        }
                        finally
                        {
                            tempInputImage32.Free();
                        }
                    }
                    break;

                case ImageDataFormat.Int1x16s:
                    {
                        // Same as the byte case, but the band is converted with Int16ToFloat.
                        var tempInputImage32 = inputImage.CreateEqual(ImageDataFormat.Float1x32f, 1, false);

                        try
                        {
                            IppData.Int16ToFloat(inputImage, inputImageBand, tempInputImage32, 0);
                            inputImage.CopyImageInfoWithoutBandInfo(tempInputImage32);
                            inputImage.CopyBandInfo(inputImageBand, tempInputImage32, 0);
                            MapAndScaleImage(tempInputImage32, 0, outputRgbImage, rgbImageBand, map, scaleSettings, scaleUsingForegroundOnly);
                        }
                        finally
                        {
                            tempInputImage32.Free();
                        }
                    }
                    break;

                default:
                    // Formats other than float, 8-bit and 16-bit signed are refused here with
                    // ArgumentException, unlike the NotImplementedException of the no-settings
                    // path.
                    throw new ArgumentException("ImageDataFormat not supported.");
            }
        }
    }
}
