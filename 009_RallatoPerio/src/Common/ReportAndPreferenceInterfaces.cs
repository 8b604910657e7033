/*
 * Declares the report, letter, print and preference contracts. IPerioExams and
 * IPrintExamComparisonData share InjectPrintFacade and an AddReport that takes a title, a bitmap,
 * a graphical flag and a view flavor. Five of these interfaces declare no members.
 */
using System.Drawing;
using Rallato.Perio.Common;

namespace Rallato.Common.Reports.Perio
{
	public interface IAllPerioExamReports
	{
	}

	public interface IPerioExams
	{
		void InjectPrintFacade(IPrintFacade printData);
		void AddReport(string title, System.Drawing.Bitmap bmp, bool isGraphicReport, EPerioViewFlavor viewFlavor);
	}

	public interface IPerioLetters
	{
		bool PrintAutomatically { get; set; }
		/// <summary>
		/// Takes only a report name, unlike the bitmap-based AddReport methods.
		/// </summary>
		void AddReport(string ReportName);
	}

	public interface IPrintExamComparisonData
	{
		void InjectPrintFacade(IPrintFacade printData);
		System.Drawing.Bitmap ExamGraphic { get; set; }
		void AddReport(string title, System.Drawing.Bitmap bmp, bool isGraphicReport, EPerioViewFlavor viewFlavor);
		PerioReportType ExamComparisonReportType { get; set; }
		string[] ExamDates { get; set; }
	}
}

namespace Rallato.Common.Perio.Preferences
{
	public interface IExamInfoDataTheme
	{
	}

	public interface ILastUsedScriptPreference
	{
	}
}

namespace Rallato.Common.Perio.Printing
{
	public interface ILetterMerge
	{
	}

	public interface IReportsToPrint
	{
	}
}
