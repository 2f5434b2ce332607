using System.Drawing;
using IXRANEX.Image.IppNew;

namespace IXRANEX.Image.NaturalColorConversion
{
    /// <summary>
    /// False colour from three bands of a multi-band image: the first band gives red, the middle
    /// one green and the last one blue.
    /// </summary>
    public class ImageMapping_Pseudo
    {
        /// <summary>
        /// Writes the three bands into band 0 of a packed RGB image of the same size.
        /// </summary>
        /// <param name="stretch">Each band is stretched from its own min to its max when true, else
        /// its values are saturated to 0..255.</param>
        public void ConvertToRgb(VMImage image, VMImage rgbImage, bool stretch)
        {
            IppData.CheckSize(image, rgbImage);
            IppData.CheckFormat(rgbImage, ImageDataFormat.Byte3x8u);
            var bands = new[] { 0, image.Bands / 2, image.Bands - 1 };
            var rgb = rgbImage.GetBandData(0);
            for (int c = 0; c < 3; c++)
            {
                double min = 0, max = 255;
                if (stretch)
                    IppStatistics.MinMax(image, bands[c], out min, out max);
                double scale = max > min ? 255 / (max - min) : 0;
                var plane = image.GetBandData(bands[c]);
                for (int i = 0; i < plane.Length; i++)
                {
                    rgb[i * 3 + c] = rgbImage.Saturate((plane[i] - min) * scale);
                }
            }
        }
    }
}
