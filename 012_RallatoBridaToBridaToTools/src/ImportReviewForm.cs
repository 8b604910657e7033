using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// A review list of downloaded web rows, one row a line, with the reviewing buttons. Close
	/// gives OK; Cancel gives Abort, which stops the reviews that would follow.
	/// </summary>
	public abstract class ImportReviewForm : DialogForm
	{
		protected ListView m_list = new ListView();
		private int m_nextButton = 12;

		protected ImportReviewForm(string a_title, params string[] a_columns)
			: base(a_title, 560, 330)
		{
			m_list.View = View.Details;
			m_list.FullRowSelect = true;
			m_list.HideSelection = false;
			m_list.Location = new Point(12, 12);
			m_list.Size = new Size(536, 270);
			foreach (string column in a_columns)
				m_list.Columns.Add(column, 536 / a_columns.Length);
			Controls.Add(m_list);
			AddButton("Close", 392, 295, delegate { DialogResult = DialogResult.OK; });
			AddButton("Cancel", 473, 295, delegate { DialogResult = DialogResult.Abort; });
		}

		/// <summary>Adds a reviewing button after the ones added before it.</summary>
		protected void AddButton(string a_text, EventHandler a_click)
		{
			AddButton(a_text, m_nextButton, 295, a_click);
			m_nextButton += 81;
		}

		/// <summary>The row of the selected line, or null.</summary>
		protected DataRow SelectedRow
		{
			get { return m_list.SelectedItems.Count > 0 ? (DataRow)m_list.SelectedItems[0].Tag : null; }
		}

		/// <summary>Lists the rows, each line showing the named columns.</summary>
		protected void Fill(DataTable a_rows, params string[] a_columns)
		{
			m_list.Items.Clear();
			foreach (DataRow row in a_rows.Rows)
			{
				ListViewItem item = new ListViewItem(row[a_columns[0]].ToString());
				for (int i = 1; i < a_columns.Length; i++)
					item.SubItems.Add(row[a_columns[i]].ToString());
				item.Tag = row;
				m_list.Items.Add(item);
			}
			if (m_list.Items.Count > 0)
				m_list.Items[0].Selected = true;
		}
	}
}
