namespace IXRANEX.Image.NaturalColorConversion
{
    /// <summary>
    /// How the bands are turned into colour.
    /// </summary>
    public enum ConversionType
    {
        /// <summary>
        /// Each band stands for the wavelengths from halfway to its neighbours.
        /// </summary>
        Auto
    }
}
