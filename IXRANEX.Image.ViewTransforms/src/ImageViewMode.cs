using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace IXRANEX.Image.ViewTransforms
{
    /// <summary>
    /// Reads the view transform that an image keeps in its extra data, as text under these names:
    /// ViewTransform, a ViewTransformType name; ViewTransform_CustomCharIndex, an integer;
    /// ViewTransform_RgbCharMin and ViewTransform_RgbCharMax, invariant-culture numbers;
    /// ViewTransform_CustomPalette, label=colour pairs separated by ';' with the colour as #RRGGBB
    /// (for instance "1=#FF0000;2=#00FF00"); ViewTransform_Title, the view's title.
    /// </summary>
    public static class ImageViewMode
    {
        public const string ViewTransformName = "ViewTransform";
        public const string CustomCharIndexName = "ViewTransform_CustomCharIndex";
        public const string RgbCharMinName = "ViewTransform_RgbCharMin";
        public const string RgbCharMaxName = "ViewTransform_RgbCharMax";
        public const string CustomPaletteName = "ViewTransform_CustomPalette";
        public const string TitleName = "ViewTransform_Title";

        /// <summary>
        /// Gives each value of the embedded view transform; a value is null where the image lacks
        /// it, and all are null where the image is null.
        /// </summary>
        public static void GetEmbededViewTransform(VMImage image, out ViewTransformType? viewTransformType, out int? customCharIndex, out float? rgbCharMin, out float? rgbCharMax, out Dictionary<int, Color> customPalette, out string title)
        {
            viewTransformType = null;
            customCharIndex = null;
            rgbCharMin = null;
            rgbCharMax = null;
            customPalette = null;
            title = null;
            if (image == null)
                return;

            var extraData = image.ExtraData;
            string text;
            if (extraData.TryGetValue(ViewTransformName, out text))
                viewTransformType = (ViewTransformType)Enum.Parse(typeof(ViewTransformType), text);
            if (extraData.TryGetValue(CustomCharIndexName, out text))
                customCharIndex = int.Parse(text, CultureInfo.InvariantCulture);
            if (extraData.TryGetValue(RgbCharMinName, out text))
                rgbCharMin = float.Parse(text, CultureInfo.InvariantCulture);
            if (extraData.TryGetValue(RgbCharMaxName, out text))
                rgbCharMax = float.Parse(text, CultureInfo.InvariantCulture);
            if (extraData.TryGetValue(CustomPaletteName, out text))
            {
                customPalette = new Dictionary<int, Color>();
                foreach (var entry in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var pair = entry.Split('=');
                    customPalette[int.Parse(pair[0], CultureInfo.InvariantCulture)] = ColorTranslator.FromHtml(pair[1].Trim());
                }
            }
            extraData.TryGetValue(TitleName, out title);
        }
    }
}
