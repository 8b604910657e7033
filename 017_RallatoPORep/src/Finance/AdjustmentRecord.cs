/*
 * Maps adjustment rows with a guarantor id, a patient id, a date and an amount, and loads all of a
 * guarantor's rows in date order on a connection the caller may supply.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Finance
{
	/// <summary>
	/// An adjustment to a guarantor's account; PayAdjustPatId is the patient it is for (0: the guarantor).
	/// </summary>
	[TableMapping("Adjust_dat")]
	public class AdjustmentRecord : Persistent
	{
		private int m_entryId;
		private int m_guarId;
		private int m_payAdjustPatId;
		private DateTime m_date;
		private decimal m_amount;

		public AdjustmentRecord()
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

		[ColumnMapping("PayAdjustPatId")]
		public int PayAdjustPatId
		{
			get { return m_payAdjustPatId; }
			set
			{
				if (m_payAdjustPatId != value)
				{
					Dirty = true;
					m_payAdjustPatId = value;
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
					// Decimal comparison ignores scale, so 10.5 and 10.50 are the same amount and
					// do not set Dirty.
					Dirty = true;
					m_amount = value;
				}
			}
		}

		public static EntityCollection LoadByPatIdEx(Connection connection, int id)
		{
			// A null connection makes the method open its own. The id is matched against GuarId,
			// and rows sharing a Date have no further sort key.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(AdjustmentRecord), "WHERE `GuarId` = ? ORDER BY `Date`", id);
		}
	}
}
