/*
 * Drives the web sync tools through their dialogs and service calls and checks the data they leave
 * behind. Seed rows go in through TestDatabase. Start is given JSON describing accounts, pending
 * items, versions or labs, and later checks read the State and Log text after the code under test
 * has run. Dialogs are answered by lambdas passed to Answer for a form type; these reach named
 * controls with Field and press buttons with Click, and each answer is set up before the call that
 * opens its form. INI entries, profile entries and the wizard settings file outlive a test, so
 * tests set the values they depend on first, and payment tests clear BridaToPayments before and
 * after.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Rallato.BizRules;
using Rallato.BridaTo.BridaToTools;
using Rallato.BridaTo.BridaToTools.IdentServices;
using Rallato.BridaTo.BridaToTools.LabnetServices;
using Rallato.BridaTo.BridaToTools.SetupWizard;
using Rallato.BridaTo.BridaToTools.UploadFuncs;
using Rallato.DBThunk;
using Rallato.POAssist;
using Rallato.POAssist.Misc;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep;
using Rallato.Tests;
using Xunit;
using static Rallato.Tests.WebServices;
using static Rallato.Tests.Dialogs;

namespace Rallato.BridaToToolsTests
{
	public class BridaToToolsTests
	{
		/// <summary>
		/// The JSON is left open after accounts, so each use closes it with "}" or with further
		/// members and a closing brace. The account practice maps to practice, which later tests
		/// use as both user id and password.
		/// </summary>
		private const string Practice = "{'accounts': {'practice': 'practice'}";

		[Fact]
		public void TheRemindersTickedServicesAreTurnedOnAndItIsNotShownAgain()
		{
			Start(Practice + "}");
			// doNotShow starts as "false" so that the reminder appears. After email and turn-on
			// are ticked, only email must be on in State, the entry must read "true", and a second
			// ShowCommServices call must still succeed.
			InfFuncs.WritePrivateInfEntry("CommTypes", "doNotShow", "false");
			Answer<CommServicesReminder>(f =>
			{
				Field<CheckBox>(f, "m_email").Checked = true;
				Field<CheckBox>(f, "m_turnOn").Checked = true;
				Click(f, "OK");
			});
			Assert.True(new BridaToToolsClass().ShowCommServices());
			Assert.Contains("\"email\":true", State);
			Assert.DoesNotContain("\"postcards\":true", State);
			Assert.Equal("true", InfFuncs.GetPrivateInfEntry("CommTypes", "doNotShow", "false"));
			Assert.True(new BridaToToolsClass().ShowCommServices());
		}

		[Fact]
		public void AnAcceptedAccountRequestBecomesAPatientAndCancelStopsTheLaterReviews()
		{
			// One pending account request and one pending patient update are seeded. The
			// ImportAccounts answer accepts the request and then cancels, after which
			// ImportInformation must never open.
			TestDatabase.Execute("INSERT INTO BridaToReq (LastName, FirstName, EMail, Username, Password, Requested) VALUES ('Newman', 'Nora', 'nora@example.com', 'nora', 'pw', NOW())");
			TestDatabase.Execute("INSERT INTO BridaToPatUpd (PatID, FirstName, LastName, Submitted) VALUES (1, 'Johnny', 'Doe', NOW())");
			bool informationShown = false;
			Answer<ImportAccounts>(f =>
			{
				Click(f, "Accept");
				Click(f, "Cancel");
			});
			Answer<ImportInformation>(f => { informationShown = true; f.Close(); });
			Assert.True(new BridaToToolsClass().ShowPatientImports());
			Dialogs.Forget();
			// The seeded update row is removed once the run is over, so it cannot reach tests that
			// review updates.
			TestDatabase.Execute("DELETE FROM BridaToPatUpd");

			Assert.False(informationShown);
			Assert.Equal(0, new ImportAccounts().GetPendingAccountRequestCount());
			// The accepted request must have become a patient who is their own guarantor, linked
			// in BridaToPatients to user name nora, with the request's name and e-mail.
			Assert.Equal("Nora Newman nora@example.com", Scalar("SELECT CONCAT(p.FirstName, ' ', p.LastName, ' ', p.Email) FROM Pat_dat p JOIN BridaToPatients w ON w.PatId = p.PatId AND w.PatUserId = 'nora' AND p.GuarantorId = p.PatId"));
		}

		[Fact]
		public void TheWebSyncUploadsDownloadsAndThenReviewsThePayments()
		{
			TestDatabase.Execute("DELETE FROM BridaToPayments");
			TestDatabase.Execute("INSERT INTO Address_dat (AddressId, Street, City, State, Zip) VALUES (1601, '5 Web Way', 'Springfield', 'IL', '62701')");
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, GuarantorId, AddressId) VALUES (1601, 'Wes', 'Sync', 1601, 1601)");
			// One pending card payment for patient 1601 is queued. doNotShow is preset to "true",
			// the state the reminder test leaves, and ImportPayments is answered by counting its
			// rows and closing.
			Start(Practice + ", 'pending': {'practice': {'payments': [{'PatID': 1601, 'Approved': '2026-05-01 10:00:00', 'PaymentType': 1, 'Name': 'John Doe', 'Number': '4111', 'CardType': 'Visa', 'ExpireDate': '12/29', 'Amount': '25.00'}]}}}");
			InfFuncs.WritePrivateInfEntry("CommTypes", "doNotShow", "true");
			int listed = -1;
			Answer<ImportPayments>(f =>
			{
				listed = Field<ListView>(f, "m_lvPatients").Items.Count;
				Click(f, "m_btnClose");
			});
			Assert.True(new BridaToToolsClass().ShowWebSync(true));
			TestDatabase.Execute("DELETE FROM BridaToPayments");

			// After the sync, the payment must have been listed, the upload logged, and the
			// practice's pending set emptied in State.
			Assert.Equal(1, listed);
			Assert.Contains("CommUpload\t1\t0", Log);
			Assert.Contains("\"pending\":{\"practice\":{}}", State);
		}

		[Fact]
		public void UpdatesAreOfferedWhenTheServerHasANewerVersion()
		{
			// The server offers WebSync version 7. A local InternalVersion of 5 must make
			// GetUpdates return true, and an equal 7 must make it return false.
			Start(Practice + ", 'versions': {'WebSync': '7'}}");
			RegFuncs.WritePrivateProfileEntry("BridaTo", "InternalVersion", 5);
			Assert.True(new BridaToToolsClass().GetUpdates());
			RegFuncs.WritePrivateProfileEntry("BridaTo", "InternalVersion", 7);
			Assert.False(new BridaToToolsClass().GetUpdates());
		}

		[Fact]
		public void TheWebSyncSettingsVerifyTheSignInWithTheService()
		{
			Start(Practice + "}");
			EVerifyAccountStatus wrong = EVerifyAccountStatus.Undefined, right = EVerifyAccountStatus.Undefined;
			// Verify is called twice inside the open settings form. "wrong" must give
			// BadPasswordOrUserId, and "practice", the account's password in Start, must give
			// AccountValid.
			Answer<WebSyncSettingsForm>(f =>
			{
				Field<TextBox>(f, "m_password").Text = "wrong";
				wrong = f.Verify();
				Field<TextBox>(f, "m_password").Text = "practice";
				right = f.Verify();
				Click(f, "OK");
			});
			Assert.True(new BridaToToolsClass().ShowWebSyncSettings());
			Assert.Equal(EVerifyAccountStatus.BadPasswordOrUserId, wrong);
			Assert.Equal(EVerifyAccountStatus.AccountValid, right);
		}

		[Fact]
		public void TheQuestionnaireUploadOverrideIsKept()
		{
			// The entry is reset to false first, so reading true afterwards shows the dialog's
			// tick was saved.
			RegFuncs.WritePrivateProfileEntry("WebSync", "QuestUploadOverride", false);
			Answer<PatQuestUploadOverride>(f =>
			{
				Field<CheckBox>(f, "m_override").Checked = true;
				Click(f, "OK");
			});
			Assert.True(new BridaToToolsClass().ShowPatQuestUploadOverride());
			Assert.True(RegFuncs.GetPrivateProfileEntry("WebSync", "QuestUploadOverride", false));
		}

		[Fact]
		public void TheWizardSavesItsStepsOnlyAtFinish()
		{
			Start(Practice + "}");
			// The settings file is removed so the check just before Finish can show that no
			// earlier step wrote it.
			File.Delete(WizardSettings.FilePath);
			Answer<SetupWizardMain>(main =>
			{
				// Next is pressed until the wizard reaches Finish. The merchant number is typed on
				// the patient finance step. On the correspondence step, the EditCorrespondence
				// answer is set before bttnNew opens that dialog.
				while (main.Step != Child.Finish)
				{
					if (main.Step == Child.PatFin)
						Field<TextBox>(main.Pane, "tbMerchantNo").Text = "M-42";
					if (main.Step == Child.Corr)
					{
						Answer<EditCorrespondence>(f =>
						{
							Field<TextBox>(f, "CorrNameTextBox").Text = "Recall due";
							Click(f, "OkButton");
						});
						Click(main.Pane, "bttnNew");
					}
					Click(main.Pane, "bttnNext");
				}
				Assert.False(File.Exists(WizardSettings.FilePath));
				Click(main.Pane, "bttnFinish");
			}, main => main.Pane != null);
			Assert.True(new BridaToToolsClass().ShowWebSyncWizard());

			// A fresh WizardSettings loaded from the file must hold the completion flag, the
			// merchant number, the account's user id, and the one correspondence type that was
			// added.
			WizardSettings saved = new WizardSettings();
			saved.LoadSettings();
			Assert.True(saved.completedOnce);
			Assert.Equal("M-42", saved.PatFinanceSettings.merchantNo);
			Assert.Equal("practice", saved.WebSyncSettings.userID);
			Assert.Equal("Recall due", saved.CorrTypesList[0].corrName);
			Assert.Equal(1, saved.CorrTypesList[0].filterID);
		}

		[Fact]
		public void AnInvalidEligibilityRangeKeepsTheWizardOnItsStep()
		{
			Start(Practice + "}");
			// The stored settings are marked completedOnce before the wizard opens, the state a
			// finished wizard leaves.
			CompleteTheWizard();
			bool warned = false;
			Child afterInvalid = Child.Start, afterValid = Child.Start;
			Answer<SetupWizardMain>(main =>
			{
				// Both units are Day(s), so From 3 and To 1 give a range that ends before it
				// starts. Next must raise the "WebSync Wizard" message and stay on InsElig. Once
				// To becomes 5, Next must move on to InsTrack.
				Jump(main, Child.InsElig);
				Field<ComboBox>(main.Pane, "cmbToUnits").Text = "Day(s)";
				Field<ComboBox>(main.Pane, "cmbFromUnits").Text = "Day(s)";
				Field<NumericUpDown>(main.Pane, "nudFrom").Value = 3;
				Field<NumericUpDown>(main.Pane, "nudTo").Value = 1;
				Answer<Form>(f => { warned = true; f.Close(); }, f => f.Text == "WebSync Wizard");
				Click(main.Pane, "bttnNext");
				afterInvalid = main.Step;
				Field<NumericUpDown>(main.Pane, "nudTo").Value = 5;
				Click(main.Pane, "bttnNext");
				afterValid = main.Step;
				Click(main.Pane, "bttnCancel");
			}, main => main.Pane != null);
			new BridaToToolsClass().ShowWebSyncWizard();

			Assert.True(warned);
			Assert.Equal(Child.InsElig, afterInvalid);
			Assert.Equal(Child.InsTrack, afterValid);
		}

		[Fact]
		public void TheClaimTrackingRangeIsPickedFromTheProvidersAndCarriers()
		{
			// An employer and the carrier Delta Picks are seeded so the carrier picker can list
			// them. Provider DR01 is not inserted here.
			TestDatabase.Execute("INSERT INTO Emp_dat (EmpId, Name) VALUES (1701, 'Acme Works')");
			TestDatabase.Execute("INSERT INTO Ins_dat (InsId, EmpId, InsCoName, GroupName) VALUES (1702, 1701, 'Delta Picks', 'Acme plan')");
			Start(Practice + "}");
			CompleteTheWizard();
			string provider = null, carrier = null;
			Answer<SetupWizardMain>(main =>
			{
				Jump(main, Child.InsTrack);
				// Each Pick opens a picker from its chevron and chooses a line. The From text
				// boxes must then show the chosen provider and carrier.
				Pick<GetProvider>(main.Pane, "bttnProvFrom", "lvProviders", "DR01");
				Pick<GetInsCarrier>(main.Pane, "bttnInsCarrierFrom", "lvInsCarriers", "Delta Picks");
				provider = Field<TextBox>(main.Pane, "tbProvFrom").Text;
				carrier = Field<TextBox>(main.Pane, "tbInsCarrierFrom").Text;
				Click(main.Pane, "bttnCancel");
			}, main => main.Pane != null);
			new BridaToToolsClass().ShowWebSyncWizard();

			Assert.Equal("DR01", provider);
			Assert.Equal("Delta Picks", carrier);
		}

		/// <summary>
		/// Loads the stored wizard settings, sets completedOnce and saves them back; only that
		/// field is changed.
		/// </summary>
		internal static void CompleteTheWizard()
		{
			WizardSettings settings = new WizardSettings();
			settings.LoadSettings();
			settings.completedOnce = true;
			settings.SaveSettings();
		}

		/// <summary>Chooses a step in the wizard's navigation list.</summary>
		internal static void Jump(SetupWizardMain a_main, Child a_step)
		{
			// The enum's integer value is used as the list index, so Child must follow the list's
			// order. The private Navigation_Click handler is then invoked by reflection with a
			// null sender. If it is renamed, GetMethod returns null and Invoke throws
			// NullReferenceException.
			Field<ListBox>(a_main, "m_navigation").SelectedIndex = (int)a_step;
			typeof(SetupWizardMain).GetMethod("Navigation_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(a_main, new object[] { null, EventArgs.Empty });
		}

		/// <summary>Opens a picker from its chevron and chooses the line that starts with the text.</summary>
		private static void Pick<T>(Form a_pane, string a_chevron, string a_list, string a_text) where T : Form
		{
			// The answer for picker T is set up before the chevron is clicked, because the click
			// is what opens it. Only items whose text equals a_text exactly stay selected, every
			// other item is deselected, and then bttnOK is pressed.
			Answer<T>(f =>
			{
				foreach (ListViewItem item in Field<ListView>(f, a_list).Items)
					item.Selected = item.Text == a_text;
				Click(f, "bttnOK");
			});
			Control chevron = Field<Control>(a_pane, a_chevron);
			// OnClick is protected on Control, so it is reached by reflection to raise the
			// chevron's Click event as a user click would.
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(chevron, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void TheTreatmentPlanListsEachProcedureWithItsEstimate()
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId, PrimInsuredId) VALUES (1101, 'Tess', 'Plan', 'DR01', 1101, 1102)");
			TestDatabase.Execute("INSERT INTO Ins_dat (InsId, InsCoName, MaxCoveragePerson, StdDeductPerson, InsuranceCoverage) VALUES (1103, 'Guard Dental', 1500, 50, 80)");
			TestDatabase.Execute("INSERT INTO Insured_dat (InsuredId, InsPlanId, InsPartyId, FamilyBenefits) VALUES (1102, 1103, 1101, 300)");
			TestDatabase.Execute("INSERT IGNORE INTO ProcCode_dat (CodeId, ADACode, Description, TreatmentArea) VALUES (1104, 'D2150', 'Amalgam two surfaces', 1)");
			TestDatabase.Execute("INSERT IGNORE INTO FeeSched_dat (ProcCodeId, FeeScheduleNo, Amount) VALUES (1104, 1, 120)");
			// The cache is refreshed after the code and fee rows go in, so lookups made through it
			// include them.
			RallatoSysCache.Refresh();
			Patient patient = new Patient(1101);
			patient.Progress.TreatmentCases.CreateNewDefaultCase("Phase one", DateTime.Today.AddMonths(1), null);
			ProcedureContainer.SetupCreateContainer(patient, 1104, EChartStatus.txPlanned, ERallatoToothNumber.Tooth14, ERallatoToothNumber.Tooth14).DbAdd(patient);

			string xml = new BridaToToolsClass().GetTreatmentPlanData(1101, true, false, false);
			// The expected figures fit the seeded rows. The 120 fee less the 50 deductible is 70,
			// and 80 of every 100 of that is 56 for the insurer, leaving 64 for the patient. 1500
			// less 300 gives the 1200 in benefits remaining.
			Assert.Contains("<code>D2150</code>", xml);
			Assert.Contains("<fee>120.00</fee>", xml);
			Assert.Contains("<priinsportion>56.00</priinsportion>", xml);
			Assert.Contains("<patientportion>64.00</patientportion>", xml);
			Assert.Contains("<benefitsremain>1200.00</benefitsremain>", xml);
		}

		[Fact]
		public void TheSubscriberIsNamedFirstLastMiddle()
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, MiddleName, GuarantorId) VALUES (1201, 'Sue', 'Scriber', 'Q', 1201)");
			DataTable insurance = new DataTable();
			insurance.Columns.Add(InsCol.InsPartyId, typeof(int));
			insurance.Rows.Add(1201);
			// The name is built first, last, middle from the patient row named by InsPartyId. An
			// id with no patient row, 1209, gives an empty string.
			Assert.Equal("Sue Scriber Q", BridaToHelper.GetSubscriberName(insurance.Rows[0], 0));
			insurance.Rows[0][InsCol.InsPartyId] = 1209;
			Assert.Equal("", BridaToHelper.GetSubscriberName(insurance.Rows[0], 0));
		}

		[Fact]
		public void TheLegacyLinkPassesTheCallsToTheWebSyncLibrary()
		{
			// UploadPatient refuses id 0 and accepts 1202, which the Log then records.
			// SelectPatientsForSync must report a size of 1000, and ZipCodeDialog must leave the
			// three ref values as they were.
			Assert.False(BridaToLegacyLink.UploadPatient(0));
			Assert.True(BridaToLegacyLink.UploadPatient(1202));
			Assert.True(BridaToLegacyLink.UploadClaimTrack());
			Assert.Contains("UploadPatient\t1202", Log);
			int[] patients;
			int size;
			Assert.True(BridaToLegacyLink.SelectPatientsForSync(out patients, out size));
			Assert.Equal(1000, size);
			string city = "Springfield", state = "IL", zip = "62701";
			BridaToLegacyLink.ZipCodeDialog(ref city, ref state, ref zip);
			Assert.Equal("Springfield IL 62701", city + " " + state + " " + zip);
		}

		[Fact]
		public void TheSignInIsReadAndPhoneNumbersAreCheckedAndLaidOut()
		{
			string user, password;
			// GetUserInfo must return the practice user. FormatFuncs.Phone lays out 7- and
			// 10-digit numbers and gives "" for five digits. ValidateFuncs.Phone rejects a letter
			// and accepts a blank.
			Assert.True(UserFuncs.GetUserInfo(out user, out password));
			Assert.Equal("practice", user);
			Assert.Equal("555-1234", FormatFuncs.Phone("555 1234"));
			Assert.Equal("(212)555-1234", FormatFuncs.Phone("(212) 555-1234"));
			Assert.Equal("", FormatFuncs.Phone("12345"));
			Assert.False(ValidateFuncs.Phone("555-12a4"));
			Assert.True(ValidateFuncs.Phone(" "));
		}

		[Fact]
		public void LabCasesAreUploadedAndTheLabAccountIsPaid()
		{
			Start(Practice + ", 'labs': {'L1': {'name': 'Crown Lab', 'username': 'lab', 'password': 'pw', 'balance': 100}}}");
			// GetTempFileName creates an empty file, which is then given three bytes to send as
			// the case attachment.
			string attachment = Path.GetTempFileName();
			File.WriteAllBytes(attachment, new byte[] { 1, 2, 3 });
			LabnetServices labnet = new LabnetServices();
			Assert.Contains("<caseId>1</caseId>", labnet.uploadLabCase("practice", "practice", "lab", "pw", "L1", "<case/>", attachment));
			Assert.Contains("Crown Lab", labnet.getRegisteredLabList("practice", "practice"));
			Assert.Contains("<status>received</status>", labnet.getLabCaseUploadResponses("practice", "practice"));
			// The lab's balance starts at 100 in Start. Paying 40 must leave 60.00, in the payment
			// reply and in the later balance. A bad lab password gives the login error text.
			Assert.Equal("60.00", labnet.makePayment("practice", "practice", "lab", "pw", "L1", 40f));
			Assert.Equal("60.00", labnet.getAccountBalance("practice", "practice", "lab", "pw", "L1"));
			Assert.Equal("Invalid lab login.", labnet.getLabInfo("practice", "practice", "lab", "bad", "L1"));
		}

		[Fact]
		public void ConfirmedAppointmentsTakeTheConfiguredStatus()
		{
			// Both appointments start at status 1, and the settings are saved with confirmStatus 4
			// before the download. Afterwards, confirmed appointment 1302 must carry status 4.
			TestDatabase.Execute("INSERT INTO Appt_dat (ApptId, Status) VALUES (1301, 1), (1302, 1)");
			WizardSettings settings = new WizardSettings();
			settings.LoadSettings();
			settings.CorrSettings.confirmStatus = 4;
			settings.SaveSettings();
			Start(Practice + ", 'pending': {'practice': {'confirmed': [1301, 1302]}}}");

			ApptConfirmDownload download = new ApptConfirmDownload();
			Assert.True(download.DownloadApptConfirm(new IdentServices(), "practice", "practice"));
			Assert.Equal(4, new ApptRecord(1302).Status);
			Assert.Equal("Invalid username or password.", new IdentServices().getCorrespondenceStatus("practice", "nope"));
		}

		[Fact]
		public void APostedPaymentGoesToTheLedgerAndLeavesTheList()
		{
			TestDatabase.Execute("DELETE FROM BridaToPayments");
			TestDatabase.Execute("INSERT INTO Address_dat (AddressId, Street, City, State, Zip) VALUES (1401, '4 Pay Street', 'Springfield', 'IL', '62701')");
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, GuarantorId, AddressId) VALUES (1401, 'Paul', 'Payer', 1401, 1401), (1402, 'John', 'Doe', 1402, 1401)");
			// Paul's row is seeded first, yet the list shows "John D." before "Paul P.". So
			// Items[1] is Paul's check payment of 42.50, the one selected and posted.
			TestDatabase.Execute("INSERT INTO BridaToPayments (PatID, Approved, PaymentType, Name, Number, CheckNumber, CardType, Amount) VALUES (1401, '2026-05-02', 0, 'Paul Payer', '021000021', '1001', '123456789', 42.50), (1402, '2026-05-03', 1, 'John Doe', '4111', '', 'Visa', 10)");
			string[] order = null;
			Answer<ImportPayments>(f =>
			{
				ListView list = Field<ListView>(f, "m_lvPatients");
				order = new[] { list.Items[0].Text, list.Items[1].Text };
				list.Items[0].Selected = false;
				list.Items[1].Selected = true;
				Click(f, "m_btnPost");
				Click(f, "m_btnClose");
			});
			ImportPayments payments = new ImportPayments();
			// The count is taken before the dialog opens, so 2 shows both seeded payments pending;
			// after the post one must remain. In the Log, 42.50 appears as 4250, the amount times
			// 100, next to check number 1001.
			Assert.Equal(2, payments.GetPendingPaymentCount());
			payments.ShowDialog();
			int left = new ImportPayments().GetPendingPaymentCount();
			TestDatabase.Execute("DELETE FROM BridaToPayments");

			Assert.Equal(new[] { "John D.", "Paul P." }, order);
			Assert.Contains("PaymentHelper\t1401\t4250\t0\tPaul Payer\t1001", Log);
			Assert.Equal(1, left);
		}

		[Fact]
		public void AReviewedUpdateIsWrittenIntoThePatientsRecords()
		{
			TestDatabase.Execute("INSERT INTO Address_dat (AddressId, Street, City, State, Zip) VALUES (1501, '1 Old Road', 'Springfield', 'IL', '62701')");
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, GuarantorId, AddressId) VALUES (1501, 'Rev', 'Iew', 1501, 1501)");
			TestDatabase.Execute("INSERT INTO BridaToPatUpd (PatID, Submitted, FirstName, LastName, Street, City, State, Zip, EMail, PInsPlan, NoteText) VALUES (1501, NOW(), 'Reva', 'Iew', '2 New Street', 'Springfield', 'IL', '62702', 'reva@example.com', 'Guard Dental', 'Moved house')");
			// The review applies the update for patient 1501, but the last name is edited to
			// "Iewe" in the patient dialog. The stored name is therefore the update's first name
			// with the edited last name. The insurance and note dialogs are accepted as they come.
			Answer<PatientInformationDialog>(f =>
			{
				Field<Rallato.CustomControl.ChangeBox.ChangeBox>(f, "changeLastName").TextBoxValue = "Iewe";
				Click(f, "okButton");
			});
			Answer<InsuranceInfoDialog>(f => Click(f, "okButton"));
			Answer<NoteInformationForm>(f => Click(f, "applyButton"));
			Answer<ImportInformation>(f =>
			{
				Click(f, "Review");
				Click(f, "Close");
			});
			Assert.True(new BridaToToolsClass().ShowPatientImports());

			// The patient, address and note rows must reflect the update, exactly one alert must
			// now exist for the patient, and no imports may be left pending.
			DataRow patient = SP_Patient.Sel_PatientRowById(1501, 0);
			Assert.Equal("Reva Iewe reva@example.com", patient[PatCol.FirstName] + " " + patient[PatCol.LastName] + " " + patient[PatCol.Email]);
			Assert.Equal("2 New Street", SP_Address.Sel_AddressById(1501, 0).Rows[0][AddressCol.Street]);
			Assert.Equal(1, SP_Alert.Sel_AlertCountByPatientId(1501, 0));
			Assert.Equal("Moved house", SP_Note.Select_SingleNoteText(ENoteRecFlavor.Patient, 1501, 0));
			Assert.Equal(0, new ImportInformation().GetPendingImportCount());
		}
	}
}
