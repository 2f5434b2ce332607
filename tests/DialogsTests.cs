/*
 * Drives the application's dialogs, its message box, its directory selector and its file and
 * folder property editors as a user would, and checks what each one returns. WinFormsHelper
 * supplies Find to look up a control by name, All to list a form's controls, and Answer and Click
 * to queue an action for a form that is about to be shown. Every modal call is preceded by the
 * Answer or Click that closes it, because ShowDialog and Show block until their form is closed.
 * Settings and Context stand in for the object and descriptor context a property grid would pass
 * to an editor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXRANEX.GUI;
using Xunit;
using static IXRANEX.Tests.WinFormsHelper;

namespace IXRANEX.Tests
{
    public class DialogsTests
    {
        [Fact]
        public void AuditTrailDialogShowsTheChangeAndReturnsTheCause()
        {
            // A UTC time is used so the label check below has to go through ToLocalTime, which
            // shows that the dialog displays the change time converted to local time.
            var time = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            using (var dialog = new AuditTrailDialog("Gain", time, "anna", "1", "2"))
            {
                Assert.Equal("Gain", Find<Label>(dialog, "labelParameterText").Text);
                Assert.Equal(time.ToLocalTime().ToString(), Find<Label>(dialog, "labelTimeText").Text);
                Assert.Equal("anna", Find<Label>(dialog, "labelUserText").Text);
                Assert.Equal("1", Find<Label>(dialog, "labelPreviousValueText").Text);
                Assert.Equal("2", Find<Label>(dialog, "labelNewValueText").Text);

                Answer(f => f == dialog, f =>
                {
                    Find<TextBox>(f, "textBoxCauseOfChange").Text = "calibration";
                    Find<Button>(f, "buttonOk").PerformClick();
                });
                // The queued answer types a cause and presses OK inside the modal loop, so
                // ShowDialog returns OK and CauseOfChange holds the typed text.
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal("calibration", dialog.CauseOfChange);
            }
            using (var dialog = new AuditTrailDialog("Gain", time, "anna", "1", "2"))
            {
                Answer(f => f == dialog, f =>
                {
                    Find<TextBox>(f, "textBoxCauseOfChange").Text = "typed";
                    Find<Button>(f, "buttonCancel").PerformClick();
                });
                // Text is typed in this dialog too, but Cancel is pressed, so CauseOfChange stays
                // null and the typed text is dropped.
                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Assert.Null(dialog.CauseOfChange);
            }
        }

        [Fact]
        public void TextInputDialogPromptsAndGrows()
        {
            using (var dialog = new TextInputDialog("Name", "Enter a name:", "default"))
            {
                Assert.Equal("Name", dialog.Text);
                Assert.Equal("Enter a name:", Find<Label>(dialog, "label").Text);
                Answer(f => f == dialog, f =>
                {
                    Find<TextBox>(f, "textBox").Text = "typed";
                    ((Button)f.AcceptButton).PerformClick();
                });
                Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                Assert.Equal("typed", dialog.Value);

                // Switching to multiline also makes the text box accept Return, so Enter starts a
                // new line instead of pressing the accept button.
                dialog.Multiline = true;
                Assert.True(Find<TextBox>(dialog, "textBox").AcceptsReturn);
                var label = Find<Label>(dialog, "label");
                var box = Find<TextBox>(dialog, "textBox");
                // The box grows to five label heights, so the dialog grows by five label heights
                // minus the box's old height. For example, with a 13 pixel label and a 20 pixel
                // box the dialog grows by 65 − 20 = 45 pixels.
                int height = dialog.Height, expected = height + label.Height * 5 - box.Height;
                dialog.ExpandToAllowNumLines = 5;
                Assert.Equal(expected, dialog.Height);
                Assert.True(dialog.Height > height);
                Assert.Equal(5, dialog.ExpandToAllowNumLines);
            }
        }

        [Fact]
        public void MessageBoxVMReturnsTheCaptionPressed()
        {
            // The press is queued before Show because Show blocks until a button closes the form.
            // Show returns the caption of the button that was pressed, and this is checked for one
            // to four buttons.
            Click("MessageBoxForm", "Keep");
            Assert.Equal("Keep", MessageBoxVM.Show("text", "caption", new[] { "Keep" }));

            Click("MessageBoxForm", "Second");
            Assert.Equal("Second", MessageBoxVM.Show("text", "caption", new[] { "First", "Second" }));

            Click("MessageBoxForm", "Third");
            Assert.Equal("Third", MessageBoxVM.Show("text", "caption", new[] { "First", "Second", "Third" }));

            Click("MessageBoxForm", "Fourth");
            Assert.Equal("Fourth", MessageBoxVM.Show("text", "caption", new[] { "First", "Second", "Third", "Fourth" }));

            // Only one to four captions are accepted: an empty array or five captions throw out of
            // range, and a null array throws ArgumentNullException.
            Assert.Throws<ArgumentOutOfRangeException>(() => MessageBoxVM.Show("text", "caption", new string[0]));
            Assert.Throws<ArgumentOutOfRangeException>(() => MessageBoxVM.Show("text", "caption", new[] { "1", "2", "3", "4", "5" }));
            Assert.Throws<ArgumentNullException>(() => MessageBoxVM.Show("text", "caption", null));
        }

        [Fact]
        public void DirectorySelectorRaisesDirectoryChangedWhenChosen()
        {
            using (var form = new Form())
            {
                var selector = new DirectorySelector();
                form.Controls.Add(selector);
                // The selector is hosted in a shown form before Browse is pressed, and its
                // Directory starts as an empty string.
                form.Show();
                Assert.Equal("", selector.Directory);
                int changes = 0;
                selector.DirectoryChanged += s => changes++;

                // Cancelling the browse dialog must neither raise DirectoryChanged nor change
                // Directory.
                Answer(f => f.GetType().Name == "DialogForm", f => ((Button)f.CancelButton).PerformClick());
                Find<Button>(selector, "buttonBrowse").PerformClick();
                Assert.Equal(0, changes);
                Assert.Equal("", selector.Directory);

                Answer(f => f.GetType().Name == "DialogForm", f =>
                {
                    // Choosing the first node of the dialog's tree and accepting raises
                    // DirectoryChanged exactly once and gives Directory a non-empty path.
                    var tree = All(f).OfType<TreeView>().First();
                    tree.SelectedNode = tree.Nodes[0];
                    ((Button)f.AcceptButton).PerformClick();
                });
                Find<Button>(selector, "buttonBrowse").PerformClick();
                Assert.Equal(1, changes);
                Assert.NotEqual("", selector.Directory);
            }
        }

        /// <summary>
        /// The attributes on these properties tell the editors which dialog to open, which filter
        /// to use and which folder to start in. FromRoot has no Editor attribute and is only passed
        /// straight to SetupDialog.
        /// </summary>
        public class Settings
        {
            [Editor(typeof(GenericFileNameEditor), typeof(UITypeEditor))]
            [FileDialogFilter("Images|*.png")]
            [FileDialogInitialDirectory(PrivovioCommonFoldersType.UserPath)]
            public string Input { get; set; }

            [Editor(typeof(GenericFileNameEditor), typeof(UITypeEditor))]
            [SaveFile]
            public string Output { get; set; }

            [Editor(typeof(GenericFolderEditor), typeof(UITypeEditor))]
            public string Folder { get; set; }

            [FileDialogInitialDirectory("/")]
            public string FromRoot { get; set; }
        }

        /// <summary>
        /// A minimal editor context: it has no container and no services, and it agrees to every
        /// change. The descriptor is looked up by property name, so a name the type lacks leaves
        /// PropertyDescriptor null.
        /// </summary>
        private class Context : ITypeDescriptorContext, IServiceProvider
        {
            public Context(object instance, string property)
            {
                Instance = instance;
                PropertyDescriptor = TypeDescriptor.GetProperties(instance)[property];
            }
            public IContainer Container { get { return null; } }
            public object Instance { get; private set; }
            public PropertyDescriptor PropertyDescriptor { get; private set; }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            public object GetService(Type serviceType) { return null; }
        }

        /// <summary>
        /// Calls SetupDialog from a derived class, so the test can see the dialog an editor builds
        /// without showing it.
        /// </summary>
        private class Editor : GenericFileNameEditor
        {
            public FileDialog Setup(ITypeDescriptorContext context, object value) { return SetupDialog(context, value); }
        }

        [Fact]
        public void FileNameEditorsChooseTheirDialogFromAttributes()
        {
            var settings = new Settings();
            var editor = new Editor();
            using (var dialog = editor.Setup(new Context(settings, "Input"), "a.png"))
            {
                // Input has no SaveFile attribute, so it gets an open dialog. Its filter comes
                // from the attribute, the UserPath folder type resolves to UserFolder, and the
                // current value becomes the preselected file name.
                Assert.IsType<OpenFileDialog>(dialog);
                Assert.Equal("Images|*.png", dialog.Filter);
                Assert.Equal(PrivovioCommonFolders.UserFolder, dialog.InitialDirectory);
                Assert.Equal("a.png", dialog.FileName);
            }
            // The SaveFile attribute switches the editor to a save dialog, and an initial
            // directory given as a string is used as it stands.
            Assert.IsType<SaveFileDialog>(editor.Setup(new Context(settings, "Output"), null));
            Assert.Equal("/", editor.Setup(new Context(settings, "FromRoot"), null).InitialDirectory);

            // Through the property grid's editor: a cancelled dialog keeps the value, a
            // confirmed one gives the chosen file.
            var context = new Context(settings, "Output");
            // The grid finds this editor through the property's Editor attribute and opens it
            // modally.
            var gridEditor = (UITypeEditor)context.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            Assert.Equal(UITypeEditorEditStyle.Modal, gridEditor.GetEditStyle(context));
            Answer(f => f.GetType().Name == "DialogForm", f => ((Button)f.CancelButton).PerformClick());
            Assert.Equal("old.txt", gridEditor.EditValue(context, context, "old.txt"));

            // A unique name in the temp folder keeps runs from colliding with one another or with
            // existing files.
            string chosen = Path.Combine(Path.GetTempPath(), "ixranex-" + Guid.NewGuid() + ".txt");
            Answer(f => f.GetType().Name == "DialogForm", f =>
            {
                // The name is typed into the dialog's visible editable combo box, and OK is then
                // pressed, so EditValue returns that path in place of old.txt.
                All(f).OfType<ComboBox>().First(c => c.Visible && c.DropDownStyle == ComboBoxStyle.DropDown).Text = chosen;
                ((Button)f.AcceptButton).PerformClick();
            });
            Assert.Equal(chosen, gridEditor.EditValue(context, context, "old.txt"));

            var folderContext = new Context(settings, "Folder");
            var folderEditor = (UITypeEditor)folderContext.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
            Answer(f => f.GetType().Name == "DialogForm", f => ((Button)f.CancelButton).PerformClick());
            // The folder editor behaves like the file editor: when its dialog is cancelled, the
            // value passed in comes back unchanged.
            Assert.Equal("kept", folderEditor.EditValue(folderContext, folderContext, "kept"));

            // Without a context the base editors hand the value back unchanged.
            Assert.Equal("keep.txt", gridEditor.EditValue(null, null, "keep.txt"));
            Assert.Equal("keep", folderEditor.EditValue(null, null, "keep"));
        }
    }
}
