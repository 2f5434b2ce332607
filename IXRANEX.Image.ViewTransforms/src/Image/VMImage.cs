using System;
using System.Collections.Generic;
using System.Linq;
using IXRANEX.IPP;
using IXRANEX.Image.NaturalColorConversion;

namespace IXRANEX.Image
{
    /// <summary>
    /// A multi-band image held in managed memory. Each band is one plane of ImageWidth x
    /// ImageHeight values (for Byte3x8u, of R, G, B triples), stored row by row.
    /// </summary>
    public class VMImage
    {
        private float[][] _data;

        /// <summary>
        /// Creates a one-band image with its pixel data set to zero.
        /// </summary>
        public VMImage(int width, int height, ImageDataFormat format)
            : this(width, height, format, 1)
        {
            AllocateImageData(true);
        }

        private VMImage(int width, int height, ImageDataFormat format, int bands)
        {
            if (width <= 0 || height <= 0 || bands <= 0)
                throw new ArgumentException("Width, height and bands must be positive");
            ImageWidth = width;
            ImageHeight = height;
            DataFormat = format;
            Bands = bands;
            BandWavelengths = new float[bands];
            ExtraData = new Dictionary<string, string>();
            ImageLayers = new List<ImageLayer>();
            ImageSpectraNames = new ImageSpectraNames();
        }

        public int ImageWidth { get; private set; }

        public int ImageHeight { get; private set; }

        public int Bands { get; private set; }

        public ImageDataFormat DataFormat { get; private set; }

        /// <summary>
        /// The wavelength of each band in nm; 0 where the band has none.
        /// </summary>
        public float[] BandWavelengths { get; private set; }

        /// <summary>
        /// Named values that the image carries, such as an embedded view transform.
        /// </summary>
        public Dictionary<string, string> ExtraData { get; private set; }

        public List<ImageLayer> ImageLayers { get; private set; }

        /// <summary>
        /// The illuminants the image can be shown under; empty when the image has none.
        /// </summary>
        public ImageSpectraNames ImageSpectraNames { get; set; }

        /// <summary>
        /// The freehand layers as XML; null when the image has none.
        /// </summary>
        public string FreehandLayersXML { get; set; }

        /// <summary>
        /// Values a pixel holds in one band: 3 for packed RGB, else 1.
        /// </summary>
        internal int Channels
        {
            get { return DataFormat == ImageDataFormat.Byte3x8u ? 3 : 1; }
        }

        /// <summary>
        /// Creates an image without pixel data; AllocateImageData gives it some.
        /// </summary>
        public static VMImage CreateHeader(int width, int height, ImageDataFormat format, int bands)
        {
            return new VMImage(width, height, format, bands);
        }

        /// <summary>
        /// Allocates the pixel data. Managed memory is always zeroed, so <paramref name="clear"/>
        /// only states what the caller expects.
        /// </summary>
        public void AllocateImageData(bool clear)
        {
            _data = new float[Bands][];
            for (int b = 0; b < Bands; b++)
            {
                _data[b] = new float[ImageWidth * ImageHeight * Channels];
            }
        }

        /// <summary>
        /// Creates an image of the same size in the given format; nothing else is copied.
        /// </summary>
        public VMImage CreateEqual(ImageDataFormat format, int bands)
        {
            return CreateEqual(format, bands, true);
        }

        public VMImage CreateEqual(ImageDataFormat format, int bands, bool clear)
        {
            var image = new VMImage(ImageWidth, ImageHeight, format, bands);
            image.AllocateImageData(clear);
            return image;
        }

        /// <summary>
        /// Releases the pixel data.
        /// </summary>
        public void Free()
        {
            _data = null;
        }

        public bool CompareImageSize(VMImage other)
        {
            return other != null && other.ImageWidth == ImageWidth && other.ImageHeight == ImageHeight;
        }

        /// <summary>
        /// Copies extra data, layers, spectra names and freehand layers to <paramref name="dst"/>.
        /// </summary>
        public void CopyImageInfoWithoutBandInfo(VMImage dst)
        {
            dst.ExtraData = new Dictionary<string, string>(ExtraData);
            dst.ImageLayers = new List<ImageLayer>(ImageLayers);
            dst.ImageSpectraNames = ImageSpectraNames;
            dst.FreehandLayersXML = FreehandLayersXML;
        }

        /// <summary>
        /// Copies the info of one band (its wavelength) to a band of <paramref name="dst"/>.
        /// </summary>
        public void CopyBandInfo(int srcBand, VMImage dst, int dstBand)
        {
            dst.BandWavelengths[dstBand] = BandWavelengths[srcBand];
        }

        public bool HasExtradataParameters(string name)
        {
            return ExtraData.ContainsKey(name);
        }

        public bool HasImageLayer(ImageLayerReservedType type)
        {
            return ImageLayers.Any(l => l.ReservedType == type);
        }

        public ImageLayer GetImageLayer(ImageLayerReservedType type)
        {
            return ImageLayers.FirstOrDefault(l => l.ReservedType == type);
        }

        /// <summary>
        /// The value of a pixel in a band; for packed RGB, its red value.
        /// </summary>
        public double GetPixel(int x, int y, int band)
        {
            return GetBandData(band)[(y * ImageWidth + x) * Channels];
        }

        /// <summary>
        /// Sets a pixel in a band, rounded and saturated to the range of the format; for packed
        /// RGB, all three of its values.
        /// </summary>
        public void SetPixel(int x, int y, int band, double value)
        {
            var data = GetBandData(band);
            int index = (y * ImageWidth + x) * Channels;
            for (int c = 0; c < Channels; c++)
            {
                data[index + c] = Saturate(value);
            }
        }

        /// <summary>
        /// Rounds and saturates a value to the range of the format; floats pass as they are.
        /// </summary>
        internal float Saturate(double value)
        {
            switch (DataFormat)
            {
                case ImageDataFormat.Float1x32f:
                    return (float)value;
                case ImageDataFormat.Int1x16s:
                    return double.IsNaN(value) ? 0 : (float)Math.Max(short.MinValue, Math.Min(short.MaxValue, Math.Round(value)));
                default:
                    return double.IsNaN(value) ? 0 : (float)Math.Max(0, Math.Min(255, Math.Round(value)));
            }
        }

        /// <summary>
        /// The plane of a band; throws IppException where the band or the data is missing.
        /// </summary>
        internal float[] GetBandData(int band)
        {
            if (_data == null)
                throw new IppException("The image has no pixel data");
            if (band < 0 || band >= Bands)
                throw new IppException(string.Format("Band {0} is outside the image's {1} bands", band, Bands));
            return _data[band];
        }
    }
}
