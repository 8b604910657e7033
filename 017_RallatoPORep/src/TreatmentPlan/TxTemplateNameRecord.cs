/*
 * Maps a TxTemplateName_dat row: an autonumbered template key and the template's name. Setters
 * mark the record Dirty only when the value changes, and a key change also sets KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.TreatmentPlan
{
	/// <summary>
	/// The name of a treatment-case note template.
	/// </summary>
	[TableMapping("TxTemplateName_dat")]
	public class TxTemplateNameRecord : Persistent
	{
		private int m_noteTemplateId;
		private string m_name = "";

		public TxTemplateNameRecord()
		{
		}

		[ColumnMapping("NoteTemplateId")]
		[AutoNumber]
		public int NoteTemplateId
		{
			get { return m_noteTemplateId; }
			set
			{
				if (m_noteTemplateId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_noteTemplateId = value;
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
	}
}
