/*
 * Loads, saves and removes named scripts through a preferences provider, keeping each script's
 * recalculation and letters-trail options alongside it. Each script's name is kept in the
 * '|'-separated ScriptNames list, which is read and written through PathManager. The manager and
 * the provider are each created on first use unless a provider has been injected.
 */
using System.Collections;
using Rallato.Perio.Common;

namespace Rallato.Perio.Trails
{
	/// <summary>
	/// The saved data-entry scripts, read and written through the path-script preferences. Script
	/// names are kept in the setting PERIO ScriptNames, a script's recalculation and letters-trail
	/// options in PERIO\PERIOSCRIPT\Options.
	/// </summary>
	public class ScriptManager : IScriptManager
	{
		private const string DefaultScriptName = "Pelnero Default Script";
		private static ScriptManager _scriptManager;
		private static IPathScriptPreferences _preferences;

		public static void InjectPathScriptPreferencesProvider(IPathScriptPreferences preferences)
		{
			// The given provider replaces the current one for all later calls; passing null brings
			// back a new default provider on the next access.
			_preferences = preferences;
		}

		private static IPathScriptPreferences Preferences
		{
			get
			{
				if (_preferences == null)
					_preferences = new Rallato.Perio.Preferences.PathScriptPreferences();
				return _preferences;
			}
		}

		public static IScriptManager GetScriptManager()
		{
			if (_scriptManager == null)
				_scriptManager = new ScriptManager();
			return _scriptManager;
		}

		public static void StaticSaveScript(Script script)
		{
			GetScriptManager().SaveScript(script);
		}

		public ArrayList CurrentScripts()
		{
			ArrayList names = PathManager.ReadNames("ScriptNames");
			// The default script is listed first only when it is not already saved; a saved
			// default keeps its place in the stored order.
			if (!names.Contains(DefaultScriptName))
				names.Insert(0, DefaultScriptName);
			return names;
		}

		public IScript GetScript(ScriptName name)
		{
			Script script = new Script(name);
			script.LegacyStringValue = Preferences.LookUpScriptStringByNameFromRegistry(name);
			// Options are stored as "Recalculation,LettersTrail", the form SaveScript writes:
			// "NONE,True" gives no recalculation with the letters trail on. A value that
			// Enum.Parse or bool.Parse cannot read throws.
			string[] options = Shared.Nondb.RegFuncs.GetAppSettingsString("PERIO\\PERIOSCRIPT\\Options", name.Value, "NONE,False").Split(',');
			script.Recalculation = (RecalculationType)System.Enum.Parse(typeof(RecalculationType), options[0]);
			script.LettersTrail = options.Length > 1 && bool.Parse(options[1]);
			return script;
		}

		public void SaveScript(IScript script)
		{
			// Because of this cast, only Script instances can be saved; any other IScript throws
			// InvalidCastException.
			ScriptName name = ((Script)script).Name;
			Preferences.WriteScriptToRegistry(name, script.LegacyStringValue);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\PERIOSCRIPT\\Options", name.Value, script.Recalculation + "," + script.LettersTrail);
			ArrayList names = PathManager.ReadNames("ScriptNames");
			if (!names.Contains(name.Value))
			{
				names.Add(name.Value);
				PathManager.WriteNames("ScriptNames", names);
			}
		}

		public void Purge(ScriptName name)
		{
			Preferences.PurgeScript(name);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\PERIOSCRIPT", name.Value, (string)null);
			Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\PERIOSCRIPT\\Options", name.Value, (string)null);
			ArrayList names = PathManager.ReadNames("ScriptNames");
			names.Remove(name.Value);
			PathManager.WriteNames("ScriptNames", names);
		}
	}
}
