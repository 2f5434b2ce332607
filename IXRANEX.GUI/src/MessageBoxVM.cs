using System;
using System.Windows.Forms;

namespace IXRANEX.GUI
{
	/// <summary>
	/// MessageBoxVM class containing methods for showing a message box
	/// similar to MessageBox, but with customizable buttons names.
	/// </summary>
	public static class MessageBoxVM
	{
		/// <overloads>Shows a message box with custom buttons.</overloads>
		/// <summary>
		/// Shows a message box with custom buttons.
		/// To make this message box run interactive, this function can overlook the owner of the messagebox.
		/// </summary>
		/// <param name="text">Specifies the text to display.</param>
		/// <param name="caption">Specifies the caption of the dialog box.</param>
		/// <param name="buttons">Custom button names to use. Where buttons[0] is used for Yes, buttons[1] is used for No and buttons[2] is used for Cancel.
		/// Maximum number of button names should be 3.</param>
		/// <returns>one of the buttons names you have pressed.</returns>

		public static string Show(string text, string caption, string[] buttons)
		{
			return Show(null, text, caption, buttons, MessageBoxIcon.None);
		}
  
		/// <summary>
		/// Shows a message box with custom buttons, owned by the specified owner.
		/// </summary>
		/// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the message box.</param>
		/// <param name="text">Specifies the text to display.</param>
		/// <param name="caption">Specifies the caption of the dialog box.</param>
		/// <param name="buttons">Custom button names to use. Where buttons[0] is used for Yes, buttons[1] is used for No and buttons[2] is used for Cancel.
		/// Maximum number of button names should be 3.</param>
		/// <returns>one of the buttons names you have pressed.</returns>
		public static string Show(IWin32Window owner, string text, string caption, string[] buttons)
		{
			return Show(owner, text, caption, buttons, MessageBoxIcon.None);
		}

		/// <summary>
		/// To make this message box run interactive, this function also overlooks the owner of the messagebox.
		/// </summary>
		/// <param name="text">Specifies the text to display.</param>
		/// <param name="caption">Specifies the caption of the dialog box.</param>
		/// <param name="buttons">Custom button names to use. Where buttons[0] is used for Yes, buttons[1] is used for No and buttons[2] is used for Cancel.
		/// Maximum number of button names should be 3.</param>
		/// <param name="icon">Icon to display.</param>
		/// <returns>one of the buttons names you have pressed.</returns>
		public static string Show(string text, string caption, string[] buttons, MessageBoxIcon icon)
		{
			return Show(null, text, caption, buttons, icon);
		}

		/// <summary>
		/// Shows a message box with custom buttons, owned by the specified owner And an icon displayed.
		/// </summary>
		/// <param name="owner">Any object that implements System.Windows.Forms.IWin32Window that represents the top-level window that will own the message box.</param>
		/// <param name="text">Specifies the text to display.</param>
		/// <param name="caption">Specifies the caption of the dialog box.</param>
		/// <param name="buttons">Custom button names to use. Where buttons[0] is used for Yes, buttons[1] is used for No and buttons[2] is used for Cancel.
		/// Maximum number of button names should be 3.</param>
		/// <param name="icon">Icon to display.</param>
		/// <returns>one of the buttons names you have pressed.</returns>
		public static string Show(IWin32Window owner, string text, string caption, string[] buttons, MessageBoxIcon icon)
		{
			// Shows a standard MessageBox with its button captions replaced through
			// MessageBoxManager, and returns the caption of the chosen button instead of a
			// DialogResult.
			if (buttons == null)
				throw new ArgumentNullException ("buttons");

			// Up to four captions are accepted, though the doc text above mentions three; the
			// fourth needs the help button.
			if (buttons.Length < 1 || buttons.Length > 4)
				throw new ArgumentOutOfRangeException ("buttons", buttons.Length, "The length of the buttons array should be minimum 1 and maximum 4");

			bool setHelp = false;
			MessageBoxButtons mbbMessageBoxButton = MessageBoxButtons.OK;
			switch (buttons.Length)
			{
				case 1:
					mbbMessageBoxButton = MessageBoxButtons.OK;
					MessageBoxManager.OK = buttons[0];
					break;
				case 2:
					mbbMessageBoxButton = MessageBoxButtons.YesNo;
					MessageBoxManager.Yes = buttons[0];
					MessageBoxManager.No = buttons[1];
					break;
				case 3:
					mbbMessageBoxButton = MessageBoxButtons.YesNoCancel;
					MessageBoxManager.Yes = buttons[0];
					MessageBoxManager.No = buttons[1];
					MessageBoxManager.Cancel = buttons[2];
					break;
				// Four captions use YesNoCancel plus the help button, which MessageBoxManager is
				// told to treat as Abort so its click closes the box.
				case 4:
					mbbMessageBoxButton = MessageBoxButtons.YesNoCancel;
					MessageBoxManager.Yes = buttons[0];
					MessageBoxManager.No = buttons[1];
					MessageBoxManager.Cancel = buttons[2];
					MessageBoxManager.Help = buttons[3];
					setHelp = true;
					break;
			}

			MessageBoxManager.SetHelpToAbort = setHelp;
			// The captions are applied only while registered, and they are shared static state, so
			// registration must wrap just this one MessageBox call.
			MessageBoxManager.Register();
			DialogResult dr = DialogResult.None;
			if (setHelp)
			{
				// This overload, given a help file path, shows the help button that carries the
				// fourth caption.
				dr = MessageBox.Show(owner, text, caption, mbbMessageBoxButton, icon, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0, "");
			}
			else
			{
				dr = MessageBox.Show(owner, text, caption, mbbMessageBoxButton, icon, MessageBoxDefaultButton.Button1, (MessageBoxOptions)0);
			}
			MessageBoxManager.Unregister();


			// Maps the result back to the caption at the matching index; OK and Yes both come from
			// the first caption.
			if (dr == DialogResult.OK || dr == DialogResult.Yes)
				return buttons[0];
			if (dr == DialogResult.No)
				return buttons[1];
			if (dr == DialogResult.Cancel)
				return buttons[2];
			if (dr == DialogResult.Abort)
				return buttons[3];
			// Any other result, such as closing from the title bar, returns the DialogResult name
			// rather than a caption.
			return dr.ToString();
		}
	}
}
