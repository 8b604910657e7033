/*
 * Maps a referral contact row of Referral_dat, with change-tracked setters: a setter marks the
 * record Dirty only when the new value differs, and a key change also sets KeyValueChanged. String
 * fields start as "" rather than null, so the name parts of an unsaved record can be read and
 * compared at once. The static loaders open their own connection from a new Manager and return
 * contacts ordered by last, first and middle name. One of them also filters by a name range built
 * by NameRange and by the direction of the referral.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Referral;

namespace Rallato.PORep.Referral
{
	/// <summary>
	/// A referral contact: who refers patients to the practice, or whom it refers them to.
	/// </summary>
	[TableMapping("Referral_dat")]
	public class ReferralRecord : Persistent
	{
		private int m_referralId;
		private int m_addressId;
		private int m_specialtyId;
		private EReferralType m_type;
		private string m_firstName = "";
		private string m_lastName = "";
		private string m_middleName = "";
		private string m_title = "";
		private string m_salutation = "";
		private string m_fax = "";
		private string m_otherPhone = "";
		private string m_emailAddress = "";
		private short m_nonPersonFlag;

		public ReferralRecord()
		{
		}

		/// <summary>
		/// Passes referralId to Persistent.Load; ReferralActsRecord.ReferralName_TLFMS builds its
		/// name from a record made this way.
		/// </summary>
		public ReferralRecord(int referralId)
		{
			Load(referralId);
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

		[ColumnMapping("AddressId")]
		public int AddressId
		{
			get { return m_addressId; }
			set
			{
				if (m_addressId != value)
				{
					Dirty = true;
					m_addressId = value;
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

		[ColumnMapping("MiddleName")]
		public string MiddleName
		{
			get { return m_middleName; }
			set
			{
				if (m_middleName != value)
				{
					Dirty = true;
					m_middleName = value;
				}
			}
		}

		[ColumnMapping("Title")]
		public string Title
		{
			get { return m_title; }
			set
			{
				if (m_title != value)
				{
					Dirty = true;
					m_title = value;
				}
			}
		}

		[ColumnMapping("Salutation")]
		public string Salutation
		{
			get { return m_salutation; }
			set
			{
				if (m_salutation != value)
				{
					Dirty = true;
					m_salutation = value;
				}
			}
		}

		[ColumnMapping("Fax")]
		public string Fax
		{
			get { return m_fax; }
			set
			{
				if (m_fax != value)
				{
					Dirty = true;
					m_fax = value;
				}
			}
		}

		[ColumnMapping("OtherPhone")]
		public string OtherPhone
		{
			get { return m_otherPhone; }
			set
			{
				if (m_otherPhone != value)
				{
					Dirty = true;
					m_otherPhone = value;
				}
			}
		}

		[ColumnMapping("EmailAddress")]
		public string EmailAddress
		{
			get { return m_emailAddress; }
			set
			{
				if (m_emailAddress != value)
				{
					Dirty = true;
					m_emailAddress = value;
				}
			}
		}

		[ColumnMapping("NonPersonFlag")]
		public short NonPersonFlag
		{
			get { return m_nonPersonFlag; }
			set
			{
				if (m_nonPersonFlag != value)
				{
					Dirty = true;
					m_nonPersonFlag = value;
				}
			}
		}

		public static EntityCollection LoadAll()
		{
			// No filter: every row comes back, whatever its Type.
			return new Manager().CreateConnection().GetEntities(typeof(ReferralRecord), "ORDER BY `LastName`, `FirstName`, `MiddleName`");
		}

		/// <summary>The referred-to (or else referred-by) contacts whose "Last First Middle" name lies in the range.</summary>
		public static EntityCollection LoadByLFMNameRangeAndType(string rangeStart, string rangeEnd, bool referredTo)
		{
			// NameRange.Values supplies the first three parameter values. They must match the
			// placeholders in the clause NameRange.Clause builds, because they are bound in order
			// before the type value.
			object[] range = NameRange.Values(rangeStart, rangeEnd);
			// When referredTo is true, only contacts whose Type is EReferralType.To are kept; when
			// it is false, every other Type is kept. The one bound value serves both branches.
			string condition = referredTo ? " AND `Type` = ?" : " AND `Type` <> ?";
			// The range is tested against last, first and middle name joined by single spaces.
			// CONCAT_WS skips NULL columns, so a NULL middle name adds no trailing space, while an
			// empty one still does.
			return new Manager().CreateConnection().GetEntities(typeof(ReferralRecord),
				NameRange.Clause("CONCAT_WS(' ', `LastName`, `FirstName`, `MiddleName`)") + condition + " ORDER BY `LastName`, `FirstName`, `MiddleName`",
				range[0], range[1], range[2], EReferralType.To);
		}
	}
}
