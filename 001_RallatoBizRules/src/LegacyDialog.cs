using System;
using System.Runtime.InteropServices;

namespace Rallato.BizRules
{
	/// <summary>
	/// Some of these functions will be placed in .Net's UserControl class as members.  For example
	/// a call like Rallato.BizRules.LegacyDialog.SelectEmployer() would be called as
	/// InsTable.SelectEmployer(...).  Also of note is the 32 bit CTL3D32s-centric buttons we still use,
	/// which will cause focus problems.
	/// </summary>
	// CODESCAN_WARN - CA2101 warnings are defined here on [DllImport] string parameters as these are known
	// to always be strings.  If these were not explicitly defined, the auto-marshaling code could crash
	// as it tries to decide which explicit marshaling is additionally required.
	public sealed class LegacyDialog
	{
		internal const string DTXUTILS = "RallatoUtils.dll";

		//********************************************************************************************
		////DLL Prototypes
		//********************************************************************************************

		[DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int DTXUTIL_SelectPatient(IntPtr hWnd);

		/// <summary>
		/// Returns an id as a signed int; SelectPatient widens it to ulong.
		/// </summary>
		[DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int DTXUTIL_SelectGuarantor(IntPtr hWnd);

		[DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int DTXUTIL_RscFind(IntPtr hWnd, short sRscType, [In] string szCur, short sFType, short sMinFLen);

		/// <summary>
		/// Returns the selected id packed into an int, which SelectProvider unpacks byte by byte.
		/// </summary>
		[DllImport(DTXUTILS, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int DTXUTIL_ResourceFindEx(IntPtr hWnd, int nTitle, [In] string szCur, int nSelectType);

		[DllImport("insemp.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int INSEMP_SelectEmployer(IntPtr hWnd, int SessionNumber);

		private LegacyDialog()
		{
		}

		/// <summary>
		/// Types of providers to search for in the provider selection dialog.
		/// </summary>
		public enum EProviderTypes
		{
			/// <summary>
			/// These are bit flags and may be combined with OR.
			/// </summary>
			Undefined						= 0x0,
			PrimaryProvider					= 0x1,
			SecondaryProvider				= 0x2,
			StaffMember						= 0x4,
			/// <summary>
			/// This is PrimaryProvider, SecondaryProvider and StaffMember together: 1 | 2 | 4 = 7.
			/// </summary>
			PrimarySecondaryAndStaff		= 0x7,
			ResourceAddAllString			= 0x8,
			Resource10DigitPhoneRequired	= 0x10,
			ResourceIncludeInactive			= 0x20
		}


		//********************************************************************************************
		////Patient Dialog Calls
		//********************************************************************************************

		/// <summary>
		/// Call the SelectPatient DLL procedure to get a ulong.
		/// </summary>
		public static ulong SelectPatient(bool a_ShowOnlyGuarantors, IntPtr a_ParentWnd, long lClinicId)
		{
			if (a_ShowOnlyGuarantors)
			{
				// A negative int becomes a very large ulong after the cast; for example -1 becomes
				// 18446744073709551615.
				return ((ulong)DTXUTIL_SelectGuarantor(a_ParentWnd));
			}
			
			return ((ulong)DTXUTIL_SelectPatient(a_ParentWnd));
		}



		//********************************************************************************************
		////Provider/Staff/Resource Calls
		//********************************************************************************************


		/// <summary>
		/// Invokes the Default Resource Setup Dialog
		/// </summary>
		/// <param name="a_eType">Resource Type to Filter ResourceSetup on</param>
		/// <param name="a_ShowInactive">Flag whether inactives should be shown</param>
		/// <param name="a_ClinicId">Clinic Id to filter!</param>
		/// <returns>Returns The resource ID, as an FID from the resource tables</returns>
		public static string SelectProvider(EProviderTypes a_eType, bool a_ShowInactive, long a_ClinicId)
		{
			// Thirty NUL characters stand in for "no default selection".
			string DefaultProviderString = new string((char)0, 30);

			return (SelectProvider(a_eType, DefaultProviderString, a_ShowInactive, a_ClinicId));
		}
	
		/// <summary>
		/// Invokes the Default Resource Setup Dialog.  This version also takes a string for 
		/// default selection in it's UI initialization.
		/// </summary>
		/// <param name="a_eType">Resource Type to Filter ResourceSetup on</param>
		/// <param name="a_DefaultProviderSelection">SSN of Default</param>
		/// <param name="a_ShowInactive">Flag whether inactives should be shown</param>
		/// <param name="a_ClinicId">Clinic Id to filter!</param>
		/// <returns>Returns The resource ID, as an FID from the resource tables</returns>
		public static string SelectProvider(EProviderTypes a_eType, string a_DefaultProviderSelection, bool a_ShowInactive, long a_ClinicId)
		{
			string ProviderId = new string((char)0, 30);
			// The enum value is used directly as the filter flags, so combined values pass
			// straight through.
			int DialogFlags = (int)a_eType; // Add all the filter options
		
			if (a_ShowInactive)
			{
				// OR only adds the bit, so a type that already includes 0x20 is left unchanged.
				DialogFlags |= (int)EProviderTypes.ResourceIncludeInactive;
			}
		
			// Title id 0x3 is passed as is, with no parent window.
			long lRetval = DTXUTIL_ResourceFindEx(IntPtr.Zero, 0x3, a_DefaultProviderSelection, DialogFlags);

			// Turn the returned long into a string.
			int i = 4;
			string sProviderId = "";

			// The id is at most four characters, one per byte, lowest byte first. For example
			// 0x00434241 yields "ABC". A zero byte ends the id early.
			while ((lRetval != 0) && (i != 0))
			{
				char cNext = (char)(lRetval & 0xFF);

				// The value is a long, so a negative int return sign-extends, and the high bytes
				// shifted down are 0xFF rather than zero.
				lRetval = lRetval >> 8;

				if (cNext == 0)
				{
					break;
				}

				sProviderId += cNext;
				i--;
			}

			return (sProviderId);
		}


		//********************************************************************************************
		////Insurance Calls
		//********************************************************************************************

		/// <summary>
		/// Select an Insurance Employer via a Dialog interface.
		/// </summary>
		/// <returns>int</returns>
		public static int SelectEmployer()
		{
			// Always passes session number 0 and no parent window.
			return (INSEMP_SelectEmployer(IntPtr.Zero, 0));
		}
	}
}
