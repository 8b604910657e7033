using System;
using System.IO;

namespace Rallato.Shared.Nondb
{
	/// <summary>
	/// The program settings: application settings and the INI entries in PELNERO.INI, INF entries
	/// in the INF file, and the folders named there. Rallato.BizRules.RegFuncs and InfFuncs read
	/// and write them.
	/// </summary>
	public static class RegFuncs
	{
		public static string GetAppSettingsString(string a_section, string a_key, string a_default)
		{
			return Rallato.BizRules.RegFuncs.GetPrivateProfileEntry(a_section, a_key, a_default);
		}

		public static uint GetAppSettingsInt(string a_section, string a_key, uint a_default)
		{
			return (uint)Rallato.BizRules.RegFuncs.GetPrivateProfileEntry(a_section, a_key, (int)a_default);
		}

		public static bool GetAppSettingsBool(string a_section, string a_key, bool a_default)
		{
			return Rallato.BizRules.RegFuncs.GetPrivateProfileEntry(a_section, a_key, a_default);
		}

		public static bool WriteAppSettings(string a_section, string a_key, string a_value)
		{
			return Rallato.BizRules.RegFuncs.WritePrivateProfileEntry(a_section, a_key, a_value);
		}

		public static bool WriteAppSettings(string a_section, string a_key, int a_value)
		{
			return Rallato.BizRules.RegFuncs.WritePrivateProfileEntry(a_section, a_key, a_value);
		}

		public static bool WriteAppSettings(string a_section, string a_key, uint a_value)
		{
			return Rallato.BizRules.RegFuncs.WritePrivateProfileEntry(a_section, a_key, a_value.ToString());
		}

		public static bool WriteAppSettings(string a_section, string a_key, bool a_value)
		{
			return Rallato.BizRules.RegFuncs.WritePrivateProfileEntry(a_section, a_key, a_value);
		}

		/// <summary>An enum setting is written as its number.</summary>
		public static bool WriteAppSettings(string a_section, string a_key, Enum a_value)
		{
			return WriteAppSettings(a_section, a_key, Convert.ToInt32(a_value));
		}

		public static string GetInfString(string a_section, string a_key, string a_default)
		{
			return Rallato.BizRules.InfFuncs.GetPrivateInfEntry(a_section, a_key, a_default);
		}

		/// <summary>Writes an entry of the practice's INF file, the one GetInfString reads.</summary>
		public static bool WriteInfString(string a_section, string a_key, string a_value)
		{
			return WriteIniString(a_section, a_key, a_value, null);
		}

		/// <summary>
		/// Writes an entry of the practice's INF file, the one GetInfString reads; the file named
		/// (the database folder's DTXDATA.INF) is that file here.
		/// </summary>
		public static bool WriteIniString(string a_section, string a_key, string a_value, string a_file)
		{
			return Rallato.BizRules.InfFuncs.WritePrivateInfEntry(a_section, a_key, a_value);
		}

		/// <summary>The names of the settings groups under a group: the sections "a_section\name" of PELNERO.INI.</summary>
		public static string[] GetSubKeyNames(string a_section)
		{
			System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
			string file = Path.Combine(GetSettingsFolder(), "PELNERO.INI");
			if (!File.Exists(file))
				return names.ToArray();
			string prefix = "[" + a_section + "\\";
			foreach (string line in File.ReadAllLines(file))
			{
				string text = line.Trim();
				if (text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && text.EndsWith("]"))
				{
					string name = text.Substring(prefix.Length, text.Length - prefix.Length - 1);
					if (name.IndexOf('\\') < 0)
						names.Add(name);
				}
			}
			return names.ToArray();
		}

		/// <summary>The folder of PELNERO.INI and the user's settings files: PELNERO_HOME, else the program's folder.</summary>
		public static string GetSettingsFolder()
		{
			string home = Environment.GetEnvironmentVariable("PELNERO_HOME");
			return string.IsNullOrEmpty(home) ? AppDomain.CurrentDomain.BaseDirectory : home;
		}

		/// <summary>Removes the settings group "a_section\a_subKey".</summary>
		public static bool DeleteSubKeyTree(string a_section, string a_subKey)
		{
			return Rallato.BizRules.RegFuncs.WritePrivateProfileEntry(a_section + "\\" + a_subKey, null, null);
		}

		/// <summary>The program folder (PELNERO.INI General/ExePath), ending in a separator.</summary>
		public static string GetPelneroExePath()
		{
			return WithSeparator(Rallato.BizRules.RegFuncs.GetPrivateProfileEntry("General", "ExePath", AppDomain.CurrentDomain.BaseDirectory));
		}

		/// <summary>The database folder (PELNERO.INI General/DBPath), ending in a separator.</summary>
		public static string GetDatabasePath()
		{
			return WithSeparator(Rallato.BizRules.RegFuncs.GetPelneroDbPath());
		}

		/// <summary>
		/// The folder of the patient pictures: PELNERO.INI General/PatPictPath, else the PatPict
		/// folder of the database folder; it ends in a separator.
		/// </summary>
		public static string GetPatientPicturePath()
		{
			return WithSeparator(GetAppSettingsString("General", "PatPictPath", GetDatabasePath() + "PatPict"));
		}

		private static string WithSeparator(string a_path)
		{
			if (string.IsNullOrEmpty(a_path))
				return a_path;
			char last = a_path[a_path.Length - 1];
			return last == '\\' || last == Path.DirectorySeparatorChar ? a_path : a_path + Path.DirectorySeparatorChar;
		}
	}
}
