/*
 * Supplies the four report names in a fixed order; the getter returns the same list instance, so
 * changes made by callers persist.
 */
using System.Collections;
using Rallato.Common.Perio.Printing;
using Rallato.Perio.Facades;

namespace Rallato.Perio.Facades
{
	public class ReportsToPrint : IReportsToPrint
	{
		ArrayList m_ReportsToPrint;

		public ReportsToPrint()
		{
			m_ReportsToPrint = new ArrayList();
			m_ReportsToPrint.Add("Data Chart");
			m_ReportsToPrint.Add("Pocket Depths Only");
			m_ReportsToPrint.Add("Graphic Chart");
			m_ReportsToPrint.Add("Combined Graphic and Data Chart");
		}

		#region IReportsToPrint Members

		public ArrayList GetListOfReportsToPrint()
		{
			return m_ReportsToPrint;
		}

		#endregion
	}
}
