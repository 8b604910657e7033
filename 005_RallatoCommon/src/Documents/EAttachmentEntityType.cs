namespace Rallato.Common.Documents {
	/// <summary>
	/// Explicit values. LongKey shifts these left 32 bits, so renumbering changes every LongKey.
	/// </summary>
	public enum EAttachmentEntityType
	{
		Invalid = 0,
		Patient = 1,
		Provider = 2,
		Employer = 3,
		DentalCarrier = 4,
		MedicalCarrier = 5,
		ByReferral = 6,
    ToReferral = 7,
    Unfiled = 8,
    sourceAttachments = 9,

    Undefined = Invalid,
    ProviderStaff = Provider,
    CarrierDental = DentalCarrier,
    DentalInsuranceCarrier = DentalCarrier,
    DentalInsurance = DentalCarrier,
    CarrierMedical = MedicalCarrier,
    MedicalInsuranceCarrier = MedicalCarrier,
    MedicalInsurance = MedicalCarrier,
    TreatedPatientReferredByDocumentAttachment = ByReferral,
    ReferredBy = ByReferral,
    TreatedPatientReferredToDocumentAttachment = ToReferral,
    ReferredTo = ToReferral,
    UnfiledDocument = Unfiled,
    UNFILED = Unfiled
	}
}
