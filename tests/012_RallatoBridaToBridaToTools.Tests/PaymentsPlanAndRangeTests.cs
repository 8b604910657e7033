/*
 * Covers three paths of the BridaTo tools: posting web payments from ImportPayments, embedding
 * treatment-plan procedures as XML from GetTreatmentPlanData, and validating range fields on
 * WebSync wizard panes. Each test seeds rows with TestDatabase.Execute and answers the forms it
 * expects before the modal call opens them. Afterwards it checks the log, the database or the
 * wizard step reached. NextFromRanges completes the wizard once, jumps straight to the pane under
 * test, and reports the step after Next.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Rallato.BridaTo.BridaToTools;
using Rallato.BridaTo.BridaToTools.SetupWizard;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep;
using Rallato.Tests;
using Xunit;
using static Rallato.Tests.WebServices;
using static Rallato.Tests.Dialogs;

namespace Rallato.BridaToToolsTests
{
	public class PaymentsPlanAndRangeTests
	{
		[Fact]
		public void APaymentWithoutAnApprovedDateIsPostedWithTheOthers()
		{
			// Clearing the table first makes the final count depend only on the two payments this
			// test adds.
			TestDatabase.Execute("DELETE FROM BridaToPayments");
			TestDatabase.Execute("INSERT INTO Address_dat (AddressId, Street, City, State, Zip) VALUES (10700, '7 Pay Road', 'Springfield', 'IL', '62701')");
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, GuarantorId, AddressId, PrimProviderId) VALUES (10700, 'Pay', 'Later', 10700, 10700, 'DR01')");
			// One payment has a NULL Approved value and the other a set one; both must be posted
			// in the same run.
			TestDatabase.Execute("INSERT INTO BridaToPayments (PatID, Approved, PaymentType, Name, Number, CardType, ExpireDate, Amount) VALUES (10700, NULL, 1, 'Pay Later', '4111', 'Visa', '12/29', 12.34), (10700, '2026-05-01 10:00:00', 1, 'Pay Later', '4111', 'Visa', '12/29', 56.78)");
			bool errorShown = false;
			Answer<ImportPayments>(f =>
			{
				// Any other form that opens while ImportPayments is up is recorded as an error and
				// closed, so the test cannot hang on it.
				Answer<Form>(m => { errorShown = true; m.Close(); }, m => !(m is ImportPayments));
				Field<CheckBox>(f, "m_chkSelectAll").Checked = true;
				Click(f, "m_btnPost");
				Click(f, "m_btnClose");
			});
			new ImportPayments().ShowDialog();
			Dialogs.Forget();

			Assert.False(errorShown);
			// The log lines are tab-separated and, as asserted here, carry the amount without its
			// decimal point: 12.34 appears as 1234 and 56.78 as 5678.
			Assert.Contains("PaymentHelper\t10700\t1234\t", Log);
			Assert.Contains("PaymentHelper\t10700\t5678\t", Log);
			// Posted payments leave no rows behind in BridaToPayments for the patient.
			Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM BridaToPayments WHERE PatID = 10700")));
		}

		[Fact]
		public void AProcedureDescriptionWithAnAmpersandGivesWellFormedPlanXml()
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId) VALUES (10701, 'Ann', 'Amp', 'DR01', 10701)");
			// INSERT IGNORE keeps a rerun from failing on an existing code row; the cache is
			// refreshed afterwards so the procedure below can use code 10702.
			TestDatabase.Execute("INSERT IGNORE INTO ProcCode_dat (CodeId, ADACode, Description, TreatmentArea) VALUES (10702, 'D4341', 'Scaling & root planing', 1)");
			RallatoSysCache.Refresh();
			Patient patient = new Patient(10701);
			// A default case is created before the procedure is added, giving GetTreatmentPlanData
			// one planned procedure on tooth 14 within a case.
			patient.Progress.TreatmentCases.CreateNewDefaultCase("Phase one", DateTime.Today.AddMonths(1), null);
			ProcedureContainer.SetupCreateContainer(patient, 10702, EChartStatus.txPlanned, ERallatoToothNumber.Tooth14, ERallatoToothNumber.Tooth14).DbAdd(patient);

			XmlDocument plan = new XmlDocument();
			// The returned data is a fragment, so it is wrapped in a root element; LoadXml throws
			// if the ampersand was left unescaped, and InnerText shows it unescaped again.
			plan.LoadXml("<plan>" + new BridaToToolsClass().GetTreatmentPlanData(10701, false, false, false) + "</plan>");
			Assert.Equal("Scaling & root planing", plan.SelectSingleNode("//caseprocedure/description").InnerText);
		}

		/// <summary>
		/// Fills the given text boxes of a range pane (name, text, name, text, ...), presses Next, and
		/// gives the step reached; warned tells whether a range message box showed.
		/// </summary>
		private static Child NextFromRanges(Child pane, out bool warned, params string[] fields)
		{
			// Each call rewrites the server state and completes the wizard once before jumping to
			// the pane under test.
			Start("{'accounts': {'practice': 'practice'}}");
			BridaToToolsTests.CompleteTheWizard();
			bool shown = false;
			Child after = Child.Start;
			Answer<SetupWizardMain>(main =>
			{
				BridaToToolsTests.Jump(main, pane);
				for (int i = 0; i < fields.Length; i += 2)
					Field<TextBox>(main.Pane, fields[i]).Text = fields[i + 1];
				// One answer is registered per four fields, that is per from/to pair, so each
				// range can raise its own box titled "WebSync Wizard".
				for (int i = 0; i < fields.Length; i += 4)
					Answer<Form>(f => { shown = true; f.Close(); }, f => f.Text == "WebSync Wizard");
				Click(main.Pane, "bttnNext");
				// The step reached after Next is recorded before Cancel closes the wizard.
				after = main.Step;
				Click(main.Pane, "bttnCancel");
			}, main => main.Pane != null);
			new BridaToToolsClass().ShowWebSyncWizard();
			Dialogs.Forget();
			warned = shown;
			return after;
		}

		[Fact]
		public void AnEligibilityRangeFromACarrierToAllIsAccepted()
		{
			// A named carrier as the lower bound and "<ALL>" as the upper must pass with no
			// warning, so Next moves on to InsTrack.
			Child after = NextFromRanges(Child.InsElig, out bool warned, "tbInsFrom", "Delta Dental", "tbInsTo", "<ALL>");

			Assert.False(warned);
			Assert.Equal(Child.InsTrack, after);
		}

		[Fact]
		public void AClaimTrackingRangeFromAProviderAndACarrierToAllIsAccepted()
		{
			// Both the provider and carrier ranges use "<ALL>" as their upper bound; passing
			// validation takes the wizard on to Finish.
			Child after = NextFromRanges(Child.InsTrack, out bool warned, "tbProvFrom", "DR01", "tbProvTo", "<ALL>",
				"tbInsCarrierFrom", "Delta Dental", "tbInsCarrierTo", "<ALL>");

			Assert.False(warned);
			Assert.Equal(Child.Finish, after);
		}
	}
}
