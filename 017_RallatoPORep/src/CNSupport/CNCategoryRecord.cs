/*
 * Holds one row of CNCategory_dat and is stored through Persistent's Load, Save, Update and
 * Delete, with Id as the AutoNumber key. Each setter raises Dirty only on a real change, and a new
 * Id also raises KeyValueChanged; Fill clears both flags after loading.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.CNSupport
{
	/// <summary>
	/// A category of clinical-note templates.
	/// </summary>
	[TableMapping("CNCategory_dat")]
	public class CNCategoryRecord : Persistent
	{
		/// <summary>
		/// Stays 0 on a new category, so Save leaves the column out and writes back the database's
		/// number converted to short.
		/// </summary>
		private short m_id;
		private short m_position;
		private short m_imageIndex;
		private string m_description = "";

		public CNCategoryRecord()
		{
		}

		[ColumnMapping("Id")]
		[AutoNumber]
		public short Id
		{
			get { return m_id; }
			set
			{
				// Comparing first means that assigning the current value leaves the record clean.
				if (m_id != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_id = value;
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

		/// <summary>
		/// Only an order clause is passed, so every category is returned, sorted by Position, with
		/// Id breaking ties.
		/// </summary>
		public static EntityCollection LoadAllTemplateCategories()
		{
			return new Manager().CreateConnection().GetEntities(typeof(CNCategoryRecord), "ORDER BY `Position`, `Id`");
		}
	}
}
