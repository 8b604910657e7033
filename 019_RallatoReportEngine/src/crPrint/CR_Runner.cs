using System.Data;
using CrystalDecisions.CrystalReports.Engine;

namespace Rallato.crPrint
{
	public static class CR_Runner
	{
		/// <summary>Hands the data to the report and returns the dialog that prints it.</summary>
		public static PrintPreviewDlg GetPrintPreviewDlg(DataSet data, ReportClass report)
		{
			report.SetDataSource(data);
			return new PrintPreviewDlg(report);
		}
	}

	public class PrintPreviewDlg
	{
		private readonly ReportClass m_report;

		public PrintPreviewDlg(ReportClass report)
		{
			m_report = report;
		}

		/// <summary>Prints copies of pages startPage to endPage; an endPage of -1 is the last page.</summary>
		public void PrintToPrinter(int copies, int startPage, int endPage)
		{
			m_report.PrintToPrinter(copies, false, startPage, endPage < 0 ? 0 : endPage);
		}
	}
}
