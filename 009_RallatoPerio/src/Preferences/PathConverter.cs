/*
 * Moves path strings from the old PERIOPATH registry branch into PERIO\NAMEDPERIOPATHS, rewriting
 * each one into the new format, then removes the old branch. It only runs while
 * PathScriptPreferences reports that the old key exists. Deleting that key at the end is what
 * makes later calls return early.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Rallato.Perio.Common;

namespace Rallato.Perio.Preferences
{
	public class PathConverter
	{
		public static void ConvertFromOldFormatToNewFormatAsNecessary()
		{
			PathScriptPreferences trailPreferences = new PathScriptPreferences();

			if(!trailPreferences.PathConversionNecessary())
			{
				return;
			}

			string[] pathSubKeyNames = Shared.Nondb.RegFuncs.GetSubKeyNames("PERIOPATH");

			Registry.CurrentUser.CreateSubKey(AllPreferences.resources + "PERIO\\NAMEDPERIOPATHS"); // this makes sure it's there

			foreach(string subKeyName in pathSubKeyNames)
			{
				// Only subkeys named PATH plus a suffix are converted, so PATH3 becomes the value
				// P3. PATHNAME subkeys and any other subkeys are deleted without being copied.
				if (!subKeyName.StartsWith("PATHNAME") && subKeyName.StartsWith("PATH"))
				{
					string pathName = "P" + subKeyName.Substring(4);
					string oldValue = Shared.Nondb.RegFuncs.GetAppSettingsString("PERIOPATH\\" + subKeyName, "", "");
					string newValue = ConvertOldPathStringToNewFormat(oldValue);
					Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\NAMEDPERIOPATHS", pathName, newValue);
				}

				Shared.Nondb.RegFuncs.DeleteSubKeyTree("PERIOPATH", subKeyName);
			}

			Registry.CurrentUser.DeleteSubKeyTree(AllPreferences.resources + "PERIOPATH");
		}

		private static bool PathElementIsObsoleteAlphaElement(string s)
		{
			return s == "4" || s == "5" || s == "6";
		}

		private static bool FirstPathElementIsAlpha(string pathString)
		{
			string[] tokens = pathString.Split(',');

			if (PathElementIsObsoleteAlphaElement(tokens[0]))
			{
				return true;
			}

			return false;
		}

		private static string ConvertOldPathStringToNewFormat(string oldValue)
		{
			// Example: "4,1,2,5,3" starts with an obsolete token, so the flag is False. Dropping
			// every 4, 5 and 6 leaves 1,2,3, which gives "False,1,2,3".
			bool isLabial = !FirstPathElementIsAlpha(oldValue);
			string[] tokens = oldValue.Split(',');
			ArrayList newTokens = new ArrayList();

			foreach(string token in tokens)
			{
				if (!PathElementIsObsoleteAlphaElement(token))
					newTokens.Add(token);
			}

			StringBuilder newValue = new StringBuilder();
			newValue.Append(isLabial.ToString());
			newValue.Append(",");

			foreach(string token in newTokens)
			{
				newValue.Append(token);
				newValue.Append(",");
			}

			// Trims the trailing comma; when no tokens remain, the result is just the flag.
			return newValue.ToString().TrimEnd(new char[] {','});
		}
	}
}
