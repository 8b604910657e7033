using Rallato.Persist;

namespace Rallato.PORep.Misc
{
	/// <summary>
	/// A definition the practice keeps in a numbered list: its number and description.
	/// </summary>
	public abstract class DefinitionRecord : Persistent
	{
		private short m_defId;
		private string m_description = "";

		[KeyColumn]
		[ColumnMapping("DefId")]
		public short DefId
		{
			get { return m_defId; }
			set
			{
				if (m_defId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_defId = value;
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
	}
}
