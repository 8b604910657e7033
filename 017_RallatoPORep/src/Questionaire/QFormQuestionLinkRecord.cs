/*
 * Maps one row of QFormQuestionLink_dat, which ties a question to a form and gives the question's
 * place on that form. FormUniqueID and QuestionUniqueID together form the key, so their setters
 * raise KeyValueChanged as well as Dirty, while QuestionOrder raises only Dirty. Every setter
 * leaves both flags alone when the value is unchanged. Both loaders query through the given
 * connection, or through a new one from Manager when it is null.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Questionaire
{
	/// <summary>
	/// Places a question on a form at its order.
	/// </summary>
	[TableMapping("QFormQuestionLink_dat")]
	public class QFormQuestionLinkRecord : Persistent
	{
		private int m_formUniqueID;
		private int m_questionUniqueID;
		private short m_questionOrder;

		public QFormQuestionLinkRecord()
		{
		}

		[KeyColumn]
		[ColumnMapping("FormUniqueID")]
		public int FormUniqueID
		{
			get { return m_formUniqueID; }
			set
			{
				if (m_formUniqueID != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_formUniqueID = value;
				}
			}
		}

		[KeyColumn]
		[ColumnMapping("QuestionUniqueID")]
		public int QuestionUniqueID
		{
			get { return m_questionUniqueID; }
			set
			{
				if (m_questionUniqueID != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_questionUniqueID = value;
				}
			}
		}

		[ColumnMapping("QuestionOrder")]
		public short QuestionOrder
		{
			get { return m_questionOrder; }
			set
			{
				if (m_questionOrder != value)
				{
					Dirty = true;
					m_questionOrder = value;
				}
			}
		}

		public static EntityCollection LoadByFormUID(Connection connection, int formUniqueID)
		{
			// Rows come back in ascending QuestionOrder, so a caller can walk a form's questions
			// in place order without sorting.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(QFormQuestionLinkRecord), "WHERE `FormUniqueID` = ? ORDER BY `QuestionOrder`", formUniqueID);
		}

		public static EntityCollection LoadByQuestionUID(Connection connection, int questionUniqueID)
		{
			// Lists every form link of one question; the query sets no order.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(QFormQuestionLinkRecord), "WHERE `QuestionUniqueID` = ?", questionUniqueID);
		}
	}
}
