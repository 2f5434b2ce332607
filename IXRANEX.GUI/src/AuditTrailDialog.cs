/*
 * Shows one pending audit-trail change (parameter, time, user, previous and new value) in
 * read-only labels and collects a free-text cause of change. The caller builds the dialog with
 * these values, shows it modally and reads CauseOfChange after it closes. OK copies the text box
 * into the backing field, and Cancel leaves that field null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

namespace IXRANEX.GUI
{
	/// <summary>
	/// AuditTrailDialog asks for a cause of change if an Audit Trail entry is due.
	/// </summary>
	public class AuditTrailDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelAll;
		private System.Windows.Forms.Panel panelButtons;
			private System.Windows.Forms.Panel panelButtonCancel;
				private System.Windows.Forms.Button buttonCancel;
			private System.Windows.Forms.Panel panelButtonOk;
				private System.Windows.Forms.Button buttonOk;

		private System.Windows.Forms.Panel panelParameter;
			private System.Windows.Forms.Label labelParameter;
			private System.Windows.Forms.Label labelParameterText;
		private System.Windows.Forms.Panel panelTime;
			private System.Windows.Forms.Label labelTimeText;
			private System.Windows.Forms.Label labelTime;

		private System.Windows.Forms.Panel panelParameterPadding;
		private System.Windows.Forms.Panel panelTimePadding;
		private System.Windows.Forms.Panel panelPreviousValuePadding;
			private System.Windows.Forms.Panel panelPreviousValue;
				private System.Windows.Forms.Label labelPreviousValueText;
				private System.Windows.Forms.Label labelPreviousValue;
		private System.Windows.Forms.Panel panelNewValuePadded;
			private System.Windows.Forms.Panel panelNewValue;
				private System.Windows.Forms.Label labelNewValueText;
				private System.Windows.Forms.Label labelNewValue;
		private System.Windows.Forms.Panel panelUserPadded;
			private System.Windows.Forms.Panel panelUser;
				private System.Windows.Forms.Label labelUserText;
				private System.Windows.Forms.Label labelUser;
		private System.Windows.Forms.Panel panelBlackLine1;
		private System.Windows.Forms.Panel panelBlackLine2;
		private System.Windows.Forms.Panel panelCauseOfChange;
				private System.Windows.Forms.Label labelCauseOfChange;
				private System.Windows.Forms.TextBox textBoxCauseOfChange;
		private System.Windows.Forms.Panel panelBlackLine3;


		/// <summary>
		/// Written only by the OK handler, so it stays null if the dialog is cancelled.
		/// </summary>
		private string causeOfChange;

		public AuditTrailDialog(string parameter, DateTime time, string user, string previousValue, string newValue)
		{
			InitializeComponent();

			Icon = null;

			this.labelParameterText.Text = parameter;
			// ToLocalTime treats a value of unspecified kind as UTC and leaves a local one
			// unchanged, then formats it with the current culture.
			this.labelTimeText.Text = time.ToLocalTime().ToString();
			this.labelUserText.Text = user;
			this.labelPreviousValueText.Text = previousValue;
			this.labelNewValueText.Text = newValue;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
		}

		/// <summary>
		/// Docked controls are laid out from the last one added to the first, so
		/// panelParameterPadding, added last, sits at y=10, time follows at 45, a 3-pixel black
		/// line at 80, previous value at 83, and so on down to the cause panel at 194; changing the
		/// Add order reorders the rows.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelAll = new System.Windows.Forms.Panel();
			this.panelButtons = new System.Windows.Forms.Panel();
            this.panelButtonOk = new System.Windows.Forms.Panel();
            this.buttonOk = new System.Windows.Forms.Button();
            this.panelButtonCancel = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelParameter = new System.Windows.Forms.Panel();
            this.labelParameter = new System.Windows.Forms.Label();
            this.labelParameterText = new System.Windows.Forms.Label();
            this.panelTime = new System.Windows.Forms.Panel();
            this.labelTimeText = new System.Windows.Forms.Label();
            this.labelTime = new System.Windows.Forms.Label();
            this.panelParameterPadding = new System.Windows.Forms.Panel();
            this.panelTimePadding = new System.Windows.Forms.Panel();
            this.panelPreviousValuePadding = new System.Windows.Forms.Panel();
            this.panelPreviousValue = new System.Windows.Forms.Panel();
            this.labelPreviousValueText = new System.Windows.Forms.Label();
            this.labelPreviousValue = new System.Windows.Forms.Label();
            this.panelNewValuePadded = new System.Windows.Forms.Panel();
            this.panelNewValue = new System.Windows.Forms.Panel();
            this.labelNewValueText = new System.Windows.Forms.Label();
            this.labelNewValue = new System.Windows.Forms.Label();
            this.panelUserPadded = new System.Windows.Forms.Panel();
            this.panelUser = new System.Windows.Forms.Panel();
            this.labelUserText = new System.Windows.Forms.Label();
            this.labelUser = new System.Windows.Forms.Label();
            this.panelBlackLine1 = new System.Windows.Forms.Panel();
            this.panelBlackLine2 = new System.Windows.Forms.Panel();
            this.panelCauseOfChange = new System.Windows.Forms.Panel();
            this.labelCauseOfChange = new System.Windows.Forms.Label();
            this.textBoxCauseOfChange = new System.Windows.Forms.TextBox();
            this.panelBlackLine3 = new System.Windows.Forms.Panel();
            this.panelAll.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.panelButtonOk.SuspendLayout();
            this.panelButtonCancel.SuspendLayout();
            this.panelParameter.SuspendLayout();
            this.panelTime.SuspendLayout();
            this.panelParameterPadding.SuspendLayout();
            this.panelTimePadding.SuspendLayout();
            this.panelPreviousValuePadding.SuspendLayout();
            this.panelPreviousValue.SuspendLayout();
            this.panelNewValuePadded.SuspendLayout();
            this.panelNewValue.SuspendLayout();
            this.panelUserPadded.SuspendLayout();
            this.panelUser.SuspendLayout();
            this.panelCauseOfChange.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelAll
            // 
            this.panelAll.Controls.Add(this.panelCauseOfChange);
            this.panelAll.Controls.Add(this.panelBlackLine3);
            this.panelAll.Controls.Add(this.panelUserPadded);
            this.panelAll.Controls.Add(this.panelBlackLine2);
            this.panelAll.Controls.Add(this.panelNewValuePadded);
            this.panelAll.Controls.Add(this.panelPreviousValuePadding);
            this.panelAll.Controls.Add(this.panelButtons);
            this.panelAll.Controls.Add(this.panelBlackLine1);
            this.panelAll.Controls.Add(this.panelTimePadding);
            this.panelAll.Controls.Add(this.panelParameterPadding);
            this.panelAll.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelAll.DockPadding.All = 10;
            this.panelAll.Location = new System.Drawing.Point(0, 0);
            this.panelAll.Name = "panelAll";
            this.panelAll.Size = new System.Drawing.Size(490, 408);
            this.panelAll.TabIndex = 0;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.panelButtonOk);
            this.panelButtons.Controls.Add(this.panelButtonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(10, 374);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(470, 24);
            this.panelButtons.TabIndex = 0;
            // 
            // panelButtonOk
            // 
            this.panelButtonOk.Controls.Add(this.buttonOk);
            this.panelButtonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButtonOk.Location = new System.Drawing.Point(329, 0);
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
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // panelButtonCancel
            // 
            this.panelButtonCancel.Controls.Add(this.buttonCancel);
            this.panelButtonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButtonCancel.Location = new System.Drawing.Point(401, 0);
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
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panelParameter
            // 
            this.panelParameter.Controls.Add(this.labelParameterText);
            this.panelParameter.Controls.Add(this.labelParameter);
            this.panelParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelParameter.Location = new System.Drawing.Point(5, 5);
            this.panelParameter.Name = "panelParameter";
            this.panelParameter.Size = new System.Drawing.Size(460, 25);
            this.panelParameter.TabIndex = 2;
            // 
            // labelParameter
            // 
            this.labelParameter.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelParameter.Location = new System.Drawing.Point(0, 0);
            this.labelParameter.Name = "labelParameter";
            this.labelParameter.Size = new System.Drawing.Size(100, 25);
            this.labelParameter.TabIndex = 0;
            this.labelParameter.Text = "Parameter:";
            this.labelParameter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelParameterText
            // 
            this.labelParameterText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelParameterText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelParameterText.Location = new System.Drawing.Point(100, 0);
            this.labelParameterText.Name = "labelParameterText";
            this.labelParameterText.Size = new System.Drawing.Size(360, 25);
            this.labelParameterText.TabIndex = 1;
            this.labelParameterText.Text = "Parameter Name";
            this.labelParameterText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelTime
            // 
            this.panelTime.Controls.Add(this.labelTimeText);
            this.panelTime.Controls.Add(this.labelTime);
            this.panelTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTime.Location = new System.Drawing.Point(5, 5);
            this.panelTime.Name = "panelTime";
            this.panelTime.Size = new System.Drawing.Size(460, 25);
            this.panelTime.TabIndex = 3;
            // 
            // labelTimeText
            // 
            this.labelTimeText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelTimeText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTimeText.Location = new System.Drawing.Point(100, 0);
            this.labelTimeText.Name = "labelTimeText";
            this.labelTimeText.Size = new System.Drawing.Size(360, 25);
            this.labelTimeText.TabIndex = 1;
            this.labelTimeText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTime
            // 
            this.labelTime.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelTime.Location = new System.Drawing.Point(0, 0);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(100, 25);
            this.labelTime.TabIndex = 0;
            this.labelTime.Text = "Time:";
            this.labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelParameterPadding
            // 
            this.panelParameterPadding.Controls.Add(this.panelParameter);
            this.panelParameterPadding.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelParameterPadding.DockPadding.All = 5;
            this.panelParameterPadding.Location = new System.Drawing.Point(10, 10);
            this.panelParameterPadding.Name = "panelParameterPadding";
            this.panelParameterPadding.Size = new System.Drawing.Size(470, 35);
            this.panelParameterPadding.TabIndex = 4;
            // 
            // panelTimePadding
            // 
            this.panelTimePadding.Controls.Add(this.panelTime);
            this.panelTimePadding.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTimePadding.DockPadding.All = 5;
            this.panelTimePadding.Location = new System.Drawing.Point(10, 45);
            this.panelTimePadding.Name = "panelTimePadding";
            this.panelTimePadding.Size = new System.Drawing.Size(470, 35);
            this.panelTimePadding.TabIndex = 5;
            // 
            // panelPreviousValuePadding
            // 
            this.panelPreviousValuePadding.Controls.Add(this.panelPreviousValue);
            this.panelPreviousValuePadding.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPreviousValuePadding.DockPadding.All = 5;
            this.panelPreviousValuePadding.Location = new System.Drawing.Point(10, 83);
            this.panelPreviousValuePadding.Name = "panelPreviousValuePadding";
            this.panelPreviousValuePadding.Size = new System.Drawing.Size(470, 35);
            this.panelPreviousValuePadding.TabIndex = 6;
            // 
            // panelPreviousValue
            // 
            this.panelPreviousValue.Controls.Add(this.labelPreviousValueText);
            this.panelPreviousValue.Controls.Add(this.labelPreviousValue);
            this.panelPreviousValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelPreviousValue.Location = new System.Drawing.Point(5, 5);
            this.panelPreviousValue.Name = "panelPreviousValue";
            this.panelPreviousValue.Size = new System.Drawing.Size(460, 25);
            this.panelPreviousValue.TabIndex = 3;
            // 
            // labelPreviousValueText
            // 
            this.labelPreviousValueText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelPreviousValueText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPreviousValueText.Location = new System.Drawing.Point(100, 0);
            this.labelPreviousValueText.Name = "labelPreviousValueText";
            this.labelPreviousValueText.Size = new System.Drawing.Size(360, 25);
            this.labelPreviousValueText.TabIndex = 1;
            this.labelPreviousValueText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPreviousValue
            // 
            this.labelPreviousValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelPreviousValue.Location = new System.Drawing.Point(0, 0);
            this.labelPreviousValue.Name = "labelPreviousValue";
            this.labelPreviousValue.Size = new System.Drawing.Size(100, 25);
            this.labelPreviousValue.TabIndex = 0;
            this.labelPreviousValue.Text = "Previous Value:";
            this.labelPreviousValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelNewValuePadded
            // 
            this.panelNewValuePadded.Controls.Add(this.panelNewValue);
            this.panelNewValuePadded.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNewValuePadded.DockPadding.All = 5;
            this.panelNewValuePadded.Location = new System.Drawing.Point(10, 118);
            this.panelNewValuePadded.Name = "panelNewValuePadded";
            this.panelNewValuePadded.Size = new System.Drawing.Size(470, 35);
            this.panelNewValuePadded.TabIndex = 7;
            // 
            // panelNewValue
            // 
            this.panelNewValue.Controls.Add(this.labelNewValueText);
            this.panelNewValue.Controls.Add(this.labelNewValue);
            this.panelNewValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelNewValue.Location = new System.Drawing.Point(5, 5);
            this.panelNewValue.Name = "panelNewValue";
            this.panelNewValue.Size = new System.Drawing.Size(460, 25);
            this.panelNewValue.TabIndex = 3;
            // 
            // labelNewValueText
            // 
            this.labelNewValueText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelNewValueText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNewValueText.Location = new System.Drawing.Point(100, 0);
            this.labelNewValueText.Name = "labelNewValueText";
            this.labelNewValueText.Size = new System.Drawing.Size(360, 25);
            this.labelNewValueText.TabIndex = 1;
            this.labelNewValueText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelNewValue
            // 
            this.labelNewValue.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelNewValue.Location = new System.Drawing.Point(0, 0);
            this.labelNewValue.Name = "labelNewValue";
            this.labelNewValue.Size = new System.Drawing.Size(100, 25);
            this.labelNewValue.TabIndex = 0;
            this.labelNewValue.Text = "New Value:";
            this.labelNewValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelUserPadded
            // 
            this.panelUserPadded.Controls.Add(this.panelUser);
            this.panelUserPadded.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelUserPadded.DockPadding.All = 5;
            this.panelUserPadded.Location = new System.Drawing.Point(10, 156);
            this.panelUserPadded.Name = "panelUserPadded";
            this.panelUserPadded.Size = new System.Drawing.Size(470, 35);
            this.panelUserPadded.TabIndex = 8;
            // 
            // panelUser
            // 
            this.panelUser.Controls.Add(this.labelUserText);
            this.panelUser.Controls.Add(this.labelUser);
            this.panelUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUser.Location = new System.Drawing.Point(5, 5);
            this.panelUser.Name = "panelUser";
            this.panelUser.Size = new System.Drawing.Size(460, 25);
            this.panelUser.TabIndex = 3;
            // 
            // labelUserText
            // 
            this.labelUserText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelUserText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelUserText.Location = new System.Drawing.Point(100, 0);
            this.labelUserText.Name = "labelUserText";
            this.labelUserText.Size = new System.Drawing.Size(360, 25);
            this.labelUserText.TabIndex = 1;
            this.labelUserText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelUser
            // 
            this.labelUser.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelUser.Location = new System.Drawing.Point(0, 0);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(100, 25);
            this.labelUser.TabIndex = 0;
            this.labelUser.Text = "User:";
            this.labelUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelBlackLine1
            // 
            this.panelBlackLine1.BackColor = System.Drawing.Color.Black;
            this.panelBlackLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBlackLine1.DockPadding.All = 5;
            this.panelBlackLine1.Location = new System.Drawing.Point(10, 80);
            this.panelBlackLine1.Name = "panelBlackLine1";
            this.panelBlackLine1.Size = new System.Drawing.Size(470, 3);
            this.panelBlackLine1.TabIndex = 9;
            // 
            // panelBlackLine2
            // 
            this.panelBlackLine2.BackColor = System.Drawing.Color.Black;
            this.panelBlackLine2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBlackLine2.DockPadding.All = 5;
            this.panelBlackLine2.Location = new System.Drawing.Point(10, 153);
            this.panelBlackLine2.Name = "panelBlackLine2";
            this.panelBlackLine2.Size = new System.Drawing.Size(470, 3);
            this.panelBlackLine2.TabIndex = 10;
            // 
            // panelCauseOfChange
            // 
            this.panelCauseOfChange.Controls.Add(this.textBoxCauseOfChange);
            this.panelCauseOfChange.Controls.Add(this.labelCauseOfChange);
            this.panelCauseOfChange.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCauseOfChange.DockPadding.All = 5;
            this.panelCauseOfChange.Location = new System.Drawing.Point(10, 194);
            this.panelCauseOfChange.Name = "panelCauseOfChange";
            this.panelCauseOfChange.Size = new System.Drawing.Size(470, 168);
            this.panelCauseOfChange.TabIndex = 0;
            // 
            // labelCauseOfChange
            // 
            this.labelCauseOfChange.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCauseOfChange.Location = new System.Drawing.Point(5, 5);
            this.labelCauseOfChange.Name = "labelCauseOfChange";
            this.labelCauseOfChange.Size = new System.Drawing.Size(460, 25);
            this.labelCauseOfChange.TabIndex = 1;
            this.labelCauseOfChange.Text = "Cause of Change:";
            this.labelCauseOfChange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxCauseOfChange
            // 
            this.textBoxCauseOfChange.AutoSize = false;
            this.textBoxCauseOfChange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxCauseOfChange.Location = new System.Drawing.Point(5, 30);
            this.textBoxCauseOfChange.Multiline = true;
            this.textBoxCauseOfChange.Name = "textBoxCauseOfChange";
            this.textBoxCauseOfChange.Size = new System.Drawing.Size(460, 133);
            this.textBoxCauseOfChange.TabIndex = 0;
            this.textBoxCauseOfChange.Text = "";
            // 
            // panelBlackLine3
            // 
            this.panelBlackLine3.BackColor = System.Drawing.Color.Black;
            this.panelBlackLine3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBlackLine3.DockPadding.All = 5;
            this.panelBlackLine3.Location = new System.Drawing.Point(10, 191);
            this.panelBlackLine3.Name = "panelBlackLine3";
            this.panelBlackLine3.Size = new System.Drawing.Size(470, 3);
            this.panelBlackLine3.TabIndex = 12;
            // 
            // AuditTrailDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(490, 408);
            this.ControlBox = false;
            this.Controls.Add(this.panelAll);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AuditTrailDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Audit Trail";
            this.panelAll.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelButtonOk.ResumeLayout(false);
            this.panelButtonCancel.ResumeLayout(false);
            this.panelParameter.ResumeLayout(false);
            this.panelTime.ResumeLayout(false);
            this.panelParameterPadding.ResumeLayout(false);
            this.panelTimePadding.ResumeLayout(false);
            this.panelPreviousValuePadding.ResumeLayout(false);
            this.panelPreviousValue.ResumeLayout(false);
            this.panelNewValuePadded.ResumeLayout(false);
            this.panelNewValue.ResumeLayout(false);
            this.panelUserPadded.ResumeLayout(false);
            this.panelUser.ResumeLayout(false);
            this.panelCauseOfChange.ResumeLayout(false);
            this.ResumeLayout(false);
        }
	

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The text box is read only here, so CauseOfChange reflects the text at the moment OK
			// is pressed.
			this.causeOfChange = this.textBoxCauseOfChange.Text;
			this.DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		public string CauseOfChange
		{
			get
			{
				return this.causeOfChange;
			}
		}
	}
}
