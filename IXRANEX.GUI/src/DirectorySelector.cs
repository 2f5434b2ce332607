using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Ookii.Dialogs.Wpf;

namespace IXRANEX.GUI
{
    /// <summary>
    /// Control that allows user to select directory, good for image
    /// or other file folders
    /// </summary>
    public class DirectorySelector : UserControl
    {
        #region Data
        private Panel panel;
        private Button buttonBrowse;
        private TextBox textBox;

        /// <summary>
        /// Delegate for events being raised containing the new directory
        /// </summary>
        /// <param name="sender">This object</param>
        public delegate void DirectoryChangedHandler(DirectorySelector sender);

        /// <summary>
        /// Raised when a new directory is selected
        /// </summary>
        public event DirectoryChangedHandler DirectoryChanged;

        private string initialText = "(No Directory Selected)";
        #endregion

        #region Construction
        /// <summary>
        /// Constructs the Directory Select control
        /// </summary>
        public DirectorySelector()
        {
            initialText = "(No Directory Selected)";
            InitializeComponent();
            textBox.Text = initialText;
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Get the currently selected directory. This is an empty string
        /// if no directory is selected.
        /// </summary>
        public string Directory
        {
            get
            {
                // The placeholder text means nothing is selected, so an empty string is returned
                // for it.
                if (textBox.Text != initialText)
                    return textBox.Text;
                return "";
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Inheritors may wish to override this to take action when a directory
        /// changes, instead of, or in addition to, using the DirectoryChangedEvents
        /// </summary>
        protected virtual void OnDirectoryChanged()
        {
            if (DirectoryChanged != null)
                DirectoryChanged(this);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel = new System.Windows.Forms.Panel();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBox = new System.Windows.Forms.TextBox();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Controls.Add(this.buttonBrowse);
            this.panel.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel.Location = new System.Drawing.Point(208, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(72, 23);
            this.panel.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonBrowse.Location = new System.Drawing.Point(8, 0);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(64, 23);
            this.buttonBrowse.TabIndex = 0;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBox
            // 
            this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.Size = new System.Drawing.Size(208, 13);
            this.textBox.TabIndex = 1;
            // 
            // DirectorySelector
            // 
            this.Controls.Add(this.textBox);
            this.Controls.Add(this.panel);
            this.Name = "DirectorySelector";
            this.Size = new System.Drawing.Size(280, 23);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Event Delegation
        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            VistaFolderBrowserDialog dlg = new VistaFolderBrowserDialog();
            dlg.Description = "Select Image Directory";

            // DirectoryChanged fires only when the dialog is confirmed.
            if ((bool)dlg.ShowDialog())
            {
                textBox.Text = dlg.SelectedPath;
                OnDirectoryChanged();
            }
        }
        #endregion
    }
}
