/*
 * Maps one row of QResponse_dat: one answer that belongs to a response set through
 * ResponseSetUniqueID and names its question through QuestionUniqueID. Only ResponseUniqueID, the
 * AutoNumber column, raises KeyValueChanged along with Dirty; the other setters raise Dirty only
 * on a changed value. LoadAllForSet reads back all the answers of one set.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Questionaire
{
	/// <summary>
	/// One answer of a response set: the text, or the selected item IDs, of one question or field.
	/// </summary>
	[TableMapping("QResponse_dat")]
	public class QResponseRecord : Persistent
	{
		private int m_responseUniqueID;
		private int m_responseSetUniqueID;
		private int m_questionUniqueID;
		private short m_responseType;
		private string m_responseInfo = "";

		public QResponseRecord()
		{
		}

		[ColumnMapping("ResponseUniqueID")]
		[AutoNumber]
		public int ResponseUniqueID
		{
			get { return m_responseUniqueID; }
			set
			{
				if (m_responseUniqueID != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_responseUniqueID = value;
				}
			}
		}

		[ColumnMapping("ResponseSetUniqueID")]
		public int ResponseSetUniqueID
		{
			get { return m_responseSetUniqueID; }
			set
			{
				if (m_responseSetUniqueID != value)
				{
					Dirty = true;
					m_responseSetUniqueID = value;
				}
			}
		}

		/// <summary>
		/// Here QuestionUniqueID is an ordinary column, not part of the key as it is in
		/// QFormQuestionLinkRecord.
		/// </summary>
		[ColumnMapping("QuestionUniqueID")]
		public int QuestionUniqueID
		{
			get { return m_questionUniqueID; }
			set
			{
				if (m_questionUniqueID != value)
				{
					Dirty = true;
					m_questionUniqueID = value;
				}
			}
		}

		[ColumnMapping("ResponseType")]
		public short ResponseType
		{
			get { return m_responseType; }
			set
			{
				if (m_responseType != value)
				{
					Dirty = true;
					m_responseType = value;
				}
			}
		}

		[ColumnMapping("ResponseInfo")]
		public string ResponseInfo
		{
			get { return m_responseInfo; }
			set
			{
				if (m_responseInfo != value)
				{
					Dirty = true;
					m_responseInfo = value;
				}
			}
		}

		public static EntityCollection LoadAllForSet(Connection connection, int responseSetUniqueID)
		{
			// Answers come back in ascending ResponseUniqueID. The connection is the given one, or
			// a new one from Manager when it is null.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(QResponseRecord), "WHERE `ResponseSetUniqueID` = ? ORDER BY `ResponseUniqueID`", responseSetUniqueID);
		}
	}
}
