using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Progress
{
	/// <summary>
	/// A periodontal exam of a patient, as the progress notes list it.
	/// </summary>
	[TableMapping("Perio_dat")]
	public class PerioRecord : Persistent
	{
		private int m_examId;
		private int m_patientId;
		private DateTime m_date;
		private string m_providerId = "";

		public PerioRecord()
		{
		}

		[ColumnMapping("ExamId")]
		[AutoNumber]
		public int ExamId
		{
			get { return m_examId; }
			set
			{
				if (m_examId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_examId = value;
				}
			}
		}

		[ColumnMapping("PatientId")]
		public int PatientId
		{
			get { return m_patientId; }
			set
			{
				if (m_patientId != value)
				{
					Dirty = true;
					m_patientId = value;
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

		[ColumnMapping("ProviderId")]
		public string ProviderId
		{
			get { return m_providerId; }
			set
			{
				if (m_providerId != value)
				{
					Dirty = true;
					m_providerId = value;
				}
			}
		}

		public static EntityCollection LoadAllForPatient(Connection connection, int patientId)
		{
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(PerioRecord), "WHERE `PatientId` = ? ORDER BY `Date`", patientId);
		}
	}
}
