using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Pelnero.Stubs.Printer;
using Rallato.ReportBase;

namespace Rallato.ReportEngine
{
	/// <summary>
	/// Runs a report by name: the report part is the assembly Rpt&lt;name&gt;.dll beside the program, holding the
	/// IBaseReport class Rpt&lt;name&gt;.&lt;name&gt;.
	/// </summary>
	public class ReportGenerator
	{
		/// <summary>
		/// Runs the report's steps on data; returns the status of the last step that ran (null when the data is
		/// refused or the dialog is cancelled).
		/// </summary>
		public EReportStatus? RunReport(string reportName, string parameters, object data)
		{
			IBaseReport report = LoadReport(reportName);
			if (report == null)
			{
				PrintWithoutReport(reportName, data);
				return EReportStatus.REPORT_SEND_TO_DESTINATION_COMPLETED;
			}
			if (!report.VerifyExeData(data))
				return null;
			if (report.RunDialog(report.GetDataForTheDialog()) != DialogResult.OK)
				return null;
			report.GatherReportData(report.GetDataForGathering());
			report.FormatData(report.GetDataForFormatting());
			object formattedData = report.GetFormattedData();
			report.SetupDataDestinationObject(formattedData);
			return report.SendReportToDestination(formattedData, report.GetDataDestinationObject());
		}

		private static IBaseReport LoadReport(string reportName)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Rpt" + reportName + ".dll");
			if (!File.Exists(path))
				return null;
			Type type = Assembly.LoadFrom(path).GetType("Rpt" + reportName + "." + reportName, true);
			return (IBaseReport)Activator.CreateInstance(type);
		}

		/// <summary>
		/// Stand-in for the renderer of the reports that have no report part here: the data it was handed is
		/// written, one readable property a line, into the print-output folder.
		/// </summary>
		private static void PrintWithoutReport(string reportName, object data)
		{
			StringBuilder text = new StringBuilder(reportName + "\n");
			if (data != null)
				foreach (PropertyInfo property in data.GetType().GetProperties())
					if (property.CanRead && property.GetIndexParameters().Length == 0)
						text.Append(property.Name + ": " + property.GetValue(data, null) + "\n");
			PrintedPages.Print("", reportName, text.ToString());
		}
	}
}
