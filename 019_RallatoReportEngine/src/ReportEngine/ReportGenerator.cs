using System;
using System.Collections;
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
		/// written, one readable property a line, into the print-output folder; a list item by item (a tree node
		/// by its text, with its child nodes one level deeper; an entry by its properties), and a property whose
		/// getter fails as not available.
		/// </summary>
		private static void PrintWithoutReport(string reportName, object data)
		{
			StringBuilder text = new StringBuilder(reportName + "\n");
			if (data != null)
				AppendProperties(text, "", data);
			PrintedPages.Print("", reportName, text.ToString());
		}

		private static void AppendProperties(StringBuilder text, string indent, object data)
		{
			foreach (PropertyInfo property in data.GetType().GetProperties())
				if (property.CanRead && property.GetIndexParameters().Length == 0)
				{
					object value;
					try
					{
						value = property.GetValue(data, null);
					}
					catch (TargetInvocationException)
					{
						text.Append(indent + property.Name + ": not available\n");
						continue;
					}
					IEnumerable items = value as IEnumerable;
					if (items == null || value is string || value is byte[])
						text.Append(indent + property.Name + ": " + (value is byte[] ? ((byte[])value).Length + " bytes" : value) + "\n");
					else
					{
						text.Append(indent + property.Name + ":\n");
						AppendItems(text, indent + "  ", items);
					}
				}
		}

		private static void AppendItems(StringBuilder text, string indent, IEnumerable items)
		{
			foreach (object item in items)
			{
				TreeNode node = item as TreeNode;
				if (node != null)
				{
					text.Append(indent + node.Text + "\n");
					AppendItems(text, indent + "  ", node.Nodes);
				}
				else if (item == null || item is IConvertible || (item.GetType().Namespace ?? "").StartsWith("System"))
					text.Append(indent + item + "\n");
				else
				{
					text.Append(indent + "-\n");
					AppendProperties(text, indent + "  ", item);
				}
			}
		}
	}
}
