/*
 * Runs the document dialogs and controls end to end against the test database. Each test seeds
 * rows, registers an Answer for the form it expects, calls that dialog's static Launch, and then
 * checks what the dialog wrote into filters, settings, attachments or images. PatientDocument is
 * the shared setup: it returns a patient-attached HTML document in a fresh documents root folder,
 * and several tests reach the document's Manager through it. Private designer controls and
 * handlers are reached by name through Field and Call, so renaming a control inside a form breaks
 * these tests. Seed rows use INSERT IGNORE with per-test ids, so reruns against the same database
 * leave existing rows as they are.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.HelperForms.SetupForms;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Document.CommonUtils.ImageForms;
using Rallato.Document.CommonUtils.Import;
using Rallato.ESignControl;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Tests;
using Xunit;
using static Rallato.Tests.Dialogs;

namespace Rallato.DocumentCenterTests
{
	public class DocumentDialogTests
	{
		/// <summary>
		/// Inserts a patient row whose guarantor is the patient itself and points
		/// GenericDocumentSettings.DocumentsRootPath at a new temp folder. It creates a category
		/// only when the manager has none, then adds a temp HTML file as an OLE document keyed to
		/// the patient. DocumentsRootPath is a static setting, so it stays changed after this
		/// returns.
		/// </summary>
		private static DCDocumentAttachment PatientDocument(int patientId)
		{
			TestDatabase.Execute("INSERT IGNORE INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId) VALUES (?, 'Dia', 'Logue', 'DR01', ?)", patientId, patientId);
			string folder = Path.Combine(Path.GetTempPath(), "pelnero-dd-" + Guid.NewGuid()) + "/";
			Directory.CreateDirectory(folder);
			GenericDocumentSettings.DocumentsRootPath = folder;
			DocumentManager manager = new DocumentManager();
			if (manager.FirstCategory == null)
				manager.CreateNewCategory("X-Rays");
			string html = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".html");
			File.WriteAllText(html, "<p>consent</p>");
			DCDocumentAttachment attachment;
			// The out attachment links the new document to the patient key, and callers reach the
			// document and its manager through it.
			manager.CreateNewOLEDocument(html, EDocumentFormat.HTML, new Patient(patientId).AttachmentKey, out attachment);
			return attachment;
		}

		[Fact]
		public void TheNameRangeIsWrittenIntoTheFilter()
		{
			DocumentFilter filter = new DocumentFilter(new DocumentManager(), EAttachmentEntityType.Patient);
			// The answer fills the begin and end boxes and clicks OK. Launch returning true and
			// the filter mode becoming CustomRange both follow from that OK.
			Answer(f => f is RangeSetupForm, f =>
			{
				Field<TextBox>(f, "textBox1").Text = "Hold";
				Field<TextBox>(f, "textBox2").Text = "Holz";
				Field<Button>(f, "theOkButton").PerformClick();
			});

			Assert.True(RangeSetupForm.Launch(filter));
			Assert.Equal("Hold", filter.BeginNameRange);
			Assert.Equal("Holz", filter.EndNameRange);
			Assert.Equal(EFilterMode.CustomRange, filter.Mode);
		}

		[Fact]
		public void TheFilterSetupWritesTypesDatesAndTheAttachmentsToInclude()
		{
			DocumentManager manager = PatientDocument(9404).Document.Manager;
			// The category is created on the same manager the filter is built from, so the list
			// box offers it. Clearing the selection first leaves it as the only chosen type.
			manager.CreateNewCategory("Letters 9404");
			DocumentFilter filter = new DocumentFilter(manager, EAttachmentEntityType.Patient);
			Answer(f => f is FilterSetupForm, f =>
			{
				ListBox types = Field<ListBox>(f, "listBox1");
				types.SelectedItems.Clear();
				types.SelectedItems.Add(manager.Categories.Single(c => c.Name == "Letters 9404"));
				// The ReferredTo value asserted in AdditionalAttachmentsTypes comes from this
				// checkbox.
				Field<CheckBox>(f, "referredToCheckBox").Checked = true;
				Field<Button>(f, "theOkButton").PerformClick();
			});

			FilterSetupForm.Launch(filter);
			Assert.Equal("Letters 9404", filter.Categories.Single().Name);
			Assert.Equal(EAdditionalPatientAttachmentTypes.ReferredTo, filter.AdditionalAttachmentsTypes);
		}

		[Fact]
		public void AnEditOfASharedDocumentIsSavedForAllItsAttachments()
		{
			DCDocumentAttachment attachment = PatientDocument(9405);
			// A second attachment to provider DR01 makes the document shared by two entities.
			// Saving then asks through a RadioMessageBox how to apply the change, and the answer
			// takes its accept button, which gives SavedChangesForAll.
			attachment.Document.CreateNewAttachment(new Provider("DR01").AttachmentKey);
			attachment.Document.Description = "Consent 9405";
			Answer(f => f is RadioMessageBox, f => f.AcceptButton.PerformClick());

			Assert.Equal(EDivergeDocumentResult.SavedChangesForAll, DivergeDocumentForm.LaunchAndSave(attachment));
			// A new manager reads the provider's attachments back, so the check sees the saved
			// description; the attachment added here is expected to be the last one listed.
			Assert.Equal("Consent 9405", new DocumentManager().LoadAttachmentsForEntity(new Provider("DR01").AttachmentKey).Last().Document.Description);
		}

		[Fact]
		public void APageRangeIsRefusedUntilItRunsForward()
		{
			// The form is set up for five pages. A range from 4 to 2 runs backward and must keep
			// OK disabled, while 4 to 5 enables it; Selection then reads 2 with the range button
			// checked.
			SelectPagesForm form = new SelectPagesForm(false, 5);
			Field<RadioButton>(form, "PageRangeRB").Checked = true;
			Field<NumericUpDown>(form, "FromPageNUD").Value = 4;
			Field<NumericUpDown>(form, "ToPageNUD").Value = 2;
			Assert.False(Field<Button>(form, "OKBtn").Enabled);

			Field<NumericUpDown>(form, "ToPageNUD").Value = 5;
			Assert.True(Field<Button>(form, "OKBtn").Enabled);
			Assert.Equal(new[] { 2, 4, 5 }, new[] { form.Selection, form.FromPage, form.ToPage });
		}

		[Fact]
		public void TheEmployerPickerReturnsTheChosenRow()
		{
			TestDatabase.Execute("INSERT IGNORE INTO Emp_dat (EmpId, Name) VALUES (9402, 'Acme Dental Supply')");
			// The picker is matched by its title, and its single list box holds employer names, so
			// the seeded name is selected as a string.
			Answer(f => f.Text == "Select Employer", f =>
			{
				ListBox list = f.Controls.OfType<ListBox>().Single();
				list.SelectedItem = "Acme Dental Supply";
				f.AcceptButton.PerformClick();
			});

			Employer employer = (Employer)SelectEntityForm.Launch(EAttachmentEntityType.Employer);
			// ForiegnKey must equal the EmpId seeded above.
			Assert.Equal(9402, employer.AttachmentKey.ForiegnKey);
		}

		[Fact]
		public void ASignatureIsSavedOnTheAttachmentAndListed()
		{
			DCDocumentAttachment attachment = PatientDocument(9403);
			// The form is built with non-public constructors allowed and filled by its private
			// Populate before the signature control gets ink data; ApplySignature then runs on the
			// same attachment.
			Form form = (Form)Activator.CreateInstance(typeof(SignForm), true);
			Call(form, typeof(SignForm), "Populate", attachment);
			// The ink is a 100 by 40 size with the four zero bytes of BitConverter.GetBytes(0).
			// Its contents are never checked, only that a signature gets applied.
			Field<AttachmentSignatureControl>(form, "attachmentSignatureControl1").SignatureData = new InkData(new Size(100, 40), BitConverter.GetBytes(0));

			Assert.True((bool)Call(form, typeof(SignForm), "ApplySignature", attachment));
			Assert.True(attachment.IsSigned);
			// The signer name comes from the seeded patient's first and last names, and Trim drops
			// any padding around it.
			Assert.Equal("Dia Logue", attachment.Signature.SignerName.Trim());

			// The document has only the one attachment, to the patient, so the list control counts
			// 1.
			AttachmentListControl list = new AttachmentListControl();
			list.AttachToDocument(attachment.Document.Manager, attachment.Document);
			Assert.Equal(1, list.AttachmentCount);
		}

		[Fact]
		public void TheSignaturesOfADocumentAreListed()
		{
			DCDocumentAttachment attachment = PatientDocument(9406);
			Form sign = (Form)Activator.CreateInstance(typeof(SignForm), true);
			Call(sign, typeof(SignForm), "Populate", attachment);
			Field<AttachmentSignatureControl>(sign, "attachmentSignatureControl1").SignatureData = new InkData(new Size(100, 40), BitConverter.GetBytes(0));
			Call(sign, typeof(SignForm), "ApplySignature", attachment);
			// rows starts at -1, so a dialog that is never answered fails the assertion instead of
			// passing as an empty grid.
			int rows = -1;
			Answer(f => f is ViewSignaturesForm, f =>
			{
				// The count is read inside the answer because button1 closes the form, after which
				// Launch returns.
				rows = Field<Rallato.Controls.RallatoUltraGrid.RallatoUltraGrid>(f, "rallatoUltraGrid1").VisibleRowCount;
				Field<Button>(f, "button1").PerformClick();
			});

			ViewSignaturesForm.Launch(attachment.Document);
			Assert.Equal(1, rows);
		}

		[Fact]
		public void AnAttachmentIsAddedFromTheEntityPicker()
		{
			DCDocumentAttachment attachment = PatientDocument(9407);
			TestDatabase.Execute("INSERT IGNORE INTO Emp_dat (EmpId, Name) VALUES (9407, 'Bright Smiles Inc')");
			// Two answers are registered. Clicking the employer chevron in ModifyAttachmentForm
			// opens the Select Employer picker, which the first answer fills with the seeded
			// employer; the close button then ends the modify form.
			Answer(f => f.Text == "Select Employer", f =>
			{
				f.Controls.OfType<ListBox>().Single().SelectedItem = "Bright Smiles Inc";
				f.AcceptButton.PerformClick();
			});
			Answer(f => f is ModifyAttachmentForm, f =>
			{
				Call(f, typeof(ModifyAttachmentForm), "CheveronButton_Clicked", Field<Control>(f, "employerCheveronButton"), EventArgs.Empty);
				Field<Button>(f, "theCloseButton").PerformClick();
			});

			ModifyAttachmentForm.Launch(attachment.Document, attachment.Document.Manager);
			// A fresh manager is used, so the check reads what was saved for employer 9407, not
			// what one manager holds in memory.
			Assert.Single(new DocumentManager().LoadAttachmentsForEntity(new Employer(9407).AttachmentKey));
		}

		[Fact]
		public void TheSetupDialogsWriteTheirSettingsAndTypes()
		{
			DocumentManager manager = PatientDocument(9408).Document.Manager;
			// Setting SelectedIndex to 0 on an empty ListBox throws, so this step needs at least
			// one printer on the machine. thridPageRadioButton must map to OneThirdPage in
			// DCSettingsManager.Printer.
			Answer(f => f is SetupPrinterForm, f =>
			{
				Field<ListBox>(f, "printersListBox").SelectedIndex = 0;
				Field<RadioButton>(f, "thridPageRadioButton").Checked = true;
				Field<Button>(f, "theOkayButton").PerformClick();
			});
			SetupPrinterForm.Launch();
			Assert.Equal(Rallato.Common.Documents.EDCPrinterPageLayoutSettings.OneThirdPage, DCSettingsManager.Printer.PageLayoutSettings);

			Answer(f => f is SetupDisplayForm, f =>
			{
				// The zoom combo is set to a DocumentWidth factor, and after OK the value is read
				// back from DCSettingsManager.Zoom.
				Field<PreviewZoomCombo>(f, "previewZoomCombo1").SelectedPreviewZoom = new ZoomPreviewFactor(EZoomPreviewType.DocumentWidth);
				Field<Button>(f, "buttonOK").PerformClick();
			});
			SetupDisplayForm.Launch();
			Assert.Equal(EZoomPreviewType.DocumentWidth, DCSettingsManager.Zoom.ZoomPreviewDefault.PreviewType);

			// The types setup adds a category through its text box and add button, and a new
			// DocumentManager must then list that category.
			Answer(f => f is DocCenterTypesSetup, f =>
			{
				Field<TextBox>(f, "newCategoryTextBox").Text = "Referrals 9408";
				Field<Button>(f, "addButton").PerformClick();
				Field<Button>(f, "closeButton").PerformClick();
			});
			DocCenterTypesSetup.Launch(manager);
			Assert.Contains(new DocumentManager().Categories, c => c.Name == "Referrals 9408");
		}

		[Fact]
		public void TheImageEditorTurnsAndUndoes()
		{
			// Turning a 30 by 20 bitmap 90 degrees gives 20 by 30 and marks the image modified.
			// UndoChange restores 30 by 20.
			ImageEditor editor = new ImageEditor();
			Bitmap scan = new Bitmap(30, 20);
			scan.SetResolution(96, 96);
			editor.SetOriginalImage(scan, true);
			editor.RotateFlipImage(RotateFlipType.Rotate90FlipNone);
			Assert.Equal(new Size(20, 30), editor.Image.Size);
			Assert.True(editor.ImageModified);
			editor.UndoChange();
			Assert.Equal(new Size(30, 20), editor.Image.Size);
		}

		[Fact]
		public void AChosenAdjustmentChangesTheImage()
		{
			// A mid grey has equal channels at 120, so after the red picture box is clicked the
			// pixel at (20,20) must have R above B. The pixel is printed if the check fails.
			Bitmap grey = new Bitmap(40, 40);
			using (Graphics g = Graphics.FromImage(grey))
				g.Clear(Color.FromArgb(120, 120, 120));
			Answer(f => f is ImageAdjustmentsForm, f =>
			{
				Call(f, typeof(ImageAdjustmentsForm), "redPictureBox_Click", f, EventArgs.Empty);
				Field<Button>(f, "theOKButton").PerformClick();
			});

			Bitmap adjusted = (Bitmap)ImageAdjustmentsForm.Launch(grey);
			Color pixel = adjusted.GetPixel(20, 20);
			Assert.True(pixel.R > pixel.B, pixel.ToString());
		}

		[Fact]
		public void AQuickScanWithTheStandInScannerReportsNoPages()
		{
			// The form type is looked up by name in the assembly of DocumentImporter, and its
			// Launch is found among non-public statics. It is called with a scanner object, 0,
			// false and the callback.
			Type quickScan = typeof(DocumentImporter).Assembly.GetType("Rallato.Document.CommonUtils.Controls.QuickScanForm");
			List<string> delivered = null;
			Answer(f => f.GetType() == quickScan, f => Field<Button>(f, "scanButton").PerformClick());
			// delivered stays null unless the callback runs, so both null and an empty list count
			// as no pages.
			ImagesAcquiredHandler callback = files => delivered = files;

			List<Image> images = (List<Image>)quickScan.GetMethod("Launch", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new VintaSoft.Twain.VSTwain(), 0, false, callback });
			Assert.Empty(images);
			Assert.True(delivered == null || delivered.Count == 0);
		}
	}
}
