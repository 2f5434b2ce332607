/*
 * Lets a property grid edit a string property by picking a file in a Windows file dialog.
 * GetEditStyle asks for a modal editor when an object instance is being edited. EditValue then has
 * SetupDialog build the dialog, shows it, and returns the chosen file name, or the old value if
 * the user cancels. SetupDialog reads attributes on the edited property to choose an open or save
 * dialog, the filter and the starting folder.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
    public class GenericFileNameEditor : UITypeEditor
    {
        /// <summary>
        /// Modal makes the grid show an ellipsis button that calls EditValue. Without an instance,
        /// the base class decides, and by default it offers no editing UI.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }
            return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, provider or instance, the base editor returns the value
            // unchanged.
            if (context == null || provider == null || context.Instance == null)
            {
                return base.EditValue(context, provider, value);
            }

            FileDialog dialog = this.SetupDialog(context, value);

            // Only OK replaces the value, so cancelling leaves the property as it was.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                value = dialog.FileName;
            }

            dialog.Dispose();
            return value;
        }

        protected virtual FileDialog SetupDialog(ITypeDescriptorContext context, object value)
        {
            FileDialog dialog;
            // A save dialog is used only when SaveFileAttribute is on the property. Every other
            // property gets an open dialog. This assumes the context has a PropertyDescriptor.
            if (context.PropertyDescriptor.Attributes[typeof(SaveFileAttribute)] == null)
            {
                dialog = new OpenFileDialog();
            }
            else
            {
                dialog = new SaveFileDialog();
            }
            // A non-string value gives a null file name, so the dialog starts empty.
            dialog.FileName = value as string;
            // For example, a display name of "Output Path" gives the title "Select Output Path".
            dialog.Title = "Select " + context.PropertyDescriptor.DisplayName;

            var attrFilter = context.PropertyDescriptor.Attributes[typeof(FileDialogFilterAttribute)] as FileDialogFilterAttribute;
            if (attrFilter != null)
            {
                dialog.Filter = attrFilter.Filter;
            }

            var initialDirectoryAttr = context.PropertyDescriptor.Attributes[typeof(FileDialogInitialDirectoryAttribute)] as FileDialogInitialDirectoryAttribute;
            if (initialDirectoryAttr != null)
            {
                string initialDirectory = null;
                // An existing explicit directory wins. One that does not exist falls through to
                // the folder type.
                if (Directory.Exists(initialDirectoryAttr.InitialDirectory))
                {
                    initialDirectory = initialDirectoryAttr.InitialDirectory;
                }
                else if (initialDirectoryAttr.InitialDirectoryType != PrivovioCommonFoldersType.Unspecified)
                {
                    // Types with no case leave initialDirectory null, so the dialog keeps its
                    // default folder.
                    switch (initialDirectoryAttr.InitialDirectoryType)
                    {
                        case PrivovioCommonFoldersType.UserPath:
                            initialDirectory = PrivovioCommonFolders.UserFolder;
                            break;
                        case PrivovioCommonFoldersType.AppPath:
                            initialDirectory = PrivovioCommonFolders.AppFolder;
                            break;
                        case PrivovioCommonFoldersType.MsiLibraryFolder:
                            initialDirectory = Path.Combine(PrivovioCommonFolders.UserFolder, @"PrivovioLab\MSILibrary");
                            break;
                        case PrivovioCommonFoldersType.RoiSetFolder:
                            initialDirectory = Path.Combine(PrivovioCommonFolders.UserFolder, @"PrivovioLab\RoiSet");
                            break;
                    }
                }

                if (initialDirectory != null)
                {
                    dialog.InitialDirectory = initialDirectory;
                }
            }
            return dialog;
        }
    }
}
