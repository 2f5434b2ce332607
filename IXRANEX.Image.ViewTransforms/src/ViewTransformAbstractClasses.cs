/*
 * Defines one GetBitmap contract per kind of input: a single band with settings, a whole
 * multi-band image, an image with illumination, a mask layer, a freehand layer and a label
 * palette.
 */
using System.Collections.Generic;
using System.Drawing;
using IXRANEX.FreehandLayer;
using IXRANEX.Image.NaturalColorConversion;

namespace IXRANEX.Image.ViewTransforms
{
    public interface IMonoBandViewTransform : IViewTransform
    {
        Bitmap GetBitmap(VMImage image, int band, MonoBandViewTransformSettings settings);
    }

    public interface IMultiBandViewTransform : IViewTransform
    {
        Bitmap GetBitmap(VMImage image);
    }

    public interface IMultiBandWithIluminationViewTransform : IViewTransform
    {
        Bitmap GetBitmap(VMImage image, SpectraNames iluminationType);
        /// <summary>
        /// Returns a pixel's value as text for a position given in x and y.
        /// </summary>
        string GetPixelValue(int x, int y);
    }

    public interface IMaskViewTransform : IViewTransform
    {
        Bitmap GetBitmap(ImageLayer imageLayer, Color color0, Color color1);
    }

    public interface IFreehandLayerViewTransform : IViewTransform
    {
        Bitmap GetBitmap(FreehandLayerIOContainer freehandLayer, Color color);
    }

    public interface ICustomPaletteViewTransform : IViewTransform
    {
        Bitmap GetBitmap(VMImage labelImage, Dictionary<int, Color> customPalette);
    }
}
