/*
 * Checks a patient's progress data against the database: pre-authorized procedures, deleting a
 * procedure, moving procedures between treatment cases, case naming and deletion rules, and
 * referrals. NewPatient and AddProcedure insert rows directly through TestDatabase, so tests build
 * a new Patient after inserting in order to read those rows back. Each test uses its own patient
 * id in the 10600s.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Documents;
using Rallato.Common.Referral;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;
using Rallato.PORep;
using Rallato.Shared.Legacy;
using Rallato.Tests;
using Xunit;

namespace Rallato.POAssistTests
{
	public class ProgressCasesAndReferralsTests
	{
		/// <summary>
		/// Inserts a patient who is their own guarantor. The id fills both "?" placeholders in
		/// order, because TestDatabase adds the values as positional parameters.
		/// </summary>
		private static Patient NewPatient(int id)
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId) VALUES (?, 'Case', 'Tester', 'DR01', ?)", id, id);
			return new Patient(id);
		}

		private static void AddProcedure(int patientId, EChartStatus status, int caseId, int visit)
		{
			// INSERT IGNORE lets every call after the first skip the existing code 10601 without
			// failing.
			TestDatabase.Execute("INSERT IGNORE INTO ProcCode_dat (CodeId, ADACode, Description, TreatmentArea) VALUES (10601, 'D2391', 'Resin one surface', 1)");
			TestDatabase.Execute("INSERT INTO Proc_dat (PatientId, GuarantorId, ProcCodeId, ProviderId, ChartStatus, TxCaseId, TxCaseVistNumber, Date, RangeStart, RangeEnd) VALUES (?, ?, 10601, 'DR01', ?, ?, ?, '2026-03-02', 3, 3)",
				patientId, patientId, (int)status, caseId, visit);
		}

		[Fact]
		public void PreAuthorizedProceduresAreListed()
		{
			NewPatient(10601);
			AddProcedure(10601, EChartStatus.PreAuth, 0, 0);

			Assert.Single(new Patient(10601).Progress.Items.PreAuth);
		}

		[Fact]
		public void AProcedureIsDeletedBeforeTheChartIsLoaded()
		{
			Patient patient = NewPatient(10602);
			AddProcedure(10602, EChartStatus.TreatmentPlanned, 0, 0);
			patient = new Patient(10602);
			// The only procedure is read to learn its id. A new Patient is then made, so
			// FindProcedureById runs on an object whose items were not read before.
			int procedureId = ((ProcedureContainer)patient.Progress.Items.All[0]).ProcedureId;
			patient = new Patient(10602);

			ProcedureContainer found = patient.Progress.Items.FindProcedureById(procedureId);
			Assert.Equal(EDBResult.Success, found.DbDelete(patient).Result);
			Assert.Empty(new Patient(10602).Progress.Items.All);
		}

		[Fact]
		public void ProceduresOfOneVisitAreMovedIntoOneVisit()
		{
			Patient patient = NewPatient(10603);
			TxCase first = patient.Progress.TreatmentCases.CreateNewDefaultCase("first", DateTime.Today.AddMonths(1), null);
			TxCase second = patient.Progress.TreatmentCases.CreateNewCase("second", DateTime.Today.AddMonths(1), null, null);
			// Procedures sit in the first case at visits 2, 5 and 5 and are then all moved to the
			// second case. The expected 1, 2 and 2 show the visits renumbered from 1, with
			// procedures that shared a visit kept together.
			AddProcedure(10603, EChartStatus.txPlanned, first.CaseId, 2);
			AddProcedure(10603, EChartStatus.txPlanned, first.CaseId, 5);
			AddProcedure(10603, EChartStatus.txPlanned, first.CaseId, 5);

			patient = new Patient(10603);
			TreatmentCases cases = patient.Progress.TreatmentCases;
			Assert.Equal(EDBResult.Success, cases.FindCaseById(second.CaseId).ReassignProceduresToCase(cases.FindCaseById(first.CaseId).AllProcedures).Result);

			IProgressItemContainer[] moved = new Patient(10603).Progress.TreatmentCases.FindCaseById(second.CaseId).AllProcedures;
			Assert.Equal(new short[] { 1, 2, 2 }, Array.ConvertAll(moved, p => ((ProcedureContainer)p).TxCaseVistNumber));
		}

		[Fact]
		public void ACaseIsNotAddedUnderANameInUse()
		{
			Patient patient = NewPatient(10604);
			TxCase main = patient.Progress.TreatmentCases.CreateNewDefaultCase("main", DateTime.Today.AddMonths(1), null);

			// An alternate case named like the main case must come back null and leave only the
			// main case stored.
			Assert.Null(main.CreateNewAlternateCase(main.Description, DateTime.Today.AddMonths(1), null, "same name"));
			Assert.Single(new Patient(10604).Progress.TreatmentCases.AllCases);
		}

		[Fact]
		public void TheDefaultCaseOfAnAlternateSetIsNotDeleted()
		{
			Patient patient = NewPatient(10605);
			TxCase main = patient.Progress.TreatmentCases.CreateNewDefaultCase("main", DateTime.Today.AddMonths(1), null);
			Assert.NotNull(main.CreateNewAlternateCase("Crowns", DateTime.Today.AddMonths(1), null, "crowns instead"));

			// With an alternate attached, deleting the default case returns ValidationFailed, and
			// the case is still found after a reload.
			Assert.Equal(EDBResult.ValidationFailed, main.DbDelete().Result);
			Assert.NotNull(new Patient(10605).Progress.TreatmentCases.FindCaseById(main.CaseId));
		}

		[Fact]
		public void ANewReferralIsWrittenToTheClaimInfo()
		{
			Patient patient = NewPatient(10606);
			RelatedReferralInfo referral = new RelatedReferralInfo();
			referral.ReferralId = 10606;
			referral.ReferralIdNumber = "NPI-10606";
			referral.ProviderReferralType = EProviderReferralType.Dentist;
			// Assigning ReferralInfo is expected to save, so a freshly loaded patient's
			// DefaultClaimInfo must carry the referral id.
			patient.Progress.ReferralInfo = referral;

			Assert.Equal(10606, new Patient(10606).DefaultClaimInfo.ReferralId);
		}

		[Fact]
		public void ANewReferralContactIsGivenAnAddress()
		{
			ReferredToEntity surgeon = new ReferredToEntity();
			// The address set before DbAdd must come back when the entity is loaded by the
			// ReferralId it was given.
			surgeon.Address = new Address();
			surgeon.Address.Street = "5 Elm Court";
			surgeon.FirstName = "Rosa";
			surgeon.LastName = "Ulm";
			Assert.Equal(EDBResult.Success, surgeon.DbAdd().Result);

			Assert.Equal("5 Elm Court", new ReferredToEntity(surgeon.ReferralId).Address.Street);
		}

		[Fact]
		public void AllReferredToContactsLeaveOutReferredByOnes()
		{
			ReferredToEntity surgeon = new ReferredToEntity();
			surgeon.FirstName = "Ida";
			surgeon.LastName = "Vance";
			Assert.Equal(EDBResult.Success, surgeon.DbAdd().Result);
			ReferredByOtherEntity friend = new ReferredByOtherEntity();
			friend.FirstName = "Ivo";
			friend.LastName = "Vance";
			Assert.Equal(EDBResult.Success, friend.DbAdd().Result);

			// ALL_PLACE_HOLDER at both ends asks for every name. Of the two Vance contacts, only
			// the referred-to one must be listed for ToReferral.
			List<int> ids = ReferredEntityBase.LoadReferralsByRangeAndType(ReferredEntityBase.ALL_PLACE_HOLDER, ReferredEntityBase.ALL_PLACE_HOLDER, EAttachmentEntityType.ToReferral).ConvertAll(r => r.ReferralId);
			Assert.Contains(surgeon.ReferralId, ids);
			Assert.DoesNotContain(friend.ReferralId, ids);
		}
	}
}
