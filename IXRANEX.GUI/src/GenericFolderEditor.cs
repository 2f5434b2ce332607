using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.Versioning;
using Ookii.Dialogs.Wpf;

namespace IXRANEX.GUI
{
    /// <summary>
    /// Used to define an initial directory to use in the property editor of a 
    /// control.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public sealed class FolderDialogInitialDirectoryAttribute : System.Attribute
    {
        private string initialDirectory;

        /// <summary>
        /// The initial directory of the dialog
        /// </summary>
        public string InitialDirectory
        {
            get { return this.initialDirectory; }
        }

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="FolderDialogInitialDirectoryAttribute"/> class.
        /// </summary>
        /// <param name="initialDirectory">The initial directory of the
        /// dialog</param>
        public FolderDialogInitialDirectoryAttribute(string initialDirectory)
            : base()
        {
            this.initialDirectory = initialDirectory;
        }
    }

    /// <summary>
    /// Provides a user interface for selecting one or more folders.
    /// Select folders, then return the desired path.
    /// </summary>
    public class GenericFolderEditor : UITypeEditor
    {
        /// <summary>
        /// Gets the editor style used by the EditValue method.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>UITypeEditorEditorStyle.Modal</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without an instance being edited there is nothing to write to, so no editor button
            // is shown.
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;

            return UITypeEditorEditStyle.None;
        }

        /// <summary>
        /// Edits the specified object's value using the editor style 
        /// indicated by the GetEditStyle method.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [ResourceExposure(ResourceScope.None)]
        [ResourceConsumption(ResourceScope.Machine, ResourceScope.Machine)]
        public override object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            if (context != null && provider != null && context.Instance != null)
            {
                VistaFolderBrowserDialog folderDialog = SetupDialog(context, value);

                // ShowDialog returns a nullable bool. Only true replaces the value; a cancel keeps
                // the old path.
                if ((bool)folderDialog.ShowDialog())
                {
                    value = folderDialog.SelectedPath;
                }
                return value;
            }
            // Without a context, provider or instance, the value is handed to the base editor
            // unchanged.
            return base.EditValue(context, provider, value);	// return whatever we got passed
        }

        /// <summary>
        /// Configures this instance of the VistaFolderBrowserDialog class.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        protected virtual VistaFolderBrowserDialog SetupDialog(ITypeDescriptorContext context, object value)
        {
            VistaFolderBrowserDialog folderDialog = new VistaFolderBrowserDialog();
            folderDialog.Description = "Select " + context.PropertyDescriptor.DisplayName;
            // Property without the attribute: the dialog starts wherever its own default is.
            FolderDialogInitialDirectoryAttribute attrib = context.PropertyDescriptor.Attributes[typeof(FolderDialogInitialDirectoryAttribute)] as FolderDialogInitialDirectoryAttribute;
            if (attrib != null)
                folderDialog.SelectedPath = attrib.InitialDirectory;
            return folderDialog;
        }
    }
}
