/*
 * A yes-or-no dialog about reducing imported images to 150 DPI. Launch shows it, disposes it and
 * turns the answer into a setting value.
 */
using System.Drawing;
using System.Windows.Forms;
using Rallato.Document.CommonUtils.Settings;

namespace Rallato.Document.CommonUtils.HelperForms
{
	/// <summary>Asks whether imported images are brought down to 150 DPI.</summary>
	public class DowngradeImageResolutionForm : Form
	{
		private DowngradeImageResolutionForm()
		{
			Text = "Import Images";
			ClientSize = new Size(360, 100);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Label question = new Label { Text = "Reduce the resolution of the imported images to 150 DPI? Smaller images take less room." };
			question.SetBounds(12, 12, 336, 40);
			Button yes = new Button { Text = "Reduce", DialogResult = DialogResult.Yes };
			Button no = new Button { Text = "Keep", DialogResult = DialogResult.No };
			yes.SetBounds(192, 62, 75, 26);
			no.SetBounds(273, 62, 75, 26);
			Controls.AddRange(new Control[] { question, yes, no });
			AcceptButton = yes;
			CancelButton = no;
		}

		public static EDowngrageImageResolution Launch()
		{
			// Only the Reduce button returns DowngradeImage. Keep, Escape and closing the window
			// all give DoNotDowngrade.
			using (DowngradeImageResolutionForm form = new DowngradeImageResolutionForm())
				return form.ShowDialog() == DialogResult.Yes ? EDowngrageImageResolution.DowngradeImage : EDowngrageImageResolution.DoNotDowngrade;
		}
	}
}
