/*
 * Three short-backed referral kinds: by patient, by other or to. The remaining names are aliases.
 */
namespace Rallato.Common.Referral 
{
	public enum EReferralType : short
	{
		ByPatient = 0,
		ByOther,
		To,

		ReferredByPatient = ByPatient,
		ReferredByOther = ByOther,
		ProviderReferral = ByOther,
		ReferredTo = To,
		PatientRefer = To
	}
}
