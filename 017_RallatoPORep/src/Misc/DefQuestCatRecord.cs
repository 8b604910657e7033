using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Misc
{
	/// <summary>
	/// A questionnaire category.
	/// </summary>
	[TableMapping("DefQuestCat_dat")]
	public class DefQuestCatRecord : Persistent
	{
		private short m_defId;
		private string m_description = "";

		public DefQuestCatRecord()
		{
		}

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

		public static EntityCollection LoadAll()
		{
			return new Manager().CreateConnection().GetEntities(typeof(DefQuestCatRecord), "ORDER BY `DefId`");
		}
	}
}
