/*
 * Shows a fixed-size modal About box with the product line and the starting program's name and
 * version; Launch builds, shows and disposes it.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Rallato.Shared.Forms
{
	/// <summary>The About box: the product and the version of the program that shows it.</summary>
	public class HelpAboutForm : Form
	{
		private HelpAboutForm()
		{
			Text = "About Pelnero";
			ClientSize = new Size(320, 110);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			// GetEntryAssembly is null when no managed program started the process, so the
			// assembly holding this form is used instead.
			AssemblyName program = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName();
			Label about = new Label { Text = "Pelnero Dental Systems\n" + program.Name + " " + program.Version };
			about.SetBounds(12, 12, 296, 50);
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			ok.SetBounds(233, 72, 75, 26);
			Controls.AddRange(new Control[] { about, ok });
			// Enter and Escape both press the single OK button.
			AcceptButton = CancelButton = ok;
		}

		public static void Launch(IWin32Window owner)
		{
			using (HelpAboutForm form = new HelpAboutForm())
				form.ShowDialog(owner);
		}
	}
}
