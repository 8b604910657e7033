/*
 * Keeps an exam note as a byte index into its type's note-string table, and checks every value it
 * is given against that table.
 */
using System;
using Rallato.Perio.Common;

namespace Rallato.Perio.Preferences
{
	/// <summary>An exam note: its value is the position of its text in the note type's string table.</summary>
	[Serializable]
	public class Note : INote
	{
		private NoteType _type;
		private byte _value;

		public Note(NoteType type)
		{
			_type = type;
		}

		public string TypeDisplayString
		{
			get { return _type.ToString(); }
		}

		public int UpperLimit
		{
			get { return AllPreferences.PerioNoteStrings(_type).Length - 1; }
		}

		public byte Value
		{
			get { return _value; }
			set
			{
				// UpperLimit is the table's last index: a table of four strings accepts 0 to 3,
				// and 4 throws.
				if (value > UpperLimit)
					throw new NoteOutOfRange(this, value);
				_value = value;
			}
		}

		public string ValueDisplayString
		{
			get { return AllPreferences.PerioNoteStrings(_type)[_value]; }
		}

		public void SetValueByString(string value)
		{
			// A null text is searched as an empty string; text that is not found gives -1, and
			// that -1 is passed to the exception.
			int index = Array.IndexOf(AllPreferences.PerioNoteStrings(_type), value ?? "");
			if (index < 0)
				throw new NoteOutOfRange(this, index);
			_value = (byte)index;
		}
	}
}
