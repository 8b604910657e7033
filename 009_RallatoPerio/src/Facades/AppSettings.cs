/*
 * Implements IAppSettings by passing typed reads and writes of application settings, addressed by
 * section and key, straight to the RegFuncs helpers. Of the two per-user values, the last report
 * option never leaves this object. The last theme, by contrast, is stored under the "Perio"
 * section with key "LastTheme", and the in-memory theme is used as the default when that key is
 * read. The two directory getters return fixed values and do not consult the stored settings.
 */
using Rallato.Perio.Common;

namespace Rallato.Perio.Facades
{
    /// <summary>
    /// Settings holder; the last report option lasts only for the lifetime of this object, the last
    /// theme is kept among the application settings.
    /// </summary>
    public class AppSettings : IAppSettings
    {
        /// <summary>
        /// Section name used by GetLastTheme and SetLastTheme.
        /// </summary>
        private const string PERIOKEY = "Perio";
        /// <summary>
        /// Key strings below take the form group\name, for example Display\NoteColor.
        /// </summary>
        private const string SHOWCOLORS_IN_PN = @"Display\ShowInPN";
        private const string NOTES_COLOR = @"Display\NoteColor";
        private const string TX_COLOR = @"Display\TxColor";
        private const string INNER_COLOR = @"Display\InnerColor";
        private const string GINGIVA_COLOR = @"Display\GingivaColor";
        private const string COMPLETED_COLOR = @"Display\CompletedColor";
        private const string CONDITION_COLOR = @"Display\ConditionColor";
        private const string EXAM_COLOR = @"Display\ExamColor";
        private const string EXISTING_COLOR = @"Display\ExistingColor";
        private const string EXISTINGO_COLOR = @"Display\ExistingOtherColor";
        private const string CLINICAL_COLOR = @"Display\ClinicalColor";
        private const string NUMBER_COLOR = @"Display\NumberColor";
        private const string SELECTION_COLOR = @"Display\SelectionColor";

        private const string TOOTH_SET = @"Display\View3dTeeth";
        private const string SHOW_GINGIVALINES = @"Display\ShowGingivaLines";
        private const string BACKGROUND_STYLE = @"Display\BackgroundStyle";
        private const string SHOW_LANDR_LEGEND = @"Display\showLandRLegend";
        private const string TOOTH_NSYSTEM = @"IntlToothNum";
        private const string BITMAP_DIRECTORY = @"Display\BitmapDirectory";
        private const string PROBE_DEPTH_WARNING = @"Display\ProbeDepthWarning";
        private const string PRINT_DIRECTORY = @"Print\PrintDirectory";
        private const string GINGIVAL_LINES_LINE_COLOR = @"Dispaly\GingivalLinesLineColor";
        private const string GINGIVAL_MARGIN_LINE_COLOR = @"Display\GingivalMarginLineColor";
        private const string CLINICAL_ATTACHMENT_LEVEL_LINE_COLOR = @"Display\ClinicalAttachmentLevelLineColor";
        private const string MUCOGINGIVAL_JUNCTION_LINE_COLOR = @"Display\MucogingivalJunctionLineColor";
        private const string PROBING_DEPTH_RECTANGLE_COLOR = @"Display\ProbingDepthRectangleColor";
        private const string RED_FLAG_LIMIT_RECTANGLE_COLOR = @"Display\RedFlagLimitRectangleColor";
        private const string SHOW_ALL_RED_FLAG = @"Display\ShowAllRedFlag";
        private const string BORDER_COLOR = @"Display\BorderColor";
        private string m_LastReportOption;
        private string m_LastTheme;

        public AppSettings()
        {
            m_LastReportOption = "";
			// Fallback theme name, returned by GetLastTheme until a value has been stored under
			// the LastTheme key.
			m_LastTheme = "Blue Haven (Default)";
		}

        /// <summary>Application settings under a section, as the appearance settings read and write them.</summary>
        public bool GetAppSettingsBool(string section, string key, bool defaultValue)
        {
            return Rallato.Shared.Nondb.RegFuncs.GetAppSettingsBool(section, key, defaultValue);
        }

        public int GetAppSettingsInt(string section, string key, int defaultValue)
        {
            // The default goes through uint and the result comes back as int; in an unchecked
            // context, -1 becomes 4294967295 and converts back to -1.
            return (int)Rallato.Shared.Nondb.RegFuncs.GetAppSettingsInt(section, key, (uint)defaultValue);
        }

        public string GetAppSettingsString(string section, string key, string defaultValue)
        {
            return Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString(section, key, defaultValue);
        }

        public void WriteAppSettingsBool(string section, string key, bool value)
        {
            // All three write methods call the same WriteAppSettings name; the overload is chosen
            // by the value's type.
            Rallato.Shared.Nondb.RegFuncs.WriteAppSettings(section, key, value);
        }

        public void WriteAppSettingsInt(string section, string key, int value)
        {
            Rallato.Shared.Nondb.RegFuncs.WriteAppSettings(section, key, value);
        }

        public void WriteAppSettingsString(string section, string key, string value)
        {
            Rallato.Shared.Nondb.RegFuncs.WriteAppSettings(section, key, value);
        }

        public string GetLastReportOption()
        {
            return m_LastReportOption;
        }

        public void SetLastReportOption(string lastOption)
        {
            m_LastReportOption = lastOption;
        }

        public string GetLastTheme()
        {
            // Reads the stored value on every call; the field supplies only the default when no
            // value is stored.
            return GetAppSettingsString(PERIOKEY, "LastTheme", m_LastTheme);
        }

        public void SetLastTheme(string lastTheme)
        {
            m_LastTheme = lastTheme;
            // Updates the field as well as the stored setting, so the default used by later reads
            // also matches.
            WriteAppSettingsString(PERIOKEY, "LastTheme", lastTheme);
        }
        public string GetTemplateDirectory()
        {
            // A fixed root path, returned regardless of any setting; GetWordDirectory does the
            // same.
            return @"C:\";
        }

        public string GetWordDirectory()
        {
            return @"C:\";
        }
    }
}
