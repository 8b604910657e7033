using System;
using System.IO;
using Rallato.DBThunk;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Rallato.BizRules
{
	// CODESCAN_WARN - CA2101 warnings are defined here on [DllImport] string parameters as these are known
	// to always be strings.  If these were not explicitly defined, the auto-marshaling code could crash
	// as it tries to decide which explicit marshaling is additionally required.
	public abstract class MiscUtils
	{
		[DllImport(k_Rallato32DLLName, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		extern static private int RALLATO_Startup(IntPtr hWnd, IntPtr hWnd2);


		/// <summary>
		/// The date is passed as three shorts; the meaning of the int that comes back is decided on
		/// the native side.
		/// </summary>
		[DllImport(k_Rallato32DLLName, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		extern static private int RALLATO_DateIn(short Year, short Month, short Day);	


		[DllImport(k_DB32DLLName, CharSet=CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		extern static private int DDB_InitDataBase([In] String szDBName);

		public static bool InitRallato32()
		{
			// Initialization happens at most once per process after it succeeds; a failed attempt
			// is retried on the next call.
			if (m_Rallato32Inited == false)
			{
				String DBPath = RegFuncs.GetPelneroDbPath();

				// The database must be opened before startup; if either call does not return 1,
				// the flag stays false.
				if (DDB_InitDataBase(DBPath) == 1)
				{
					if (RALLATO_Startup((IntPtr)0, (IntPtr)0) == 1)
					{
						m_Rallato32Inited = true;
					}
				}
			}
			return (m_Rallato32Inited);
		}

		
		public static System.DateTime GetServerTime ()
		{
			//Get Date Create Server Dates
			System.DateTime ServerTime = System.DateTime.Now; // set to current time
			string szDBPath = RegFuncs.GetPelneroDbPath();

			if (szDBPath != null)
			{
				try
				{
					string szTimeStamp;
					int i;

					// This path is overwritten by the loop below; if all ten names exist, the loop
					// leaves 9.ts selected and File.Create truncates it.
					szTimeStamp = szDBPath + "\\1.ts";

					// find a file name which doesn't already exist

					for (i=0; i<10;i++)
					{
						szTimeStamp = string.Format("{0}\\{1}.ts", szDBPath,i);
						if (File.Exists(szTimeStamp)==false)
							break;
					}

					FileStream TimeStampFile = File.Create(szTimeStamp);

					// overrides our previous default
					if (TimeStampFile != null)
					{
						TimeStampFile.Close();
						// The creation time the file system stamps on the new file is read back as
						// the time.
						ServerTime = File.GetCreationTime(szTimeStamp);
					}

					// delete all ???.ts files in dir
					for (i=0; i<10;i++)
					{
						// All ten slots 0 to 9 are removed, including ones this call did not
						// create.
						szTimeStamp = string.Format("{0}\\{1}.ts", szDBPath,i);
						if (File.Exists(szTimeStamp) == true)
						{
							File.Delete(szTimeStamp);
						}
					}
				}
				catch {}
			}
			return (ServerTime);
		}

		public static int ConvertDateTimeToDTXDATE(System.DateTime a_Input)
		{
			int iReturnVal = 0;

			// Year, month and day are narrowed to short; the time of day is dropped.
			iReturnVal = RALLATO_DateIn((short)a_Input.Year,(short)a_Input.Month,(short)a_Input.Day);

			return iReturnVal;
		}

		/// <summary>
        /// Launch a Pelnero application via the registy path.
        /// Like Chart, Ledger, ApptBook...
		/// </summary>
        public static bool LaunchPelneroApp(string a_Application, string a_ParamString)
		{
			String szPelneroPath = RegFuncs.GetPelneroPath();
			Process SubProc=null;
			try
			{
				SubProc = new Process();
				// Plain concatenation with no separator, so the configured path must end in a
				// backslash; the default path does.
				SubProc.StartInfo.FileName = szPelneroPath+a_Application;
				SubProc.StartInfo.Arguments = a_ParamString;
				SubProc.StartInfo.WorkingDirectory = szPelneroPath;            
				SubProc.Start();
            }
            catch
            {
                // Any start failure, such as a missing file, is reported as false rather than
                // thrown.
                return false;
            }
            return true;

		}

		public static bool IsPelneroDataBaseValid()
		{
			//Find the rsc_dat.dat in the installed pelnerodatabase folder via the registry..
			//if the file is found, we know the registry system is "working" and the file exists
			String szPelneroDbPath = RegFuncs.GetPelneroDbPath() + "\\RSC_DAT.DAT";
			return (File.Exists(szPelneroDbPath));
		}

		#region DllImports for Rallato32.DLL
		private const string k_Rallato32DLLName = "Rallato32.dll";

		//API Jibberish
		private const string k_DB32DLLName = "RallatoDb32.dll";

		/// <summary>
		/// The flag is static and has no lock, so two threads calling at once can both run the
		/// native init.
		/// </summary>
		static private bool m_Rallato32Inited = false;
		#endregion
	}
}
