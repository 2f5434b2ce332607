/*
 * User control for choosing a file name to save to with the Ookii Vista save dialog. Extension,
 * Filter and InitialDirectory are dependency properties copied into a new dialog on every browse
 * click, and the confirmed name goes both to the text box and to the SelectedPath dependency
 * property. The root element's DataContext is the control itself, so bindings inside it resolve
 * against these properties.
 */
using System.Windows;
using System.Windows.Controls;
using Ookii.Dialogs.Wpf;

namespace IXRANEX.Lab
{
    /// <summary>
    /// Interaction logic for FileSaveControl.xaml
    /// </summary>
    public partial class FileSaveControl : UserControl
    {
        public string SelectedPath
        {
            get { return (string)GetValue(SelectedPathProperty); }
            set { SetValue(SelectedPathProperty, value); }
        }

        public static readonly DependencyProperty SelectedPathProperty =
            DependencyProperty.Register("SelectedPath", typeof(string), typeof(FileSaveControl),
                new PropertyMetadata(string.Empty));

        public string Extension
        {
            get { return (string)GetValue(ExtensionProperty); }
            set { SetValue(ExtensionProperty, value); }
        }

        public static readonly DependencyProperty ExtensionProperty =
            DependencyProperty.Register("Extension", typeof(string), typeof(FileSaveControl),
                new PropertyMetadata(string.Empty));

        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        public static readonly DependencyProperty FilterProperty =
            DependencyProperty.Register("Filter", typeof(string), typeof(FileSaveControl),
                new PropertyMetadata(string.Empty));

        public string InitialDirectory
        {
            get { return (string)GetValue(InitialDirectoryProperty); }
            set { SetValue(InitialDirectoryProperty, value); }
        }

        /// <summary>
        /// Null by default, unlike the other properties, which start as empty strings.
        /// </summary>
        public static readonly DependencyProperty InitialDirectoryProperty =
            DependencyProperty.Register("InitialDirectory", typeof(string), typeof(FileSaveControl), new PropertyMetadata(null));

        public FileSaveControl()
        {
            InitializeComponent();
            root.DataContext = this;
        }

        private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
        {
            var fileDialog = new VistaSaveFileDialog
            {
                DefaultExt = Extension,
                Filter = Filter,
                InitialDirectory = InitialDirectory
            };
            var result = fileDialog.ShowDialog();

            // Value is true only when the user confirmed a name; cancelling changes nothing, and
            // no file is created or written here, only the path is recorded.
            if (result.Value)
            {
                textBoxPath.Text = fileDialog.FileName;
                SelectedPath = fileDialog.FileName;
            }
        }
    }
}
