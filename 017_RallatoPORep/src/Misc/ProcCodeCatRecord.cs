/*
 * Maps procedure-code category rows, keyed by Type and DefId together, and orders them two ways.
 * Load returns every row sorted by DefId in the query, and DefaultProcCategoryRecSorter re-sorts
 * an in-memory list by Description, ignoring case under the current culture. The key setters mark
 * the record both key-changed and dirty, while Description marks it only dirty.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Misc
{
	/// <summary>
	/// A procedure-code category.
	/// </summary>
	[TableMapping("DefProcCat_dat")]
	public class ProcCodeCatRecord : Persistent
	{
		private short m_type;
		private short m_defId;
		private string m_description = "";

		public ProcCodeCatRecord()
		{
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
					KeyValueChanged = true;
					Dirty = true;
					m_type = value;
				}
			}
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

		public static EntityCollection Load()
		{
			return new Manager().CreateConnection().GetEntities(typeof(ProcCodeCatRecord), "ORDER BY `DefId`");
		}
	}

	/// <summary>Orders ProcCodeCatRecords by their description.</summary>
	public class DefaultProcCategoryRecSorter : System.Collections.IComparer
	{
		public DefaultProcCategoryRecSorter()
		{
		}

		public int Compare(object x, object y)
		{
			// Both arguments are cast, so an object of any other type throws InvalidCastException,
			// and a null argument fails on reading Description. Because case is ignored, "Crowns"
			// and "CROWNS" compare equal.
			return string.Compare(((ProcCodeCatRecord)x).Description, ((ProcCodeCatRecord)y).Description, StringComparison.CurrentCultureIgnoreCase);
		}
	}
}
