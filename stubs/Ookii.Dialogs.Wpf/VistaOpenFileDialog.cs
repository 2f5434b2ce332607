// Stand-in for Ookii.Dialogs.Wpf, the outside library of file and folder dialogs: its open dialog.
using System.Windows.Forms;

namespace Ookii.Dialogs.Wpf
{
    public class VistaOpenFileDialog : VistaFileDialog
    {
        protected override FileDialog CreateDialog()
        {
            return new OpenFileDialog();
        }
    }
}
