/*
 * A modal dialog that loads a document's description, category, reference date and note into
 * controls, then writes them back and saves the document only when OK passes its checks. The
 * public Launch overloads all lead to one private Launch, which builds, shows and disposes the
 * form and returns its DialogResult. Cancel or closing the window returns without touching the
 * document. A failed save leaves the edited values on the document object while the dialog stays
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.POAssist.Documents;

namespace Rallato.Document.CommonUtils.HelperForms
{
	/// <summary>
	/// Edits a document's description, type, reference date and note. OK saves them; Cancel leaves the
	/// document as it was.
	/// </summary>
	public class DocumentInfoForm : Form
	{
		private readonly DCDocument m_document;
		private readonly TextBox m_description = new TextBox();
		private readonly ComboBox m_category = new ComboBox();
		private readonly DateTimePicker m_referenceDate = new DateTimePicker();
		private readonly TextBox m_note = new TextBox();

		private DocumentInfoForm(DCDocument document, DocumentManager manager, bool isNew)
		{
			m_document = document;
			Text = isNew ? "New Document Information" : "Document Information";
			ClientSize = new Size(400, 250);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			// Rows sit 30 pixels apart. AddRow puts each caption 3 pixels lower so it lines up
			// with the control's text.
			AddRow("Description:", m_description, 12);
			AddRow("Type:", m_category, 42);
			AddRow("Reference date:", m_referenceDate, 72);
			AddRow("Note:", m_note, 102);
			m_note.Multiline = true;
			m_note.MaxLength = DCDocument.MAX_DOCUMENT_NOTE_LENGTH;
			m_note.Height = 90;
			m_category.DropDownStyle = ComboBoxStyle.DropDownList;
			// Reserved categories are left out, so a document already in one shows no type
			// selected, and OK refuses it until another type is picked.
			foreach (DCDocumentCategory category in manager.Categories)
				if (!category.IsReservedCategory)
					m_category.Items.Add(category);
			m_category.DisplayMember = "Name";
			m_category.SelectedItem = document.Category;
			// The placeholder description is shown as an empty box rather than as its text.
			m_description.Text = document.Description == DCDocument.TEMPORARY_DOCUMENT_DESCRIPTION ? "" : document.Description;
			// MinValue stands for no date and is shown as today, which OK would then store.
			m_referenceDate.Value = document.ReferenceDate == DateTime.MinValue ? DateTime.Today : document.ReferenceDate;
			m_note.Text = document.Note;
			// OK has no DialogResult of its own: OK_Click sets one only after the checks and the
			// save succeed, so the dialog stays open otherwise.
			Button ok = new Button { Text = "OK" };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ok.SetBounds(232, 212, 75, 26);
			cancel.SetBounds(313, 212, 75, 26);
			ok.Click += new EventHandler(OK_Click);
			Controls.AddRange(new Control[] { ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		private void AddRow(string caption, Control control, int top)
		{
			Controls.Add(new Label { Text = caption, Left = 12, Top = top + 3, Width = 100 });
			control.SetBounds(116, top, 272, 22);
			Controls.Add(control);
		}

		private void OK_Click(object sender, EventArgs e)
		{
			if (!DCDocument.IsValidDescription(m_description.Text.Trim()) || m_category.SelectedItem == null)
			{
				MessageBox.Show("Enter a description and choose a document type.", "Document Center", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			m_document.Description = m_description.Text.Trim();
			m_document.Category = (DCDocumentCategory)m_category.SelectedItem;
			// Only the date part is kept, dropping any time the picker holds.
			m_document.ReferenceDate = m_referenceDate.Value.Date;
			m_document.Note = m_note.Text;
			DBOpResult result = m_document.DbUpdate();
			if (result.Result != EDBResult.Success)
			{
				MessageBox.Show("Unable to save the document information.", "Document Center", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			DialogResult = DialogResult.OK;
		}

		public static DialogResult Launch(DCDocumentAttachment attachment, DocumentManager manager)
		{
			return Launch(attachment, manager, false);
		}

		public static DialogResult Launch(DCDocumentAttachment attachment, DocumentManager manager, bool isNew)
		{
			return Launch(attachment.Document, manager, isNew);
		}

		/// <summary>For a document that is not filed under any entity yet.</summary>
		public static DialogResult LaunchForUnfiled(DCDocument document, DocumentManager manager)
		{
			return Launch(document, manager, false);
		}

		private static DialogResult Launch(DCDocument document, DocumentManager manager, bool isNew)
		{
			using (DocumentInfoForm form = new DocumentInfoForm(document, manager, isNew))
				return form.ShowDialog();
		}
	}
}
