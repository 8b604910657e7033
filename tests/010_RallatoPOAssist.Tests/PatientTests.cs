/*
 * Drives Patient and RallatoSysCache against the test database: cache loading, adding and updating
 * a patient with its address and employer, chart numbers, family and insurance links, referrals
 * and alert masks, record locks, and patient pictures on disk. Rows a test needs are inserted with
 * raw SQL under its own ids, and a new Patient built from an id reads them back, so the assertions
 * check what the database holds rather than objects kept in memory.
 */
using System;
using System.Drawing;
using System.IO;
using Rallato.POAssist;
using Rallato.POAssist.Insurance;
using Rallato.PORep;
using Rallato.PORep.FamilyFile;
using Rallato.Tests;
using Xunit;

namespace Rallato.POAssistTests
{
	public class PatientTests
	{
		[Fact]
		public void ThePracticeUsersAndCodeCachesLoadFromTheDatabase()
		{
			TestDatabase.Execute("INSERT INTO ProcCode_dat (CodeId, ADACode, Description, Category) VALUES (9101, 'D0150', 'Comprehensive exam', 3)");
			TestDatabase.Execute("INSERT INTO DefProcCat_dat (Type, DefId, Description) VALUES (1, 3, 'Diagnostic')");
			// The cache sees the rows just inserted only after Refresh.
			RallatoSysCache.Refresh();

			// The practice title and the DR01 user are rows already in the test database; the
			// other patient tests use DR01 as primary provider as well.
			Assert.Equal("Pelnero Family Dental", RallatoSysCache.Practice.Title);
			Assert.Equal("Smith", RallatoSysCache.Users.FindById("DR01").LastName);
			Assert.Equal("D0150", RallatoSysCache.ProcedureCodes.LookUpById(9101).ADACode);
			// Looking up "0150" finds the code stored as "D0150".
			Assert.Equal(9101, RallatoSysCache.ProcedureCodes.LookUpByADACode("0150").CodeId);
			// An id with no code still returns an object, whose CodeId is the value checked here,
			// not null.
			Assert.Equal(-1234321, RallatoSysCache.ProcedureCodes.LookUpById(9199).CodeId);
			Assert.Equal("Diagnostic", RallatoSysCache.CodeCategories.LookUpById(RallatoSysCache.ProcedureCodes.LookUpById(9101)));
		}

		[Fact]
		public void APatientIsAddedWithAddressAndEmployerThenLoadedAndUpdated()
		{
			Patient patient = new Patient();
			patient.FirstName = "Mary";
			patient.LastName = "Adams";
			patient.PrimaryProviderId = "DR01";
			patient.Address.Street = "12 Oak Lane";
			patient.Address.City = "Springfield";
			patient.PatientEmployer.Name = "Acme Tools";

			// One DbAdd stores the patient together with the address and employer set through its
			// properties, and gives the patient a nonzero id.
			Assert.Equal(EDBResult.Success, patient.DbAdd().Result);
			Assert.NotEqual(0, patient.PatientId);

			Patient loaded = new Patient(patient.PatientId);
			Assert.Equal("Adams", loaded.LastName);
			Assert.Equal("12 Oak Lane", loaded.Address.Street);
			Assert.Equal("Acme Tools", loaded.PatientEmployer.Name);

			loaded.PreferredName = "Molly";
			loaded.Address.City = "Shelbyville";
			Assert.Equal(EDBResult.Success, loaded.DbUpdate().Result);
			Patient again = new Patient(patient.PatientId);
			Assert.Equal("Molly", again.PreferredName);
			Assert.Equal("Shelbyville", again.Address.City);

			Patient nameless = new Patient();
			nameless.FirstName = "No";
			// A patient with only a first name fails validation.
			Assert.Equal(EDBResult.ValidationFailed, nameless.DbAdd().Result);
		}

		[Fact]
		public void AnAlphanumericChartNumberStartsTheCounterOfANewLetter()
		{
			TestDatabase.Execute("INSERT INTO Note (NoteId, Type, Text) VALUES (0, 13, '01')");

			Assert.Equal("QU0001", new Patient().CreateChartNumber("Quill"));
			// The asserts show a capitalised two-letter prefix plus a four-digit counter: "Quill"
			// gets QU0001, and "Quinn", sharing "QU", gets QU0002, after the Note row of type 13
			// is seeded.
			Assert.Equal("QU0002", new Patient().CreateChartNumber("Quinn"));
		}

		[Fact]
		public void APatientsFamilyAndInsuranceComeFromItsRecords()
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId, IsGuarantor, PrimInsuredId, PrimMedInsuredId) VALUES (9201, 'Paul', 'Baker', 'DR01', 9201, 1, 9211, 9212)");
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId, PrimInsuredId) VALUES (9202, 'Kim', 'Baker', 'DR01', 9201, 9211)");
			TestDatabase.Execute("INSERT INTO Ins_dat (InsId, InsCoName, InsuranceType) VALUES (9221, 'Delta Mutual', 0), (9222, 'Blue Shield', 1)");
			TestDatabase.Execute("INSERT INTO Insured_dat (InsuredId, InsPlanId, InsPartyId, IdNum) VALUES (9211, 9221, 9201, 'DM-77'), (9212, 9222, 9201, 'BS-1')");

			Patient kim = new Patient(9202);
			// Both patients with guarantor 9201 count as its family, the guarantor included.
			Assert.Equal(2, Patient.LoadPatientsByFamily(9201).Count);
			Assert.Equal(9201, kim.Guarantor.PatientId);
			// Kim's dental insurance goes through Insured_dat row 9211 to carrier 9221, and the
			// subscriber is that row's InsPartyId, Paul.
			Assert.Equal("Delta Mutual", kim.PrimaryDentalInsurance.CompanyName);
			Assert.Equal(9201, kim.PrimaryDentalInsuranceSubscriber.PatientId);
			Assert.Equal("DM-77", kim.PrimaryDentalInsuranceIDNum);
			Assert.Equal("Blue Shield", new Patient(9201).PrimaryMedicalInsurance.CompanyName);

			kim.PrimaryDentalInsurance.CompanyName = "Delta Mutual Plus";
			Assert.Equal(EDBResult.Success, kim.DbUpdate().Result);
			// Updating the patient also saves the edited carrier record.
			Assert.Equal("Delta Mutual Plus", new InsCarrierRecord(9221).CompanyName);
		}

		[Fact]
		public void APatientsReferralsAndAlertsFollowTheDatabase()
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, GuarantorId) VALUES (9251, 'Rae', 'Ferral', 'DR01', 9251)");
			TestDatabase.Execute("INSERT INTO Referral_dat (ReferralId, FirstName, LastName, Type) VALUES (9252, 'Ned', 'Friend', 0), (9253, 'Ada', 'Earlier', 0)");
			TestDatabase.Execute("INSERT INTO ReferralActs_dat (ReferralId, PatientId, Date, Type) VALUES (9253, 9251, '2025-01-05', 0), (9252, 9251, '2026-02-01', 0)");
			Patient patient = new Patient(9251);

			// The most recent referral is chosen by date, not insertion order: 9252 dated 2026
			// beats 9253 dated 2025.
			Assert.Equal(9252, patient.ByReferralMostRecent.ReferralId);
			Assert.Equal(2, patient.ByReferrals.Referrals.Length);
			Assert.True(patient.HasReferral);

			patient.MedicalAlertIDList = new[] { 1, 3 };
			// Ids 1 and 3 set bits 0 and 2, so 1 + 4 gives mask 5.
			Assert.Equal(5L, patient.MedicalAlertMask);
			Assert.Equal(EDBResult.Success, patient.DbUpdate().Result);
			TestDatabase.Execute("UPDATE Pat_dat SET PatientAlert = 2 WHERE PatId = 9251");
			// The refresh picks up the PatientAlert changed in the database behind the object.
			patient.Klugde_RefreshPatientAlerts();
			Assert.Equal(2, patient.PatientAlert);
			Assert.Equal(new[] { 1, 3 }, new Patient(9251).MedicalAlertIDList);
		}

		[Fact]
		public void APatientLockedByAnotherWorkstationIsNotUpdated()
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (9261, 'Lou', 'Locke', 'DR01')");
			Patient patient = new Patient(9261);
			Assert.True(patient.BeginEdit());
			// The first BeginEdit succeeds while no other workstation holds the record, and
			// CancelEdit ends it before the lock row is added.
			patient.CancelEdit();

			TestDatabase.Execute("INSERT INTO RecordLock (TableName, RecordKey, Workstation) VALUES ('Pat_dat', '9261', 'FRONTDESK:1')");
			patient.Title = "Dr";
			Assert.False(patient.BeginEdit());
			// A RecordLock row naming another workstation for Pat_dat key 9261 makes BeginEdit
			// fail and DbUpdate report RecordWasInUse.
			Assert.Equal(EDBResult.RecordWasInUse, patient.DbUpdate().Result);
		}

		[Fact]
		public void APatientPictureIsSavedFoundAndRemoved()
		{
			string folder = Path.Combine(Path.GetTempPath(), "pelnero-pictures-" + Guid.NewGuid());
			Directory.CreateDirectory(folder);
			Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "PatPictPath", folder);
			try
			{
				Patient patient = new Patient(1);
				Bitmap drawn = new Bitmap(40, 50);
				using (Graphics g = Graphics.FromImage(drawn))
					g.Clear(Color.Red);
				MemoryStream file = new MemoryStream();
				drawn.Save(file, System.Drawing.Imaging.ImageFormat.Png);
				// The picture is read back from PNG bytes, as if loaded from a file.
				Bitmap picture = new Bitmap(new MemoryStream(file.ToArray()));

				patient.SaveSelectedPatientPicture(1, picture);
				Image back = patient.GetPatientPicture(20, 25);
				Assert.NotNull(back);
				// The picture comes back at the requested width of 20.
				Assert.Equal(20, back.Width);

				// Saving null removes the stored picture, after which GetPatientPicture returns
				// null.
				patient.SaveSelectedPatientPicture(1, null);
				Assert.Null(patient.GetPatientPicture());
			}
			finally
			{
				// The setting is cleared even when an assert fails, so later tests do not use this
				// folder.
				Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "PatPictPath", (string)null);
			}
		}
	}
}
