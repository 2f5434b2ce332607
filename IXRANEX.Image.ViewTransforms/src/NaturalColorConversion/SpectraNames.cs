namespace IXRANEX.Image.NaturalColorConversion
{
    /// <summary>
    /// The illuminants that an image can be shown under.
    /// </summary>
    public enum SpectraNames
    {
        /// <summary>sRGB's own white, daylight D65.</summary>
        sRGB,
        /// <summary>CIE daylight D65.</summary>
        D65,
        /// <summary>CIE A, incandescent light: a black body at 2856 K.</summary>
        A,
        /// <summary>CIE E, equal energy at every wavelength.</summary>
        E
    }
}
