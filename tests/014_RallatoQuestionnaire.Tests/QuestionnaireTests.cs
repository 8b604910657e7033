/*
 * Integration tests for the questionnaire module. Each test seeds rows through TestDatabase under
 * its own block of IDs, so the tests do not write over one another's rows. It then drives the
 * managers, records and dialogs, and reads the results back through fresh objects, which shows the
 * data reached the database and was not only held in memory. Tests that open a modal form first
 * register a Dialogs.Answer handler, which acts on the form once ShowDialog opens it. WriteForm
 * and Answer are the shared helpers: one seeds a four-question form and its patient, the other
 * fills in a response set's XML.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Rallato.Persist;
using Rallato.POAssist;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire;
using Rallato.Questionnaire.QManagerForms;
using Rallato.Tests;
using Xunit;

namespace Rallato.QuestionnaireTests
{
	public class QuestionnaireTests
	{
		/// <summary>
		/// Writes patient form n, version 1: a YesNo, a checkbox list, a patient-name block and a short
		/// text (linked out of order), and patient n, Ruth Miller, who answers it.
		/// </summary>
		internal static void WriteForm(int n)
		{
			// Every ID comes from n: form n, questions n+1 to n+4, patient n, and the GUIDs "G-"+n
			// and "PG-"+n. Callers space n at least five apart so no two forms share a question
			// ID. The "?" placeholders are filled in order from the unnamed parameters that
			// Execute adds.
			TestDatabase.Execute("INSERT INTO QForm_dat (FormUniqueID, FormID, FormName, FormGUID, CategoryID, FormRespondentType, VersionNumber, Active, PracticeInfoFlag) VALUES (?, ?, ?, ?, ?, 1, 1, 1, 1)",
				n, n, "History " + n, "G-" + n, n);
			// The checkbox question keeps its items in StringResponse, one per line; the first
			// test expects three response nodes from these three lines.
			TestDatabase.Execute("INSERT INTO QQuestion_dat (QuestionUniqueID, QuestionType, QuestionText, StringResponse) VALUES (?, 10, 'Do you smoke?', NULL), (?, 14, 'Conditions', 'Asthma\nDiabetes\nHeart'), (?, 23, 'Your name', NULL), (?, 8, 'Your physician', NULL)",
				n + 1, n + 2, n + 3, n + 4);
			// Rows go in as n+3, n+1, n+2, n+4, but QuestionOrder ranks them n+1 to n+4. A list in
			// n+1 to n+4 order therefore proves the sort follows QuestionOrder and not insertion
			// order.
			TestDatabase.Execute("INSERT INTO QFormQuestionLink_dat (FormUniqueID, QuestionUniqueID, QuestionOrder) VALUES (?, ?, 2), (?, ?, 0), (?, ?, 1), (?, ?, 3)",
				n, n + 3, n, n + 1, n, n + 2, n, n + 4);
			// Patient n is its own guarantor. GuidId "PG-"+n is the value the GUID test restores
			// so that only the form GUID check fails.
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId, IsGuarantor, IsHeadOfHouse, GuidId) VALUES (?, 'Ruth', 'Miller', 'DR01', ?, 1, 1, ?)",
				n, n, "PG-" + n);
		}

		internal static XmlDocument Xml(string xml)
		{
			// LoadXml throws on malformed text, so bad XML from a manager fails the test at this
			// point.
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc;
		}

		/// <summary>The answers: smokes, has diabetes, sees Dr. Lee.</summary>
		internal static string Answer(string xml)
		{
			// Three of the four questions get answers; the patient-name block is left as the
			// manager produced it. If any node is missing, SelectSingleNode returns null and this
			// helper throws.
			XmlDocument doc = Xml(xml);
			doc.SelectSingleNode("//YesNo/response").InnerText = "1";
			((XmlElement)doc.SelectSingleNode("//CheckboxList/responses/response[@itemID='1']")).SetAttribute("selected", "true");
			// The short-text answer is appended as a new response element, not written into an
			// existing one.
			doc.SelectSingleNode("//ShortText").AppendChild(doc.CreateElement("response")).InnerText = "Dr. Lee";
			return doc.OuterXml;
		}

		[Fact]
		public void AFormListsItsQuestionsInOrderWritesItsXmlAndIsVersionedSavedAndDeleted()
		{
			// QuestionnaireManager loads form 14100 by its FormID, which WriteForm sets equal to
			// the unique ID.
			WriteForm(14100);
			QuestionnaireManager manager = new QuestionnaireManager();
			manager.SetQuestionnaireByFormID(14100);

			Assert.Equal(new[] { 14101, 14102, 14103, 14104 }, manager.QuestionsList().Select(q => q.QuestionUniqueID).ToArray());
			Assert.True(manager.QHasQuestions);
			// The doctor name under GeneralInfo is not seeded by WriteForm, so it comes from
			// practice settings outside this form.
			XmlDocument xml = Xml(manager.GetQuestionnaireXml());
			Assert.Equal("Pelnero Family Dental", xml.SelectSingleNode("//GeneralInfo/doctor").InnerText);
			Assert.Equal("Do you smoke?", xml.SelectSingleNode("//YesNo/text").InnerText);
			Assert.Equal(3, xml.SelectNodes("//CheckboxList/responses/response").Count);

			// The version goes from 1 to 2 here. A new QFormRecord rereads it from the database to
			// prove the save wrote it.
			manager.IncrementToNextVersion();
			Assert.True(manager.SaveQuestionnaire());
			Assert.Equal(2, new QFormRecord(14100).VersionNumber);
			Assert.False(manager.DoesQuestionnaireHaveResponses());

			// A manager with no form set starts a new one. Its UniqueID is only read after
			// SaveQuestionnaire, because the save is what assigns it.
			QuestionnaireManager added = new QuestionnaireManager();
			added.CurrentQ.QRecord.FormName = "Consent 14100";
			Assert.True(added.SaveQuestionnaire());
			int id = added.CurrentQ.UniqueID;
			Assert.Equal("Consent 14100", new QFormRecord(id).FormName);
			// The new form borrows the first form's question records, so the link rows must give
			// back the same four IDs in the same order.
			added.CurrentQ.QuestionRecords = manager.CurrentQ.QuestionRecords;
			Assert.True(added.CreateFormQuestionLinkRecords());
			Assert.Equal(new[] { 14101, 14102, 14103, 14104 }, added.QuestionsList().Select(q => q.QuestionUniqueID).ToArray());
			Assert.True(added.DeleteQuestionnaire());
			// Reloading a deleted form gives FormUniqueID 0, which the test treats as "no such
			// row".
			Assert.Equal(0, new QFormRecord(id).FormUniqueID);
		}

		[Fact]
		public void ACategoryIsAddedRenamedAndRefusedDeletionWhileItHasForms()
		{
			WriteForm(14200);
			CategoryManager categories = new CategoryManager();
			Assert.True(categories.AddCategory());
			Category added = categories.CurrentCategory;
			Assert.StartsWith("New Category", added.Description);
			Assert.True(categories.RenameCategory("Intake 14200"));
			Assert.True(new CategoryManager().FindCategoryDescription("Intake 14200"));

			// The CategoryID is changed only in memory. DeleteCategory is judged on the collection
			// it is passed, not on the saved rows.
			EntityCollection forms = QFormRecord.LoadByFormId(null, 14200);
			((QFormRecord)forms[0]).CategoryID = added.ID;
			string caption = null;
			// The handler is registered before the refused delete so that its "Questionnaire
			// Setup" message closes by itself. The saved caption proves the message was shown.
			Dialogs.Answer(f => f.Text == "Questionnaire Setup", f => { caption = f.Text; f.Close(); });
			Assert.False(categories.DeleteCategory(added, forms));
			Assert.Equal("Questionnaire Setup", caption);
			Assert.True(categories.DeleteCategory(added, new EntityCollection()));
			Assert.False(new CategoryManager().FindCategoryDescription("Intake 14200"));
		}

		[Fact]
		public void TheFormPropertiesAreKeptInTheSettings()
		{
			// No database IDs are used. Fresh instances must read back the values, so the setters
			// write through to shared settings.
			QFormProperties properties = new QFormProperties();
			properties.WebAddress = "www.pelnero.test";
			properties.Style = "Classic";
			Assert.Equal("www.pelnero.test", new QFormProperties().WebAddress);
			Assert.Equal("Classic", new QFormProperties().Style);
		}

		[Fact]
		public void ANewSetIsPrefilledFromThePatientSavedFromXmlReadBackAndUpdated()
		{
			WriteForm(14300);
			QResponseSetManager manager = new QResponseSetManager();
			// The new set is prefilled from Pat_dat, so the patient's last name appears before
			// anything is answered.
			Assert.True(manager.OpenNewResponseSet(14300, 14300, false));
			string xml = manager.GetXml();
			Assert.Equal("Miller", Xml(xml).SelectSingleNode("//PatientName/last").InnerText);

			// SaveResponses receives only the XML. The set it stores is then found by patient,
			// which shows the XML itself carries the patient and form identity.
			Assert.True(new QResponseSetManager().SaveResponses(Answer(xml), false));

			QResponseSetRecord set = (QResponseSetRecord)QResponseSetRecord.LoadByPatient(null, 14300)[0];
			Assert.True(set.HasResponses);
			QResponseSetManager opened = new QResponseSetManager();
			Assert.True(opened.OpenExistingResponseSet(set));
			XmlDocument saved = Xml(opened.GetXml());
			Assert.Equal("1", saved.SelectSingleNode("//YesNo/response").InnerText);
			Assert.Equal("true", saved.SelectSingleNode("//CheckboxList/responses/response[@itemID='1']/@selected").Value);
			Assert.Equal("Miller", saved.SelectSingleNode("//PatientName/last").InnerText);

			// Changing the answer from "1" to "0" and reopening by ResponseSetUniqueID proves
			// UpdateResponses changes the existing set rather than adding one.
			saved.SelectSingleNode("//YesNo/response").InnerText = "0";
			Assert.True(opened.UpdateResponses(saved.OuterXml));
			QResponseSetManager again = new QResponseSetManager();
			again.OpenExistingResponseSet(new QResponseSetRecord(set.ResponseSetUniqueID));
			Assert.Equal("0", Xml(again.GetXml()).SelectSingleNode("//YesNo/response").InnerText);

			// The next new set starts from the earlier text answers.
			QResponseSetManager next = new QResponseSetManager();
			// The earlier short-text answer is the only source of the text expected in this next
			// set.
			next.OpenNewResponseSet(14300, 14300, false);
			Assert.Equal("Dr. Lee", Xml(next.GetXml()).SelectSingleNode("//ShortText/response").InnerText);
		}

		[Fact]
		public void AnswersAreRefusedForAnotherPatientsGuidOrAnotherFormsGuid()
		{
			WriteForm(14400);
			QResponseSetManager manager = new QResponseSetManager();
			manager.OpenNewResponseSet(14400, 14400, false);
			XmlDocument xml = Xml(manager.GetXml());

			// No patient has this GUID. The save must throw, and the count of zero shows nothing
			// was written before the check failed.
			xml.DocumentElement.SetAttribute("patientGuid", "PG-other");
			Assert.Throws<ArgumentException>(() => new QResponseSetManager().SaveResponses(xml.OuterXml, true));
			Assert.Equal(0, QResponseSetRecord.LoadByPatient(null, 14400).Count);

			// The patient GUID is put back, so the second throw can only come from the unknown
			// form GUID.
			xml.DocumentElement.SetAttribute("patientGuid", "PG-14400");
			xml.DocumentElement.SetAttribute("formGuid", "G-other");
			Assert.Throws<ArgumentException>(() => new QResponseSetManager().SaveResponses(xml.OuterXml, true));
		}

		[Fact]
		public void ANewPatientsAnswersAreSavedWithTheNameGiven()
		{
			WriteForm(14500);
			QResponseSetManager manager = new QResponseSetManager();
			// Patient ID 0 together with a GUID found in no Pat_dat row marks a respondent who is
			// not yet a patient. The name comes from the arguments to SaveNewPatientResponses.
			Assert.True(manager.OpenNewResponseSet(14500, 0, "PG-new-14500", true));
			Assert.True(new QResponseSetManager().SaveNewPatientResponses(Answer(manager.GetXml()), "Ward", "Nina", "J", "PG-new-14500", new DateTime(2026, 6, 1), true));

			QResponseSetRecord set = (QResponseSetRecord)QResponseSetRecord.LoadByFormUID(null, 14500)[0];
			Assert.True(set.NewPatient);
			// Both calls pass true as the final flag, and the stored set is expected to be marked
			// as a web response.
			Assert.True(set.WebResponse);
			Assert.Equal("Ward", set.PatientLastName);
			Assert.Equal("PG-new-14500", set.NewPatientGUID);
			Assert.Equal(3, QResponseRecord.LoadAllForSet(null, set.ResponseSetUniqueID).Count);
		}

		[Fact]
		public void TheFiltersKeepAnsweredWebAndNewestSetsAndFormsStillToAnswer()
		{
			WriteForm(14600);
			WriteForm(14610);
			// Three sets, all for form 14600: two answered, one of them from the web, and the
			// third unanswered but with the latest ResponseDate.
			TestDatabase.Execute("INSERT INTO QResponseSet_dat (ResponseSetId, RespondentType, PatientId, FormUniqueID, FormID, ResponseDate, HasResponses, WebResponse) VALUES " +
				"(14601, 1, 14600, 14600, 14600, '2026-01-01', 1, 0), (14602, 1, 14600, 14600, 14600, '2026-02-01', 1, 1), (14603, 1, 14600, 14600, 14600, '2026-03-01', 0, 0)");
			EntityCollection sets = QResponseSetRecord.LoadByPatient(null, 14600);

			Assert.Equal(new[] { 14601, 14602 }, QFiltering.QuestionnaireHasResponses(sets).Cast<QResponseSetRecord>().Select(s => s.ResponseSetUniqueID).ToArray());
			Assert.Equal(14602, ((QResponseSetRecord)QFiltering.QuestionnairesFromWebOnly(sets)[0]).ResponseSetUniqueID);
			// The newest set wins even though it has no answers, so this filter looks only at form
			// and date.
			Assert.Equal(14603, ((QResponseSetRecord)QFiltering.MostRecentByFormIDAndResponseDate(sets)[0]).ResponseSetUniqueID);
			EntityCollection forms = new EntityCollection(new[] { new QFormRecord(14600), new QFormRecord(14610) });
			// Form 14600 already has sets for patient 14600, so only form 14610 is still to be
			// answered.
			Assert.Equal(14610, ((QFormRecord)QFiltering.QuestionnaireNeedsResponses(forms, 14600, null)[0]).FormID);
		}

		[Fact]
		public void AResponseIsSavedUpdatedAndDeleted()
		{
			// No form or set rows are seeded; the response is saved with only these IDs. Type 14
			// is the number WriteForm gives the checkbox question.
			QResponseManager response = new QResponseManager();
			response.ResponseSetUniqueID = 14700;
			response.QuestionUniqueID = 14701;
			response.ResponseType = 14;
			response.ResponseList = new System.Collections.Generic.List<string> { "0", "2" };
			Assert.True(response.SaveResponse());
			Assert.NotEqual(0, response.ResponseUniqueID);

			response.ResponseDate = new DateTime(2026, 5, 4);
			// The first save assigned ResponseUniqueID, so this second save is expected to update
			// the same row. The read-back takes the set's first and only record.
			Assert.True(response.SaveResponse());
			QResponseManager loaded = new QResponseManager();
			loaded.SetResponseObject((QResponseRecord)QResponseRecord.LoadAllForSet(null, 14700)[0]);
			Assert.Equal(new DateTime(2026, 5, 4), loaded.ResponseDate);

			Assert.True(loaded.DeleteResponse());
			Assert.Equal(0, QResponseRecord.LoadAllForSet(null, 14700).Count);
		}

		[Fact]
		public void ASignatureIsWrittenIntoTheXmlAsAnImage()
		{
			WriteForm(14800);
			using (MemoryStream png = new MemoryStream())
			{
				// A blank 40-by-20 PNG is stored as the signature image, and the signer name is
				// stored with it.
				new System.Drawing.Bitmap(40, 20).Save(png, System.Drawing.Imaging.ImageFormat.Png);
				TestDatabase.Execute("INSERT INTO Signature_dat (SignatureId, SignedDate, Data, DataType, SignerName) VALUES (14801, '2026-05-04', ?, 2, 'Ruth Miller')", png.ToArray());
			}
			QResponseSetManager manager = new QResponseSetManager();
			manager.OpenNewResponseSet(14800, 14800, false);
			// GetXml is called before CurrentQData is used; the test relies on this order.
			manager.GetXml();
			manager.CurrentQData.SetSignatures(14801, "self", 0, 0);

			XmlNode signature = Xml(manager.GetXml()).SelectSingleNode("//Signatures/signature[@type='patient']");
			Assert.Equal("Ruth Miller", signature.SelectSingleNode("name").InnerText);
			Assert.Equal("self", signature.SelectSingleNode("relation").InnerText);
			byte[] jpeg = Convert.FromBase64String(signature.SelectSingleNode("image").InnerText);
			// The stored image is 20 pixels high, but the XML image is expected to decode to 60
			// pixels high, so the image is redrawn at another size rather than copied.
			Assert.Equal(60, new System.Drawing.Bitmap(new MemoryStream(jpeg)).Height);
		}

		[Fact]
		public void TheSelectDialogReturnsTheFormChosen()
		{
			WriteForm(14900);
			SelectQForm select = new SelectQForm("History 14900", 1);
			// The handler finds the OK button by its text and clicks it. It is registered first
			// because ShowDialog blocks until the form closes.
			Dialogs.Answer(f => f is SelectQForm, f => f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
			Assert.Equal(DialogResult.OK, select.ShowDialog());
			Assert.Equal(14900, select.QFormRecord.FormUniqueID);
		}

		[Fact]
		public void ThePrintChoiceSavedAsDefaultIsTheNextDialogsChoice()
		{
			WriteForm(15100);
			QuestionnaireManager manager = new QuestionnaireManager();
			manager.SetQuestionnaireByFormID(15100);
			Dialogs.Answer(f => f is PrintQuestionnaireDlg, f =>
			{
				((RadioButton)f.Controls.Find("radioButtonBlankForm", true)[0]).Checked = true;
				((CheckBox)f.Controls.Find("checkBoxSaveAsDefault", true)[0]).Checked = true;
				((Button)f.Controls.Find("buttonOK", true)[0]).PerformClick();
			});
			// The first dialog chooses a blank form and ticks "save as default"; the second only
			// clicks OK, so BlankForm can only come from the saved default.
			new PrintQuestionnaireDlg(manager, true, false, true).ShowDialog();

			PrintQuestionnaireDlg next = new PrintQuestionnaireDlg(manager, true, false, true);
			Dialogs.Answer(f => f is PrintQuestionnaireDlg, f => ((Button)f.Controls.Find("buttonOK", true)[0]).PerformClick());
			next.ShowDialog();
			Assert.True(next.BlankForm);
		}

		[Fact]
		public void ABlankFormIsPrintedThroughTheReportEngine()
		{
			WriteForm(15000);
			QuestionnaireManager manager = new QuestionnaireManager();
			manager.SetQuestionnaireByFormID(15000);
			string folder = Path.Combine(TestDatabase.Home, "PrintOutput");
			// A missing folder counts as zero files, so the first print into a new folder still
			// gives exactly one file.
			int before = Directory.Exists(folder) ? Directory.GetFiles(folder).Length : 0;

			new PrintQuestionnaireDialog(manager, false, false).PrintReport(false);

			// The printed file is taken to be the newest by write time, and the count check shows
			// exactly one file was added.
			string printed = Directory.GetFiles(folder).OrderBy(File.GetLastWriteTime).Last();
			Assert.Equal(before + 1, Directory.GetFiles(folder).Length);
			string text = File.ReadAllText(printed);
			Assert.Contains("History 15000", text);
			Assert.Contains("Do you smoke?", text);
		}
	}
}
