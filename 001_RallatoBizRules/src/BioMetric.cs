using System;
using System.Text;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using Rallato.DBThunk;

namespace Rallato.BizRules
{
	// CODESCAN_WARN - CA2101 warnings are defined here on [DllImport] string parameters as these are known
	// to always be strings.  If these were not explicitly defined, the auto-marshaling code could crash
	// as it tries to decide which explicit marshaling is additionally required.
	public sealed class BioMetric
	{
		public const string k_BoimetricDLLName = "RallatoBmDb.DLL";

		/// <summary>
		/// The provider id comes back through a ten-character buffer that the caller allocates.
		/// </summary>
		[DllImport(k_BoimetricDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RallatoGetUser(IntPtr hWnd, [In] string sTitle, [Out] StringBuilder sProvid);

		public static bool IsEnabled()
		{
			try
			{
				// Practice id zero is passed as a long; the flag is read from the first row of the
				// result only.
				DataTable Table = SP_Practice.Sel_Practice((long)0);

				// The column is cast to short, so a different stored type throws an invalid cast,
				// which the catch below turns into false.
				if ((short)Table.Rows[0][(int)PracticeCol.BiomEnabled] == 1)
				{
					return (true);
				}
			}
			catch {}

			// Any failure, including an empty table, counts as disabled.
			return (false);
		}

		public static string RallatoGetUser()
		{
			StringBuilder ProvID = new StringBuilder(10);

			// The check is made against the current working directory, so it fails when the
			// process starts elsewhere, even if the DLL could still be loaded from the search
			// path.
			if (File.Exists(k_BoimetricDLLName) == false)
			{
				throw new Exception();
			}
			
			// A zero return means no user was identified, and the caller then gets null.
			if (BioMetric.RallatoGetUser(IntPtr.Zero, "Clock In/Out", ProvID) == 0)
			{
				return (null);
			}
			
			return (ProvID.ToString());
		}
	}
}
