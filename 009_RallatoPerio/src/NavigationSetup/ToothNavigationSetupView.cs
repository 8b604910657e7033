/*
 * Lets the user view, add, change and delete named tooth-navigation paths held by the injected
 * path data. The combo lists the path names; choosing one fills the name and steps boxes. Save
 * builds a path from those boxes, adds it and reloads the list with it selected. Delete refuses
 * any path the current script lists or the data reports as in use.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Perio.Common;
using Rallato.Perio.Trails;

namespace Rallato.Perio
{
	/// <summary>
	/// Edits the tooth-navigation paths: pick a path, change its steps (the legacy measurement
	/// numbers, comma separated) and save it, save steps under a new name to add a path, or delete
	/// a path no script uses.
	/// </summary>
	public class ToothNavigationSetupView : Form
	{
		private IPathSetupData m_Data;
		/// <summary>
		/// Path names the current script uses; deletion is blocked for these in addition to
		/// m_Data.InUse.
		/// </summary>
		private ArrayList m_PathsOfScript;
		private ComboBox m_Paths = new ComboBox();
		private TextBox m_Name = new TextBox();
		private TextBox m_Steps = new TextBox();
		private Button m_Save = new Button();
		private Button m_Delete = new Button();
		private Button m_Close = new Button();

		public ToothNavigationSetupView(IPathSetupData data, ArrayList pathsOfScript)
		{
			m_Data = data;
			m_PathsOfScript = pathsOfScript;
			Text = "Tooth Navigation Setup";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = MinimizeBox = false;
			ClientSize = new Size(360, 150);
			AddRow("Path", m_Paths, 12);
			AddRow("Name", m_Name, 44);
			AddRow("Steps", m_Steps, 76);
			m_Paths.DropDownStyle = ComboBoxStyle.DropDownList;
			m_Paths.SelectedIndexChanged += delegate { ShowPath(); };
			AddButton(m_Save, "&Save", 120, delegate { SavePath(); });
			AddButton(m_Delete, "&Delete", 200, delegate { DeletePath(); });
			AddButton(m_Close, "Close", 280, delegate { Close(); });
			CancelButton = m_Close;
			// Selecting the first path here raises SelectedIndexChanged, so ShowPath fills the
			// boxes before the form is shown.
			LoadPaths(null);
		}

		/// <summary>
		/// The label sits 3 pixels lower than its box so their text lines up; the box spans x 70 to
		/// 348 inside the 360-pixel client width.
		/// </summary>
		private void AddRow(string label, Control box, int top)
		{
			Controls.Add(new Label { Text = label, Location = new Point(12, top + 3), AutoSize = true });
			box.Location = new Point(70, top);
			box.Width = 278;
			Controls.Add(box);
		}

		private void AddButton(Button button, string text, int left, EventHandler click)
		{
			button.Text = text;
			// All buttons share one row at y 112, below the three input rows.
			button.Location = new Point(left, 112);
			button.Click += click;
			Controls.Add(button);
		}

		private void LoadPaths(string select)
		{
			m_Paths.Items.Clear();
			foreach (string name in m_Data.Paths)
				m_Paths.Items.Add(name);
			// A name not in the list gives IndexOf -1, which Math.Max turns into 0, the first
			// path. With no paths nothing is selected and the boxes keep their text.
			int index = select == null ? 0 : m_Paths.Items.IndexOf(select);
			if (m_Paths.Items.Count > 0)
				m_Paths.SelectedIndex = Math.Max(index, 0);
		}

		private void ShowPath()
		{
			string name = (string)m_Paths.SelectedItem;
			m_Name.Text = name;
			// Shows the path's steps as its legacy string, the same form SavePath reads back.
			m_Steps.Text = ((IPath)m_Data.GetPathFromName(name)).LegacyPathString.Value;
		}

		private void SavePath()
		{
			try
			{
				// Name and steps are trimmed. Any exception from building or adding the path is
				// shown in a message box, and the list is not reloaded.
				Path path = new Path(new PathName(m_Name.Text.Trim()), m_Steps.Text.Trim());
				m_Data.Add(path);
				LoadPaths(path.Name);
			}
			catch (Exception e)
			{
				RallatoMessageBox.Show("The path could not be saved: " + e.Message, "Pelnero Perio Chart");
			}
		}

		private void DeletePath()
		{
			string name = (string)m_Paths.SelectedItem;
			// With no path selected there is nothing to delete.
			if (name == null)
				return;
			if (m_PathsOfScript.Contains(name) || m_Data.InUse(new PathName(name)))
			{
				RallatoMessageBox.Show("The path is used by a script and cannot be deleted.", "Pelnero Perio Chart");
				return;
			}
			m_Data.Delete(new PathName(name));
			// After a deletion the first remaining path is selected.
			LoadPaths(null);
		}
	}
}
