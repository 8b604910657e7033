/*
 * Short-backed referral direction, By or To; every other name aliases one of these two.
 */
namespace Rallato.Common.Referral 
{
	public enum EProviderReferralType: short
	{
		By = 0,
		To,

		ByReferral = By,
		ReferredByPatient = By,
		Referred_By = By,
		Provider = By,
		Dentist = By,
		ToReferral = To,
		Referred_To = To,
		Patient = To
	}
}
