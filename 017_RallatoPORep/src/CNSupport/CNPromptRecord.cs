/*
 * Holds one row of CNPrompt_dat and is stored through Persistent, with Key as the AutoNumber
 * column. Setters raise Dirty only when a value really changes; changing Key also raises
 * KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.CNSupport
{
	/// <summary>
	/// A prompt that clinical-note templates can hold.
	/// </summary>
	[TableMapping("CNPrompt_dat")]
	public class CNPromptRecord : Persistent
	{
		/// <summary>
		/// Left 0 on a new prompt, so Save omits the column and fills in the number the database
		/// assigns.
		/// </summary>
		private int m_key;
		private string m_description = "";
		private string m_xmlText = "";
		private short m_imageIndex;

		public CNPromptRecord()
		{
		}

		[ColumnMapping("Key")]
		[AutoNumber]
		public int Key
		{
			get { return m_key; }
			set
			{
				// Unchanged values return early, so Update is not prompted by a same-value
				// assignment.
				if (m_key != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_key = value;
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

		/// <summary>
		/// Every prompt is returned, sorted by Description; prompts with equal descriptions come
		/// back in no set order.
		/// </summary>
		public static EntityCollection LoadAll()
		{
			return new Manager().CreateConnection().GetEntities(typeof(CNPromptRecord), "ORDER BY `Description`");
		}
	}
}
