/*
 * Renders a multiband image as an 8-bit RGB bitmap by passing it through a natural color converter
 * built for a chosen illumination spectrum. The converter is cached and rebuilt only when the
 * requested spectrum changes. The latest converted image is kept so pixel values can be read back,
 * and disposal frees both the converter and that image.
 */
using System;
using System.Drawing;
using IXRANEX.Image.IO;
using IXRANEX.Image.NaturalColorConversion;

namespace IXRANEX.Image.ViewTransforms.MultiBand
{
    public partial class SRGBViewTransform : IMultiBandWithIluminationViewTransform
    {
        private VMImage _sRGBImage = null;
        /// <summary>
        /// Before any request this is default(SpectraNames), which need not be sRGB, so the first
        /// lookup may rebuild the converter made in the constructor.
        /// </summary>
        private SpectraNames _lastUsedNaturalColorConverterType;
        private NaturalColorConversion.NaturalColorConversion _naturalColorConverter = null;

        private bool disposedValue = false;

        public SRGBViewTransform()
        {
            _naturalColorConverter = new NaturalColorConversion.NaturalColorConversion(SpectraNames.sRGB, ConversionType.Auto);
        }

        public Bitmap GetBitmap(VMImage image, SpectraNames iluminationType)
        {
            // Frees the previous result before replacing it, so pixel readouts always reflect the
            // most recent call.
            if (_sRGBImage != null) _sRGBImage.Free();
            // Same size and band count as the source, with one unsigned byte per band.
            _sRGBImage = image.CreateEqual(ImageDataFormat.Byte1x8u, image.Bands);
            GetNaturalColorConversion(iluminationType).ConvertToByteRGB(image, _sRGBImage);
            return DotNetBitmapIO.GetBitmap(_sRGBImage);
        }

        public bool IsValidFor(VMImage image)
        {
            // Checks against the spectrum used last, not the one a later GetBitmap call may pass.
            return GetNaturalColorConversion(_lastUsedNaturalColorConverterType).CanConvert(image);
        }

        public string Title
        {
            get { return ToString(); }
        }

        private NaturalColorConversion.NaturalColorConversion GetNaturalColorConversion(SpectraNames spectra)
        {
            // The old converter is disposed before its replacement is built.
            if (_naturalColorConverter == null || _lastUsedNaturalColorConverterType != spectra)
            {
                _naturalColorConverter?.Dispose();
                _naturalColorConverter = new NaturalColorConversion.NaturalColorConversion(spectra, ConversionType.Auto);
                _lastUsedNaturalColorConverterType = spectra;
            }
            return _naturalColorConverter;
        }

        public override string ToString()
        {
            return "sRGB";
        }

        public string GetPixelValue(int x, int y)
        {
            if (_sRGBImage != null)
            {
                // Bands 0, 1 and 2 are read as red, green and blue with no decimals, giving for
                // example "255 128 0".
                var r = _sRGBImage.GetPixel(x, y, 0).ToString("F0");
                var g = _sRGBImage.GetPixel(x, y, 1).ToString("F0");
                var b = _sRGBImage.GetPixel(x, y, 2).ToString("F0");
                return r + " " + g + " " + b;
            }
            return string.Empty;
        }


        #region IDisposable Support

        // This code added to correctly implement the disposable pattern.
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing.
            if (!disposedValue)
            {
                if (disposing)
                {
                    _naturalColorConverter.Dispose();
                    if (_sRGBImage != null)
                        _sRGBImage.Free();
                }
                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
