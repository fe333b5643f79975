namespace Vulcan
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Shows an error, or any message, in a read-only text box with an OK button.
	/// </summary>
	public class ErrorDialog : Form
	{
		public ErrorDialog(Exception e) : this(e == null ? "" : e.ToString())
		{
		}

		public ErrorDialog(string text)
		{
			Text = "Error";
			ClientSize = new Size(560, 320);
			StartPosition = FormStartPosition.CenterScreen;
			TextBox box = new TextBox();
			box.Multiline = true;
			box.ReadOnly = true;
			box.ScrollBars = ScrollBars.Both;
			box.Text = text;
			box.Dock = DockStyle.Fill;
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.Dock = DockStyle.Bottom;
			Controls.Add(box);
			Controls.Add(ok);
			AcceptButton = ok;
		}
	}
}
