using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Referral;

namespace Rallato.PORep.Referral
{
	/// <summary>
	/// The referral acts of a patient, as the referral lists read them.
	/// </summary>
	[TableMapping("ReferralActs_dat")]
	public class ReferralActsRec : Persistent
	{
		private int m_referralActsId;
		private int m_referralId;
		private int m_patientId;
		private DateTime m_refActDate;
		private EProviderReferralType m_type;

		public ReferralActsRec()
		{
		}

		[ColumnMapping("ReferralActsId")]
		[AutoNumber]
		public int ReferralActsId
		{
			get { return m_referralActsId; }
			set
			{
				if (m_referralActsId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_referralActsId = value;
				}
			}
		}

		[ColumnMapping("ReferralId")]
		public int ReferralId
		{
			get { return m_referralId; }
			set
			{
				if (m_referralId != value)
				{
					Dirty = true;
					m_referralId = value;
				}
			}
		}

		[ColumnMapping("PatientId")]
		public int PatientId
		{
			get { return m_patientId; }
			set
			{
				if (m_patientId != value)
				{
					Dirty = true;
					m_patientId = value;
				}
			}
		}

		[ColumnMapping("Date")]
		public DateTime RefActDate
		{
			get { return m_refActDate; }
			set
			{
				if (m_refActDate != value)
				{
					Dirty = true;
					m_refActDate = value;
				}
			}
		}

		[ColumnMapping("Type")]
		public EProviderReferralType Type
		{
			get { return m_type; }
			set
			{
				if (m_type != value)
				{
					Dirty = true;
					m_type = value;
				}
			}
		}

		public static EntityCollection LoadAllForPatientByType(int patientId, EProviderReferralType type)
		{
			return new Manager().CreateConnection().GetEntities(typeof(ReferralActsRec), "WHERE `PatientId` = ? AND `Type` = ? ORDER BY `Date` DESC", patientId, type);
		}
	}
}
