/*
 * Holds the practice's single settings row: title, address, phone, a short BiomEnabled value and
 * FiscalMonth. The parameterless constructor itself reads the table and takes the row with the
 * lowest PracticeId, so every new PracticeRecord costs a query and comes back filled. With an
 * empty table nothing loads, so every string stays empty and the numbers stay zero.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Practice
{
	/// <summary>
	/// The practice; a new PracticeRecord holds the practice row.
	/// </summary>
	[TableMapping("Practice")]
	public class PracticeRecord : Persistent
	{
		private int m_practiceId;
		private short m_biomEnabled;
		private string m_title = "";
		private string m_street = "";
		private string m_street2 = "";
		private string m_city = "";
		private string m_state = "";
		private string m_zip = "";
		private string m_phone = "";
		private short m_fiscalMonth;

		/// <summary>Loads the practice row.</summary>
		public PracticeRecord()
		{
			// Fetches all rows only to learn the first id. The ORDER BY makes that the lowest
			// PracticeId, and Load then loads that row by its key.
			EntityCollection practices = new Manager().CreateConnection().GetEntities(typeof(PracticeRecord), "ORDER BY `PracticeId`");
			if (practices.Count > 0)
				Load(((PracticeRecord)practices[0]).PracticeId);
		}

		[ColumnMapping("PracticeId")]
		[AutoNumber]
		public int PracticeId
		{
			get { return m_practiceId; }
			set
			{
				if (m_practiceId != value)
				{
					// PracticeId is the auto-numbered column, so its setter flags a key change as
					// well as marking the record dirty.
					KeyValueChanged = true;
					Dirty = true;
					m_practiceId = value;
				}
			}
		}

		[ColumnMapping("BiomEnabled")]
		public short BiomEnabled
		{
			get { return m_biomEnabled; }
			set
			{
				if (m_biomEnabled != value)
				{
					Dirty = true;
					m_biomEnabled = value;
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

		[ColumnMapping("Street")]
		public string Street
		{
			get { return m_street; }
			set
			{
				if (m_street != value)
				{
					Dirty = true;
					m_street = value;
				}
			}
		}

		[ColumnMapping("Street2")]
		public string Street2
		{
			get { return m_street2; }
			set
			{
				if (m_street2 != value)
				{
					Dirty = true;
					m_street2 = value;
				}
			}
		}

		[ColumnMapping("City")]
		public string City
		{
			get { return m_city; }
			set
			{
				if (m_city != value)
				{
					Dirty = true;
					m_city = value;
				}
			}
		}

		[ColumnMapping("State")]
		public string State
		{
			get { return m_state; }
			set
			{
				if (m_state != value)
				{
					Dirty = true;
					m_state = value;
				}
			}
		}

		[ColumnMapping("Zip")]
		public string Zip
		{
			get { return m_zip; }
			set
			{
				if (m_zip != value)
				{
					Dirty = true;
					m_zip = value;
				}
			}
		}

		[ColumnMapping("Phone")]
		public string Phone
		{
			get { return m_phone; }
			set
			{
				if (m_phone != value)
				{
					Dirty = true;
					m_phone = value;
				}
			}
		}

		[ColumnMapping("FiscalMonth")]
		public short FiscalMonth
		{
			get { return m_fiscalMonth; }
			set
			{
				// FiscalMonth is a short with no range check here, so any value is accepted and
				// marks the record dirty.
				if (m_fiscalMonth != value)
				{
					Dirty = true;
					m_fiscalMonth = value;
				}
			}
		}
	}
}
