/*
 * Gives static access to the native practice setup entry point and to the stored user name and
 * password. Those are read from the first row of the table returned by SP_BridaTo.Sel_BridaToRsc.
 */
using System;
using System.Runtime.InteropServices;
using Rallato.DBThunk;

namespace Rallato.BridaTo.BridaToTools
{
   public class UserFuncs
   {
      [ DllImport ( "bridato.dll", EntryPoint="BRIDATO_PracticeSetup", CallingConvention= CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Ansi ) ]
      static extern Int32  BRIDATO_PracticeSetup();

      private static string m_errorString = "";

      public static string ErrorString
      {
         get { return ( m_errorString ); }
      }

		public static void LaunchBridaToPracticeSetup()
		{
         BRIDATO_PracticeSetup();
		}

      /// <summary>
      /// Both out values start empty. On any failure, such as an empty table or a column value that
      /// is not a string, the caller gets empty strings and false.
      /// </summary>
      public static bool GetUserInfo(out string a_userName, out string a_userPassword)
      {
         bool _isGood = false;

         a_userName = "";
         a_userPassword = "";

         // get the user name and password from data base
         try
         {
           System.Data.DataTable _dataTable = SP_BridaTo.Sel_BridaToRsc();

            System.Data.DataRow _row = _dataTable.Rows[0];

            a_userName		= (string)_row[BridaToRscCol.UserID];
            a_userPassword	= (string)_row[BridaToRscCol.Password];
            _isGood = true;
         }
         catch
         {
         }

         return ( _isGood );
      }
   }
}
