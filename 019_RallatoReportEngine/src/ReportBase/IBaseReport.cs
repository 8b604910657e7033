using System.Windows.Forms;

namespace Rallato.ReportBase
{
	/// <summary>
	/// A report part. ReportGenerator.RunReport calls its members in the order they are declared, handing each
	/// Get... result to the step after it.
	/// </summary>
	public interface IBaseReport
	{
		bool VerifyExeData(object exeData);
		object GetDataForTheDialog();
		DialogResult RunDialog(object data);
		object GetDataForGathering();
		EReportStatus GatherReportData(object data);
		object GetDataForFormatting();
		EReportStatus FormatData(object data);
		object GetFormattedData();
		EReportStatus SetupDataDestinationObject(object data);
		object GetDataDestinationObject();
		EReportStatus SendReportToDestination(object data, object destinationObject);
	}
}
