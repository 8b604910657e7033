using System.Runtime.InteropServices;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// The COM interface through which the host program drives the WebSync tools.
	/// </summary>
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IBridaToToolsClass
	{
		bool ShowWebSync(bool isAuto);
		bool ShowPatQuestUploadOverride();
		bool ShowPatientImports();
		bool GetUpdates();
		bool ShowWebSyncSettings();
		bool ShowCommServices();
		string GetTreatmentPlanData(long patID, bool bEstimates, bool bNotes, bool bFriendly);
		bool ShowWebSyncWizard();
	}
}
