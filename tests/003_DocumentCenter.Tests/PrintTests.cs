/*
 * Printing and image-edit tests on the main window's toolbar, kept in the partial
 * DocumentCenterTests class with the other shared helpers. AddFile stores a file as an OLE
 * document of the patient and selects it in the tree. Printed takes a snapshot of
 * PrintedPages.Folder, runs an action and returns only the files that are new afterwards. Each
 * print test first registers the answers to its dialogs, then clicks a print tool, and checks the
 * content or extension of the new files. The image-edit test reloads the document to check its
 * modified date and its pixels.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DocumentCenter;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Pelnero.Stubs.Printer;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.ImageForms;
using Rallato.Document.Viewer;
using Rallato.ESignControl;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Xunit;
using static Rallato.Tests.Dialogs;

namespace Rallato.DocumentCenterTests
{
	/// <summary>Printing and image editing, through the main window's toolbar handlers.</summary>
	public partial class DocumentCenterTests
	{
		/// <summary>A new document of the patient made from a file with this text, shown selected.</summary>
		private static DCDocumentAttachment AddFile(DocCtrForm form, int patientId, string text, string extension, EDocumentFormat format)
		{
			// The text is written as it is, so the RTF source or PDF header in it becomes the
			// document's content.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
			File.WriteAllText(file, text);
			// A document type is created only when none exists yet, so the new document has one to
			// be filed under.
			if (Filter(form).Manager.FirstCategory == null)
				Filter(form).Manager.CreateNewCategory("X-Rays");
			DCDocumentAttachment attachment;
			Filter(form).Manager.CreateNewOLEDocument(file, format, new Patient(patientId).AttachmentKey, out attachment);
			// The filter is refreshed before the selection, so the tree has a node for the new
			// attachment.
			Filter(form).Refresh();
			Tree(form).SelectAttachment(attachment);
			return attachment;
		}

		/// <summary>The files that the act puts into the print-output folder.</summary>
		private static string[] Printed(Action act)
		{
			// Files that existed before the act are left out. A file that the act overwrites under
			// an existing name is therefore not returned.
			string[] before = Directory.GetFiles(PrintedPages.Folder);
			act();
			return Directory.GetFiles(PrintedPages.Folder).Except(before).ToArray();
		}

		[Fact]
		public void AnImageDocumentPrintsItsPages()
		{
			DocCtrForm form;
			OpenWithDocument(8601, out form);
			// The answer to the print dialog is queued before the click that opens it, and it
			// presses the first button whose text is "OK".
			Answer(f => f.Text == "Print", f => f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
			string[] printed = Printed(() => Click(form, "Document(s)..."));
			Assert.Equal(".png", Path.GetExtension(printed.Single()));
		}

		[Fact]
		public void TheListAndASignersNameArePrinted()
		{
			NewPatient(8602, "Signed");
			DocCtrForm form = Open("/ID8602");
			Click(form, "View Single Unit");
			AddFile(form, 8602, @"{\rtf1 Consent.}", ".rtf", EDocumentFormat.RTFWord2003);
			Answer(f => f is SignForm, f =>
			{
				// The signature data is set directly on the form's private control instead of
				// being drawn.
				Field<AttachmentSignatureControl>(f, "attachmentSignatureControl1").SignatureData = new InkData(new Size(100, 40), BitConverter.GetBytes(0));
				Field<Button>(f, "theOKButton").PerformClick();
			});
			Click(form, "Sign Document...");
			string[] printed = Printed(() => Click(form, "Document(s)..."));
			// Of the printed files, the one whose path contains "SignatureImage" must carry the
			// signer's name.
			Assert.Contains("SigName: Doc Signed", File.ReadAllText(printed.Single(p => p.Contains("SignatureImage"))));

			UltraTreeNode patient = Field<UltraTree>(Tree(form), "ultraTree1").Nodes[0];
			printed = Printed(() => Click(form, "Document Center List..."));
			// The expected text is built from the tree's own node captions, three levels deep,
			// each level indented by two more spaces and ended by "\n".
			Assert.Contains("TreeNodes:\n  " + patient.Text + "\n    " + patient.Nodes[0].Text + "\n      " + patient.Nodes[0].Nodes[0].Text + "\n", File.ReadAllText(printed.Single()));
		}

		[Fact]
		public void AWordFileAndAPdfArePrinted()
		{
			NewPatient(8603, "Office");
			DocCtrForm form = Open("/ID8603");
			AddFile(form, 8603, "Referral", ".doc", EDocumentFormat.Word);
			// The message box that the print brings up is closed before the click.
			Answer(f => f.GetType().Name == "MessageBoxForm", f => f.Close());
			string[] printed = Printed(() => Click(form, "Document(s)..."));
			Assert.Contains("Word PrintOut", File.ReadAllText(printed.Single()));

			AddFile(form, 8603, "%PDF-1.4 Consent", ".pdf", EDocumentFormat.PDF);
			Answer(f => f.GetType().Name == "MessageBoxForm", f => f.Close());
			Stopwatch wait = Stopwatch.StartNew();
			printed = Printed(() => Click(form, "Document(s)..."));
			Assert.Equal("%PDF-1.4 Consent", File.ReadAllText(printed.Single()));
			// The stopwatch spans the whole PDF print, so a print job that does not finish within
			// 30 s fails the test.
			Assert.True(wait.Elapsed < TimeSpan.FromSeconds(30), "the wait for the print job timed out");
		}

		[Fact]
		public void AnImageEditIsSavedWithTheModifiedDate()
		{
			DocCtrForm form;
			DateTime created = OpenWithDocument(8604, out form).Document.ModifiedDate;
			// More than a second passes before the edit, so a later ModifiedDate compares greater
			// even if dates are kept to whole seconds.
			Thread.Sleep(1100);
			((StateButtonTool)Tool(form, "Modify Image")).Checked = true;
			Answer(f => f is ImageAdjustmentsForm, f =>
			{
				// The lighter picture box's handler is called by reflection with a null sender
				// before OK saves the adjustment.
				Call(f, typeof(ImageAdjustmentsForm), "lighterPictureBox_Click", null, EventArgs.Empty);
				Field<Button>(f, "theOKButton").PerformClick();
			});
			ToolStrip tools = Field<DocumentViewControl>(form, "documentViewControl1").Controls.OfType<ToolStrip>().Single();
			tools.Items.Cast<ToolStripItem>().Single(i => i.Text == "Adjustments...").PerformClick();
			// This answer is registered after the adjustments dialog has closed, so it can only
			// act on a message box that opens from here on.
			Answer(f => f.GetType().Name == "MessageBoxForm", f => f.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
			((StateButtonTool)Tool(form, "Modify Image")).Checked = false;

			DCDocument saved = new DocumentManager().LoadAttachmentsForEntity(new Patient(8604).AttachmentKey).Single().Document;
			Assert.True(saved.ModifiedDate > created);
			using (Bitmap page = new Bitmap((string)saved.DocumentPages[0].PageData))
				Assert.True(page.GetPixel(15, 10).G > 15, page.GetPixel(15, 10).ToString());
		}
	}
}
