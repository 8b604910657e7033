/*
 * A modal list of document types, leaving out the given type and the reserved ones, from which the
 * user picks the type that takes over the given type's documents. Launch builds, shows and
 * disposes the form and returns the picked type.
 */
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist.Documents;

namespace Rallato.Document.CommonUtils.HelperForms.SetupForms
{
	/// <summary>Chooses the document type that the documents of a type about to be deleted move to.</summary>
	public class ReassignDocTypeCategory : Form
	{
		private readonly ListBox m_categories = new ListBox();

		private ReassignDocTypeCategory(DCDocumentCategory source, DocumentManager manager)
		{
			Text = "Reassign Document Type";
			ClientSize = new Size(320, 300);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Label caption = new Label { Text = "Move the documents of \"" + source.Name + "\" to:" };
			caption.SetBounds(12, 12, 296, 18);
			m_categories.SetBounds(12, 34, 296, 220);
			m_categories.DisplayMember = "Name";
			foreach (DCDocumentCategory category in manager.Categories)
				if (category != source && !category.IsReservedCategory)
					m_categories.Items.Add(category);
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ok.SetBounds(152, 264, 75, 26);
			cancel.SetBounds(233, 264, 75, 26);
			Controls.AddRange(new Control[] { caption, m_categories, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>The chosen type, or null when the user cancels or chooses none.</summary>
		public static DCDocumentCategory Launch(DCDocumentCategory source, DocumentManager manager)
		{
			// The selection is read inside the using block, before the form and its list are
			// disposed.
			using (ReassignDocTypeCategory form = new ReassignDocTypeCategory(source, manager))
				return form.ShowDialog() == DialogResult.OK ? (DCDocumentCategory)form.m_categories.SelectedItem : null;
		}
	}
}
