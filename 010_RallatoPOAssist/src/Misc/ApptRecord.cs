using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.POAssist.Misc
{
	/// <summary>
	/// An appointment; the WebSync sets its status when the patient confirms it on the web.
	/// </summary>
	[TableMapping("Appt_dat")]
	public class ApptRecord : Persistent
	{
		private int m_apptId;
		private short m_status;

		public ApptRecord()
		{
		}

		public ApptRecord(int apptId)
		{
			Load(apptId);
		}

		[ColumnMapping("ApptId")]
		[AutoNumber]
		public int ApptId
		{
			get { return m_apptId; }
			set
			{
				if (m_apptId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_apptId = value;
				}
			}
		}

		[ColumnMapping("Status")]
		public short Status
		{
			get { return m_status; }
			set
			{
				if (m_status != value)
				{
					Dirty = true;
					m_status = value;
				}
			}
		}
	}
}
