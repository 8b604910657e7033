/*
 * Holds one INote per NoteType in an array indexed by the enum's integer value. The constructor
 * fills the array, and callers reach it through the NoteType indexer or by enumeration.
 */
using System;
using System.Collections;
using Rallato.Perio.Common;

namespace Rallato.Perio.Preferences
{
	[Serializable]
	public class Notes : INotes
	{
		#region Private Fields

		private INote[] _notes;

		#endregion Private Fields




		#region Properties

        public INote this[NoteType index]
		{
			get { return _notes[(int)index];}
			set { _notes[(int)index] = value;}
		}

		#endregion Properties



		#region Constructor

		public Notes()
		{
			_notes = new INote[14];
            
			foreach(NoteType noteType in Enum.GetValues(typeof(NoteType)))
			{
				// UNKNOWNNOTE gets no Note, so its slot stays null and comes back as null during
				// enumeration.
				if (noteType != NoteType.UNKNOWNNOTE)
				{
					_notes[(int)noteType] = new Note( noteType );
				}
			}
			
		}

		#endregion Constructor



		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return _notes.GetEnumerator();
		}

		#endregion
	}
}
