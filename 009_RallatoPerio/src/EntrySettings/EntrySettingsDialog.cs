/*
 * Builds the entry-settings form in code: eight skip check boxes, a script list and its buttons.
 * The check boxes and the flags of EntrySettingsData are matched by index, in the same order in
 * the constructor and in ShowDialog. Edits and deletions of scripts take effect at once through
 * the data object and the script setup view, and the list is reloaded after each one. The skip
 * flags are written back and saved only when the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Perio.Common;
using Rallato.Perio.Facades;

namespace Rallato.Perio.EntrySettings
{
	/// <summary>
	/// The data-entry settings: which teeth the cursor passes over (by their state) and the
	/// data-entry scripts: a new one or the one chosen is edited (and renamed) in the script setup,
	/// or the one chosen deleted.
	/// </summary>
	public class EntrySettingsDialog
	{
		private readonly EntrySettingsData _data;
		private readonly Form _view = new Form();
		private readonly CheckBox[] _boxes;
		private readonly ComboBox _scripts = new ComboBox();

		public EntrySettingsDialog(EntrySettingsData data)
		{
			_data = data;
			_view.Text = "Entry Settings";
			_view.FormBorderStyle = FormBorderStyle.FixedDialog;
			_view.StartPosition = FormStartPosition.CenterParent;
			_view.MaximizeBox = _view.MinimizeBox = false;
			_view.ClientSize = new Size(300, 330);
			_view.Controls.Add(new Label { Text = "Skip teeth that are:", Location = new Point(12, 10), AutoSize = true });
			// These names and the values below share their order, and ShowDialog reads the boxes
			// back by these same indexes 0 to 7.
			string[] names = new string[] { "Missing", "Unerupted", "Pontic", "Implant", "Crown", "Implant and crown", "Impacted distal", "Impacted mesial" };
			bool[] values = new bool[] { data.Missing, data.Unerupted, data.Pontic, data.Implant, data.Crown, data.ImplantAndCrown, data.ImpactedDistal, data.ImpactedMesial };
			_boxes = new CheckBox[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				// The boxes stack 24 pixels apart. Example: box 7 sits at y = 32 + 7 × 24 = 200.
				_boxes[i] = new CheckBox { Text = names[i], Checked = values[i], Location = new Point(24, 32 + i * 24), AutoSize = true };
				_view.Controls.Add(_boxes[i]);
			}
			_view.Controls.Add(new Label { Text = "Scripts:", Location = new Point(12, 231), AutoSize = true });
			_scripts.DropDownStyle = ComboBoxStyle.DropDownList;
			_scripts.SetBounds(70, 228, 218, 21);
			LoadScripts(null);
			Button add = new Button { Text = "&New...", Location = new Point(12, 258) };
			// An empty name asks the script setup for a new script.
			add.Click += delegate { EditScript(""); };
			Button open = new Button { Text = "&Open...", Location = new Point(92, 258) };
			open.Click += delegate { if (_scripts.SelectedItem != null) EditScript((string)_scripts.SelectedItem); };
			Button delete = new Button { Text = "&Delete", Location = new Point(172, 258) };
			delete.Click += delegate
			{
				if (_scripts.SelectedItem != null)
					_data.Purge(new ScriptName((string)_scripts.SelectedItem));
				LoadScripts(null);
			};
			// Buttons that carry a DialogResult close the modal form with that result.
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 294) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(212, 294) };
			_view.Controls.AddRange(new Control[] { _scripts, add, open, delete, ok, cancel });
			_view.AcceptButton = ok;
			_view.CancelButton = cancel;
		}

		public Form View
		{
			get { return _view; }
		}

		private void LoadScripts(string select)
		{
			_scripts.Items.Clear();
			foreach (string name in _data.Scripts())
				_scripts.Items.Add(name);
			// IndexOf returns -1 for a name that is not listed, or for null, which is read as "".
			// Max then falls back to the first item, or to -1 (no selection) when the list is
			// empty. Example: an unknown name with three scripts listed gives Max(-1, 0) = 0.
			_scripts.SelectedIndex = Math.Max(_scripts.Items.IndexOf(select ?? ""), _scripts.Items.Count > 0 ? 0 : -1);
		}

		/// <summary>Edits the script of that name ("" for a new one) in the script setup.</summary>
		private void EditScript(string name)
		{
			MouthNavigationSetupView editor = new MouthNavigationSetupView(_data.ScriptData, name);
			editor.StartPosition = FormStartPosition.CenterScreen;
			editor.ShowDialog(_view);
			// The list is reloaded and then selects the name the editor reports, so a renamed or
			// new script is shown as chosen.
			LoadScripts(editor.ScriptName());
		}

		/// <summary>Shows the settings; OK stores the skip conditions.</summary>
		public DialogResult ShowDialog()
		{
			DialogResult result = _view.ShowDialog();
			if (result == DialogResult.OK)
			{
				// The boxes are read in the same order they were built in the constructor.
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
