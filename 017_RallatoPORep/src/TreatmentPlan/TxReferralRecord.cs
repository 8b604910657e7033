/*
 * Maps the same Referral_dat table as ReferralRecord, but only its key, name, specialty and type
 * columns, with setters that mark the record Dirty only on a real change. Its one query lists the
 * contacts of a given type, ordered by last name and then first name.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Referral;

namespace Rallato.PORep.TreatmentPlan
{
	/// <summary>
	/// A referral contact as the treatment planner lists it.
	/// </summary>
	[TableMapping("Referral_dat")]
	public class TxReferralRecord : Persistent
	{
		private int m_referralId;
		private string m_lastName = "";
		private string m_firstName = "";
		private string m_mi = "";
		private int m_specialtyId;
		private EReferralType m_type;

		public TxReferralRecord()
		{
		}

		[ColumnMapping("ReferralId")]
		[AutoNumber]
		public int ReferralId
		{
			get { return m_referralId; }
			set
			{
				if (m_referralId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_referralId = value;
				}
			}
		}

		[ColumnMapping("LastName")]
		public string LastName
		{
			get { return m_lastName; }
			set
			{
				if (m_lastName != value)
				{
					Dirty = true;
					m_lastName = value;
				}
			}
		}

		[ColumnMapping("FirstName")]
		public string FirstName
		{
			get { return m_firstName; }
			set
			{
				if (m_firstName != value)
				{
					Dirty = true;
					m_firstName = value;
				}
			}
		}

		/// <summary>
		/// MI reads and writes the MiddleName column, so it holds whatever middle name is stored,
		/// not only an initial.
		/// </summary>
		[ColumnMapping("MiddleName")]
		public string MI
		{
			get { return m_mi; }
			set
			{
				if (m_mi != value)
				{
					Dirty = true;
					m_mi = value;
				}
			}
		}

		[ColumnMapping("SpecialtyId")]
		public int SpecialtyId
		{
			get { return m_specialtyId; }
			set
			{
				if (m_specialtyId != value)
				{
					Dirty = true;
					m_specialtyId = value;
				}
			}
		}

		[ColumnMapping("Type")]
		public EReferralType Type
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

		public static EntityCollection LoadReferredTo(int referralType)
		{
			// The int is bound unchanged as the Type value, so callers pass an EReferralType
			// number; the method name does not restrict which type is asked for.
			return new Manager().CreateConnection().GetEntities(typeof(TxReferralRecord), "WHERE `Type` = ? ORDER BY `LastName`, `FirstName`", referralType);
		}
	}
}
