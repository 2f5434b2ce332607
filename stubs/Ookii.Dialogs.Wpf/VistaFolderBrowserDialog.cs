// Stand-in for Ookii.Dialogs.Wpf, the outside library of file and folder dialogs: its folder
// browser.
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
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
