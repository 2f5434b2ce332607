using System.Windows.Forms;

namespace IXRANEX.Dialogs.Wpf
{
    public class VistaOpenFileDialog : VistaFileDialog
    {
        protected override FileDialog CreateDialog()
        {
            return new OpenFileDialog();
        }
    }
}
