/*
 * Maps one row of QQuestion_dat: the question's type and text, with one response slot for each
 * kind of answer (a string, a number, a bool and a date). Setters mark the record Dirty only on a
 * real change, and only QuestionUniqueID, the AutoNumber column, also raises KeyValueChanged. Rows
 * are read back through LoadByQuestionId, which queries through the given connection or one from a
 * new Manager.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Questionaire
{
	/// <summary>
	/// A question of a form.
	/// </summary>
	[TableMapping("QQuestion_dat")]
	public class QQuestionRecord : Persistent
	{
		private int m_questionUniqueID;
		private short m_questionType;
		/// <summary>
		/// Text fields start as "", and the number, bool and date slots start at 0, false and
		/// DateTime.MinValue until they are set or loaded.
		/// </summary>
		private string m_questionText = "";
		private string m_stringResponse = "";
		private int m_numberResponse;
		private bool m_boolResponse;
		private DateTime m_dateResponse;

		public QQuestionRecord()
		{
		}

		[ColumnMapping("QuestionUniqueID")]
		[AutoNumber]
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

		[ColumnMapping("QuestionType")]
		public short QuestionType
		{
			get { return m_questionType; }
			set
			{
				if (m_questionType != value)
				{
					Dirty = true;
					m_questionType = value;
				}
			}
		}

		[ColumnMapping("QuestionText")]
		public string QuestionText
		{
			get { return m_questionText; }
			set
			{
				if (m_questionText != value)
				{
					Dirty = true;
					m_questionText = value;
				}
			}
		}

		[ColumnMapping("StringResponse")]
		public string StringResponse
		{
			get { return m_stringResponse; }
			set
			{
				if (m_stringResponse != value)
				{
					Dirty = true;
					m_stringResponse = value;
				}
			}
		}

		[ColumnMapping("NumberResponse")]
		public int NumberResponse
		{
			get { return m_numberResponse; }
			set
			{
				if (m_numberResponse != value)
				{
					Dirty = true;
					m_numberResponse = value;
				}
			}
		}

		[ColumnMapping("BoolResponse")]
		public bool BoolResponse
		{
			get { return m_boolResponse; }
			set
			{
				if (m_boolResponse != value)
				{
					Dirty = true;
					m_boolResponse = value;
				}
			}
		}

		[ColumnMapping("DateResponse")]
		public DateTime DateResponse
		{
			get { return m_dateResponse; }
			set
			{
				if (m_dateResponse != value)
				{
					Dirty = true;
					m_dateResponse = value;
				}
			}
		}

		/// <summary>
		/// Returns a collection, not a single record. A caller takes its first item and gets an
		/// empty collection when no row has that ID.
		/// </summary>
		public static EntityCollection LoadByQuestionId(Connection connection, int questionUniqueID)
		{
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(QQuestionRecord), "WHERE `QuestionUniqueID` = ?", questionUniqueID);
		}
	}
}
