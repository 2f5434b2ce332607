using System.Drawing;

namespace IXRANEX.Image
{
    /// <summary>
    /// A set of pixels of an image, such as its foreground.
    /// </summary>
    public class ImageLayer
    {
        private VMImage _image;

        public ImageLayer(ImageLayerReservedType reservedType, int imageWidth, int imageHeight, Point[] pixels)
        {
            ReservedType = reservedType;
            ImageWidth = imageWidth;
            ImageHeight = imageHeight;
            Pixels = pixels;
        }

        public ImageLayerReservedType ReservedType { get; private set; }

        public int ImageWidth { get; private set; }

        public int ImageHeight { get; private set; }

        /// <summary>
        /// The pixels that are set in the layer.
        /// </summary>
        public Point[] Pixels { get; private set; }

        /// <summary>
        /// The layer as a one-band Byte1x8u mask of the image size: 255 where a pixel is set, 0
        /// elsewhere.
        /// </summary>
        public VMImage Image
        {
            get
            {
                if (_image == null)
                {
                    _image = new VMImage(ImageWidth, ImageHeight, ImageDataFormat.Byte1x8u);
                    foreach (var p in Pixels)
                    {
                        if (p.X >= 0 && p.Y >= 0 && p.X < ImageWidth && p.Y < ImageHeight)
                        {
                            _image.SetPixel(p.X, p.Y, 0, 255);
                        }
                    }
                }
                return _image;
            }
        }
    }
}
