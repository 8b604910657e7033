/*
 * Records each switch of a tooth position for a patient as a new row with an auto-numbered id, and
 * reads a patient's switches back in time order.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Progress
{
	/// <summary>
	/// A switch of one tooth position between primary and permanent; the row is stamped with its date.
	/// </summary>
	[TableMapping("Dentition_dat")]
	public class DentitionRecord : Persistent
	{
		private int m_dentitionId;
		private int m_patientId;
		private short m_toothPosition;
		private DateTime m_date;

		public DentitionRecord()
		{
		}

		public DentitionRecord(int patientId, short toothPosition)
		{
			// The fields are set directly, bypassing the setters, so nothing marks the record
			// dirty until the explicit assignment below.
			m_patientId = patientId;
			m_toothPosition = toothPosition;
			// DateTime.Now is local time and includes the time of day.
			m_date = DateTime.Now;
			Dirty = true;
		}

		[ColumnMapping("DentitionId")]
		[AutoNumber]
		public int DentitionId
		{
			get { return m_dentitionId; }
			set
			{
				if (m_dentitionId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_dentitionId = value;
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

		[ColumnMapping("ToothPosition")]
		public short ToothPosition
		{
			get { return m_toothPosition; }
			set
			{
				if (m_toothPosition != value)
				{
					Dirty = true;
					m_toothPosition = value;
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

		public static EntityCollection LoadAllForPatient(int patientId)
		{
			// DentitionId breaks ties, so two switches on the same Date come back in id order.
			return new Manager().CreateConnection().GetEntities(typeof(DentitionRecord), "WHERE `PatientId` = ? ORDER BY `Date`, `DentitionId`", patientId);
		}
	}
}
