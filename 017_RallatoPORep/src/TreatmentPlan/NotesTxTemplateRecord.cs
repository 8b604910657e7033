/*
 * Maps a NotesTxTemplate_dat row, a note's key and its text, with setters that mark the record
 * Dirty only on a real change.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.TreatmentPlan
{
	/// <summary>
	/// The text of a treatment-case note template.
	/// </summary>
	[TableMapping("NotesTxTemplate_dat")]
	public class NotesTxTemplateRecord : Persistent
	{
		private int m_noteId;
		private string m_text = "";

		public NotesTxTemplateRecord()
		{
		}

		public NotesTxTemplateRecord(int noteTemplateId)
		{
			Load(noteTemplateId);
		}

		/// <summary>
		/// Marked KeyColumn rather than AutoNumber, unlike the other records here, and mapped to
		/// the column NoteID.
		/// </summary>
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
	}
}
