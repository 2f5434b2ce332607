namespace IXRANEX.GUI
{
    /// <summary>
    /// Handles a change of the selected folder.
    /// </summary>
    /// <param name="path">The selected folder's path.</param>
    public delegate void SelectedFolderChangedHandler(string path);
}
