// Stand-in for Ookii.Dialogs.Wpf, the outside library of file and folder dialogs, which the
// package registry here does not serve: what its open and save dialogs share.
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    /// <summary>
    /// What the open and save dialogs share: the Windows Forms dialog they show.
    /// </summary>
    public abstract class VistaFileDialog
    {
        public string DefaultExt { get; set; }

        public string Filter { get; set; }

        public string InitialDirectory { get; set; }

        public string FileName { get; set; }

        protected abstract FileDialog CreateDialog();

        /// <summary>
        /// Shows the dialog; true when the user confirms, FileName then holding the chosen file.
        /// </summary>
        public bool? ShowDialog()
        {
            using (var dialog = CreateDialog())
            {
                dialog.DefaultExt = DefaultExt ?? "";
                dialog.Filter = Filter ?? "";
                dialog.InitialDirectory = InitialDirectory ?? "";
                dialog.FileName = FileName ?? "";
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                FileName = dialog.FileName;
                return true;
            }
        }
    }
}
