using System;
using Rallato.Persist;

namespace Rallato.PORep.Finance
{
	/// <summary>
	/// An amount on a date in a patient's ledger: the columns that the charge, insurance payment and
	/// special adjustment tables share.
	/// </summary>
	public abstract class LedgerEntryRecord : Persistent
	{
		private int m_entryId;
		private int m_patId;
		private DateTime m_date;
		private decimal m_amount;

		[ColumnMapping("EntryId")]
		[AutoNumber]
		public int EntryId
		{
			get { return m_entryId; }
			set
			{
				if (m_entryId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_entryId = value;
				}
			}
		}

		[ColumnMapping("PatId")]
		public int PatId
		{
			get { return m_patId; }
			set
			{
				if (m_patId != value)
				{
					Dirty = true;
					m_patId = value;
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

		[ColumnMapping("Amount")]
		public decimal Amount
		{
			get { return m_amount; }
			set
			{
				if (m_amount != value)
				{
					Dirty = true;
					m_amount = value;
				}
			}
		}
	}
}
