// Stand-in for Ookii.Dialogs.Wpf, the outside library of file and folder dialogs: its save dialog.
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    public class VistaSaveFileDialog : VistaFileDialog
    {
        protected override FileDialog CreateDialog()
        {
            return new SaveFileDialog();
        }
    }
}
