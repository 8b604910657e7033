/*
 * Drives the Document Center's main window as a user would: startup, toolbar-click and event
 * handlers are invoked by name through Call and Field, and the dialogs they open are answered by
 * Answer handlers registered before the triggering call. Each test gets a new documents folder and
 * inserts its own patient with an id in the 9301 to 9319 range. Results are then read from the
 * filter, the tree, the database, the print-output folder or the mail outbox. The helpers are
 * internal static, so other test classes in the same assembly can reuse them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentCenter;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Pelnero.SingleInstance.InstanceEnforcer;
using Pelnero.Stubs.Mail;
using Pelnero.Stubs.Printer;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.HelperForms.SetupForms;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Document.Viewer;
using Rallato.ESignControl;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Shared.Nondb;
using Rallato.Tests;
using Xunit;
using static Rallato.Tests.Dialogs;

namespace Rallato.DocumentCenterTests
{
	/// <summary>The Document Center's jobs, through its main window's command-line and toolbar handlers.</summary>
	public partial class DocumentCenterTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so each test starts with its own empty
		/// documents folder.
		/// </summary>
		public DocumentCenterTests()
		{
			NewDocumentsFolder();
		}

		/// <summary>A new folder for the documents' ZED files, with the patient-picture folder.</summary>
		internal static void NewDocumentsFolder()
		{
			// The GUID keeps repeated or parallel runs from sharing ZED files.
			string folder = Path.Combine(Path.GetTempPath(), "pelnero-dc3-" + Guid.NewGuid()) + "/";
			Directory.CreateDirectory(folder);
			GenericDocumentSettings.DocumentsRootPath = folder;
			// ThePatientPictureIsImported copies its picture into this folder, so it must exist
			// beforehand.
			Directory.CreateDirectory(RegFuncs.GetPatientPicturePath());
		}

		internal static Patient NewPatient(int id, string last)
		{
			// INSERT IGNORE leaves an existing row with the same id alone, so reruns do not fail.
			// Each patient is their own guarantor and has provider DR01, which the command-line
			// test opens by provider.
			TestDatabase.Execute("INSERT IGNORE INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId) VALUES (?, 'Doc', ?, 'DR01', ?)", id, last, id);
			return new Patient(id);
		}

		public void Dispose()
		{
			// xUnit disposes the instance after each test, so Forget runs once per test.
			Forget();
		}

		/// <summary>The main window as the program starts it with these arguments.</summary>
		internal static DocCtrForm Open(params string[] args)
		{
			DocCtrForm form = new DocCtrForm();
			// Only the constructor and the startup selection run and the form is not shown, so
			// tests call its handlers directly.
			Call(form, typeof(DocCtrForm), "SelectStartupEntity", args, false);
			return form;
		}

		internal static DocumentFilter Filter(DocCtrForm form)
		{
			return Field<DocumentFilter>(form, "m_filter");
		}

		internal static DocumentTreeControl Tree(DocCtrForm form)
		{
			return Field<DocumentTreeControl>(form, "documentTreeControl1");
		}

		private static ToolBase Tool(DocCtrForm form, string key)
		{
			return Field<UltraToolbarsManager>(form, "ultraToolbarsManager1").Tools[key];
		}

		internal static void Click(DocCtrForm form, string key)
		{
			// The handler is called with a null sender and the tool looked up by its key, as a
			// toolbar click would pass it.
			Call(form, typeof(DocCtrForm), "ToolbarManager_ToolClick", null, new ToolClickEventArgs(Tool(form, key)));
		}

		/// <summary>A patient's window showing one new image document of theirs, selected.</summary>
		internal static DCDocumentAttachment OpenWithDocument(int patientId, out DocCtrForm form)
		{
			NewPatient(patientId, "Docs");
			form = Open("/ID" + patientId);
			DocumentManager manager = Filter(form).Manager;
			// A category is made only when none exists yet, so the image document always has one
			// to go in.
			if (manager.FirstCategory == null)
				manager.CreateNewCategory("X-Rays");
			DCDocumentAttachment attachment;
			manager.CreateNewImageDocument(new List<string> { ImageFile(Color.Red) }, new Patient(patientId).AttachmentKey, manager.FirstCategory, out attachment);
			// The filter is refreshed first, so the tree holds the new attachment before it is
			// selected.
			Filter(form).Refresh();
			Tree(form).SelectAttachment(attachment);
			return attachment;
		}

		/// <summary>Fills in the document information form that an import opens.</summary>
		internal static void Describe(string description)
		{
			Answer(f => f is DocumentInfoForm, f =>
			{
				// The first TextBox among the form's direct children takes the description, and
				// the accept button confirms it.
				f.Controls.OfType<TextBox>().First().Text = description;
				f.AcceptButton.PerformClick();
			});
		}

		/// <summary>Names the file in the next file dialog of this title and presses its button.</summary>
		internal static void ChooseFile(string title, string file, string button)
		{
			Answer(f => f.Text == title, f =>
			{
				// Mono's file view makes the folder's image thumbnails on a thread that waits for this one: they finish before the dialog closes.
				for (DateTime end = DateTime.Now.AddSeconds(1); DateTime.Now < end; System.Threading.Thread.Sleep(10))
					Application.DoEvents();
				// The list grows while it is walked, so every nested control is collected, not
				// just the form's direct children.
				List<Control> controls = new List<Control> { f };
				for (int i = 0; i < controls.Count; i++)
					controls.AddRange(controls[i].Controls.Cast<Control>());
				// The editable DropDown combo is the file-name box; other combos are skipped.
				controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
				controls.OfType<Button>().First(b => b.Text == button).PerformClick();
			});
		}

		/// <summary>Runs the act while the next matching dialog is open, and tells whether it opened.</summary>
		internal static bool Opens(Func<Form, bool> match, Action act)
		{
			// The handler is registered before the act, and seen stays false when no matching form
			// appears during it.
			bool seen = false;
			Answer(match, f => { seen = true; f.Close(); });
			act();
			return seen;
		}

		[Fact]
		public void TheCommandLineChoosesThePatientOrTheProvider()
		{
			NewPatient(9301, "Startup");
			DocCtrForm form = Open("/ID9301");
			Assert.Equal(9301, ((Patient)Filter(form).DefaultEntity).PatientId);
			Assert.Equal(EFilterMode.ModeCurrentEntity, Filter(form).Mode);

			// With "/ID", "9301" and "/prov:dr01", the later provider switch wins. With the
			// reverse order below, the patient wins. Switch letters and the provider id match
			// regardless of case, since dr01 gives DR01.
			form = Open("/ID", "9301", "/prov:dr01");
			Assert.Equal("DR01", ((Provider)Filter(form).DefaultEntity).ProviderId);
			Assert.True(((StateButtonTool)Tool(form, "View Single Unit")).Checked);
			Assert.Contains("Pelnero Document Center - ", form.Text);

			form = Open("/PROV:DR01", "/id9301");
			Assert.IsType<Patient>(Filter(form).DefaultEntity);
		}

		[Fact]
		public void WithNoEntityChosenTheWindowClosesAtItsStart()
		{
			// The form is created with no arguments; closing the Select dialog must dispose it as
			// soon as it is shown.
			DocCtrForm form = new DocCtrForm();
			Answer(f => f.Text.StartsWith("Select "), f => f.Close());
			form.Show();
			Application.DoEvents();
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void ALaterStartSwitchesTheRunningWindow()
		{
			NewPatient(9303, "First");
			NewPatient(9304, "Later");
			// This process claims the DocCtrForm instance with /ID9303 before the second process
			// starts.
			Assert.True(Enforcer.Start("DocCtrForm", new[] { "/ID9303" }));
			DocCtrForm form = Open("/ID9303");

			Process later = Process.Start(new ProcessStartInfo("mono", "DocCenter.exe /ID9304") { UseShellExecute = false });
			Stopwatch wait = Stopwatch.StartNew();
			// DoEvents lets the window handle the switch while the test waits; the loop ends once
			// the patient is 9304 or after 30 seconds. A second process still running after 20
			// seconds is killed.
			while (((Patient)Filter(form).DefaultEntity).PatientId != 9304 && wait.Elapsed < TimeSpan.FromSeconds(30))
				Application.DoEvents();
			if (!later.WaitForExit(20000))
				later.Kill();

			Assert.Equal(9304, ((Patient)Filter(form).DefaultEntity).PatientId);
		}

		[Fact]
		public void BrowsingByEmployerTakesThePickedRowAndACancelKeepsIt()
		{
			NewPatient(9305, "Browse");
			TestDatabase.Execute("INSERT IGNORE INTO Emp_dat (EmpId, Name) VALUES (9305, 'Molar Works')");
			DocCtrForm form = Open("/ID9305");
			// Picking 'Molar Works' must switch the filter to Employer with key 9305. Closing the
			// Select dialog afterwards acts as a cancel that keeps the employer and its checked
			// tool.
			Answer(f => f.Text == "Select Employer", f =>
			{
				f.Controls.OfType<ListBox>().Single().SelectedItem = "Molar Works";
				f.AcceptButton.PerformClick();
			});
			Click(form, "By Employer");
			Assert.Equal(EAttachmentEntityType.Employer, Filter(form).FilterType);
			Assert.Equal(9305, Filter(form).DefaultEntity.AttachmentKey.ForiegnKey);

			Answer(f => f.Text.StartsWith("Select "), f => f.Close());
			Click(form, "By Patient...");
			Assert.Equal(9305, Filter(form).DefaultEntity.AttachmentKey.ForiegnKey);
			Assert.True(((StateButtonTool)Tool(form, "By Employer")).Checked);
		}

		[Fact]
		public void TheViewToolsSetTheModeAndThePanes()
		{
			NewPatient(9306, "View");
			DocCtrForm form = Open("/ID9306");
			Click(form, "Family");
			Assert.Equal(EFilterMode.FamilyEntity, Filter(form).Mode);
			Click(form, "View Single Unit");
			Assert.Equal(EFilterMode.SingleEntity, Filter(form).Mode);

			((StateButtonTool)Tool(form, "Show Preview")).Checked = false;
			Assert.True(Field<SplitContainer>(form, "splitContainer1").Panel2Collapsed);
			((StateButtonTool)Tool(form, "Show Thumbnails in Preview")).Checked = true;
			Assert.True(Field<DocumentViewControl>(form, "documentViewControl1").ShowPagesBar);
			((StateButtonTool)Tool(form, "List Items without Attachments")).Checked = true;
			Assert.True(Tree(form).ShowEmptyEntities);
		}

		[Fact]
		public void ASelectedDocumentIsPreviewedWithItsNote()
		{
			DocCtrForm form;
			DCDocumentAttachment attachment = OpenWithDocument(9307, out form);
			attachment.Document.Note = "Left side";
			// The note is set after the first selection, so the attachment is selected again to
			// reload the preview and the note box.
			Tree(form).SelectAttachment(attachment);

			IDocument shown = Field<DocumentViewControl>(form, "documentViewControl1").Document;
			Assert.NotNull(shown);
			Assert.Equal(1, shown.NumberOfPages);
			Assert.Equal("Left side", Field<RichTextBox>(form, "documentNoteBox").Text);
		}

		[Fact]
		public void ScannedImagesBecomeADocumentOfThePatient()
		{
			NewPatient(9308, "Scan");
			DocCtrForm form = Open("/ID9308");
			// Building the device menu must add a tool for the first device, keyed "Acquire Device
			// 0".
			Call(form, typeof(DocCtrForm), "PopulateWiaMenu");
			Assert.NotNull(Tool(form, "Acquire Device 0"));

			// The description answer is registered before the handler, which opens
			// DocumentInfoForm for the import.
			Describe("Imported");
			Call(form, typeof(DocCtrForm), "wiaImportControl1_ImagesAcquiredEvent", new List<string> { ImageFile(Color.Blue) });
			Assert.Single(Tree(form).SelectedDocumentAttachments);
			Assert.Single(new DocumentManager().LoadAttachmentsForEntity(new Patient(9308).AttachmentKey));
		}

		[Fact]
		public void ThePatientPictureIsImported()
		{
			Patient patient = NewPatient(9309, "Picture");
			// The file name comes from the patient's picture base name plus .png, and overwrite is
			// on so reruns succeed.
			File.Copy(ImageFile(Color.Green), Path.Combine(RegFuncs.GetPatientPicturePath(), patient.GetPatientImageBaseFileName(9309) + ".png"), true);
			DocCtrForm form = Open("/ID9309");
			Click(form, "View Single Unit");

			Describe("Imported");
			Click(form, "Import from Patient Picture...");
			DCDocumentAttachment imported = Tree(form).SelectedDocumentAttachments.Single();
			Assert.Equal(9309, imported.DocumentAttachmentKey.ForiegnKey);
		}

		[Fact]
		public void SigningOpensForAnUnsignedDocumentInSingleMode()
		{
			DocCtrForm form;
			DCDocumentAttachment attachment = OpenWithDocument(9310, out form);
			Click(form, "View Single Unit");
			Tree(form).SelectAttachment(attachment);
			Assert.True(Opens(f => f is SignForm, () => Click(form, "Sign Document...")));
		}

		[Fact]
		public void TheSelectionAndTheListArePrinted()
		{
			NewPatient(9311, "Print");
			DocCtrForm form = Open("/ID9311");
			// A one-line RTF file becomes an OLE document, so printing goes through the document's
			// own program.
			string rtf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rtf");
			File.WriteAllText(rtf, @"{\rtf1 Tooth 3 sealed.}");
			DCDocumentAttachment attachment;
			Filter(form).Manager.CreateNewOLEDocument(rtf, EDocumentFormat.RTFWord2003, new Patient(9311).AttachmentKey, out attachment);
			Filter(form).Refresh();
			Tree(form).SelectAttachment(attachment);
			int before = Directory.GetFiles(PrintedPages.Folder).Length;
			Click(form, "Document(s)...");
			Click(form, "Document Center List...");
			// Each of the two jobs must add at least one file; >= allows a job to write more than
			// one.
			Assert.True(Directory.GetFiles(PrintedPages.Folder).Length >= before + 2);
		}

		[Fact]
		public void SendingADocumentHandsItToTheMailProgram()
		{
			DocCtrForm form;
			OpenWithDocument(9312, out form);
			// The outbox may not exist before the first send, so it counts as empty.
			int before = Directory.Exists(MailProgram.Outbox) ? Directory.GetFiles(MailProgram.Outbox).Length : 0;
			Click(form, "Send Document(s)");
			Assert.Equal(before + 1, Directory.GetFiles(MailProgram.Outbox).Length);
		}

		[Fact]
		public void ExportSavesTheSelectedDocumentAsAFile()
		{
			DocCtrForm form;
			OpenWithDocument(9313, out form);
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
			// The save-dialog answer is registered before the export; the .bmp name is typed into
			// the dialog and Save is pressed.
			ChooseFile("Export Document As", file, "Save");
			Click(form, "Export Document(s)");
			Assert.True(File.Exists(file));
		}

		[Fact]
		public void ADeletedDocumentLeavesThePatient()
		{
			DocCtrForm form;
			OpenWithDocument(9314, out form);
			// The confirmation is found by its type name, and OK lets the delete go ahead.
			Answer(f => f.GetType().Name == "MessageBoxForm", f => f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
			Click(form, "Delete Selected Document(s)");
			Assert.Empty(new DocumentManager().LoadAttachmentsForEntity(new Patient(9314).AttachmentKey));
		}

		[Fact]
		public void TheDocumentCommandsOpenTheirDialogs()
		{
			DocCtrForm form;
			OpenWithDocument(9315, out form);
			Assert.True(Opens(f => f is DocumentInfoForm, () => Click(form, "Document Information...")));
			Assert.True(Opens(f => f is ModifyAttachmentForm, () => Click(form, "Modify Document Attachments...")));
			// Click returns while MoreInformationForm is still open, so it is found in OpenForms
			// and closed; Single fails if there is none or more than one.
			Click(form, "MoreInfo");
			Form moreInfo = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "MoreInformationForm");
			moreInfo.Close();
		}

		[Fact]
		public void TheSetupCommandsOpenTheirDialogs()
		{
			NewPatient(9316, "Setup");
			DocCtrForm form = Open("/ID9316");
			Assert.True(Opens(f => f is SetupPrinterForm, () => Click(form, "Printer...")));
			Assert.True(Opens(f => f is SetupDisplayForm, () => Click(form, "Document Center Display")));
			Assert.True(Opens(f => f is DocCenterTypesSetup, () => Click(form, "Document Types...")));
			Assert.True(Opens(f => f is PreferencesForm, () => Click(form, "Document Center Preferences...")));
			Assert.True(Opens(f => f.GetType().Name == "HelpAboutForm", () => Click(form, "About Pelnero")));
		}

		[Fact]
		public void TheOtherProgramsStartWithThePatient()
		{
			NewPatient(9317, "Launch");
			// The expected list is in alphabetical order, not click order; each program gets
			// /ID9317 for the patient in single mode.
			ProgramFolder programs = new ProgramFolder("Chart.exe", "Questionnaire.exe", "PatPict.exe");
			DocCtrForm form = Open("/ID9317");
			Click(form, "View Single Unit");

			Click(form, "Chart");
			Click(form, "Questionaires");
			Click(form, "PatientPicture");
			Assert.Equal(new[] { "Chart.exe /ID9317", "PatPict.exe /ID9317", "Questionnaire.exe /ID9317" }, programs.Started(3));
		}

		[Fact]
		public void TheUnfiledWindowCombinesDocuments()
		{
			NewPatient(9318, "Unfiled");
			DocCtrForm form = Open("/ID9318");
			DocumentManager manager = Filter(form).Manager;
			if (manager.FirstCategory == null)
				manager.CreateNewCategory("X-Rays");
			DCDocumentAttachment first, second;
			// Unfiled documents belong to no patient; they appear only in the unfiled window.
			manager.CreateUnfiledImageDocument(ImageFile(Color.Red), out first);
			manager.CreateUnfiledImageDocument(ImageFile(Color.Blue), out second);

			Click(form, "Show Unfiled Documents");
			Form unfiled = Application.OpenForms.OfType<UnfiledForm>().Single();
			try
			{
				UltraTree tree = Field<UltraTree>(Field<UnfiledDocumentTree>(unfiled, "unfiledDocumentTree1"), "m_tree");
				foreach (UltraTreeNode node in tree.Nodes)
					node.Selected = ((DCDocumentAttachment)node.Tag).Key == first.Key || ((DCDocumentAttachment)node.Tag).Key == second.Key;
				UltraToolbarsManager tools = Field<UltraToolbarsManager>(unfiled, "ultraToolbarsManager1");
				Call(unfiled, typeof(UnfiledForm), "ultraToolbarsManager1_ToolClick", null, new ToolClickEventArgs(tools.Tools["Combine Documents"]));
			}
			finally
			{
				// Closing in finally keeps a failed run from leaving an UnfiledForm open, which
				// would make a later Single over the open forms fail.
				unfiled.Close();
			}
			// Combining puts both one-page images into the first document, giving two pages.
			Assert.Equal(2, first.Document.NumberOfPages);
		}

		[Fact]
		public void ClosingAsksAndNoKeepsTheWindowOpen()
		{
			NewPatient(9319, "Close");
			DocCtrForm form = Open("/ID9319");
			// With a patient given, the window must stay open after it is shown; the Select answer
			// closes such a dialog should one appear.
			Answer(f => f.Text.StartsWith("Select "), f => f.Close());
			form.Show();
			Application.DoEvents();
			Assert.False(form.IsDisposed);

			// "No" to the closing question must keep the window; "Yes" must let it dispose.
			Answer(f => f.GetType().Name == "MessageBoxForm", f => f.Controls.OfType<Button>().First(b => b.Text == "No").PerformClick());
			form.Close();
			Assert.False(form.IsDisposed);

			Answer(f => f.GetType().Name == "MessageBoxForm", f => f.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick());
			form.Close();
			Assert.True(form.IsDisposed);
		}
	}
}
