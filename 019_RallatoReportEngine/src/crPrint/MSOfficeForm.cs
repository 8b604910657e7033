using System;
using System.IO;
using System.Windows.Forms;
using Pelnero.Stubs.Printer;

namespace Rallato.crPrint
{
	/// <summary>
	/// Shows an Office or PDF document's name with Print and Cancel; Print hands the file to the printer and sets
	/// DocumentPrinted. fileName is a full path when path is empty.
	/// </summary>
	public class MSOfficeForm : Form
	{
		private readonly string m_file;

		public bool DocumentPrinted { get; private set; }

		public MSOfficeForm(string path, string fileName, bool isPdf)
		{
			m_file = path.Length == 0 ? fileName : Path.Combine(path, fileName);
			Text = "Pelnero";
			Size = new System.Drawing.Size(420, 140);
			Label label = new Label { Text = m_file, Dock = DockStyle.Top, Height = 40 };
			Button print = new Button { Text = "Print", Left = 230, Top = 60 };
			Button cancel = new Button { Text = "Cancel", Left = 315, Top = 60, DialogResult = DialogResult.Cancel };
			print.Click += new EventHandler(Print_Click);
			Controls.AddRange(new Control[] { label, print, cancel });
			CancelButton = cancel;
		}

		private void Print_Click(object sender, EventArgs e)
		{
			PrintedPages.Print("", m_file, "Printed " + m_file);
			DocumentPrinted = true;
			DialogResult = DialogResult.OK;
		}
	}
}
