using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Misc
{
	/// <summary>
	/// A medical alert the practice defines; a patient's alert mask has bit DefId-1 set for it.
	/// </summary>
	[TableMapping("DefMedAlert_dat")]
	public class DefMedAlertRecord : Persistent
	{
		private short m_defId;
		private string m_description = "";

		public DefMedAlertRecord()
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
			return new Manager().CreateConnection().GetEntities(typeof(DefMedAlertRecord), "ORDER BY `DefId`");
		}
	}
}
