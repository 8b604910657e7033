/*
 * Drives the patient import and the WebSync wizard of BridaToToolsClass end to end against the
 * test database. Each test inserts rows into tables such as Pat_dat, BridaToPatUpd or BridaToReq,
 * then registers answers for the dialogs it expects. It then calls ShowPatientImports or
 * ShowWebSyncWizard and checks the rows or settings written. Answers are registered before the
 * Show call because that call only returns once the dialogs are done. The Review helper seeds one
 * patient with a pending update and reports whether the insurance dialog appeared.
 */
using System;
using System.Windows.Forms;
using Rallato.BridaTo.BridaToTools;
using Rallato.BridaTo.BridaToTools.SetupWizard;
using Rallato.DBThunk;
using Rallato.Tests;
using Xunit;
using static Rallato.Tests.WebServices;
using static Rallato.Tests.Dialogs;

namespace Rallato.BridaToToolsTests
{
	public class ImportReviewTests
	{
		/// <summary>Reviews the patient's pending update through the import reviews, accepting each dialog; true when the insurance dialog showed.</summary>
		private static bool Review(int a_patId, string a_updateColumns, string a_updateValues)
		{
			// The address, patient and pending update all use a_patId as their key, so one number
			// ties the rows together: Review(8301, "", "") makes patient 8301 at address 8301, who
			// is their own guarantor and primary insured.
			TestDatabase.Execute("INSERT INTO Address_dat (AddressId, Street, City, State, Zip) VALUES (?, '8 Web Lane', 'Springfield', 'IL', '62701')", a_patId);
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, GuarantorId, AddressId, PrimInsuredId) VALUES (?, 'Ima', 'Port', ?, ?, ?)", a_patId, a_patId, a_patId, a_patId);
			// a_updateColumns and a_updateValues are concatenated into the SQL text, so each must
			// start with ", " and both must list the same number of items; empty strings leave an
			// update that only repeats the name.
			TestDatabase.Execute("INSERT INTO BridaToPatUpd (PatID, Submitted, FirstName, LastName" + a_updateColumns + ") VALUES (?, NOW(), 'Ima', 'Port'" + a_updateValues + ")", a_patId);
			bool insuranceShown = false;
			Answer<PatientInformationDialog>(f => Click(f, "okButton"));
			// The flag is set only if the import opens InsuranceInfoDialog, which is how callers
			// tell whether the update counted as an insurance change.
			Answer<InsuranceInfoDialog>(f => { insuranceShown = true; Click(f, "okButton"); });
			Answer<NoteInformationForm>(f => Click(f, "applyButton"));
			// Clicking Review opens the pending update and drives the three dialogs above; Close
			// then ends the list so ShowPatientImports can return.
			Answer<ImportInformation>(f =>
			{
				Click(f, "Review");
				Click(f, "Close");
			});
			Assert.True(new BridaToToolsClass().ShowPatientImports());
			Dialogs.Forget();
			return insuranceShown;
		}

		[Fact]
		public void AnUpdateWithoutInsuranceChangesAddsNoInsuranceAlert()
		{
			// With no extra columns there is no insurance change: no insurance dialog, no alert
			// for 8301, and no pending import left.
			Assert.False(Review(8301, "", ""));
			Assert.Equal(0, SP_Alert.Sel_AlertCountByPatientId(8301, 0));
			Assert.Equal(0, new ImportInformation().GetPendingImportCount());

			// Her own subscriber with Delta Dental: a new middle initial with the same carrier and subscriber changes no insurance.
			TestDatabase.Execute("INSERT INTO Ins_dat (InsId, InsCoName) VALUES (8302, 'Delta Dental')");
			// Both insured rows use plan 8302 (Delta Dental). Patient 8302's update names the same
			// carrier and subscriber, while 8303's names another carrier and so must bring up the
			// insurance dialog.
			TestDatabase.Execute("INSERT INTO Insured_dat (InsuredId, InsPlanId, InsPartyId) VALUES (8302, 8302, 8302), (8303, 8302, 8303)");
			Assert.False(Review(8302, ", MI, PInsPlan, PInsSub", ", 'J', 'Delta Dental', 'Ima Port'"));
			Assert.Equal(0, SP_Alert.Sel_AlertCountByPatientId(8302, 0));
			Assert.True(Review(8303, ", PInsPlan, PInsSub", ", 'Guard Dental', 'Ima Port'"));
		}

		[Fact]
		public void AWebNoteIsAddedToThePatientsNoteOfThatType()
		{
			// The existing note already holds one line; the web note text must be appended after a
			// CRLF rather than replace it.
			TestDatabase.Execute("INSERT INTO Note (NoteId, Type, Text) VALUES (8311, 3, 'Allergic to latex')");
			Review(8311, ", NoteText", ", 'New mobile number'");
			Assert.Equal("Allergic to latex\r\nNew mobile number", SP_Note.Select_SingleNoteText(ENoteRecFlavor.Patient, 8311, 0));
		}

		[Fact]
		public void TheReferralUploadsStepSavesTheReferralNotes()
		{
			// The server state names one practice account, and the wizard is walked with Next
			// through every step to Finish, filling the referral notes only on the RefUp step.
			Start("{'accounts': {'practice': 'practice'}}");
			Answer<SetupWizardMain>(main =>
			{
				while (main.Step != Child.Finish)
				{
					if (main.Step == Child.RefUp)
						Field<TextBox>(main.Pane, "tbRefNotes").Text = "Send the X-rays\r\n\r\nName the tooth";
					Click(main.Pane, "bttnNext");
				}
				Click(main.Pane, "bttnFinish");
			}, main => main.Pane != null);
			Assert.True(new BridaToToolsClass().ShowWebSyncWizard());

			// GROUP_CONCAT joins each row as "NoteID Text" ordered by NoteID, so the numbering,
			// order and text of the saved notes are all checked in one string.
			Assert.Equal("1 Send the X-rays|2 Name the tooth", Scalar("SELECT GROUP_CONCAT(NoteID, ' ', Text ORDER BY NoteID SEPARATOR '|') FROM NotesRefUpload_dat WHERE Type = 0"));
			WizardSettings saved = new WizardSettings();
			// A fresh WizardSettings loaded from storage shows the notes were persisted, not only
			// held by the wizard.
			saved.LoadSettings();
			Assert.Equal(new[] { "Send the X-rays", "Name the tooth" }, saved.RefUploadNotes);
		}

		[Fact]
		public void AnAcceptedAccountRequestKeepsItsWebRequestId()
		{
			// The account request carries IdentID 8341; accepting it must copy that value into
			// BridaToPatients.WebRequestId.
			TestDatabase.Execute("INSERT INTO BridaToReq (LastName, FirstName, Username, Password, Requested, IdentID) VALUES ('Quest', 'Rick', 'web8341', 'pw', NOW(), 8341)");
			Answer<ImportAccounts>(f =>
			{
				Click(f, "Accept");
				Click(f, "Cancel");
			});
			Assert.True(new BridaToToolsClass().ShowPatientImports());
			object requestId = Scalar("SELECT WebRequestId FROM BridaToPatients WHERE PatUserId = 'web8341'");
			// The created patient and its web link are deleted before the assert, so a failing
			// check still leaves no rows for username web8341.
			TestDatabase.Execute("DELETE p, w FROM Pat_dat p JOIN BridaToPatients w ON w.PatId = p.PatId WHERE w.PatUserId = 'web8341'");

			Assert.Equal(8341, Convert.ToInt32(requestId));
		}
	}
}
