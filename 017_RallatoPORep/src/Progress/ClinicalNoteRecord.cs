/*
 * Maps a patient's clinical note: its text, the provider code, the signature id, and its create
 * and modified dates, with the auto-numbered Key as its identity. The int constructor loads one
 * note by Key. LoadAllForPatient returns a patient's notes oldest first by CreateDate, using the
 * caller's connection when one is given.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Progress
{
	/// <summary>
	/// A clinical note of a patient.
	/// </summary>
	[TableMapping("ClinicalNote_dat")]
	public class ClinicalNoteRecord : Persistent
	{
		private int m_key;
		private int m_patientId;
		private int m_signatureId;
		private string m_providerId = "";
		private string m_text = "";
		private DateTime m_createDate;
		private DateTime m_modifiedDate;

		public ClinicalNoteRecord()
		{
		}

		public ClinicalNoteRecord(int key)
		{
			Load(key);
		}

		[ColumnMapping("Key")]
		[AutoNumber]
		public int Key
		{
			get { return m_key; }
			set
			{
				if (m_key != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_key = value;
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

		[ColumnMapping("SignatureId")]
		public int SignatureId
		{
			get { return m_signatureId; }
			set
			{
				if (m_signatureId != value)
				{
					Dirty = true;
					m_signatureId = value;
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

		[ColumnMapping("Text")]
		public string Text
		{
			get { return m_text; }
			set
			{
				if (m_text != value)
				{
					Dirty = true;
					m_text = value;
				}
			}
		}

		[ColumnMapping("CreateDate")]
		public DateTime CreateDate
		{
			get { return m_createDate; }
			set
			{
				// DateTime equality compares ticks only, so the same instant tagged local or UTC
				// counts as equal and does not mark the record dirty.
				if (m_createDate != value)
				{
					Dirty = true;
					m_createDate = value;
				}
			}
		}

		[ColumnMapping("ModifiedDate")]
		public DateTime ModifiedDate
		{
			get { return m_modifiedDate; }
			set
			{
				if (m_modifiedDate != value)
				{
					Dirty = true;
					m_modifiedDate = value;
				}
			}
		}

		public static EntityCollection LoadAllForPatient(Connection connection, int patientId)
		{
			// A null connection makes a fresh one from a new Manager, while a connection that is
			// passed in keeps the query on it. Notes sharing a CreateDate come back in no
			// guaranteed order.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(ClinicalNoteRecord), "WHERE `PatientId` = ? ORDER BY `CreateDate`", patientId);
		}
	}
}
