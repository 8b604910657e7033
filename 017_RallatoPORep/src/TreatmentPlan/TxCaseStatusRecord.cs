/*
 * Maps one status-history entry of a treatment case in TxCaseStatus_dat, with setters that mark
 * the record Dirty only on a real change. LoadByCaseId returns a case's entries in ModifiedDate
 * order. QueryMetaData describes the columns in which a list shows them.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep;

namespace Rallato.PORep.TreatmentPlan
{
	/// <summary>
	/// One entry of a treatment case's status history.
	/// </summary>
	[TableMapping("TxCaseStatus_dat")]
	public class TxCaseStatusRecord : Persistent
	{
		private int m_caseStatusId;
		private int m_caseId;
		private ECaseStatus m_status;
		private string m_comment = "";
		private DateTime m_modifiedDate;

		public TxCaseStatusRecord()
		{
		}

		[ColumnMapping("CaseStatusId")]
		[AutoNumber]
		public int CaseStatusId
		{
			get { return m_caseStatusId; }
			set
			{
				if (m_caseStatusId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_caseStatusId = value;
				}
			}
		}

		[ColumnMapping("CaseId")]
		public int CaseId
		{
			get { return m_caseId; }
			set
			{
				if (m_caseId != value)
				{
					Dirty = true;
					m_caseId = value;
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

		[ColumnMapping("Comment")]
		public string Comment
		{
			get { return m_comment; }
			set
			{
				if (m_comment != value)
				{
					Dirty = true;
					m_comment = value;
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

		/// <summary>The text of each case status, indexed by its number.</summary>
		public static readonly string[] CaseStatusStrLookup = { "Created", "Proposed", "Presented", "Accepted", "Rejected", "Completed" };

		public static EntityCollection LoadByCaseId(int caseId)
		{
			// ModifiedDate orders the history; CaseStatusId breaks ties between entries that share
			// the same timestamp.
			return new Manager().CreateConnection().GetEntities(typeof(TxCaseStatusRecord), "WHERE `CaseId` = ? ORDER BY `ModifiedDate`, `CaseStatusId`", caseId);
		}

		/// <summary>
		/// The type argument is not read, so every kind of metadata request gets the same
		/// three-column description.
		/// </summary>
		public object QueryMetaData(EMetaDataType type)
		{
			// The metadata is named with the runtime type's full name, so an instance of a
			// subclass is described under that subclass's name.
			DUGMetaData metaData = new DUGMetaData(GetType().ToString());
			// Each element pairs a member name with its column heading; the three headings are
			// Date, Status and Comment.
			metaData.Add(new DUGMetaDataElement("ModifiedDate", "Date", EDefaultColumnState.XSelect, 82, 1, 1, 0, 0));
			metaData.Add(new DUGMetaDataElement("StatusString", "Status", EDefaultColumnState.XSelect, 80, 1, 1, 1, 0));
			metaData.Add(new DUGMetaDataElement("Comment", "Comment", EDefaultColumnState.XSelect, 200, 1, 1, 2, 0));
			return metaData;
		}
	}
}
