namespace IXRANEX.GUI.Properties
{
    /// <summary>
    /// The pictures of the controls, from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceManager;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new System.Resources.ResourceManager("IXRANEX.GUI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        /// <summary>
        /// The picture of the stop buttons.
        /// </summary>
        internal static System.Drawing.Bitmap CancelIcon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("CancelIcon"); }
        }
    }
}
