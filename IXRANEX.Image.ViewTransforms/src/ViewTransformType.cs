/*
 * Names each transform the factory can build; members are numbered from 0 in declaration order.
 */
namespace IXRANEX.Image.ViewTransforms
{
    /// <summary>
    /// The view transforms that ViewTransforms.GetViewTransform builds.
    /// </summary>
    public enum ViewTransformType
    {
        PseudoRgb,
        RGBCommon,
        SRGB,
        RGBNoScale,
        /// <summary>
        /// Builds the same class as RGBCommon.
        /// </summary>
        RGBFullScale,
        RGBIndividualScale,
        Grayscale,
        Jet,
        Cold,
        Hot,
        InverseGrayscale,
        InverseJet,
        CustomPalette
    }
}
