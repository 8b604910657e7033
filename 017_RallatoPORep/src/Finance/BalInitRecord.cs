/*
 * Maps initial-balance rows with guarantor, patient, date and total, and loads a guarantor's rows
 * by date on a given or new connection.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Finance
{
	/// <summary>
	/// The initial balance of a patient in a guarantor's account.
	/// </summary>
	[TableMapping("BalInit_dat")]
	public class BalInitRecord : Persistent
	{
		private int m_entryId;
		private int m_guarId;
		private int m_patId;
		private DateTime m_date;
		private decimal m_totalAmount;

		public BalInitRecord()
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

		[ColumnMapping("GuarId")]
		public int GuarId
		{
			get { return m_guarId; }
			set
			{
				if (m_guarId != value)
				{
					Dirty = true;
					m_guarId = value;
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
					// LoadByPatIdEx returns every row of the guarantor whatever its PatId.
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

		[ColumnMapping("TotalAmount")]
		public decimal TotalAmount
		{
			get { return m_totalAmount; }
			set
			{
				if (m_totalAmount != value)
				{
					Dirty = true;
					m_totalAmount = value;
				}
			}
		}

		public static EntityCollection LoadByPatIdEx(Connection connection, int id)
		{
			// Passing an open connection lets this query share it with the adjustment query of the
			// same shape; null falls back to a fresh one. Filtering is on GuarId, not PatId.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(BalInitRecord), "WHERE `GuarId` = ? ORDER BY `Date`", id);
		}
	}
}
