/*
 * Maps one row of ReferralActs_dat to a change-tracked object: each setter writes its field and
 * marks the record Dirty only when the value really changes. Save and Update in the Persistent
 * base then write the record. Rows come in singly by key through the id constructor, or in sets
 * through the static query, which can share a caller's connection.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Referral;

namespace Rallato.PORep.Referral
{
	/// <summary>
	/// A referral act: a patient referred by or to a referral contact on a date.
	/// </summary>
	[TableMapping("ReferralActs_dat")]
	public class ReferralActsRecord : Persistent
	{
		private int m_referralActsId;
		private int m_referralId;
		private int m_patientId;
		private DateTime m_date;
		private EProviderReferralType m_type;
		private EReferralType m_byType;

		public ReferralActsRecord()
		{
		}

		/// <summary>
		/// Hands the key to Persistent.Load, so the fields hold the stored row's values once
		/// construction returns.
		/// </summary>
		public ReferralActsRecord(int referralActsId)
		{
			Load(referralActsId);
		}

		[ColumnMapping("ReferralActsId")]
		[AutoNumber]
		public int ReferralActsId
		{
			get { return m_referralActsId; }
			set
			{
				// Assigning the value the key already holds leaves Dirty and KeyValueChanged as
				// they were; a real key change sets both.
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
		public DateTime Date
		{
			get { return m_date; }
			set
			{
				if (m_date != value)
				{
					Dirty = true;
					m_date = value;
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

		[ColumnMapping("ByType")]
		public EReferralType ByType
		{
			get { return m_byType; }
			set
			{
				if (m_byType != value)
				{
					Dirty = true;
					m_byType = value;
				}
			}
		}

		/// <summary>"Title First Last" of the referral contact.</summary>
		public string ReferralName_TLFMS
		{
			get
			{
				// Builds and loads a new ReferralRecord on every read of this property, so each
				// access does its own load by ReferralId.
				ReferralRecord referral = new ReferralRecord(ReferralId);
				// Drops null or empty parts and joins the rest with single spaces. For example,
				// Title "Dr.", FirstName "Ann", empty MiddleName, LastName "Lee" and empty
				// Salutation give "Dr. Ann Lee"; all parts empty give "".
				return string.Join(" ", Array.FindAll(new string[] { referral.Title, referral.FirstName, referral.MiddleName, referral.LastName, referral.Salutation },
					p => !string.IsNullOrEmpty(p)));
			}
		}

		public bool SaveReferralActsRec()
		{
			return Save();
		}

		public bool UpdateReferralActsRec()
		{
			return Update();
		}

		public static EntityCollection LoadByReferralPatientAndDate(Connection connection, int referralId, int patientId, DateTime date)
		{
			// A null connection makes a new one from a Manager; all three values are matched by
			// equality.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(ReferralActsRecord), "WHERE `ReferralId` = ? AND `PatientId` = ? AND `Date` = ?", referralId, patientId, date);
		}
	}

	public enum ERefIdType
	{
		ReferralActId = 1
	}
}
