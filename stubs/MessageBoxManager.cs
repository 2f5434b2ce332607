// Stand-in for MessageBoxManager, the outside library that renames the buttons of the next
// message box. Mono's message box is a Windows Forms form of its own, so while registered a
// timer looks for that form among the open forms and renames its buttons; with SetHelpToAbort its
// Help button is replaced by one that closes the box with DialogResult.Abort.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    /// <summary>
    /// Captions for the buttons of the message boxes shown while registered.
    /// </summary>
    public static class MessageBoxManager
    {
        public static string OK = "OK";
        public static string Cancel = "Cancel";
        public static string Abort = "Abort";
        public static string Retry = "Retry";
        public static string Ignore = "Ignore";
        public static string Yes = "Yes";
        public static string No = "No";
        public static string Help = "Help";

        /// <summary>
        /// When true, the Help button closes the box with DialogResult.Abort.
        /// </summary>
        public static bool SetHelpToAbort = false;

        private static Timer timer;
        private static readonly HashSet<Form> renamed = new HashSet<Form>();

        /// <summary>
        /// Starts renaming the buttons of the message boxes that open, on this thread.
        /// </summary>
        public static void Register()
        {
            if (timer != null)
                throw new NotSupportedException("The manager is registered already");
            timer = new Timer { Interval = 10 };
            timer.Tick += (sender, e) => RenameOpenMessageBoxes();
            timer.Start();
        }

        public static void Unregister()
        {
            if (timer != null)
            {
                timer.Dispose();
                timer = null;
            }
            renamed.Clear();
        }

        private static void RenameOpenMessageBoxes()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name != "MessageBoxForm" || renamed.Contains(form))
                    continue;
                renamed.Add(form);
                foreach (var button in form.Controls.OfType<Button>().ToList())
                {
                    switch (button.Text)
                    {
                        case "OK": button.Text = OK; break;
                        case "Cancel": button.Text = Cancel; break;
                        case "Abort": button.Text = Abort; break;
                        case "Retry": button.Text = Retry; break;
                        case "Ignore": button.Text = Ignore; break;
                        case "Yes": button.Text = Yes; break;
                        case "No": button.Text = No; break;
                        case "Help":
                            button.Text = Help;
                            if (SetHelpToAbort)
                                ReplaceWithAbortButton(form, button);
                            break;
                    }
                }
            }
        }

        private static void ReplaceWithAbortButton(Form form, Button help)
        {
            var abort = new Button { Text = Help, Bounds = help.Bounds, TabIndex = help.TabIndex };
            abort.Click += (sender, e) =>
            {
                form.DialogResult = DialogResult.Abort;
                form.Close();
            };
            help.Visible = false;
            form.Controls.Add(abort);
        }
    }
}
