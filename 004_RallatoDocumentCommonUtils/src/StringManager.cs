/*
 * Looks up UI strings by ID in the embedded StringResource table. If the lookup throws, it shows a
 * message box and returns the ID followed by "not Found".
 */
using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils
{
	/// <summary>
	/// This class get string from string table
	/// </summary>
	internal class StringManager
	{
		private static ResourceManager ResMgr = new ResourceManager("Rallato.Document.CommonUtils.StringResource", Assembly.GetExecutingAssembly());
		
		public static string GetString(string StringID)
		{
			string strResult;
			try
			{
				// ResourceManager returns null for an ID missing from an existing table, so only
				// failures such as a missing resource set reach the catch.
				strResult = ResMgr.GetString(StringID);
			}
			catch(Exception e)
			{
				strResult = StringID + "not Found";
				MessageBox.Show(strResult);
				Console.WriteLine(" Error in string table lookup :" + e.Message);
			}
			return strResult;
		}
	}
}
