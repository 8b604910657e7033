/*
 * Groups one or more ReportDetails entries under a single report type and a display options
 * object. Each AddReport call appends a detail and also resets ReportType to the type given, so
 * the type is always that of the latest call. The constructor runs AddReport first, so after
 * construction the list exists and Count is at least 1.
 */
using System;
using Rallato.Perio.Common;

namespace Rallato.Perio.Facades
{
	/// <summary>
	/// Summary description for Report.
	/// </summary>
	public class Report: IReport
	{
		#region Accessors (get and set)
		public int Count 
		{
			get
			{
				return m_reportDetailsArray.Count;
			}
		}

		public PerioReportType ReportType
		{
			get
			{
				return m_PerioReportType;
			}
		}
		#endregion

		#region Methods public
		public Report(string title, System.Drawing.Bitmap bmp, PerioReportType type, EPerioViewFlavor m_ViewFlavor)
		{
			AddReport(title, bmp, type, m_ViewFlavor);
			// The display options are created with true and remain the same object for the
			// report's life; only a getter exposes them.
			m_DisplayOptions = new VisualDisplayOptions(true);
		}

		public void AddReport(string title, System.Drawing.Bitmap bmp, PerioReportType type, EPerioViewFlavor viewFlavor)
		{
			m_PerioReportType = type;
			if(m_reportDetailsArray == null)
			{
				m_reportDetailsArray = new System.Collections.ArrayList();
			}
			ReportDetails rd = new ReportDetails(title, bmp, viewFlavor);
			m_reportDetailsArray.Add(rd);
		}

		/// <summary>
		/// Linear search with exact, case-sensitive title comparison. Duplicate titles are allowed,
		/// and the first match ends the loop.
		/// </summary>
		public bool ContainsDetail(string name)
		{
			bool rv = false;
			foreach(ReportDetails rd in this.m_reportDetailsArray)
			{
				if(rd.Title == name)
				{
					rv = true;
					break;
				}
			}
			return rv;

		}
		#endregion

		#region Fields private
		private System.Collections.ArrayList m_reportDetailsArray;
		private Rallato.Perio.Common.IVisualDisplayOptions m_DisplayOptions;
		private Rallato.Perio.Common.PerioReportType m_PerioReportType;
		#endregion

		#region IReport Members
		/// <summary>
		/// A Data report returns null for every index, even when entries exist. For other types, an
		/// index at or past Count returns null, and a negative index goes to ArrayList, which
		/// throws ArgumentOutOfRangeException.
		/// </summary>
		public IReportDetails GetReportDetails(int idx)
		{
			if(m_PerioReportType == PerioReportType.Data)
			{
				return null;
			}
			else
			{
				if (idx < m_reportDetailsArray.Count)
					return (IReportDetails)m_reportDetailsArray[idx];
				else
					return null;
			}
		}

		public IVisualDisplayOptions DisplayOptions
		{
			get
			{
				return m_DisplayOptions;
			}
		}

		#endregion
	}
}
