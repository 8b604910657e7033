namespace RptThirdPartyPrint
{
	/// <summary>The report that prints an RTF text with its footer, from an RtfDataSet.</summary>
	public class RtfReport : CrystalDecisions.CrystalReports.Engine.ReportClass
	{
	}
}
