namespace Rallato.Common.Forms
{
	/// <summary>Window messages that forms handle in WndProc.</summary>
	public enum Msgs
	{
		WM_DRAWCLIPBOARD = 0x0308,
		WM_CHANGECBCHAIN = 0x030D
	}
}
