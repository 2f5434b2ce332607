namespace IXRANEX.Image
{
    /// <summary>
    /// Pixel formats of a VMImage. Every band is one plane of the image size.
    /// </summary>
    public enum ImageDataFormat
    {
        /// <summary>
        /// 8-bit unsigned values, one plane per band.
        /// </summary>
        Byte1x8u,

        /// <summary>
        /// Packed 24-bit RGB: each band is a plane of R, G, B byte triples.
        /// </summary>
        Byte3x8u,

        /// <summary>
        /// Signed 16-bit values, one plane per band.
        /// </summary>
        Int1x16s,

        /// <summary>
        /// 32-bit floating point values, one plane per band.
        /// </summary>
        Float1x32f
    }
}
