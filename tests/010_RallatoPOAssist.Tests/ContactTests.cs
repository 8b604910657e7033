/*
 * Checks that POAssist contact entities (employers, addresses, dental and medical carriers,
 * referral sources and targets) are written through DbAdd or DbUpdate and found again by their
 * range queries, and checks the sum PatientBalanceForward builds from several account tables. Each
 * test adds rows under ids or names of its own, through the entities or with raw SQL via
 * TestDatabase.Execute, so the queries can pick them out.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Documents;
using Rallato.POAssist;
using Rallato.POAssist.Insurance;
using Rallato.POAssist.Finance;
using Rallato.Tests;
using Xunit;

namespace Rallato.POAssistTests
{
	public class ContactTests
	{
		[Fact]
		public void AnEmployerIsAddedAndFoundByItsNameRange()
		{
			Employer employer = new Employer();
			employer.Name = "Zenith Mills";
			employer.City = "Capital City";
			Assert.Equal(EDBResult.Success, employer.DbAdd().Result);

			// "Zenith Mills" sorts between "Zen" and "Zenz", so this range returns it, while "A"
			// to "B" must not.
			List<Employer> found = Employer.LoadEmployersByRange("Zen", "Zenz");
			Assert.Contains(found, e => e.AttachmentKey.ForiegnKey == employer.AttachmentKey.ForiegnKey && e.City == "Capital City");
			Assert.DoesNotContain(Employer.LoadEmployersByRange("A", "B"), e => e.AttachmentKey.ForiegnKey == employer.AttachmentKey.ForiegnKey);
		}

		[Fact]
		public void AnAddressIsAddedUpdatedAndReloaded()
		{
			Address blank = new Address();
			// An Address with no fields set does not get Success from DbAdd.
			Assert.NotEqual(EDBResult.Success, blank.DbAdd().Result);
			TestDatabase.Execute("INSERT INTO Address_dat (AddressId, Street, Zip) VALUES (9301, '9 Elm Road', '62704')");
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId, AddressId) VALUES (9302, 'Eve', 'Elm', 'DR01', 9301)");

			Address address = new Patient(9302).Address;
			address.Street = "11 Elm Road";
			Assert.Equal(EDBResult.Success, address.DbUpdate().Result);
			address.Street = "13 Elm Road";
			// Reload replaces the unsaved "13 Elm Road" with the stored value, so the street reads
			// "11 Elm Road" again.
			Assert.Equal(EDBResult.Success, address.Reload().Result);

			Assert.Equal("11 Elm Road", address.Street);
			Assert.Equal("11 Elm Road", new Patient(9302).Address.Street);
		}

		[Fact]
		public void DentalAndMedicalCarriersAreKeptApart()
		{
			DentalCarrier dental = new DentalCarrier();
			dental.CompanyName = "Quarry Dental Plan";
			Assert.Equal(EDBResult.Success, dental.DbAdd().Result);
			MedicalCarrier medical = new MedicalCarrier();
			medical.CompanyName = "Quarry Health";
			medical.InsuranceType = 1;
			Assert.Equal(EDBResult.Success, medical.DbAdd().Result);

			// The true flag restricts the query to dental carriers, so only the dental plan comes
			// back although both names start with "Quarry".
			List<InsuranceCarrier> dentals = InsuranceCarrier.LoadInsuranceCarriersByRange("Quarry", "Quarryz", true);
			Assert.Single(dentals);
			Assert.Equal(dental.CarrierId, dentals[0].CarrierId);
			// ALL_PLACE_HOLDER at both ends drops the name bounds but keeps the dental filter.
			List<InsuranceCarrier> allDentals = InsuranceCarrier.LoadInsuranceCarriersByRange(InsuranceCarrier.ALL_PLACE_HOLDER, InsuranceCarrier.ALL_PLACE_HOLDER, true);
			Assert.Contains(allDentals, c => c.CarrierId == dental.CarrierId);
			Assert.DoesNotContain(allDentals, c => c.CarrierId == medical.CarrierId);
			Assert.Equal(EAttachmentEntityType.DentalCarrier, dental.AttachmentKey.Type);
			Assert.Equal(EAttachmentEntityType.MedicalCarrier, medical.AttachmentKey.Type);
		}

		[Fact]
		public void ReferralContactsAreFoundByDirection()
		{
			ReferredToEntity surgeon = new ReferredToEntity();
			surgeon.FirstName = "Olga";
			surgeon.LastName = "Quist";
			Assert.Equal(EDBResult.Success, surgeon.DbAdd().Result);
			ReferredByOtherEntity friend = new ReferredByOtherEntity();
			friend.FirstName = "Omar";
			friend.LastName = "Quist";
			Assert.Equal(EDBResult.Success, friend.DbAdd().Result);

			// Both contacts share the last name, so the entity type alone separates the ToReferral
			// result from the ByReferral one.
			List<ReferredEntityBase> to = ReferredEntityBase.LoadReferralsByRangeAndType("Quist", "Quist", EAttachmentEntityType.ToReferral);
			List<ReferredEntityBase> by = ReferredEntityBase.LoadReferralsByRangeAndType("Quist", "Quist", EAttachmentEntityType.ByReferral);
			Assert.Equal(new[] { surgeon.ReferralId }, to.ConvertAll(r => r.ReferralId).ToArray());
			Assert.Equal(new[] { friend.ReferralId }, by.ConvertAll(r => r.ReferralId).ToArray());
		}

		[Fact]
		public void TheBalanceForwardSumsTheAccountUpToTheDate()
		{
			TestDatabase.Execute("INSERT INTO BalInit_dat (GuarId, PatId, Date, TotalAmount) VALUES (9601, 9601, '2026-01-01', 100)");
			TestDatabase.Execute("INSERT INTO Proc_dat (PatientId, GuarantorId, ChartStatus, Date, Amount) VALUES (9601, 9601, 0, '2026-02-01', 80), (9601, 9601, 0, '2026-04-01', 500)");
			TestDatabase.Execute("INSERT INTO Payment_dat (GuarId, PatientPaymentLink, Date, Amount) VALUES (9601, 0, '2026-02-10', -50), (9601, 9602, '2026-02-10', -7)");
			TestDatabase.Execute("INSERT INTO Adjust_dat (GuarId, PayAdjustPatId, Date, Amount) VALUES (9601, 9601, '2026-02-11', -5)");
			TestDatabase.Execute("INSERT INTO Charges_dat (PatId, Date, Amount) VALUES (9601, '2026-03-01', 12)");

			PatientBalanceForward balance = new PatientBalanceForward(9601, 9601);

			// 137 by 31 March is 100 opening balance + 80 February procedure − 50 payment − 5
			// adjustment + 12 charge; the April procedure of 500 falls after the date and the −7
			// payment linked to patient 9602 is left out. By 31 January only the opening 100
			// applies.
			Assert.Equal(137m, balance.GetPatBalanceForwardByDate(new DateTime(2026, 3, 31)));
			Assert.Equal(100m, balance.GetPatBalanceForwardByDate(new DateTime(2026, 1, 31)));
		}
	}
}
