/*
 * Maps a row of RefSpecialty_dat: an autonumbered key and a description, each set through
 * change-tracked setters that mark the record Dirty only on a real change.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Referral
{
	/// <summary>
	/// A referral specialty; its key is named ReferralId.
	/// </summary>
	[TableMapping("RefSpecialty_dat")]
	public class ReferralSpecialtyRecord : Persistent
	{
		private int m_referralId;
		private string m_description = "";

		public ReferralSpecialtyRecord()
		{
		}

		public ReferralSpecialtyRecord(int specialtyId)
		{
			Load(specialtyId);
		}

		/// <summary>
		/// The property ReferralId reads and writes the SpecialtyId column, so queries name the
		/// column SpecialtyId while code uses ReferralId.
		/// </summary>
		[ColumnMapping("SpecialtyId")]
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

		[ColumnMapping("Description")]
		public string Description
		{
			get { return m_description; }
			set
			{
				if (m_description != value)
				{
					Dirty = true;
					m_description = value;
				}
			}
		}
	}
}
