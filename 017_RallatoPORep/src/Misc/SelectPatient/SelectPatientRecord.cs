/*
 * Maps just the id and the two name columns of the patient table. Each setter marks the record
 * dirty only on a real change, and changing Patientid also flags a key change because it is the
 * auto-numbered column.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Misc.SelectPatient
{
	/// <summary>
	/// A row of the select-patient list.
	/// </summary>
	[TableMapping("Pat_dat")]
	public class SelectPatientRecord : Persistent
	{
		private int m_patientid;
		private string m_lastName = "";
		private string m_firstName = "";

		public SelectPatientRecord()
		{
		}

		[ColumnMapping("PatId")]
		[AutoNumber]
		public int Patientid
		{
			get { return m_patientid; }
			set
			{
				if (m_patientid != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_patientid = value;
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
	}
}
