using System.Windows.Forms;

namespace IXRANEX.Dialogs.Wpf
{
    public class VistaSaveFileDialog : VistaFileDialog
    {
        protected override FileDialog CreateDialog()
        {
            return new SaveFileDialog();
        }
    }
}
