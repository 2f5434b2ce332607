/*
 * Chooses view transforms for images. GetViewTransforms first probes each multi-band transform and
 * adds it if it is valid for the image. It then always adds the six mono-band colour maps and
 * finally a custom palette transform when the image carries one. GetViewTransform maps a
 * ViewTransformType to a new instance, and the image matters only for the custom palette title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using IXRANEX.Image.ViewTransforms.MultiBand;
using IXRANEX.Image.ViewTransforms.MonoBand;
namespace IXRANEX.Image.ViewTransforms
{
    public static class ViewTransforms
    {
        /// <summary>
        /// Returns a list of a view transforms that are valid for the specific VMImage.
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        public static List<IViewTransform> GetViewTransforms(VMImage image)
        {
            List<IViewTransform> returnList = new List<IViewTransform>();
            // Fresh instances are made on every call, so list entries are never shared between
            // calls.
            MultiBand.SRGBViewTransform srgb = new MultiBand.SRGBViewTransform();
            MultiBand.PseudoRGBViewTransform pseudoRgb = new MultiBand.PseudoRGBViewTransform();
            MultiBand.RGBCommonScaleViewTransform rgbCommon = new MultiBand.RGBCommonScaleViewTransform();
            MultiBand.RGBNoScaleViewTransform rgbNoScale = new MultiBand.RGBNoScaleViewTransform();
            MultiBand.RGBIndividualScaleViewTransform rgbIndividualScale = new MultiBand.RGBIndividualScaleViewTransform();

            // The order of these checks fixes the order of the returned list.
            if (srgb.IsValidFor(image))
            {
                returnList.Add(srgb);
            }
            if (pseudoRgb.IsValidFor(image))
            {
                returnList.Add(pseudoRgb);
            }
            if (rgbCommon.IsValidFor(image))
            {
                returnList.Add(rgbCommon);
            }
            if (rgbNoScale.IsValidFor(image))
            {
                returnList.Add(rgbNoScale);
            }
            if (rgbIndividualScale.IsValidFor(image))
            {
                returnList.Add(rgbIndividualScale);
            }

            // Will work with all images single and multi band
            returnList.Add(new MonoBand.GrayScaleViewTransform());
            returnList.Add(new MonoBand.InverseGrayscaleViewTransform());
            returnList.Add(new MonoBand.ColdViewTransform());
            returnList.Add(new MonoBand.HotViewTransform());
            returnList.Add(new MonoBand.JetViewTransform());
            returnList.Add(new MonoBand.InverseJetViewTransform());

            // A parameterless instance only checks validity; the listed instance is built from the
            // image so it carries the embedded title.
            if (new CustomPaletteViewTransform().IsValidFor(image))
            {
                returnList.Add(new CustomPaletteViewTransform(image));
            }

            return returnList;
        }

        public static IViewTransform GetViewTransform(ViewTransformType viewTransformType)
        {
            // With no image, a custom palette request gets the default title.
            return GetViewTransform(null, viewTransformType);
        }

        public static IViewTransform GetViewTransform(VMImage image, ViewTransformType viewTransformType)
        {
            switch (viewTransformType)
            {
                case ViewTransformType.PseudoRgb:
                    return new PseudoRGBViewTransform();

                case ViewTransformType.RGBCommon:
                    return new RGBCommonScaleViewTransform();

                case ViewTransformType.SRGB:
                    return new SRGBViewTransform();

                case ViewTransformType.RGBNoScale:
                    return new RGBNoScaleViewTransform();

                // RGBFullScale yields the same common-scaling transform as RGBCommon.
                case ViewTransformType.RGBFullScale:
                    return new RGBCommonScaleViewTransform();

                case ViewTransformType.RGBIndividualScale:
                    return new RGBIndividualScaleViewTransform();

                case ViewTransformType.Grayscale:
                    return new GrayScaleViewTransform();

                case ViewTransformType.Jet:
                    return new JetViewTransform();

                case ViewTransformType.Cold:
                    return new ColdViewTransform();

                case ViewTransformType.Hot:
                    return new HotViewTransform();

                case ViewTransformType.InverseGrayscale:
                    return new InverseGrayscaleViewTransform();

                case ViewTransformType.InverseJet:
                    return new InverseJetViewTransform();

                case ViewTransformType.CustomPalette:
                    if (image == null)
                        return new CustomPaletteViewTransform();
                    else
                        return new CustomPaletteViewTransform(image);

                default:
                    // An enum value without a case throws NotImplementedException with a message
                    // such as "viewTransformType=42".
                    throw new NotImplementedException(string.Format("{0}={1}", "viewTransformType", viewTransformType));
            }
        }
    }
}
