/*
 * Sets the executable's associated icon as the Windows Forms default form icon by writing Form's
 * private static defaultIcon field through reflection.
 */
using System.Drawing;
using System.Windows.Forms;

namespace IXRANEX.Lab
{
    public static class FormUtils
    {
        public static void SetDefaultWindowsFormsIcon()
        {
            var defaultIcon = Icon.ExtractAssociatedIcon(EntryAssemblyInfo.ExecutablePath);
            var defaultIconField = typeof(Form).GetField("defaultIcon", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            defaultIconField.SetValue(null, defaultIcon);
        }
    }
}
