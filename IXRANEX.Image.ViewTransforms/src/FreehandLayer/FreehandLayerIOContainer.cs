namespace IXRANEX.FreehandLayer
{
    /// <summary>
    /// A freehand layer as stored with an image.
    /// </summary>
    public class FreehandLayerIOContainer
    {
        /// <summary>
        /// The layer as an encoded 1-bit indexed image (for instance PNG or BMP).
        /// </summary>
        public byte[] pixels;
    }
}
