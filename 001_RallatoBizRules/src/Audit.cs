using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Rallato.BizRules
{
	// CODESCAN_WARN - CA2101 warnings are defined here on [DllImport] string parameters as these are known
	// to always be strings.  If these were not explicitly defined, the auto-marshaling code could crash
	// as it tries to decide which explicit marshaling is additionally required.
	public class Audit
	{
		/// <summary>
		/// The application types that use Auditing.
		/// </summary>
		public enum EAuditType : int
		{
			/// <summary>
			/// Unused by Pelnero, but here just in case...
			/// </summary>
			Unused	= 0,
			/// <summary>
			/// Rx Audit.
			/// </summary>
			Rx		= 12
		}


		/// <summary>
		/// The private constructor keeps callers from creating instances; only the static members
		/// are meant to be used.
		/// </summary>
		private Audit()
		{
			// This empty constructor is here to make this a static class
		}

		/// <summary>
		/// API Version of Setting an Audit value.
		/// Must pass in the Audit type enumeration.
		/// </summary>
		public static string Write(EAuditType a_eType, string a_Input)
		{
			String ReturnVal = "";
			//unmanaged code placeholder
			StringBuilder AuditVal = new StringBuilder(500);

			// The buffer holds 500 characters; a zero return from the native call leaves the
			// result empty rather than reading the buffer.
			if (RALLATO_AuditWrite((int)a_eType,a_Input,AuditVal) != 0)
			{
				ReturnVal = AuditVal.ToString(); 
			}
			return ReturnVal;
		}

		/// <summary>
		/// U.M. member for setting an Audit value
		/// </summary>
		private const string k_AuditDLLName = "Rallato32.DLL";
		/// <summary>
		/// Ansi marshaling converts the input string to the system code page before the call, and
		/// StdCall must match the export or the stack is left unbalanced.
		/// </summary>
		[DllImport(k_AuditDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_AuditWrite(int iType, [In] string szBefore, [Out] StringBuilder szAfter);
	}
}
