using System.Drawing;
using System.Windows.Forms;

namespace ScenarioBuilder.Utils
{
    /// <summary>
    /// Every overload shows the box owned by a temporary 1x1 top-most form, so it appears above
    /// other windows even when called from code with no form at hand.
    /// </summary>
    public static class TopMostMessageBox
	{
		/// <summary>
		/// Show a Message box that is always on Top.

		/// There is no owner window given to the MessageBox so it cannot be modal, this does mean however that it is top most
		/// but does not stop the user from interacting with the owner form. This is not normally a problem as this function
		/// is generally for error handling etc on Multethreaded apps or Apps that need to log events and alert the user of which
		/// the user should interact with the message box.
		/// </summary>
		public static DialogResult Show(string message)
		{
			return Show(message, string.Empty, MessageBoxButtons.OK);
		}
		/// <summary>
		/// Show a Message box that is always on Top.
		/// 
		/// There is no owner window given to the MessageBox so it cannot be modal, this does mean however that it is top most
		/// but does not stop the user from interacting with the owner form. This is not normally a problem as this function
		/// is generally for error handling etc on Multethreaded apps or Apps that need to log events and alert the user of which
		/// the user should interact with the message box.
		/// </summary>
		public static DialogResult Show(string message, string title)
		{
			return Show(message, title, MessageBoxButtons.OK);
		}

		/// <summary>
		/// Show a Message box that is always on Top.

		/// There is no owner window given to the MessageBox so it cannot be modal, this does mean however that it is top most
		/// but does not stop the user from interacting with the owner form. This is not normally a problem as this function
		/// is generally for error handling etc on Multethreaded apps or Apps that need to log events and alert the user of which
		/// the user should interact with the message box.
		/// </summary>
		public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
		{
			// The temporary form exists only to be the owner of the message box. It is created per
			// call and disposed once the box closes.
			Form TopMostForm = new Form();

			// Create a Form with no size so it is off screen and not seen by the user
			// Set the form Size and Position 
			TopMostForm.Size = new Size(1, 1);
			TopMostForm.StartPosition = FormStartPosition.Manual;
			Rectangle rect = SystemInformation.VirtualScreen;
			// The form is placed just past the virtual screen's extents so the 1x1 owner does not
			// show on any monitor.
			TopMostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
			// Show the form and make sure it stays on top
			// By using BringToFront and TopMost we ensure all windows of the application and other windows will appear behind these forms
			TopMostForm.Show();
			TopMostForm.Focus();
			TopMostForm.BringToFront();
			// TopMost is set after Show, once the window exists, so the owner and the box it owns
			// sit above other windows.
			TopMostForm.TopMost = true; //this is the important line

			// Show the MessageBox with TopMostForm as a dummy owner so that is always on top
			// There is no owner window given to the MessageBox so it cannot be modal, this does mean however that it is top most
			// but does not stop the user from interacting with the owner form. This is not normally a problem as this function
			// is generally for error handling etc on Multethreaded apps or Apps that need to log events and alert the user of which
			// the user should interact with the message box.
			DialogResult Result = MessageBox.Show(TopMostForm, message, title, buttons);

			// MessageBox.Show blocks until the user answers, so the owner is disposed only after
			// the box has closed.
			TopMostForm.Dispose();

			return Result;

		}

		/// <summary>
		/// Show a Message box that is always on Top.
		/// 
		/// There is no owner window given to the MessageBox so it cannot be modal, this does mean however that it is top most
		/// but does not stop the user from interacting with the owner form. This is not normally a problem as this function
		/// is generally for error handling etc on Multethreaded apps or Apps that need to log events and alert the user of which
		/// the user should interact with the message box.
		/// </summary>
		public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icons)
		{
			// This does the same as the three-argument overload, and also passes the icon through.
			Form TopMostForm = new Form();

			// Create a Form with no size so it is off screen and not seen by the user
			// Set the form Size and Position 
			TopMostForm.Size = new Size(1, 1);
			TopMostForm.StartPosition = FormStartPosition.Manual;
			Rectangle rect = SystemInformation.VirtualScreen;
			TopMostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
			// Show the form and make sure it stays on top
			// By using BringToFront and TopMost we ensure all windows of the application and other windows will appear behind these forms
			TopMostForm.Show();
			TopMostForm.Focus();
			TopMostForm.BringToFront();
			TopMostForm.TopMost = true; //this is the important line

			// Show the MessageBox with TopMostForm as a dummy owner so that is always on top
			// There is no owner window given to the MessageBox so it cannot be modal, this does mean however that it is top most
			// but does not stop the user from interacting with the owner form. This is not normally a problem as this function
			// is generally for error handling etc on Multethreaded apps or Apps that need to log events and alert the user of which
			// the user should interact with the message box.
			DialogResult Result = MessageBox.Show(TopMostForm, message, title, buttons, icons);

			TopMostForm.Dispose();

			return Result;

		}
    }
}
