/*
 * Shows the first three bands of an image as red, green and blue. Subclasses decide only the
 * per-band offset and scale through GetOffsetAndScale. Integer input is first copied into a float
 * scratch image, and then each band becomes (value - offset) * scale before it is converted to
 * bytes. The byte bands are then combined through the band mapping into an RGB image and a Bitmap.
 * Both scratch images are instance fields that are reused while sizes match, and GetBitmap frees
 * them before it returns.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using IXRANEX.Image.IO;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.ViewTransforms
{
    public abstract class AbstractRGB123ViewTranform : IMultiBandViewTransform
    {
        /// <summary>
        /// The order in which bands are passed to IppData.ToRGB; its length, 3, also sets how many
        /// bands the parallel loop processes.
        /// </summary>
        int[] _bgrMapping = new int[] { 0, 1, 2 };
        /// <summary>
        /// Float copy of integer input, made only for Int1x16s or Byte1x8u images.
        /// </summary>
        private VMImage _floatImage;
        /// <summary>
        /// Holds the three scaled byte bands before they are combined into RGB.
        /// </summary>
        private VMImage _byteImage;

        /// <summary>
        /// Method to fetch Bitmap from VMImage
        /// </summary>
        /// <param name="image">Image from which to create bitmap</param>
        /// <returns>Bitmap in RGB</returns>
        public Bitmap GetBitmap(VMImage image)
        {
            if (!IsValidFor(image))
            {
                throw new ArgumentException("Input image must have at least three bands", "inputImage");
            }

            var rgbImage = image.CreateEqual(ImageDataFormat.Byte3x8u, 3, false);
            ConvertToRgb(image, rgbImage);
            var res = DotNetBitmapIO.GetBitmap(rgbImage);
            rgbImage.Free();
            // The scratch images are released after every call, so each later call allocates them
            // again.
            if (_byteImage != null)
            {
                _byteImage.Free();
            }
            _byteImage = null;

            if(_floatImage != null)
            {
                _floatImage.Free();
            }
            _floatImage = null;

            return res;
        }

        /// <summary>
        /// Checks if the given image is valid for this view transform.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public bool IsValidFor(VMImage image)
        {
            return (image != null && image.Bands >= 3);
        }

        private void ConvertToRgb(VMImage inputImage, VMImage outputRgbImage)
        {
            float[] offset;
            float[] scale;

            // IF input image is not float yet, convert it to float
            if (inputImage.DataFormat == ImageDataFormat.Int1x16s || inputImage.DataFormat == ImageDataFormat.Byte1x8u)
            {
                if(_floatImage == null)
                {
                    _floatImage = inputImage.CreateEqual(ImageDataFormat.Float1x32f, 3);
                }

                // A scratch image of a different size from an earlier image is replaced, not
                // reused.
                if (!inputImage.CompareImageSize(_floatImage))
                {
                    _floatImage.Free();
                    _floatImage = inputImage.CreateEqual(ImageDataFormat.Float1x32f, 3);
                }

                IppData.ConvertToFloat(inputImage, 0, _floatImage, 0);
                IppData.ConvertToFloat(inputImage, 1, _floatImage, 1);
                IppData.ConvertToFloat(inputImage, 2, _floatImage, 2);
                inputImage.CopyImageInfoWithoutBandInfo(_floatImage);
                inputImage.CopyBandInfo(0, _floatImage, 0);
                inputImage.CopyBandInfo(1, _floatImage, 1);
                inputImage.CopyBandInfo(2, _floatImage, 2);
                // Recurses with the float copy, which then takes the float path below.
                ConvertToRgb(_floatImage, outputRgbImage);
                return;
            }


            // After the integer branch only float data remains valid; any other format stops here.
            if (inputImage.DataFormat != ImageDataFormat.Float1x32f)
                throw new ArgumentException("Input image must be floating point at this point", "inputImage");

            GetOffsetAndScale(inputImage, out offset, out scale);

            if(_byteImage == null)
            {
                _byteImage = inputImage.CreateEqual(ImageDataFormat.Byte1x8u, 3);
            }
            else if (!_byteImage.CompareImageSize(inputImage))
            {
                _byteImage.Free();
                _byteImage = inputImage.CreateEqual(ImageDataFormat.Byte1x8u, 3);
            }

            VMImage temp = VMImage.CreateHeader(inputImage.ImageWidth, inputImage.ImageHeight, ImageDataFormat.Float1x32f, 3);

            temp.AllocateImageData(false);
            // Each iteration reads and writes only band i, so the three bands run independently;
            // e.g. offset 10 and scale 1 turn 138.0 into 128 before byte conversion.
            Parallel.For(0, _bgrMapping.Length, (i) =>
            {
                IppArithmetic.SubScalar(inputImage, i, temp, i, offset[i]);
                IppArithmetic.MulScalar(temp, i, scale[i]);
                IppData.FloatToByte(temp, i, _byteImage, i);
            });

            temp.Free();
            IppData.ToRGB(_byteImage, _bgrMapping, outputRgbImage);
        }

        protected abstract void GetOffsetAndScale(VMImage image, out float[] offset, out float[] scale);

        public abstract override string ToString();

        public string Title { get { return ToString(); } }
    }
}
