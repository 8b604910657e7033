/*
 * A modal dialog holding one editable folder path that starts at the given folder. Browse replaces
 * the text with a folder picked in the system dialog, and the caller reads Directory after
 * ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.HelperForms
{
	/// <summary>Chooses the folder that several exported documents are written to.</summary>
	public class MultiExportForm : Form
	{
		private readonly TextBox m_directory = new TextBox();

		public MultiExportForm(string initialDir)
		{
			Text = "Export Documents";
			ClientSize = new Size(420, 100);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Label caption = new Label { Text = "Export to folder:" };
			caption.SetBounds(12, 12, 396, 18);
			m_directory.SetBounds(12, 32, 315, 22);
			m_directory.Text = initialDir;
			Button browse = new Button { Text = "Browse..." };
			browse.SetBounds(333, 31, 75, 24);
			browse.Click += new EventHandler(Browse_Click);
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ok.SetBounds(252, 66, 75, 26);
			cancel.SetBounds(333, 66, 75, 26);
			Controls.AddRange(new Control[] { caption, m_directory, browse, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>The chosen folder, ending in a separator.</summary>
		public string Directory
		{
			get
			{
				// The text is trimmed and gets a separator appended when it lacks one: "C:\Out"
				// becomes "C:\Out\", and an empty box gives just the separator.
				string directory = m_directory.Text.Trim();
				return directory.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? directory : directory + System.IO.Path.DirectorySeparatorChar;
			}
		}

		private void Browse_Click(object sender, EventArgs e)
		{
			// The picker opens at the typed path; cancelling it leaves the text as it was.
			using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = m_directory.Text })
				if (dialog.ShowDialog(this) == DialogResult.OK)
					m_directory.Text = dialog.SelectedPath;
		}
	}
}
