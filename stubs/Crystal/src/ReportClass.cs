// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine): a report holds its data set and, when printed, records its rows in the print-output folder.
using System.Data;
using System.Text;
using Pelnero.Stubs.Printer;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class PrintOptions
	{
		public string PrinterName = "";
	}

	public class ReportClass
	{
		private DataSet m_data;
		public PrintOptions PrintOptions = new PrintOptions();

		public void SetDataSource(DataSet data)
		{
			m_data = data;
		}

		public void PrintToPrinter(int copies, bool collated, int startPage, int endPage)
		{
			StringBuilder text = new StringBuilder(GetType().Name + ", " + copies + " copy\n");
			if (m_data != null)
				foreach (DataTable table in m_data.Tables)
					foreach (DataRow row in table.Rows)
						foreach (DataColumn column in table.Columns)
							text.Append(column.ColumnName + ": " + row[column] + "\n");
			PrintedPages.Print(PrintOptions.PrinterName, GetType().Name, text.ToString());
		}

		public void Close()
		{
			m_data = null;
		}
	}
}
