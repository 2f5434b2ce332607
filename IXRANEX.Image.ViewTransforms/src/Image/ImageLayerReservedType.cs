namespace IXRANEX.Image
{
    /// <summary>
    /// The layers that have a reserved meaning in an image.
    /// </summary>
    public enum ImageLayerReservedType
    {
        /// <summary>
        /// The pixels that belong to the object, as opposed to the background.
        /// </summary>
        Foreground
    }
}
