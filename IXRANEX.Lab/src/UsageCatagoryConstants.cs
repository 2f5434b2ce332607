namespace IXRANEX.Lab
{
    /// <summary>
    /// These strings serve as keys, so changing one breaks matching with values stored under the
    /// old text.
    /// </summary>
    public static class UsageCatagoryConstants
    {
        public static string UsedImagefiles => "Recently Used Imagefiles";
        public static string MsiSegmentations => "msi segmentations";
        public static string MsiTransformations => "msi transformations";
        /// <summary>
        /// nameof ties the key to the property name, so renaming the property changes the key too.
        /// </summary>
        public static string SessionConfiguration => nameof(SessionConfiguration);
        public static string SessionRecipe => nameof(SessionRecipe);
        public static string PrivovioLabDevice2Configuration => nameof(PrivovioLabDevice2Configuration);
        public static string PrivovioSLSDevice2Configuration => nameof(PrivovioSLSDevice2Configuration);
        public static string PrivovioLiqDeviceConfiguration => nameof(PrivovioLiqDeviceConfiguration);
        public static string CameraDeviceSerialNumber => "CameraDevice SerialNumber";

        #region User settings

        /// <summary>
        /// Last Storyboard path during design or create image recipes.
        /// </summary>
        public static string StoryboardPath => "StoryboardPath";

        /// <summary>
        /// Last User Created Filter Selection in Privovio Library.
        /// </summary>
        public static string LastUserFiltersSelectionInPrivovioLibrary => "LastUserFiltersSelectionInPrivovioLibrary";

        /// <summary>
        /// Last Used Workspace. This might be very usefull for Administators.
        /// </summary>
        public static string LastUsedWorkspacePath => "LastUsedWorkspacePath";

        /// <summary>
        /// Last Used Image Save Folder for easier access.
        /// </summary>
        public static string LastImageSaveFolder => "LastImageSaveFolder";

        #endregion
    }
}
