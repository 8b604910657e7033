namespace Rallato.Perio.Engine2D
{
	/// <summary>
	/// Summary description for ToothWindowIdConvert.
	/// </summary>
	internal class ToothWindowIdConvert
	{
		/// <summary>
		/// Converts a tooth window number to a value one higher, so 0 becomes 1.
		/// </summary>
		public static int To(short ToothWinNumber)
		{
			return ToothWinNumber+1;
		}
	}
}
