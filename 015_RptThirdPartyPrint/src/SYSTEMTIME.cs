using System.Runtime.InteropServices;

namespace RptThirdPartyPrint
{
	/// <summary>The spooler's SYSTEMTIME, the time a job was submitted.</summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct SYSTEMTIME
	{
		public ushort wYear;
		public ushort wMonth;
		public ushort wDayOfWeek;
		public ushort wDay;
		public ushort wHour;
		public ushort wMinute;
		public ushort wSecond;
		public ushort wMilliseconds;
	}
}
