/*
 * Holds one row of DocCategory_dat through Persistent, with Key as the AutoNumber column; Name is
 * the only other field. Setters raise Dirty only on a real change.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Documents
{
	/// <summary>
	/// A Document Center category.
	/// </summary>
	[TableMapping("DocCategory_dat")]
	public class DocCategoryRecord : Persistent
	{
		private int m_key;
		private string m_name = "";

		public DocCategoryRecord()
		{
		}

		[ColumnMapping("Key")]
		[AutoNumber]
		public int Key
		{
			get { return m_key; }
			set
			{
				if (m_key != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_key = value;
				}
			}
		}

		[ColumnMapping("Name")]
		public string Name
		{
			get { return m_name; }
			set
			{
				if (m_name != value)
				{
					Dirty = true;
					m_name = value;
				}
			}
		}

		/// <summary>
		/// Every category is returned, sorted by Name.
		/// </summary>
		public static EntityCollection LoadAll()
		{
			return new Manager().CreateConnection().GetEntities(typeof(DocCategoryRecord), "ORDER BY `Name`");
		}
	}
}
