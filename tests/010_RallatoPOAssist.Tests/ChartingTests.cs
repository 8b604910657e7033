/*
 * Checks the charting side of the patient record against the test database. It covers procedures
 * charted, priced, noted, filtered and completed, and a tooth's primary or permanent dentition. It
 * also covers treatment cases with alternates and the estimator's view of insurance. Each test
 * inserts its own patient rows and works through the Patient object. It then builds a new Patient
 * for the same id to read back what was stored.
 */
using System;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;
using Rallato.PORep;
using Rallato.Tests;
using Xunit;

namespace Rallato.POAssistTests
{
	public class ChartingTests
	{
		private static Patient NewPatient(int id)
		{
			// The patient is made their own guarantor.
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId) VALUES (?, 'Chart', 'Tester', 'DR01', ?)", id, id);
			return new Patient(id);
		}

		private static void Codes()
		{
			// INSERT IGNORE lets several tests call Codes without failing on codes already
			// present.
			TestDatabase.Execute("INSERT IGNORE INTO ProcCode_dat (CodeId, ADACode, Description, TreatmentArea) VALUES (9401, 'D2150', 'Amalgam two surfaces', 1), (9402, 'D1110', 'Prophylaxis', 3)");
			TestDatabase.Execute("INSERT IGNORE INTO FeeSched_dat (ProcCodeId, FeeScheduleNo, Amount) VALUES (9401, 1, 120), (9402, 1, 75)");
			// The cache is refreshed so the new codes and fees are seen.
			RallatoSysCache.Refresh();
		}

		[Fact]
		public void ProceduresAreChartedPricedAndFiltered()
		{
			Codes();
			Patient patient = NewPatient(9411);
			ProcedureContainer filling = ProcedureContainer.SetupCreateContainer(patient, 9401, EChartStatus.TreatmentPlanned, ERallatoToothNumber.Tooth3, ERallatoToothNumber.Tooth3);
			Assert.Equal(EDBResult.Success, filling.DbAdd(patient).Result);
			ProcedureContainer cleaning = ProcedureContainer.SetupCreateContainer(patient, 9402, EChartStatus.Completed, ERallatoToothNumber.None, ERallatoToothNumber.None);
			Assert.Equal(EDBResult.Success, cleaning.DbAdd(patient).Result);

			// The note row is tied to the procedure by using its id as NoteID.
			TestDatabase.Execute("INSERT INTO NotesProc_dat (NoteID, Text) VALUES (?, 'Good margins')", filling.ProcedureId);
			Patient reloaded = new Patient(9411);
			// Loads planned procedures together with progress notes; the first row is the filling.
			ProgressItemContainerArray planned = reloaded.Progress.Items.LoadByFilter(EProgressFilterMask.TreatmentPlan | EProgressFilterMask.ProgressNotes);
			ProgressNotesDisplayItem row = new ProgressNotesDisplayItem(planned.ToArray()[0], reloaded);
			Assert.Equal("Good margins", row.Note);
			Assert.NotNull(row.NoteIndicator);
			Assert.Equal(2, reloaded.Progress.Items.All.Length);
			// 120 is the fee schedule 1 amount entered for code 9401.
			Assert.Equal(120m, reloaded.Progress.Items.FindProcedureById(filling.ProcedureId).Amount);

			ProgressFilter filter = new ProgressFilter(reloaded.Progress.Items);
			// Every filter is cleared before choosing treatment plan only, so the completed
			// cleaning drops out and just the planned filling remains.
			filter.ClearFilter();
			filter.ViewTreatementPlan = true;
			Assert.Equal(new[] { filling.ProcedureId }, Array.ConvertAll(filter.FilteredData, i => ((ProcedureContainer)i).ProcedureId));

			ProcedureContainer plannedFilling = reloaded.Progress.Items.FindProcedureById(filling.ProcedureId);
			// The status change is stored; a new Patient reads it back as Completed.
			Assert.Equal(EDBResult.Success, plannedFilling.UpdateChartStatus(EChartStatus.Completed, reloaded).Result);
			Assert.Equal(EChartStatus.Completed, new Patient(9411).Progress.Items.FindProcedureById(filling.ProcedureId).ChartStatus);
		}

		[Fact]
		public void DentitionTogglesBetweenPrimaryAndPermanent()
		{
			Patient patient = NewPatient(9421);
			Assert.False(patient.Progress.Dentition.HasPrimaryTeeth());

			// Sets tooth 4 to primary.
			Assert.True(patient.Progress.Dentition.SetDentition(4, EDentitionChangeRequest.SetToPrimary));

			Patient reloaded = new Patient(9421);
			Assert.True(reloaded.Progress.Dentition.HasPrimaryTeeth());
			// The query date is a minute ahead so that the change just made falls before it; tooth
			// 5 stays permanent.
			Assert.Equal(EDentitionState.Primary, reloaded.Progress.Dentition.GetDentitionState(4, DateTime.Now.AddMinutes(1)));
			Assert.Equal(EDentitionState.Permanent, reloaded.Progress.Dentition.GetDentitionState(5, DateTime.Now.AddMinutes(1)));
		}

		[Fact]
		public void TreatmentCasesHoldVisitsAndAlternates()
		{
			Codes();
			Patient patient = NewPatient(9431);
			TreatmentCases cases = patient.Progress.TreatmentCases;
			TxCase main = cases.CreateNewDefaultCase("Phase one", DateTime.Today.AddMonths(1), null);
			Assert.NotNull(main);
			// The first case created becomes the default.
			Assert.Same(main, cases.DefaultCase);

			ProcedureContainer filling = ProcedureContainer.SetupCreateContainer(patient, 9401, EChartStatus.txPlanned, ERallatoToothNumber.Tooth14, ERallatoToothNumber.Tooth14);
			Assert.Equal(EDBResult.Success, filling.DbAdd(patient).Result);
			// The planned filling is added to the default case, under the visit number its
			// container records.
			Assert.Single(main.ProceduresByVisit(filling.TxCaseVistNumber));

			TxCase alternate = main.CreateNewAlternateCase("Phase one, crowns", DateTime.Today.AddMonths(1), null, "crowns instead");
			Assert.NotNull(alternate);
			AlternateCaseSet set = cases.FindAlternativeCaseSet(main);
			// The set holds the main case and its alternate.
			Assert.Equal(2, set.Cases.Length);

			Patient reloaded = new Patient(9431);
			Assert.Equal(2, reloaded.Progress.TreatmentCases.AllCases.Length);
			Assert.NotNull(reloaded.Progress.TreatmentCases.FindAlternativeCaseSet(reloaded.Progress.TreatmentCases.FindCaseById(alternate.CaseId)));
		}

		[Fact]
		public void TheEstimatorFollowsThePatientsCoverage()
		{
			// Insured row 9442 ties patient 9441 to plan 9443 as primary coverage; no secondary is
			// set, so the estimator has no secondary benefits.
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId, PrimInsuredId) VALUES (9441, 'Est', 'Imate', 'DR01', 9441, 9442)");
			TestDatabase.Execute("INSERT INTO Ins_dat (InsId, InsCoName, MaxCoveragePerson) VALUES (9443, 'Guard Dental', 1500)");
			TestDatabase.Execute("INSERT INTO Insured_dat (InsuredId, InsPlanId, InsPartyId) VALUES (9442, 9443, 9441)");
			Patient patient = new Patient(9441);

			Assert.NotNull(patient.Estimator.PatientPrimaryInsuranceBenifits);
			Assert.Null(patient.Estimator.PatientSecondaryInsuranceBenifits);
			Assert.NotNull(patient.Estimator.ProcedureGroupEstimator(0, false));
			Assert.Equal(Rallato.Guestimate.GuesEnums.GuestimateOptions.UnlimitedPatientResponsibility, patient.Estimator.Filter.GuestimateOption);
		}
	}
}
