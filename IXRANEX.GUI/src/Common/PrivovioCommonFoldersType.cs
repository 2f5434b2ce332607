namespace IXRANEX
{
    /// <summary>
    /// The common folders that a dialog can start in.
    /// </summary>
    public enum PrivovioCommonFoldersType
    {
        Unspecified,
        UserPath,
        AppPath,
        MsiLibraryFolder,
        RoiSetFolder
    }
}
