/*
 * Builds and holds the perio preference components: path and script storage, the last-used script,
 * visual preferences seeded from the last saved theme, skip conditions, print options, the exam
 * info theme and two display options. The constructor also picks the tooth numbering system from
 * the current region and a registry setting. LastScript persists only the name of the last script,
 * under PERIO\Script. ScriptManager and PathManager always return null and ignore assignments.
 */
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Perio.Preferences;
using Rallato.Customizer.ThemeManager;
using Rallato.Perio.Common;

namespace Rallato.Perio.Preferences
{
	class LastScript : ILastUsedScriptPreference
	{


		#region ILastUsedScriptPreference Members

		/// <summary>
		/// Overwrites the single LastUsedScript value; only the name is kept, not the script text.
		/// </summary>
		public void SaveLastUsedScript(Rallato.Perio.Common.ScriptName scriptName)
		{
			Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("PERIO\\Script","LastUsedScript", scriptName.Value);
		}

		/// <summary>
		/// Falls back to the fixed default script name when nothing was saved.
		/// </summary>
		public Rallato.Perio.Common.ScriptName LoadLastUsedScript()
		{
			string value = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("PERIO\\Script","LastUsedScript","Pelnero Default Script");
			return new Rallato.Perio.Common.ScriptName(value);
		}

		#endregion
	}

	public class PreferencesFacade : IPreferences, ITrailManager
	{
		public PreferencesFacade()
		{
			TrailPreferences = new PathScriptPreferences();
			LastScript = new LastScript();
			VisualPreferencesProvider = new VisualPreferencesProvider();
			// Perio starts with the theme last applied in the display settings, when it was saved.
			ITheme lastTheme = new ThemeManager("", "PerioThemes", EThemeManagerFlavor.StandAlone).Load(new Facades.AppSettings().GetLastTheme());
			// When no theme loads, the provider's own visual preferences are left untouched. A
			// loaded theme must implement IVisualPreferences, or the cast throws.
			if (lastTheme != null)
				VisualPreferencesProvider.VisualPreferences = (IVisualPreferences)lastTheme;
			SkipPreferences = new SkipTeethWithSelectedConditionsPreferences();
			PrintOptions = new PrintPerioOptionsPreferences();
			ExamInfoDataTheme = new ExamInfoTheme();
			// The two display options differ only in the flag passed to the constructor.
			GCDisplayOption = new Rallato.Perio.Facades.VisualDisplayOptions(true);
			ECDisplayOption = new Rallato.Perio.Facades.VisualDisplayOptions(false);

			// ADA numbering applies whenever the region is not US or the General\IntlToothNum
			// setting is 1. Example: region GB gives ADA regardless of the setting, while region
			// US with the setting 0 or absent gives US.
			bool isIntlNum = false;

			if (System.Globalization.RegionInfo.CurrentRegion.Name != "US")
			{
				isIntlNum = true;
			}

			if (isIntlNum || Rallato.Shared.Nondb.RegFuncs.GetAppSettingsInt("General", "IntlToothNum", 0) == 1)
			{
				this.ToothNumberingSystem = UIToothNumberingSystem.ADA;
			}
			else
			{
				this.ToothNumberingSystem = UIToothNumberingSystem.US;
			}
		}

		private UIToothNumberingSystem _toothNumberingSystem;
		public UIToothNumberingSystem ToothNumberingSystem
		{
			get { return _toothNumberingSystem; }
			set { _toothNumberingSystem = value; }
		}

		private IPathScriptPreferences _trailPreferences;
		public IPathScriptPreferences TrailPreferences
		{
			get { return _trailPreferences; }
			set { _trailPreferences = value; }
		}

		private ILastUsedScriptPreference _lastScript;
		public ILastUsedScriptPreference LastScript
		{
			get { return _lastScript; }
			set { _lastScript = value; }
		}

		private IPrintPerioOptionsPreferences _printDetails;
		public IPrintPerioOptionsPreferences PrintOptions
		{
			get { return _printDetails; }
			set { _printDetails = value; }
		}

		private ISkipConditionsPreferences _skipPreferences;
		public ISkipConditionsPreferences SkipPreferences
		{
			get { return _skipPreferences; }
			set { _skipPreferences = value; }
		}

		/// <summary>
		/// The constructor does not set this, so it stays null until a caller assigns it.
		/// </summary>
		private ISkipConditions skip;
		public ISkipConditions Skip
		{
			get { return this.skip; }
			set { this.skip = value; }
		}

		private IVisualPreferencesProvider _visualPreferencesProvider;
		public IVisualPreferencesProvider VisualPreferencesProvider
		{
			get { return _visualPreferencesProvider; }
			set { _visualPreferencesProvider = value; }
		}

		private IExamInfoDataTheme examInfoDataTheme;
		public Rallato.Common.Perio.Preferences.IExamInfoDataTheme ExamInfoDataTheme
		{
			get { return examInfoDataTheme; }
			set { examInfoDataTheme = value; }
		}

		private IVisualDisplayOptions gcDisplayOption;
		public IVisualDisplayOptions GCDisplayOption
		{
			get { return gcDisplayOption; }
			set { gcDisplayOption = value; }
		}

		private IVisualDisplayOptions ecDisplayOption;
		public IVisualDisplayOptions ECDisplayOption
		{
			get { return ecDisplayOption; }
			set { ecDisplayOption = value; }
		}


		public IScriptManager ScriptManager
		{
			get { return null; }
			set { }
		}

		public IPathManager PathManager
		{
			get { return null; }
			set { }
		}
	}
}
