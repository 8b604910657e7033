using System.Drawing;
using System.Windows.Forms;
using Rallato.Perio.Facades;

namespace Rallato.Perio.EntrySettings
{
	/// <summary>
	/// The data-entry settings: which teeth the cursor passes over (by their state) and the
	/// data-entry scripts, edited in the script setup.
	/// </summary>
	public class EntrySettingsDialog
	{
		private readonly EntrySettingsData _data;
		private readonly Form _view = new Form();
		private readonly CheckBox[] _boxes;

		public EntrySettingsDialog(EntrySettingsData data)
		{
			_data = data;
			_view.Text = "Entry Settings";
			_view.FormBorderStyle = FormBorderStyle.FixedDialog;
			_view.StartPosition = FormStartPosition.CenterParent;
			_view.MaximizeBox = _view.MinimizeBox = false;
			_view.ClientSize = new Size(300, 300);
			_view.Controls.Add(new Label { Text = "Skip teeth that are:", Location = new Point(12, 10), AutoSize = true });
			string[] names = new string[] { "Missing", "Unerupted", "Pontic", "Implant", "Crown", "Implant and crown", "Impacted distal", "Impacted mesial" };
			bool[] values = new bool[] { data.Missing, data.Unerupted, data.Pontic, data.Implant, data.Crown, data.ImplantAndCrown, data.ImpactedDistal, data.ImpactedMesial };
			_boxes = new CheckBox[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				_boxes[i] = new CheckBox { Text = names[i], Checked = values[i], Location = new Point(24, 32 + i * 24), AutoSize = true };
				_view.Controls.Add(_boxes[i]);
			}
			Button scripts = new Button { Text = "&Scripts...", Location = new Point(12, 264) };
			scripts.Click += delegate { new MouthNavigationSetupView(_data.ScriptData, "").ShowDialog(_view); };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 264) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(212, 264) };
			_view.Controls.AddRange(new Control[] { scripts, ok, cancel });
			_view.AcceptButton = ok;
			_view.CancelButton = cancel;
		}

		public Form View
		{
			get { return _view; }
		}

		/// <summary>Shows the settings; OK stores the skip conditions.</summary>
		public DialogResult ShowDialog()
		{
			DialogResult result = _view.ShowDialog();
			if (result == DialogResult.OK)
			{
				_data.Missing = _boxes[0].Checked;
				_data.Unerupted = _boxes[1].Checked;
				_data.Pontic = _boxes[2].Checked;
				_data.Implant = _boxes[3].Checked;
				_data.Crown = _boxes[4].Checked;
				_data.ImplantAndCrown = _boxes[5].Checked;
				_data.ImpactedDistal = _boxes[6].Checked;
				_data.ImpactedMesial = _boxes[7].Checked;
				_data.Save();
			}
			return result;
		}
	}
}
