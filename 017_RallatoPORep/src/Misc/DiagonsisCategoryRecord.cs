/*
 * Maps diagnosis-category rows keyed by Type and DefId together and loads them all. It also
 * supplies a comparer that orders them by description, ignoring case.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Misc
{
	/// <summary>
	/// A diagnosis-code category.
	/// </summary>
	[TableMapping("DefDiagCat_dat")]
	public class DiagonsisCategoryRecord : Persistent
	{
		private short m_type;
		private short m_defId;
		private string m_description = "";

		public DiagonsisCategoryRecord()
		{
		}

		/// <summary>
		/// Type and DefId form the key together; changing either sets KeyValueChanged.
		/// </summary>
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
			// Sorted by DefId only, with no ordering on Type among rows that share a DefId.
			return new Manager().CreateConnection().GetEntities(typeof(DiagonsisCategoryRecord), "ORDER BY `DefId`");
		}
	}

	/// <summary>Orders DiagonsisCategoryRecords by their description.</summary>
	public class DefaultDiagCategoryRecSorter : System.Collections.IComparer
	{
		public DefaultDiagCategoryRecSorter()
		{
		}

		public int Compare(object x, object y)
		{
			// Compares with the current culture, ignoring case; a non-record argument throws on
			// the cast and a null one throws on Description.
			return string.Compare(((DiagonsisCategoryRecord)x).Description, ((DiagonsisCategoryRecord)y).Description, StringComparison.CurrentCultureIgnoreCase);
		}
	}
}
