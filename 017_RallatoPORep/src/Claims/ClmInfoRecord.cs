/*
 * Holds one row of ClmInfo_dat through Persistent, with ClaimInfId as the AutoNumber key; the
 * second constructor loads a row at once. Setters raise Dirty only on a real change, and a new
 * ClaimInfId also raises KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Referral;

namespace Rallato.PORep.Claims
{
	/// <summary>
	/// The referral information a patient's claims carry.
	/// </summary>
	[TableMapping("ClmInfo_dat")]
	public class ClmInfoRecord : Persistent
	{
		private int m_claimInfId;
		private int m_referralId;
		private string m_refIdNumber = "";
		private EReferralType m_refIdType;

		public ClmInfoRecord()
		{
		}

		/// <summary>
		/// Load's result is dropped; when no row has this id, Fill never runs, so ClaimInfId stays
		/// 0 and the other fields keep their defaults, which lets a caller tell.
		/// </summary>
		public ClmInfoRecord(int claimInfId)
		{
			Load(claimInfId);
		}

		[ColumnMapping("ClaimInfId")]
		[AutoNumber]
		public int ClaimInfId
		{
			get { return m_claimInfId; }
			set
			{
				// An equal value returns early and leaves both flags as they were.
				if (m_claimInfId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_claimInfId = value;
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

		[ColumnMapping("RefIdNumber")]
		public string RefIdNumber
		{
			get { return m_refIdNumber; }
			set
			{
				if (m_refIdNumber != value)
				{
					Dirty = true;
					m_refIdNumber = value;
				}
			}
		}

		[ColumnMapping("RefIdType")]
		public EReferralType RefIdType
		{
			get { return m_refIdType; }
			set
			{
				if (m_refIdType != value)
				{
					Dirty = true;
					m_refIdType = value;
				}
			}
		}
	}
}
