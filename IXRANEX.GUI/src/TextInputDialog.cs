/*
 * Prompts for a single line of text, or several lines when Multiline is set. The constructor fills
 * in the caption, the prompt label and the default text. The caller may then set Multiline and
 * ExpandToAllowNumLines before showing the form, and reads Value after it closes. OK and Cancel
 * carry the matching DialogResult and are the form's AcceptButton and CancelButton, so Enter and
 * Escape also close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
  /// <summary>
  /// Displays a simple dialog requesting text input.
  /// </summary>
  public class TextInputDialog : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Panel panelAll;
    private System.Windows.Forms.Panel panelButtons;
    private System.Windows.Forms.Panel panelButtonCancel;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOk;
    private System.Windows.Forms.Panel panelLabel;
    private System.Windows.Forms.Panel panelTextBox;
    private System.Windows.Forms.Label label;
    private System.Windows.Forms.TextBox textBox;
    private System.Windows.Forms.Panel panelButtonOk;
    private Panel panelText;
    private int numLinesToDisplay = 1;

    /// <summary>
    /// Create a new instance of <c>TextInputDialog</c>.
    /// </summary>
    /// <param name="caption">The dialog caption.</param>
    /// <param name="labelText">The text label to prompt the user.</param>
    /// <param name="textBoxText">The default text for the text box.</param>
    public TextInputDialog(string caption, string labelText, string textBoxText)
    {
      InitializeComponent();

      this.Icon = null;
      this.Text = caption;
      this.label.Text = labelText;
      this.textBox.Text = textBoxText;
    }

    public bool Multiline
    {
      get
      {
        return textBox.Multiline;
      }
      set
      {
        textBox.Multiline = value;
        // Without AcceptsReturn, Enter in a multiline box would press the OK accept button instead
        // of starting a new line.
        textBox.AcceptsReturn = value;
      }
    }

    public int ExpandToAllowNumLines
    {
      get { return numLinesToDisplay; }
      set
      {
        numLinesToDisplay = value;
        // Grows the form by the gap between the wanted height and the text box's current height.
        // For example, with label 20, box 20 and value 3, the gap is 60 - 20 = 40 pixels. A value
        // of 0 gives a negative gap and shrinks the form.
        var curExpandedHeight = label.Height*value;
        var diff = curExpandedHeight - textBox.Height;
        this.Height += diff;
      }
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }

    /// <summary>
    /// Retrieves the value input into the dialog's text box.
    /// </summary>
    public string Value
    {
      get
      {
        return textBox.Text;
      }
    }

    private void InitializeComponent()
    {
      this.panelAll = new System.Windows.Forms.Panel();
      this.panelText = new System.Windows.Forms.Panel();
      this.panelLabel = new System.Windows.Forms.Panel();
      this.label = new System.Windows.Forms.Label();
      this.panelTextBox = new System.Windows.Forms.Panel();
      this.textBox = new System.Windows.Forms.TextBox();
      this.panelButtons = new System.Windows.Forms.Panel();
      this.panelButtonOk = new System.Windows.Forms.Panel();
      this.buttonOk = new System.Windows.Forms.Button();
      this.panelButtonCancel = new System.Windows.Forms.Panel();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.panelAll.SuspendLayout();
      this.panelText.SuspendLayout();
      this.panelLabel.SuspendLayout();
      this.panelTextBox.SuspendLayout();
      this.panelButtons.SuspendLayout();
      this.panelButtonOk.SuspendLayout();
      this.panelButtonCancel.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelAll
      // 
      this.panelAll.Controls.Add(this.panelText);
      this.panelAll.Controls.Add(this.panelButtons);
      this.panelAll.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelAll.Location = new System.Drawing.Point(0, 0);
      this.panelAll.Name = "panelAll";
      this.panelAll.Padding = new System.Windows.Forms.Padding(5);
      this.panelAll.Size = new System.Drawing.Size(354, 66);
      this.panelAll.TabIndex = 0;
      // 
      // panelText
      // 
      this.panelText.Controls.Add(this.panelLabel);
      this.panelText.Controls.Add(this.panelTextBox);
      this.panelText.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelText.Location = new System.Drawing.Point(5, 5);
      this.panelText.Name = "panelText";
      this.panelText.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
      this.panelText.Size = new System.Drawing.Size(344, 32);
      this.panelText.TabIndex = 0;
      // 
      // panelLabel
      // 
      this.panelLabel.Controls.Add(this.label);
      this.panelLabel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelLabel.Location = new System.Drawing.Point(0, 0);
      this.panelLabel.Name = "panelLabel";
      this.panelLabel.Size = new System.Drawing.Size(80, 27);
      this.panelLabel.TabIndex = 2;
      // 
      // label
      // 
      this.label.Dock = System.Windows.Forms.DockStyle.Top;
      this.label.Location = new System.Drawing.Point(0, 0);
      this.label.Name = "label";
      this.label.Size = new System.Drawing.Size(80, 20);
      this.label.TabIndex = 0;
      this.label.Text = "label1";
      this.label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // panelTextBox
      // 
      this.panelTextBox.Controls.Add(this.textBox);
      this.panelTextBox.Dock = System.Windows.Forms.DockStyle.Right;
      this.panelTextBox.Location = new System.Drawing.Point(80, 0);
      this.panelTextBox.Name = "panelTextBox";
      this.panelTextBox.Size = new System.Drawing.Size(264, 27);
      this.panelTextBox.TabIndex = 0;
      // 
      // textBox
      // 
      this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left))));
      this.textBox.Location = new System.Drawing.Point(0, 0);
      this.textBox.Name = "textBox";
      this.textBox.Size = new System.Drawing.Size(264, 20);
      this.textBox.TabIndex = 0;
      this.textBox.Text = "textBox1";
      // 
      // panelButtons
      // 
      this.panelButtons.Controls.Add(this.panelButtonOk);
      this.panelButtons.Controls.Add(this.panelButtonCancel);
      this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelButtons.Location = new System.Drawing.Point(5, 37);
      this.panelButtons.Name = "panelButtons";
      this.panelButtons.Size = new System.Drawing.Size(344, 24);
      this.panelButtons.TabIndex = 0;
      // 
      // panelButtonOk
      // 
      this.panelButtonOk.Controls.Add(this.buttonOk);
      this.panelButtonOk.Dock = System.Windows.Forms.DockStyle.Right;
      this.panelButtonOk.Location = new System.Drawing.Point(203, 0);
      this.panelButtonOk.Name = "panelButtonOk";
      this.panelButtonOk.Size = new System.Drawing.Size(72, 24);
      this.panelButtonOk.TabIndex = 2;
      // 
      // buttonOk
      // 
      this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
      this.buttonOk.Location = new System.Drawing.Point(8, 0);
      this.buttonOk.Name = "buttonOk";
      this.buttonOk.Size = new System.Drawing.Size(64, 24);
      this.buttonOk.TabIndex = 1;
      this.buttonOk.Text = "OK";
      // 
      // panelButtonCancel
      // 
      this.panelButtonCancel.Controls.Add(this.buttonCancel);
      this.panelButtonCancel.Dock = System.Windows.Forms.DockStyle.Right;
      this.panelButtonCancel.Location = new System.Drawing.Point(275, 0);
      this.panelButtonCancel.Name = "panelButtonCancel";
      this.panelButtonCancel.Size = new System.Drawing.Size(69, 24);
      this.panelButtonCancel.TabIndex = 1;
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
      this.buttonCancel.Location = new System.Drawing.Point(5, 0);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(64, 24);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Cancel";
      // 
      // TextInputDialog
      // 
      this.AcceptButton = this.buttonOk;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(354, 66);
      this.Controls.Add(this.panelAll);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "TextInputDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.panelAll.ResumeLayout(false);
      this.panelText.ResumeLayout(false);
      this.panelLabel.ResumeLayout(false);
      this.panelTextBox.ResumeLayout(false);
      this.panelTextBox.PerformLayout();
      this.panelButtons.ResumeLayout(false);
      this.panelButtonOk.ResumeLayout(false);
      this.panelButtonCancel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
