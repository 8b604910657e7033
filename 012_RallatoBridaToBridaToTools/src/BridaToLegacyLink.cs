/*
 * Wraps exports of the native BRIDATO.DLL library in static methods, so managed callers can get
 * version numbers, pending-record counts, upload triggers, patient selection and a zip code dialog
 * without calling P/Invoke themselves. Every import uses ANSI marshaling and the stdcall
 * convention. Signed Int32 results from native code are cast to unsigned types for callers, and
 * the upload wrappers pass zero for the window and instance handles. Only SelectPatientsForSync
 * and UploadPatient catch exceptions and turn them into false; the other wrappers let failures
 * from the native calls reach the caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Rallato.BridaTo.BridaToTools
{
   /// <summary>
   /// Static wrappers over the native BRIDATO.DLL exports used for uploads, version checks and the
   /// zip code dialog.
   /// </summary>
   public class BridaToLegacyLink
   {
      private const string DXWEBDLL = "BRIDATO.DLL";

      [DllImport( DXWEBDLL, EntryPoint = "BRIDATO_GetAvailUpdateVersion", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
      static extern Int32 BRIDATO_GetAvailUpdateVersion();

      [DllImport( DXWEBDLL, EntryPoint = "BRIDATO_GetInternalVersionNumber", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
      static extern Int32 BRIDATO_GetInternalVersionNumber();

      [DllImport( DXWEBDLL, EntryPoint = "BRIDATO_GetValidClaimCount", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
      static extern Int32 BRIDATO_GetValidClaimCount();

      [DllImport( DXWEBDLL, EntryPoint = "BRIDATO_GetEligCount", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
      static extern Int32 BRIDATO_GetEligCount();

      [DllImport( DXWEBDLL, EntryPoint = "BRIDATO_UploadClaimTrack", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
      static extern bool BRIDATO_UploadClaimTrack(Int32 a_hWnd, Int32 a_hInstance, Int32 a_WebSync);

      [DllImport( DXWEBDLL, EntryPoint = "BRIDATO_UploadEligibility", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
      static extern bool BRIDATO_UploadEligibility(Int32 a_hWnd, Int32 a_hInstance, bool runMissedWebSyncs);

      [DllImport( DXWEBDLL, EntryPoint = "CommUpload", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
      static extern bool CommUpload(bool isWebSync, bool runMissedWebSyncs);

      [DllImport( DXWEBDLL, EntryPoint = "BRIDATO_SelectPatientsForSync", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
      static extern bool BRIDATO_SelectPatientsForSync(Int32[] a_PatArray);

      [DllImport( DXWEBDLL, EntryPoint = "BRIDATO_UploadPatient", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
      static extern bool BRIDATO_UploadPatient(Int32 a_PatID);

      [DllImport( DXWEBDLL, EntryPoint = "BRIDATO_ZipCodeDialog", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = CallingConvention.StdCall )]
      static extern void BRIDATO_ZipCodeDialog(StringBuilder szCity, StringBuilder szState, StringBuilder szZip, StringBuilder szCountry);

      /// <summary>
      /// Copies the caller's city, state and zip into StringBuilder buffers and lets the native
      /// dialog edit them in place. It then writes the buffer contents back through the ref
      /// parameters. The country buffer is seeded with "USA", and its edited value is discarded.
      /// </summary>
      public static void ZipCodeDialog(ref string a_city, ref string a_state, ref string a_zip)
      {
         StringBuilder szCity,szState,szZip,szCountry;

         // The builder capacities set the size of the buffers the marshaler hands to native code,
         // so the dialog can write at most that many characters per field.
         szCity = new StringBuilder(32);
         szState = new StringBuilder(20);
         szZip = new StringBuilder(20);
         szCountry = new StringBuilder(50);

         szCity.Append(a_city);
         szState.Append(a_state);
         szZip.Append(a_zip);
         szCountry.Append("USA");

         BRIDATO_ZipCodeDialog(szCity,szState,szZip,szCountry);

         a_city=szCity.ToString();
         a_state=szState.ToString();
         a_zip=szZip.ToString();
      }


      /// <summary>
      /// Return the internal version of BridaTo.
      /// </summary>
      public static ulong GetInternalVersion()
      {
         // The signed native value is cast to ulong without a range check, so -1 would become
         // 18446744073709551615.
         return ( (ulong)BRIDATO_GetInternalVersionNumber() );
      }

      public static ulong GetLatestCurrentlyDownloadedVersion()
      {
         return ( (ulong)BRIDATO_GetAvailUpdateVersion() );
      }

      /// <summary>
      /// Get the number of valid Claim Track records that can be pending upload.
      /// </summary>
      /// <returns>the number of valid Claim Track records that can be pending upload</returns>
      public static uint GetUploadClaimCount()
      {
         // The cast to uint is unchecked, so a native result of -1 would become 4294967295.
         return ( (uint)BRIDATO_GetValidClaimCount() );
      }

      /// <summary>
      /// Get the number of valid Eligibility records that are pending upload
      /// </summary>
      /// <returns>the number of valid Eligibility records that can be pending upload</returns>
      public static uint GetUploadEligCount()
      {
         return ( (uint)BRIDATO_GetEligCount() );
      }


      public static bool UploadClaimTrack()
      {
         // Passes zero for the window and instance handles and 1 as the web-sync flag.
         return ( BRIDATO_UploadClaimTrack(0, 0, 1) );
      }

      public static bool UploadElig(bool runMissedWebSyncs)
      {
         return ( BRIDATO_UploadEligibility(0, 0, runMissedWebSyncs) );
      }


      /// <summary>
      /// Calls ShowCommServices on a fresh BridaToToolsClass before the native upload. The upload
      /// itself always runs with the web-sync flag set to true.
      /// </summary>
      public static bool UploadCorr(bool runMissedWebSyncs)
      {
         Rallato.BridaTo.BridaToTools.BridaToToolsClass _test = new BridaToToolsClass();
         _test.ShowCommServices();
         return ( CommUpload(true, runMissedWebSyncs) );
      }


      /// <summary>
      /// Allocates a 1000-element array for the native side to fill. a_size reports the allocated
      /// length, not how many entries native code wrote. On an exception the method returns false,
      /// and the allocated array is still handed back.
      /// </summary>
      public static bool SelectPatientsForSync(out Int32[] a_Array, out Int32 a_size)
      {
         bool _return = false;
         a_size = 1000;
         a_Array = new Int32[a_size];

         try
         {
            _return = BRIDATO_SelectPatientsForSync(a_Array);
         }
         catch 
         {
         }
         return(_return);
      }

      public static bool UploadPatient(Int32 a_PatientId)
      {
         bool _return = false;

         // A patient id of zero is rejected without calling native code, so it returns false.
         if (a_PatientId != 0)
         {
            try
            {
               _return = BRIDATO_UploadPatient(a_PatientId);
            }
            catch 
            {
            }
         }
         return(_return);
      }

   }
}
