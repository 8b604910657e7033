/*
 * Maps one row of the employer table to properties. Each setter marks the record dirty only when
 * the value really changes, and a change to EmployerId also sets KeyValueChanged. Two queries
 * return employers sorted by name: all of them, or those whose name lies in a range.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep
{
	/// <summary>
	/// An employer.
	/// </summary>
	[TableMapping("Emp_dat")]
	public class EmployerRecord : Persistent
	{
		private int m_employerId;
		/// <summary>
		/// String columns start as empty strings, so a new record reads "" rather than null until
		/// assigned.
		/// </summary>
		private string m_name = "";
		private string m_street = "";
		private string m_street2 = "";
		private string m_city = "";
		private string m_state = "";
		private string m_zip = "";
		private string m_country = "";
		private string m_phone = "";
		private string m_extension = "";

		public EmployerRecord()
		{
		}

		/// <summary>
		/// Hands the id to the base Load; the parameterless constructor leaves every field at its
		/// default instead.
		/// </summary>
		public EmployerRecord(int employerId)
		{
			Load(employerId);
		}

		[ColumnMapping("EmpId")]
		[AutoNumber]
		public int EmployerId
		{
			get { return m_employerId; }
			set
			{
				// Only a different value counts: assigning the current id leaves both flags
				// untouched.
				if (m_employerId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_employerId = value;
				}
			}
		}

		[ColumnMapping("Name")]
		public string Name
		{
			get { return m_name; }
			set
			{
				// String != compares content, so assigning an equal string built elsewhere does
				// not set Dirty.
				if (m_name != value)
				{
					Dirty = true;
					m_name = value;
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

		[ColumnMapping("Country")]
		public string Country
		{
			get { return m_country; }
			set
			{
				if (m_country != value)
				{
					Dirty = true;
					m_country = value;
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

		[ColumnMapping("Extension")]
		public string Extension
		{
			get { return m_extension; }
			set
			{
				if (m_extension != value)
				{
					Dirty = true;
					m_extension = value;
				}
			}
		}

		public static EntityCollection LoadAll()
		{
			// Opens a new connection per call, applies no filter and sorts by Name.
			return new Manager().CreateConnection().GetEntities(typeof(EmployerRecord), "ORDER BY `Name`");
		}

		public static EntityCollection LoadByEmployerRange(string rangeStart, string rangeEnd)
		{
			// The range clause takes the place of a WHERE clause here, and its three values are
			// the only parameters.
			return new Manager().CreateConnection().GetEntities(typeof(EmployerRecord), NameRange.Clause("`Name`") + " ORDER BY `Name`",
				NameRange.Values(rangeStart, rangeEnd));
		}
	}
}
