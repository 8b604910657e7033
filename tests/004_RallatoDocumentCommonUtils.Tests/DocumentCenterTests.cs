/*
 * Tests of the document library used without the main window: settings and their change event,
 * zoom text and the zoom combo, import and export of files, the document tree, and report
 * printing. Documents builds a DocumentManager over a new GUID-named folder and makes sure it has
 * a document type. The import tests pass that manager to DocumentImporter, then check the stored
 * page, the description or the tree built over a DocumentFilter. The print test counts the new
 * files in PrintedPages.Folder after a report run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Pelnero.Stubs.Printer;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.Export;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Settings;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.ReportBase;
using Rallato.ReportEngine;
using Rallato.Tests;
using Xunit;
using static Rallato.Tests.Dialogs;

namespace Rallato.DocumentCenterTests
{
	public class DocumentCenterTests
	{
		/// <summary>A manager over a new document folder, with a document type to file under.</summary>
		internal static DocumentManager Documents()
		{
			// Each call gets its own GUID-named folder with a trailing slash, so documents never
			// mix between tests.
			string folder = Path.Combine(Path.GetTempPath(), "pelnero-dc-" + Guid.NewGuid()) + "/";
			Directory.CreateDirectory(folder);
			// The root path is set before the DocumentManager is created, so the manager works in
			// the new folder.
			GenericDocumentSettings.DocumentsRootPath = folder;
			Directory.CreateDirectory(Rallato.Shared.Nondb.RegFuncs.GetPatientPicturePath());
			DocumentManager manager = new DocumentManager();
			// A document type is created only when none exists, so imports have one to be filed
			// under.
			if (manager.FirstCategory == null)
				manager.CreateNewCategory("X-Rays");
			return manager;
		}

		[Fact]
		public void SettingsAreStoredAndAnnounced()
		{
			EDCSettingChangedItem changed = EDCSettingChangedItem.NoChange;
			DCSettingsManager.DCSettingChanged handler = item => changed |= item;
			// The starting values are set before the handler subscribes, so these two changes are
			// not recorded. The handler ORs each announced item into changed.
			DCSettingsManager.Zoom.ZoomPreviewDefault = ZoomPreviewFactor.Parse("Document Width");
			DCSettingsManager.Printer.PageLayoutSettings = EDCPrinterPageLayoutSettings.ActualSize;
			DCSettingsManager.DCSettingsChangedEvent += handler;
			try
			{
				DCSettingsManager.Zoom.ZoomPreviewDefault = ZoomPreviewFactor.Parse("75%");
				DCSettingsManager.Printer.PageLayoutSettings = EDCPrinterPageLayoutSettings.PagesPerSheetThree;
			}
			finally
			{
				// The handler is removed in finally, so it does not stay on the static event after
				// the test.
				DCSettingsManager.DCSettingsChangedEvent -= handler;
			}

			Assert.Equal(new ZoomPreviewFactor(75), DCSettingsManager.Zoom.ZoomPreviewDefault);
			// The value set as PagesPerSheetThree is expected to read back as OneThirdPage.
			Assert.Equal(EDCPrinterPageLayoutSettings.OneThirdPage, DCSettingsManager.Printer.PageLayoutSettings);
			// Both changes must have been announced, one zoom flag and one printer flag, combined
			// with OR.
			Assert.Equal(EDCSettingChangedItem.DisplayZoomChanged | EDCSettingChangedItem.PrinterSettingChanged, changed);
		}

		[Fact]
		public void ZoomTextIsReadBackAndTheComboOffersIt()
		{
			Assert.Equal(EZoomPreviewType.WholeDocument, ZoomPreviewFactor.Parse("Whole Document").PreviewType);
			Assert.Equal("<None>", ZoomPreviewFactor.Parse("<None>").ToString());
			// Text that is neither a known name nor a percentage is expected to throw
			// FormatException.
			Assert.Throws<FormatException>(() => ZoomPreviewFactor.Parse("huge"));

			PreviewZoomCombo combo = new PreviewZoomCombo();
			// IncludeNone is turned on before the None zoom is selected.
			combo.IncludeNone = true;
			combo.SelectedPreviewZoom = new ZoomPreviewFactor(EZoomPreviewType.None);
			Assert.Equal(EZoomPreviewType.None, combo.SelectedPreviewZoom.PreviewType);
			combo.SelectedPreviewZoom = new ZoomPreviewFactor(33);
			Assert.Equal(33, combo.SelectedPreviewZoom.Percent);
		}

		[Fact]
		public void AnImageIsImportedUnfiledAndExportedAgain()
		{
			DocumentManager manager = Documents();
			string file = ImageFile(Color.Green);
			DocumentImporter importer = new DocumentImporter();

			// A null entity makes this an unfiled import.
			Assert.Equal(EImportDocumentResult.Success, importer.FromFile(manager, null, file, false));

			DCDocument document = importer.LastImportedAttachment.Document;
			string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");
			Exporter.SaveToFile(Path.GetTempPath(), copy, document, EImageExportFormat.JPeg);
			// PageData holds the path of the stored page file, and the exported copy must match it
			// byte for byte.
			Assert.Equal(File.ReadAllBytes((string)document.DocumentPages[0].PageData), File.ReadAllBytes(copy));
		}

		[Fact]
		public void AnImportForAPatientTakesItsInformationAndShowsInTheTree()
		{
			DocumentManager manager = Documents();
			// INSERT IGNORE keeps an existing row, so reruns do not fail on the key.
			TestDatabase.Execute("INSERT IGNORE INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId) VALUES (9401, 'Tree', 'Holder', 'DR01', 9401)");
			Patient patient = new Patient(9401);
			DocumentImporter importer = new DocumentImporter();

			// The answer is queued before FromFile, which shows DocumentInfoForm. It fills the
			// form's first TextBox.
			Dialogs.Answer(f => f is Rallato.Document.CommonUtils.HelperForms.DocumentInfoForm, f =>
			{
				f.Controls.OfType<TextBox>().First().Text = "Bitewing 9401";
				f.AcceptButton.PerformClick();
			});
			Assert.Equal(EImportDocumentResult.Success, importer.FromFile(manager, patient, ImageFile(Color.Red), false));
			Assert.Equal("Bitewing 9401", importer.LastImportedAttachment.Document.Description);

			DocumentFilter filter = new DocumentFilter(manager, EAttachmentEntityType.Patient);
			// With DefaultEntity set to the patient, the tree built over this filter is expected
			// to hold exactly one node.
			filter.DefaultEntity = patient;
			DocumentTreeControl tree = new DocumentTreeControl();
			tree.DocumentFilter = filter;
			Assert.Equal(1, tree.NodeCount);
			tree.SelectAttachment(importer.LastImportedAttachment);
			Assert.Equal(importer.LastImportedAttachment.Key, tree.SelectedDocumentAttachments.Single().Key);
		}

		[Fact]
		public void ImagePagesPrintThroughTheThirdPartyPrintReport()
		{
			string[] before = Directory.GetFiles(PrintedPages.Folder);
			ThirdPartyImagePrint data = new ThirdPartyImagePrint(EDocumentFormat.Image, new List<string> { ImageFile(Color.Blue), ImageFile(Color.Red) }, "2026-12-14", "Patient", "Holder, Tree");

			// Two image files are passed in, and the report must finish with
			// REPORT_SEND_TO_DESTINATION_COMPLETED and add exactly two new files to
			// PrintedPages.Folder.
			Assert.Equal(EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED, new ReportGenerator().RunReport("ThirdPartyPrint", "", data));
			Assert.Equal(2, Directory.GetFiles(PrintedPages.Folder).Except(before).Count());
		}
	}
}
