/*
 * Maps a periodontal exam keyed by patient and date together, with the exam and notes held as byte
 * arrays next to a text note and three short status values. Both the two-argument constructor and
 * the Load overload read one exam by that key pair; the constructor drops the result, while Load
 * returns it. LoadAllForPatient returns a patient's exams ordered by Date, with or without a
 * connection supplied.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Progress
{
	/// <summary>
	/// A periodontal exam of a patient, one a date: the legacy exam block, notes and statuses.
	/// </summary>
	[TableMapping("Perio_dat")]
	public class PerioRecord : Persistent
	{
		private int m_patientId;
		private DateTime m_date;
		private string m_providerId = "";
		private byte[] m_examData;
		private byte[] m_notes;
		private string m_miscNote = "";
		private short m_caseType;
		private short m_patientStatus;
		private short m_perioStatus;

		public PerioRecord()
		{
		}

		public PerioRecord(int patientId, DateTime date)
		{
			Load(new object[] { patientId, date });
		}

		[KeyColumn]
		[ColumnMapping("PatientId")]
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

		[KeyColumn]
		[ColumnMapping("Date")]
		public DateTime Date
		{
			get { return m_date; }
			set
			{
				if (m_date != value)
				{
					// Date is part of the key, so its time of day counts: two DateTime values on
					// the same day but at different times are different values to this record.
					KeyValueChanged = true;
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

		[ColumnMapping("ExamData")]
		public byte[] ExamData
		{
			get { return m_examData; }
			set
			{
				// Arrays compare by reference, so assigning a new array with the same bytes marks
				// the record dirty, while editing the current array in place does not.
				if (m_examData != value)
				{
					Dirty = true;
					m_examData = value;
				}
			}
		}

		[ColumnMapping("Notes")]
		public byte[] Notes
		{
			get { return m_notes; }
			set
			{
				if (m_notes != value)
				{
					Dirty = true;
					m_notes = value;
				}
			}
		}

		[ColumnMapping("MiscNote")]
		public string MiscNote
		{
			get { return m_miscNote; }
			set
			{
				if (m_miscNote != value)
				{
					Dirty = true;
					m_miscNote = value;
				}
			}
		}

		[ColumnMapping("CaseType")]
		public short CaseType
		{
			get { return m_caseType; }
			set
			{
				if (m_caseType != value)
				{
					Dirty = true;
					m_caseType = value;
				}
			}
		}

		[ColumnMapping("PatientStatus")]
		public short PatientStatus
		{
			get { return m_patientStatus; }
			set
			{
				if (m_patientStatus != value)
				{
					Dirty = true;
					m_patientStatus = value;
				}
			}
		}

		[ColumnMapping("PerioStatus")]
		public short PerioStatus
		{
			get { return m_perioStatus; }
			set
			{
				if (m_perioStatus != value)
				{
					Dirty = true;
					m_perioStatus = value;
				}
			}
		}

		public bool Load(int patientId, DateTime date)
		{
			// The keys go in declaration order, PatientId then Date, matching the constructor.
			return Load(new object[] { patientId, date });
		}

		public static EntityCollection LoadAllForPatient(Connection connection, int patientId)
		{
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(PerioRecord), "WHERE `PatientId` = ? ORDER BY `Date`", patientId);
		}

		public static EntityCollection LoadAllForPatient(int patientId)
		{
			// Passing null makes the other overload open its own connection.
			return LoadAllForPatient(null, patientId);
		}
	}
}
