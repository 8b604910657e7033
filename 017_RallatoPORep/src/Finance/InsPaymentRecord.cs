using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Finance
{
	/// <summary>
	/// An insurance payment for a patient.
	/// </summary>
	[TableMapping("InsPayment_dat")]
	public class InsPaymentRecord : Persistent
	{
		private int m_entryId;
		private int m_patId;
		private DateTime m_date;
		private decimal m_amount;

		public InsPaymentRecord()
		{
		}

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

		public static EntityCollection LoadByPatIdEx(Connection connection, int id)
		{
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(InsPaymentRecord), "WHERE `PatId` = ? ORDER BY `Date`", id);
		}
	}
}
