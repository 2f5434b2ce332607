/*
 * User control for choosing a file to open with the Ookii Vista open dialog. Extension, Filter and
 * InitialDirectory are dependency properties copied into a new dialog on every browse click, and a
 * confirmed choice is written both to the text box and to the SelectedPath dependency property,
 * where bindings can pick it up. The root element's DataContext is the control itself, so bindings
 * inside it resolve against these properties.
 */
using System.Windows;
using System.Windows.Controls;
using Ookii.Dialogs.Wpf;

namespace IXRANEX.Lab
{
    public partial class FileBrowserControl : UserControl
    {
        public string SelectedPath
        {
            get { return (string)GetValue(SelectedPathProperty); }
            set { SetValue(SelectedPathProperty, value); }
        }

        public static readonly DependencyProperty SelectedPathProperty =
            DependencyProperty.Register("SelectedPath", typeof(string), typeof(FileBrowserControl),
                new PropertyMetadata(string.Empty));

        public string Extension
        {
            get { return (string)GetValue(ExtensionProperty); }
            set { SetValue(ExtensionProperty, value); }
        }

        public static readonly DependencyProperty ExtensionProperty =
            DependencyProperty.Register("Extension", typeof(string), typeof(FileBrowserControl),
                new PropertyMetadata(string.Empty));

        public string Filter
        {
            get { return (string)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        public static readonly DependencyProperty FilterProperty =
            DependencyProperty.Register("Filter", typeof(string), typeof(FileBrowserControl),
                new PropertyMetadata(string.Empty));

        public string InitialDirectory
        {
            get { return (string)GetValue(InitialDirectoryProperty); }
            set { SetValue(InitialDirectoryProperty, value); }
        }

        /// <summary>
        /// Defaults to null, whereas the other three properties default to an empty string.
        /// </summary>
        public static readonly DependencyProperty InitialDirectoryProperty =
            DependencyProperty.Register("InitialDirectory", typeof(string), typeof(FileBrowserControl), new PropertyMetadata(null));

        public FileBrowserControl()
        {
            InitializeComponent();
            root.DataContext = this;
        }

        private void ButtonBrowse_Click(object sender, RoutedEventArgs e)
        {
            var fileDialog = new VistaOpenFileDialog
            {
                DefaultExt = Extension, Filter = Filter, InitialDirectory = InitialDirectory
            };
            var result = fileDialog.ShowDialog();

            // ShowDialog returns a nullable bool whose Value is true only when the user confirmed,
            // so cancelling leaves the text box and SelectedPath as they were.
            if (result.Value)
            {
                textBoxPath.Text = fileDialog.FileName;
                SelectedPath = fileDialog.FileName;
            }
        }
    }
}
