namespace Rallato.Common.Reports.Perio
{
	public interface IAllPerioExamReports
	{
	}

	public interface IPerioExams
	{
	}

	public interface IPerioLetters
	{
	}

	public interface IPrintExamComparisonData
	{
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
