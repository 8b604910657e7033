/*
 * Drives the Document Center window through its toolbar captions, as a user would. Each test
 * covers one path: importing from a file or the clipboard, picking a referral, ordering dates and
 * opening More Information. Modal dialogs are answered by handlers that are set up before the
 * click that opens them. The stored result is then read back through a fresh DocumentManager or
 * the form's private controls. The constructor and Dispose bracket every test, so no dialog
 * handler or documents folder carries over from one test to the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentCenter;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.HelperForms.SetupForms;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Document.Viewer;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Tests;
using Xunit;
using static Rallato.DocumentCenterTests.DocumentCenterTests;
using static Rallato.Tests.Dialogs;

namespace Rallato.DocumentCenterTests
{
	/// <summary>Imports from a file and the clipboard, the referral picker, the date order and More Information.</summary>
	public class ImportTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so each test starts with its own call to
		/// NewDocumentsFolder.
		/// </summary>
		public ImportTests()
		{
			NewDocumentsFolder();
		}

		/// <summary>
		/// xUnit calls Dispose after each test. Forget stops any Answer timers whose dialog never
		/// opened, so they cannot act on a window from the next test.
		/// </summary>
		public void Dispose()
		{
			Forget();
		}

		/// <summary>A patient's window in single mode, where an import files its document under the patient.</summary>
		private static DocCtrForm OpenSingle(int patientId)
		{
			NewPatient(patientId, "Import");
			// The patient's window is opened with "/ID" followed by the patient number.
			DocCtrForm form = Open("/ID" + patientId);
			Click(form, "View Single Unit");
			return form;
		}

		[Fact]
		public void TheFirstImportIsFiledUnderTheSampleDocumentType()
		{
			DocCtrForm form = OpenSingle(8501);
			// The file choice and the description are arranged before the click, because the click
			// opens their dialogs and returns only once those dialogs have closed.
			ChooseFile("Import", ImageFile(Color.Red), "Open");
			Describe("First");
			Assert.False(Opens(f => f.GetType().Name == "MessageBoxForm", () => Click(form, "Import from File...")));
			// The check expects the type named "General" and reads it from the single attachment
			// selected in the tree.
			Assert.Equal("General", Tree(form).SelectedDocumentAttachments.Single().Document.Category.Name);
		}

		[Fact]
		public void AnImportedRtfKeepsItsText()
		{
			DocCtrForm form = OpenSingle(8502);
			// A GUID file name keeps the file apart from every other test file in the temp folder.
			string rtf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rtf");
			File.WriteAllText(rtf, @"{\rtf1 Tooth 3 sealed.}");
			ChooseFile("Import", rtf, "Open");
			Describe("Letter");
			Click(form, "Import from File...");

			DocumentViewControl preview = Field<DocumentViewControl>(form, "documentViewControl1");
			// The preview's private RichTextBox shows the plain text, which is trimmed before the
			// compare. The stored page must keep the RTF source exactly as it was written.
			Assert.Equal("Tooth 3 sealed.", Field<RichTextBox>(preview, "m_textBox").Text.Trim());
			// A fresh DocumentManager reloads the attachments from storage, so this check does not
			// read the form's in-memory objects.
			DCDocument stored = new DocumentManager().LoadAttachmentsForEntity(new Patient(8502).AttachmentKey).Single().Document;
			Assert.Equal(@"{\rtf1 Tooth 3 sealed.}", stored.DocumentPages[0].PageData);
		}

		[Fact]
		public void AnUnfiledPdfImportShowsNoError()
		{
			// The window is left out of single mode, so the import from the unfiled window is not
			// filed under the patient.
			DocCtrForm form = Open("/ID" + NewPatient(8503, "Unfiled").PatientId);
			string pdf = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
			File.WriteAllText(pdf, "%PDF-1.4\n%%EOF\n");
			Click(form, "Show Unfiled Documents");
			// Single also asserts that exactly one UnfiledForm is open.
			Form unfiled = Application.OpenForms.OfType<UnfiledForm>().Single();
			bool error;
			try
			{
				UltraToolbarsManager tools = Field<UltraToolbarsManager>(unfiled, "ultraToolbarsManager1");
				ChooseFile("Import", pdf, "Open");
				// The private toolbar handler is invoked by reflection, with a ToolClickEventArgs
				// for the "From File" tool and a null sender.
				error = Opens(f => f.GetType().Name == "MessageBoxForm",
					() => Call(unfiled, typeof(UnfiledForm), "ultraToolbarsManager1_ToolClick", null, new ToolClickEventArgs(tools.Tools["From File"])));
			}
			finally
			{
				// The window is closed in finally, even when the handler throws, so no later test
				// finds it in Application.OpenForms.
				unfiled.Close();
			}
			Assert.False(error);
		}

		[Fact]
		public void PastedTextBecomesADocumentOfThePatient()
		{
			DocCtrForm form = Open("/ID" + NewPatient(8504, "Paste").PatientId);
			Clipboard.SetText("Call back on Tuesday.");
			Describe("Pasted");
			Click(form, "Paste from Clipboard");
			// Single fails unless the paste created exactly one attachment for the patient.
			Assert.Single(new DocumentManager().LoadAttachmentsForEntity(new Patient(8504).AttachmentKey));
		}

		[Fact]
		public void ByReferredToListsOnlyTheReferredToContacts()
		{
			// INSERT IGNORE leaves rows that already exist, so the test can run again. The two
			// contacts differ only in Type, and only the row with Type 2 is expected in the list.
			TestDatabase.Execute("INSERT IGNORE INTO Referral_dat (ReferralId, Type, FirstName, LastName) VALUES (8505, 2, 'Ora', 'Surgeon'), (8506, 1, 'Ben', 'Referrer')");
			DocCtrForm form = Open("/ID" + NewPatient(8505, "Referral").PatientId);
			object[] listed = null;
			// The handler copies the list items before it chooses one, so the asserts below can
			// check what was offered.
			Answer(f => f.Text == "Select Referral", f =>
			{
				ListBox list = f.Controls.OfType<ListBox>().Single();
				listed = list.Items.Cast<object>().ToArray();
				list.SelectedItem = "Surgeon, Ora";
				f.AcceptButton.PerformClick();
			});
			Click(form, "By Referred To...");
			Assert.Contains("Surgeon, Ora", listed);
			Assert.DoesNotContain("Referrer, Ben", listed);
			Assert.Equal(EAttachmentEntityType.ReferredTo, Filter(form).FilterType);
		}

		[Fact]
		public void DescendingListsTheNewestDocumentFirst()
		{
			DocCtrForm form;
			// The first document is dated 2020-01-01 and saved, so the one created next is the
			// newer of the two.
			DCDocumentAttachment older = OpenWithDocument(8507, out form);
			older.Document.ReferenceDate = new DateTime(2020, 1, 1);
			older.Document.DbUpdate();
			DCDocumentAttachment newer;
			Filter(form).Manager.CreateNewImageDocument(new List<string> { ImageFile(Color.Blue) }, new Patient(8507).AttachmentKey, Filter(form).Manager.FirstCategory, out newer);
			// Refresh makes the filter pick up the document that was just created.
			Filter(form).Refresh();
			try
			{
				Answer(f => f is SetupDisplayForm, f =>
				{
					Field<RadioButton>(f, "descendingRadioButton").Checked = true;
					f.AcceptButton.PerformClick();
				});
				Click(form, "Document Center Display");

				// The loop walks the tree breadth first. The list grows while the loop runs, and
				// Count is read again each time round, so every level is visited.
				List<TreeNode> nodes = Field<UltraTree>(Tree(form), "ultraTree1").Nodes.Cast<TreeNode>().ToList();
				for (int i = 0; i < nodes.Count; i++)
					nodes.AddRange(nodes[i].Nodes.Cast<TreeNode>());
				// Only nodes whose Tag is an attachment count; group nodes drop out at OfType.
				List<int> order = nodes.Select(n => n.Tag).OfType<DCDocumentAttachment>().Select(a => a.Key).ToList();
				Assert.True(order.IndexOf(newer.Key) < order.IndexOf(older.Key));
			}
			finally
			{
				// DateSortOrder is restored in finally so later tests see ascending order again.
				DCSettingsManager.DateSortOrder = SortOrder.Ascending;
			}
		}

		[Fact]
		public void MoreInformationClosesFromItsButton()
		{
			DocCtrForm form = Open("/ID" + NewPatient(8508, "More").PatientId);
			Click(form, "MoreInfo");
			Form moreInfo = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "MoreInformationForm");
			moreInfo.Controls.OfType<Button>().Single(b => b.Text == "Close").PerformClick();
			// DoEvents processes pending messages before the check reads IsDisposed.
			Application.DoEvents();
			Assert.True(moreInfo.IsDisposed);
		}
	}
}
