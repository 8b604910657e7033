/*
 * Sets up a fixed-border dialog with no maximize or minimize box, centred on the screen, whose
 * client area is the given size; AddButton places named, captioned buttons for subclasses.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>A fixed-size dialog of the WebSync tools, centred on the screen.</summary>
	public class DialogForm : Form
	{
		public DialogForm(string a_title, int a_width, int a_height)
		{
			Text = a_title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(a_width, a_height);
		}

		protected Button AddButton(string a_text, int a_left, int a_top, EventHandler a_click)
		{
			Button button = new Button();
			// The caption doubles as the name, so buttons with the same text share a name.
			button.Name = a_text;
			button.Text = a_text;
			button.Location = new Point(a_left, a_top);
			if (a_click != null)
				button.Click += a_click;
			Controls.Add(button);
			return button;
		}
	}
}
