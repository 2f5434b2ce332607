using System.Windows.Forms;

namespace IXRANEX.Dialogs.Wpf
{
    /// <summary>
    /// Folder browser over the Windows Forms dialog; ShowDialog is true when the user confirms.
    /// </summary>
    public class VistaFolderBrowserDialog
    {
        public string Description { get; set; }

        public string SelectedPath { get; set; }

        public bool? ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = Description ?? "";
                dialog.SelectedPath = SelectedPath ?? "";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
