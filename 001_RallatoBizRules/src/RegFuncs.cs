using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Rallato.BizRules
{
	// CODESCAN_WARN - CA2101 warnings are defined here on [DllImport] string parameters as these are known
	// to always be strings.  If these were not explicitly defined, the auto-marshaling code could crash
	// as it tries to decide which explicit marshaling is additionally required.
	public abstract class RegFuncs
	{
		[DllImport(k_RegistryDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_GetPelneroDbPath([Out] StringBuilder sDBPath, int nSize);

		[DllImport(k_RegistryDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_GetExportPath([Out] StringBuilder sPath, int nSize);

		[DllImport(k_RegistryDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_GetPrivateProfileString(
			[In] string Section, 
			[In] string ValueName, 
			[In] string lpDefault, 
			[Out] StringBuilder lpReturnStringBuilder, 
			int nSize, 
			[In] string Pelnero);

		[DllImport(k_RegistryDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_GetPrivateProfileInt([In] string Section, [In] string ValueName, int Default, [In] string Pelnero);

		[DllImport(k_RegistryDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_WritePrivateProfileString(
			[In] string a_Section, 
			[In] string a_KeyName, 
			[In] string a_String, 
			[In] string a_Pelnero);

		[DllImport(k_RegistryDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_WritePrivateProfileInt([In] string a_KeyName, [In] string a_Value, int a_Int, [In] string a_Pelnero);

		/// <value>
		/// m_PelneroString = "PELNERO"
		/// </value>
		private static readonly string m_PelneroString = "PELNERO";


		/// <summary>
		/// use GetPrivateProfileEntry("General","DBPath") instead <br/>
		/// Get DBPath form the pelnero.ini file
		/// </summary>
		/// <returns> the DBPath, or null in the event of an error </returns>
		public static string GetPelneroDbPath()
		{
			String ReturnVal = null;
			//unmanaged code placeholder
			StringBuilder DBPathBuilder = new StringBuilder(500);
			
			// A zero return yields null, unlike the INI getters, which fall back to a default.
			if (RALLATO_GetPelneroDbPath(DBPathBuilder,500) != 0)
			{
				ReturnVal = DBPathBuilder.ToString(); 
			}
			return ReturnVal;
		}

	
		/// <summary>
		/// Use GetPrivateProfileEntry("General","ExportPath").
		/// Gets the XML export path from the registry.
		/// </summary>
		/// <returns>Returns the Export path as a string, or NULL in the event of an error.</returns>
		public static string GetPelneroExportPath()
		{
			String ReturnVal = null;
			//unmanaged code placeholder
			StringBuilder DBPathBuilder = new StringBuilder(500);
			
			// This calls RALLATO_GetExportPath, so it returns the export path
			// rather than the value of GetPelneroDbPath.
			if (RALLATO_GetExportPath(DBPathBuilder,500) != 0)
			{
				ReturnVal = DBPathBuilder.ToString(); 
			}
			return ReturnVal;
		}

		/// <summary>
		/// use GetPrivateProfileEntry("General","ExePath") instead <br/>
		/// Get ExePath from the pelnero.ini file
		/// </summary>
		/// <returns> the ExePath, or null in the event of an error </returns>
		public static string GetPelneroPath()
		{
			// The default ends in a backslash because callers append file names directly.
			return (RegFuncs.GetPrivateProfileEntry("General","ExePath","C:\\Program Files\\Pelnero\\"));
		}


		/// <summary>
		/// Get a string from the PELNERO.INI file under a section in order to set the configuration
		/// </summary>
		/// <returns> the string or null in the event that the file entry could not be found</returns>
		public static string GetPrivateProfileEntry(string a_SectionName,string a_KeyName,string a_DefaultString)
		{
			String ReturnVal = null;
			//unmanaged code placeholder
			StringBuilder strPath = new StringBuilder(500);

			// Buffer capacity and the size argument are both 500 and must stay equal.
			if (RALLATO_GetPrivateProfileString(a_SectionName,a_KeyName, a_DefaultString, strPath, 500, RegFuncs.m_PelneroString) != 0)
			{
				ReturnVal = strPath.ToString(); 
			}
			else
			{
				// Despite the summary, a zero return yields the default, which is null only if the
				// caller passed null.
				ReturnVal = a_DefaultString;
			}
			return ReturnVal;
		}


		/// <summary>
		/// Gets a boolean from the PELNERO.INI file under a section in order to set the configuration
		/// </summary>
		/// <returns> the boolean (0 != false) , or false in the event that the default was FALSE
		/// and the file could not be read.</returns>
		public static bool GetPrivateProfileEntry(string a_SectionName,string a_KeyName,bool a_DefaultValue)
		{
			int DefaultValue = 0;
			// true maps to 1 and false to 0 for the integer read.
			if(a_DefaultValue == true)
			{DefaultValue = 1;}

			//NOTE: 1 != true, but boolean IS an int!! ;=)
			if(RegFuncs.GetPrivateProfileEntry(a_SectionName, a_KeyName, DefaultValue) == 1)
			{return(true);}

			return(false);
		}


		/// <summary>
		/// Gets an integer from the PELNERO.INI file under a section in order to set the configuration
		/// </summary>
		/// <returns> the integer or the dafault integer in the event that the file entry could not be found</returns>
		public static int GetPrivateProfileEntry(string a_SectionName,string a_KeyName,int a_DefaultValue)
		{
			// The native side returns the default when the entry is absent.
			return(RegFuncs.RALLATO_GetPrivateProfileInt(a_SectionName,a_KeyName,a_DefaultValue,RegFuncs.m_PelneroString));
		}


		/// <summary>
		/// Writes a string  into  the PELNERO.INI file under a section in order to store the configuration
		/// </summary>
		/// <returns> returns true if successful</returns>
		public static bool WritePrivateProfileEntry(string a_SectionName,string a_KeyName,string a_String)
		{
			// Zero from the native write means failure.
			if(RegFuncs.RALLATO_WritePrivateProfileString(a_SectionName,a_KeyName,a_String,RegFuncs.m_PelneroString)==0)
				return(false);
			return(true);
		}
		

		
		/// <summary>
		/// Writes an integer  into  the PELNERO.INI file under a section in order to store the configuration
		/// </summary>
		/// <returns> returns true if successful</returns>
		public static bool WritePrivateProfileEntry(string a_SectionName,string a_KeyName,int a_Int)
		{
			// The section and key go into the native parameters named a_KeyName and a_Value; the
			// order matches the call.
			if(RegFuncs.RALLATO_WritePrivateProfileInt(a_SectionName,a_KeyName,a_Int,RegFuncs.m_PelneroString)==0)
				return(false);
			return(true);
		}


		/// <summary>
		/// Writes an boolean  into  the PELNERO.ini file under a section in order to store the configuration
		/// </summary>
		/// <returns> returns true if successful</returns>
		public static bool WritePrivateProfileEntry(string a_SectionName,string a_KeyName,bool a_Bool)
		{
			int Param=0;
			if(a_Bool)
				Param=1;
			// Stored as 1 or 0, matching what the bool getter reads back.
			return RegFuncs.WritePrivateProfileEntry(a_SectionName,a_KeyName,Param);
		}

		/// <summary>
		/// Name of the registry component DLL
		/// </summary>
		private const string k_RegistryDLLName = "Rallato32.DLL";
	}
}
