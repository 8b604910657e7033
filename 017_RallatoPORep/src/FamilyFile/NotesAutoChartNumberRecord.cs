/*
 * Maps note rows by a two-part key of Type and NoteID, with their Text, and loads every row whose
 * Type is 13.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// A row of the notes table that holds an automatic chart-number counter (note type 13).
	/// </summary>
	[TableMapping("Note")]
	public class NotesAutoChartNumberRecord : Persistent
	{
		private short m_type;
		private int m_noteId;
		private string m_text = "";

		public NotesAutoChartNumberRecord()
		{
		}

		public NotesAutoChartNumberRecord(short type, int noteId)
		{
			// The key values go in one array in Type, NoteId order, the order the two [KeyColumn]
			// properties are declared.
			Load(new object[] { type, noteId });
		}

		[KeyColumn]
		[ColumnMapping("Type")]
		public short Type
		{
			get { return m_type; }
			set
			{
				if (m_type != value)
				{
					// Either key property raises KeyValueChanged, since the two together make up
					// the key.
					KeyValueChanged = true;
					Dirty = true;
					m_type = value;
				}
			}
		}

		[KeyColumn]
		[ColumnMapping("NoteID")]
		public int NoteId
		{
			get { return m_noteId; }
			set
			{
				if (m_noteId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_noteId = value;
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

		public static EntityCollection LoadAll()
		{
			// No ORDER BY, so the rows come in whatever order the database returns.
			return new Manager().CreateConnection().GetEntities(typeof(NotesAutoChartNumberRecord), "WHERE `Type` = 13");
		}
	}
}
