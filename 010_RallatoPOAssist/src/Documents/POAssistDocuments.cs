/*
 * Defines filter modes under several alias names, bit flags for the entities a patient attachment
 * can involve, and the contract for a keyed annotation record that loads, saves, updates and
 * deletes itself.
 */
using System;
using Rallato.PORep.Misc;

namespace Rallato.POAssist.Documents
{
	public enum EFilterMode
	{
		Invalid = 0,
		BySingleEntity,
		ByEntitySearchRange,
		ByFamily,
		Advanced,
		/// <summary>
		/// Each alias takes the value of one of the base modes, so Range and ByRange both equal
		/// ByEntitySearchRange and compare equal to it.
		/// </summary>
		CustomRange = ByEntitySearchRange,
		ModeCurrentEntity = BySingleEntity,
		SingleEntity = BySingleEntity,
		ByName = BySingleEntity,
		Range = ByEntitySearchRange,
		ByRange = ByEntitySearchRange,
		FamilyEntity = ByFamily,
		ByNone = Invalid
	}

	/// <summary>
	/// Each base member is a single bit, so members combine by addition: Provider | DentalCarrier
	/// is 17.
	/// </summary>
	[Flags]
	public enum EAdditionalPatientAttachmentTypes
	{
		None = 0,
		Provider = 1,
		Employer = 2,
		ReferredTo = 4,
		ReferredBy = 8,
		DentalCarrier = 16,
		MedicalCarrier = 32,
		/// <summary>
		/// The Patients-prefixed names reuse the same bits as the base members.
		/// </summary>
		PatientsProvider = Provider,
		PatientsEmployer = Employer,
		PatientsReferralSource = ReferredTo,
		PatientsReferredByDestination = ReferredBy,
		PatientsDentalInsurance = DentalCarrier,
		PatientsMedicalInsurance = MedicalCarrier
	}

	public interface IGenericAnnotationRecord
	{
		int Key{get;}
		byte Data{get;set;}
		bool Load(int key);
		bool Save();
		bool Update();
		bool Delete();


	}
}
