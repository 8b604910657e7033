/*
 * Maps only the id, the three name parts and the primary provider of each patient row, and loads
 * them all sorted by name, with a read-only Name_LFM that joins the parts for display.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// The few patient columns that practice-wide lists need.
	/// </summary>
	[TableMapping("Pat_dat")]
	public class SmallPatientRecord : Persistent
	{
		private int m_patientId;
		private string m_lastName = "";
		private string m_firstName = "";
		private string m_middleName = "";
		private string m_primaryProviderId = "";

		/// <summary>
		/// Only a parameterless constructor exists here, unlike PatientRecord.
		/// </summary>
		public SmallPatientRecord()
		{
		}

		[ColumnMapping("PatId")]
		[AutoNumber]
		public int PatientId
		{
			get { return m_patientId; }
			set
			{
				if (m_patientId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_patientId = value;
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

		[ColumnMapping("MiddleName")]
		public string MiddleName
		{
			get { return m_middleName; }
			set
			{
				if (m_middleName != value)
				{
					Dirty = true;
					m_middleName = value;
				}
			}
		}

		/// <summary>
		/// The property name differs from the column: PrimaryProviderId reads and writes
		/// PrimProviderId.
		/// </summary>
		[ColumnMapping("PrimProviderId")]
		public string PrimaryProviderId
		{
			get { return m_primaryProviderId; }
			set
			{
				if (m_primaryProviderId != value)
				{
					Dirty = true;
					m_primaryProviderId = value;
				}
			}
		}

		public string Name_LFM
		{
			// Trim removes only outer spaces: Smith, Ann with no middle name gives 'Smith, Ann',
			// but an empty last name leaves ', Ann' and all-empty parts give ','. Null parts
			// concatenate as empty.
			get { return (LastName + ", " + FirstName + " " + MiddleName).Trim(); }
		}

		public static EntityCollection LoadAll()
		{
			return new Manager().CreateConnection().GetEntities(typeof(SmallPatientRecord), "ORDER BY `LastName`, `FirstName`, `MiddleName`");
		}
	}
}
