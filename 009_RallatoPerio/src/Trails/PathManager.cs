/*
 * Resolves path names to legacy path strings: the eight standard names come from a fixed table,
 * and every other name comes from the path-script preferences. Saves and purges keep the
 * '|'-separated list of saved names in step. One shared instance is created on first request.
 */
using System;
using System.Collections;
using Rallato.Perio.Common;
using Rallato.Perio.Preferences;

namespace Rallato.Perio.Trails
{
	/// <summary>
	/// The named tooth-navigation paths: the eight standard ones and those the user saved, read
	/// through the path-script preferences. The names of the saved ones are kept in the setting
	/// PERIO PathNames.
	/// </summary>
	public class PathManager : IPathManager
	{
		/// <summary>
		/// The array holds pairs of a name followed by a path string: even indexes are names, and
		/// the next odd index is that name's sequence of legacy path numbers.
		/// </summary>
		private static readonly string[] StandardPaths = new string[] { "PD Forward", "1,2,3", "PD Back", "3,2,1",
			"GM Forward", "7,8,9", "GM Back", "9,8,7", "CAL Forward", "10,11,12", "CAL Back", "12,11,10",
			"MGJ Forward", "13,14,15", "MGJ Back", "15,14,13" };
		private static PathManager _pathManager;
		private IPathScriptPreferences _preferences = new PathScriptPreferences();

		public static PathManager GetPathManager()
		{
			if (_pathManager == null)
				_pathManager = new PathManager();
			return _pathManager;
		}

		internal static ArrayList ReadNames(string key)
		{
			ArrayList names = new ArrayList();
			// For a stored "A||B|A" this returns [A, B]: empty pieces and repeats are dropped, and
			// first-seen order is kept.
			foreach (string name in Shared.Nondb.RegFuncs.GetAppSettingsString("PERIO", key, "").Split('|'))
			{
				if (name.Length > 0 && !names.Contains(name))
					names.Add(name);
			}
			return names;
		}

		internal static void WriteNames(string key, ArrayList names)
		{
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO", key, string.Join("|", (string[])names.ToArray(typeof(string))));
		}

		public ArrayList AllPathNames()
		{
			ArrayList names = new ArrayList();
			for (int i = 0; i < StandardPaths.Length; i += 2)
				names.Add(StandardPaths[i]);
			foreach (string name in ReadNames("PathNames"))
			{
				if (!names.Contains(name))
					names.Add(name);
			}
			return names;
		}

		public IPathInformation GetPath(PathName name)
		{
			int standard = Array.IndexOf(StandardPaths, name.Value);
			// The even-index test stops a name that matches a path string, such as "1,2,3", from
			// being read as a standard path; such a name is looked up in the preferences instead.
			if (standard >= 0 && standard % 2 == 0)
				return new Path(name, StandardPaths[standard + 1]);
			return new Path(name, _preferences.LookUpPathStringByNameFromRegistry(name));
		}

		public void SetPath(IPath path)
		{
			_preferences.WritePathToRegistry(path);
			ArrayList names = ReadNames("PathNames");
			if (!names.Contains(path.PathName.Value))
			{
				names.Add(path.PathName.Value);
				WriteNames("PathNames", names);
			}
		}

		public void Purge(PathName name)
		{
			_preferences.PurgePathFromRegistry(name);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\NAMEDPERIOPATHS", name.Value, (string)null);
			ArrayList names = ReadNames("PathNames");
			names.Remove(name.Value);
			WriteNames("PathNames", names);
		}
	}
}
