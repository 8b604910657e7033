/*
 * Holds one row of CNTemplate_dat, stored through Persistent, with Key as the AutoNumber column.
 * CategoryId, Position and ImageIndex are shorts like the matching fields of CNCategoryRecord.
 * Setters raise Dirty only on a real change, and changing Key also raises KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.CNSupport
{
	/// <summary>
	/// A clinical-note template.
	/// </summary>
	[TableMapping("CNTemplate_dat")]
	public class CNTemplateRecord : Persistent
	{
		/// <summary>
		/// Key is 0 until Save writes back the database's number, or until Load fills it.
		/// </summary>
		private int m_key;
		/// <summary>
		/// Has the same short type as CNCategoryRecord.Id.
		/// </summary>
		private short m_categoryId;
		private short m_position;
		private short m_imageIndex;
		private string m_description = "";
		private string m_xmlText = "";

		public CNTemplateRecord()
		{
		}

		[ColumnMapping("Key")]
		[AutoNumber]
		public int Key
		{
			get { return m_key; }
			set
			{
				// A same-value assignment changes nothing and raises no flag.
				if (m_key != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_key = value;
				}
			}
		}

		[ColumnMapping("CategoryId")]
		public short CategoryId
		{
			get { return m_categoryId; }
			set
			{
				if (m_categoryId != value)
				{
					Dirty = true;
					m_categoryId = value;
				}
			}
		}

		[ColumnMapping("Position")]
		public short Position
		{
			get { return m_position; }
			set
			{
				if (m_position != value)
				{
					Dirty = true;
					m_position = value;
				}
			}
		}

		[ColumnMapping("ImageIndex")]
		public short ImageIndex
		{
			get { return m_imageIndex; }
			set
			{
				if (m_imageIndex != value)
				{
					Dirty = true;
					m_imageIndex = value;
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

		[ColumnMapping("XMLText")]
		public string XMLText
		{
			get { return m_xmlText; }
			set
			{
				if (m_xmlText != value)
				{
					Dirty = true;
					m_xmlText = value;
				}
			}
		}

		/// <summary>
		/// Every template is returned, grouped by CategoryId, then by Position within each group,
		/// with Key breaking ties.
		/// </summary>
		public static EntityCollection LoadAll()
		{
			return new Manager().CreateConnection().GetEntities(typeof(CNTemplateRecord), "ORDER BY `CategoryId`, `Position`, `Key`");
		}
	}
}
