/*
 * Maps a patient's treatment case in TxCase_dat: description, note, presentation items kept as an
 * XML string, creation and finance-expiry dates, finance description id, list position, default
 * flag, priority and status. Setters mark the record Dirty only when the value changes, and
 * changing TxCaseId also sets KeyValueChanged. The one static query returns a patient's cases in
 * display order.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.TreatmentPlan
{
	/// <summary>
	/// A treatment case of a patient.
	/// </summary>
	[TableMapping("TxCase_dat")]
	public class TxCaseRecord : Persistent
	{
		private int m_txCaseId;
		private int m_patientId;
		private string m_description = "";
		private string m_note = "";
		/// <summary>
		/// Holds XML as plain text. This class neither parses nor checks it, so any string, ""
		/// included, is stored as given.
		/// </summary>
		private string m_presentationItemsXML = "";
		/// <summary>
		/// DateTime fields start at DateTime.MinValue until a load or a setter fills them.
		/// </summary>
		private DateTime m_createDate;
		private DateTime m_financeExpDate;
		private short m_financeDescId;
		private short m_position;
		private bool m_isDefault;
		private ECasePriority m_priority;
		private ECaseStatus m_status;

		/// <summary>
		/// Only the empty constructor is declared; a case is filled by its setters or by
		/// LoadByPatientId.
		/// </summary>
		public TxCaseRecord()
		{
		}

		[ColumnMapping("TxCaseId")]
		[AutoNumber]
		public int TxCaseId
		{
			get { return m_txCaseId; }
			set
			{
				if (m_txCaseId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_txCaseId = value;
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

		[ColumnMapping("Description")]
		public string Description
		{
			get { return m_description; }
			set
			{
				if (m_description != value)
				{
					Dirty = true;
					m_description = value;
				}
			}
		}

		[ColumnMapping("Note")]
		public string Note
		{
			get { return m_note; }
			set
			{
				if (m_note != value)
				{
					Dirty = true;
					m_note = value;
				}
			}
		}

		[ColumnMapping("PresentationItemsXML")]
		public string PresentationItemsXML
		{
			get { return m_presentationItemsXML; }
			set
			{
				if (m_presentationItemsXML != value)
				{
					Dirty = true;
					m_presentationItemsXML = value;
				}
			}
		}

		[ColumnMapping("CreateDate")]
		public DateTime CreateDate
		{
			get { return m_createDate; }
			set
			{
				if (m_createDate != value)
				{
					Dirty = true;
					m_createDate = value;
				}
			}
		}

		[ColumnMapping("FinanceExpDate")]
		public DateTime FinanceExpDate
		{
			get { return m_financeExpDate; }
			set
			{
				if (m_financeExpDate != value)
				{
					Dirty = true;
					m_financeExpDate = value;
				}
			}
		}

		[ColumnMapping("FinanceDescId")]
		public short FinanceDescId
		{
			get { return m_financeDescId; }
			set
			{
				if (m_financeDescId != value)
				{
					Dirty = true;
					m_financeDescId = value;
				}
			}
		}

		[ColumnMapping("Position")]
		public short Position
		{
			get { return m_position; }
			set
			{
				if (m_position != value)
				{
					Dirty = true;
					m_position = value;
				}
			}
		}

		[ColumnMapping("IsDefault")]
		public bool IsDefault
		{
			get { return m_isDefault; }
			set
			{
				if (m_isDefault != value)
				{
					Dirty = true;
					m_isDefault = value;
				}
			}
		}

		[ColumnMapping("Priority")]
		public ECasePriority Priority
		{
			get { return m_priority; }
			set
			{
				if (m_priority != value)
				{
					Dirty = true;
					m_priority = value;
				}
			}
		}

		[ColumnMapping("Status")]
		public ECaseStatus Status
		{
			get { return m_status; }
			set
			{
				if (m_status != value)
				{
					Dirty = true;
					m_status = value;
				}
			}
		}

		public static EntityCollection LoadByPatientId(int patientId)
		{
			// Sorted by Position first, with TxCaseId breaking ties. For example, two cases both
			// at Position 0, with ids 7 and 4, come back as 4 then 7.
			return new Manager().CreateConnection().GetEntities(typeof(TxCaseRecord), "WHERE `PatientId` = ? ORDER BY `Position`, `TxCaseId`", patientId);
		}
	}
}
