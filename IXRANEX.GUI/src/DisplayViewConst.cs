namespace IXRANEX.GUI
{
    /// <summary>
    /// Class for keeping track of strings needed to work with image & blob viewer export patterns
    /// </summary>
    public static class DisplayViewConst
    {
        /// <summary>
        /// Tags used to match image and blob viewer export views.
        /// </summary>
        public static readonly string ImageViewerExportViewTag = "ImageViewerExportView";
        public static readonly string BlobViewerExportViewTag = "BlobViewerExportView";
    }
}
