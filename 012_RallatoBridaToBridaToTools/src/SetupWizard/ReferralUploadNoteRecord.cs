/*
 * Maps rows of the NotesRefUpload_dat table to objects through the Rallato.Persist base class.
 * Each record is keyed by Type plus NoteId and carries the note Text. The key constructor loads
 * one record, and LoadAll opens a new connection and returns whatever it yields for this type. The
 * setters mark the record Dirty only when the value actually changes.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	/// <summary>
	/// These are the referral notes for the web server to display on the 
	/// referral upload page.
	/// </summary>
	[TableMapping("NotesRefUpload_dat")]
	public class ReferralUploadNoteRecord : Persistent
	{
		#region Private Fields
		private short m_type;
		private int m_noteId;
		private string m_text;
		#endregion
		#region Constructors
		public ReferralUploadNoteRecord()
		{
		}

		public ReferralUploadNoteRecord(short type, int noteId)
		{
			// The two key values go into the array in the order the key properties are declared,
			// Type first and then NoteId.
			object[] values = new object[2];
			values[0] = type;
			values[1] = noteId;
			Load(values);
		}
		#endregion
		#region Properties
		[KeyColumn]
		[ColumnMapping("Type")]
		public short Type
		{
			set
			{
				if (m_type != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_type = value;
				}
			}
			get
			{
				return m_type;
			}
		}

		[KeyColumn]
		[ColumnMapping("NoteID")]
		public int NoteId
		{
			set
			{
				if (m_noteId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_noteId = value;
				}
			}
			get
			{
				return m_noteId;
			}
		}

		[ColumnMapping("Text")]
		public string Text
		{
			set
			{
				if (m_text != value)
				{
					Dirty = true;
					m_text = value;
				}
			}
			get
			{
				return m_text;
			}
		}
		#endregion
		#region Methods
		public static EntityCollection LoadAll()
		{
			Manager manager = new Manager();
			Connection cx = manager.CreateConnection();
			return cx.GetEntities(typeof(ReferralUploadNoteRecord));
		}
		#endregion
	}
}
