using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Rallato.BizRules
{
	// CODESCAN_WARN - CA2101 warnings are defined here on [DllImport] string parameters as these are known
	// to always be strings.  If these were not explicitly defined, the auto-marshaling code could crash
	// as it tries to decide which explicit marshaling is additionally required.
	public abstract class InfFuncs
	{
		/// <summary>
		/// The caller passes the size of the output buffer so the native side knows how much it may
		/// write.
		/// </summary>
		[DllImport(k_InfDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_GetPrivateInfString(
			[In] string a_Section, 
			[In] string a_KeyName, 
			[In] string a_Default, 
			[Out] StringBuilder a_ReturnStringBuilder, 
			int a_Size);

		[DllImport(k_InfDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_GetPrivateInfInt([In] string a_Section, [In] string a_KeyName, int a_Default);

		[DllImport(k_InfDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_WritePrivateInfString([In] string a_Section, [In] string a_KeyName, [In] string a_String);

		[DllImport(k_InfDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_WritePrivateInfInt([In] string a_KeyName, [In] string a_Value, int a_Int);

		/// <summary>
		/// Get a string from the ${FirmName}.INF file, under a section in order to set the configuration
		/// </summary>
		/// <returns> the string or the default string in the event that the file entry could not be found</returns>
		public static string GetPrivateInfEntry(string a_SectionName, string a_KeyName, string a_DefaultValue)
		{
			String ReturnVal = "";
			//unmanaged code placeholder
			StringBuilder InfPathVal = new StringBuilder(500);

			// Buffer and size must stay equal at 500; if the size passed were larger than the
			// buffer, native code could write past its end.
			if (RALLATO_GetPrivateInfString(a_SectionName,a_KeyName, a_DefaultValue,InfPathVal, 500) != 0)
			{
				ReturnVal = InfPathVal.ToString(); 
			}
			else
			{
				// A zero return means nothing was copied, so the caller's default is returned here
				// instead of the empty buffer.
				ReturnVal = a_DefaultValue;
			}
			return ReturnVal;
		}

		/// <summary>
		/// Gets an integer from the ${FirmName}.INF file, under a section in order to get the configuration
		/// </summary>
		/// <returns> the integer or the dafault integer in the event that the file entry could not be found</returns>
		public static int GetPrivateInfEntry(string a_SectionName, string a_KeyName, int a_DefaultValue)
		{
			// The native side supplies the default itself, so no managed fallback is needed here.
			return (RALLATO_GetPrivateInfInt(a_SectionName,a_KeyName,a_DefaultValue));
		}

		/// <summary>
		/// Writes a string  into the ${FirmName}.INF file, under a section in order to store the configuration
		/// </summary>
		/// <returns> returns true if successful</returns>
		public static bool WritePrivateInfEntry(string a_SectionName, string a_KeyName, string a_String)
		{
			// Zero from the native write means failure; any other value counts as success.
			if(RALLATO_WritePrivateInfString(a_SectionName,a_KeyName,a_String) == 0)
				return false;

			return true;
		}

		/// <summary>
		/// Writes an integer   into the ${FirmName}.INF file, under a section in order to store the configuration
		/// </summary>
		/// <returns> returns true if successful</returns>
		public static bool WritePrivateInfEntry(string a_SectionName, string a_KeyName, int a_Int)
		{
			// The section name goes into the parameter declared as a_KeyName and the key into
			// a_Value; the order matches the call, so only the names differ.
			if(RALLATO_WritePrivateInfInt(a_SectionName,a_KeyName,a_Int)==0)
				return false;
			return true;
		}
		private const string k_InfDLLName = "Rallato32.DLL";
	}
}
