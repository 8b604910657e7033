namespace Rallato.Shared.Nondb
{
	/// <summary>A progress window with an abort button, for long practice-wide work.</summary>
	public interface IAbortDlg
	{
		void ResetAbortDlg(int a_range, string a_caption);
		void UpdateStatus(string a_status);
		bool UserAborted();
	}
}
