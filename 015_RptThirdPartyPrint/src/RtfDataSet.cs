using System.Data;

namespace RptThirdPartyPrint
{
	/// <summary>The data of RtfReport: one MainData row with the RTF text and its footer fields.</summary>
	public class RtfDataSet : DataSet
	{
		public RtfDataSet()
		{
			DataTable main = Tables.Add("MainData");
			main.Columns.Add("RtfText", typeof(string));
			main.Columns.Add("Date", typeof(string));
			main.Columns.Add("Field2", typeof(string));
			main.Columns.Add("Field2Value", typeof(string));
			main.Columns.Add("IncludeFooters", typeof(bool));
		}
	}
}
