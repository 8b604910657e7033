/*
 * Holds one fee amount for a pair of procedure code and schedule number, which together form the
 * key; the two-argument constructor loads that row at once.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Practice
{
	/// <summary>
	/// The fee of a procedure code in one fee schedule.
	/// </summary>
	[TableMapping("FeeSched_dat")]
	public class FeeScheduleRecord : Persistent
	{
		private int m_procCodeId;
		private short m_feeScheduleNo;
		private decimal m_amount;

		public FeeScheduleRecord()
		{
		}

		public FeeScheduleRecord(int procCodeId, short feeScheduleNo)
		{
			// The key values go in the order the key properties are declared, ProcCodeId then
			// FeeScheduleNo, and the result of Load is discarded.
			Load(new object[] { procCodeId, feeScheduleNo });
		}

		[KeyColumn]
		[ColumnMapping("ProcCodeId")]
		public int ProcCodeId
		{
			get { return m_procCodeId; }
			set
			{
				if (m_procCodeId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_procCodeId = value;
				}
			}
		}

		[KeyColumn]
		[ColumnMapping("FeeScheduleNo")]
		public short FeeScheduleNo
		{
			get { return m_feeScheduleNo; }
			set
			{
				if (m_feeScheduleNo != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_feeScheduleNo = value;
				}
			}
		}

		[ColumnMapping("Amount")]
		public decimal Amount
		{
			get { return m_amount; }
			set
			{
				// decimal equality ignores scale, so setting 25.00m over 25.0m leaves the record
				// clean.
				if (m_amount != value)
				{
					Dirty = true;
					m_amount = value;
				}
			}
		}
	}
}
