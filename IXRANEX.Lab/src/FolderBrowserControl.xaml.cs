/*
 * User control for choosing a folder with the Ookii Vista folder dialog; a confirmed folder is
 * written both to the text box and to the SelectedPath dependency property. The root element's
 * DataContext is the control itself, so bindings inside it resolve against its properties.
 */
using System.Windows;
using System.Windows.Controls;
using Ookii.Dialogs.Wpf;

namespace IXRANEX.Lab
{
    public partial class FolderBrowserControl : UserControl
    {
        public string SelectedPath
        {
            get { return (string)GetValue(SelectedPathProperty); }
            set { SetValue(SelectedPathProperty, value); }
        }

        public static readonly DependencyProperty SelectedPathProperty =
            DependencyProperty.Register("SelectedPath", typeof(string), typeof(FolderBrowserControl),
                new PropertyMetadata(string.Empty));

        public string InitialDirectory
        {
            get { return (string)GetValue(InitialDirectoryProperty); }
            set { SetValue(InitialDirectoryProperty, value); }
        }

        /// <summary>
        /// Unlike in the two file controls, InitialDirectory defaults to an empty string here.
        /// </summary>
        public static readonly DependencyProperty InitialDirectoryProperty =
            DependencyProperty.Register("InitialDirectory", typeof(string), typeof(FolderBrowserControl), new PropertyMetadata(string.Empty));

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(FolderBrowserControl), new PropertyMetadata(string.Empty));


        public FolderBrowserControl()
        {
            InitializeComponent();
            root.DataContext = this;
        }

        private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
        {
            // InitialDirectory is handed to the dialog as its preselected SelectedPath, which the
            // dialog replaces with the folder the user confirms.
            var folderDialog = new VistaFolderBrowserDialog {SelectedPath = InitialDirectory};
            var result = folderDialog.ShowDialog();
            // Cancelling leaves both the text box and SelectedPath unchanged.
            if (result.Value)
            {
                textBoxPath.Text = folderDialog.SelectedPath;
                SelectedPath = folderDialog.SelectedPath;
            }
        }
    }
}
