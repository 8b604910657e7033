using System.Drawing;
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;

namespace Rallato.Perio.Main
{
	/// <summary>
	/// Asks how to save an exam that shows data of the exam before it: Yes saves it with that
	/// data, No saves only what was entered, Ignore leaves it unsaved, Cancel goes back.
	/// </summary>
	public class SaveWithPrevDataWarning : Form
	{
		private readonly Button _dontSave;

		public SaveWithPrevDataWarning(IVoiceProvider voiceProvider)
		{
			Text = "Pelnero Perio Chart";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(420, 110);
			Controls.Add(new Label
			{
				Text = "The current exam shows data from the previous exam. Save the exam with that data?",
				Location = new Point(12, 12),
				Size = new Size(396, 40)
			});
			Button yes = new Button { Text = "&Yes", DialogResult = DialogResult.Yes, Location = new Point(12, 70) };
			Button no = new Button { Text = "&No", DialogResult = DialogResult.No, Location = new Point(112, 70) };
			_dontSave = new Button { Text = "&Don't Save", DialogResult = DialogResult.Ignore, Location = new Point(212, 70) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(312, 70) };
			Controls.AddRange(new Control[] { yes, no, _dontSave, cancel });
			AcceptButton = yes;
			CancelButton = cancel;
		}

		/// <summary>Hides the choice of leaving the exam unsaved.</summary>
		public void DontSaveBtnNotVisible()
		{
			_dontSave.Visible = false;
		}
	}
}
