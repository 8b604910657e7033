/*
 * Persists the print options a user chose, writing each field of an IPrintPerioOptionsDetails as
 * its own value under PERIO\Print.
 */
using Rallato.Perio.Common;

namespace Rallato.Perio.Preferences
{
	public partial class PrintPerioOptionsPreferences : IPrintPerioOptionsPreferences
	{
		#region private member vars

		/// <summary>
		/// Field defaults: preview and cover page off, web address and email empty, and
		/// AlwaysDisplay on.
		/// </summary>
		private bool m_PrintPreviewChecked = false;
		private bool m_PrintCoverPageChecked = false;
		private string	m_WebAddressPrefString = "";
		private string	m_EmailPrefString = "";
		private bool m_AlwaysDisplay = true;

		#endregion private member vars




		#region constructor

		public PrintPerioOptionsPreferences()
		{
		}

		#endregion constructor




		#region IPrintPerioOptionsPreferences Members

		/// <summary>
		/// Writes eight named values, one per details property, and overwrites each on every call.
		/// The value names here must match the ones used when the settings are read back.
		/// </summary>
		public void StorePrintDetails(IPrintPerioOptionsDetails details)
		{
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\Print", "webAddress", details.WebAddress);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\Print", "email", details.Email);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\Print", "preview", details.PrintPreview);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\Print", "coverpage", details.PrintCoverPage);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\Print", "displayPrintOptions", details.DisplayPrintOptions);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\Print", "hideSSN", details.HideSSN);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\Print", "hideChartNumber", details.HideChartNumber);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\Print", "hideBirthday", details.HideBirthday);
		}


		#endregion
	}
}
