using System;
using Rallato.Common.Referral;
using Rallato.PORep.Referral;

namespace Rallato.Shared.Legacy
{
	public enum EReferralSetupMethod : byte
	{
		TreatmentPlanUpdate = 1
	}

	/// <summary>The referral rules of the legacy programs.</summary>
	public static partial class ReferralFuncs
	{
		/// <summary>
		/// Records that the patient is referred to the referral contact on the date (a legacy date
		/// number), unless that act is already on file.
		/// </summary>
		public static bool LaunchCreateReferralActs(int a_patientId, byte a_setupMethod, int a_referralId, int a_rallatoDate)
		{
			DateTime date = new DateTime(1900, 1, 1).AddDays(a_rallatoDate);
			if (ReferralActsRecord.LoadByReferralPatientAndDate(null, a_referralId, a_patientId, date).Count > 0)
				return true;
			ReferralActsRecord act = new ReferralActsRecord();
			act.ReferralId = a_referralId;
			act.PatientId = a_patientId;
			act.Date = date;
			act.Type = EProviderReferralType.To;
			return act.SaveReferralActsRec();
		}
	}

	/// <summary>The referral a patient's new procedures are tied to.</summary>
	public class RelatedReferralInfo
	{
		private int m_referralId;
		private string m_referralIdNumber;
		private EReferralType m_referralType;
		private EProviderReferralType m_providerReferralType;

		public RelatedReferralInfo()
		{
		}

		public int ReferralId
		{
			get { return m_referralId; }
			set { m_referralId = value; }
		}

		public string ReferralIdNumber
		{
			get { return m_referralIdNumber; }
			set { m_referralIdNumber = value; }
		}

		public EReferralType ReferralType
		{
			get { return m_referralType; }
			set { m_referralType = value; }
		}

		public EProviderReferralType ProviderReferralType
		{
			get { return m_providerReferralType; }
			set { m_providerReferralType = value; }
		}

		public void Clear()
		{
			m_referralId = 0;
			m_referralIdNumber = null;
			m_referralType = default(EReferralType);
			m_providerReferralType = default(EProviderReferralType);
		}

		public bool CompareMemberwise(RelatedReferralInfo a_other)
		{
			return a_other != null && a_other.m_referralId == m_referralId && a_other.m_referralIdNumber == m_referralIdNumber
				&& a_other.m_referralType == m_referralType && a_other.m_providerReferralType == m_providerReferralType;
		}
	}
}
