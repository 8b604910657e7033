/*
 * Keeps the perio display and print settings as process-wide static values, cached from an
 * IAppSettings store. SetAppSettings must supply the store before any property is used, because
 * every load and write goes through m_AppSettings. The first getter call runs LoadSettings, which
 * reads every setting in one pass and then marks the cache as loaded. Each setter compares the new
 * value with the cached field and, when it differs, persists it, updates the field and raises
 * AppearanceChanged with a flag naming the change. Colors are stored as strings: either a color
 * name, or "ARGB:" followed by a signed decimal integer.
 */
namespace Rallato.Perio.GUISettings {
    using System;
    using System.Drawing;

    using Rallato.Perio.Common;

    /// <summary>
    /// Has only static members, so every part of the program shares one set of values, and
    /// subscribers to AppearanceChanged hear about changes made through any setter.
    /// </summary>
    public class PerioAppearance 
    {
        /// <summary>
        /// The constructor is private, so the type is never instantiated and all state lives in the
        /// static fields below.
        /// </summary>
        private PerioAppearance() { }

        /// <summary>
        /// Sets the store that every later read and write uses. Calling it again swaps the store
        /// but leaves m_hasLoadedSettings as it is, so values cached from the earlier store stay in
        /// use until a load runs with reloadit set.
        /// </summary>
        public static void SetAppSettings(IAppSettings anAppSettings) {
            m_AppSettings = anAppSettings;
        }

        
        #region Local functions
        /// <summary>
        /// Stays null until SetAppSettings runs, so any property access that reaches the store
        /// before then throws NullReferenceException.
        /// </summary>
        static IAppSettings m_AppSettings = null;

        // flags
        private const string PERIOKEY = "Perio";
        /// <summary>
        /// Value keys inside the PERIOKEY section. Verbatim strings keep the backslash literal, so
        /// each key is a path such as Display\BorderColor.
        /// </summary>
        private const string PROBING_DEPTH_RECTANGLE_COLOR = @"Display\ProbingDepthRectangleColor";
        private const string GINGIVAL_MARGIN_LINE_COLOR = @"Display\GingivalMarginLineColor";
        private const string CLINICAL_ATTACHMENT_LEVEL_LINE_COLOR = @"Display\ClinicalAttachmentLevelLineColor";
        private const string MUCOGINGIVAL_JUNCTION_LINE_COLOR = @"Display\MucogingivalJunctionLineColor";
        private const string BORDER_COLOR = @"Display\BorderColor";
        private const string EXAM_1_COLOR = @"Display\Exam1Color";
        private const string EXAM_2_COLOR = @"Display\Exam2Color";
        private const string EXAM_3_COLOR = @"Display\Exam3Color";
        private const string EXAM_4_COLOR = @"Display\Exam4Color";
        private const string EXAM_5_COLOR = @"Display\Exam5Color";
        private const string INNER_COLOR = @"Display\InnerColor";
        private const string GINGIVA_COLOR = @"Display\GingivaColor";
        private const string SELECTION_COLOR = @"Display\SelectionColor";
        private const string NUMBER_COLOR = @"Display\NumberColor";
        private const string PAINT_TYPE_COLOR = @"Display\PaintTypeColor"; 
        private const string RED_FLAG_LIMIT_RECTANGLE_COLOR = @"Display\RedFlagLimitRectangleColor";
		private const string GINGIVAL_LINES_LINE_COLOR = @"Display\GingivalLinesLineColor";
        /// <summary>
        /// Keys from here down hold ints or bools rather than color strings. Enum settings are
        /// stored as their int values.
        /// </summary>
        private const string BACKGROUND_STYLE = @"Display\BackgroundStyle";
        private const string SHOW_GINGIVALINES = @"Display\ShowGingivaLines";
        private const string SHOW_LANDR_LEGEND = @"Display\showLandRLegend";
        private const string TOOTH_SET = @"Display\View3dTeeth";
        private const string ROOT_DIRECTION = @"Display\RootDirection";
        private const string SELECTED_PAINT_TYPES = @"Display\SelectedPaintTypes";
        private const string USE_PROBE_DEPTH_WARNING = @"Display\UseProbeDepthWarning";
        private const string PROBE_DEPTH_WARNING = @"Display\ProbeDepthWarning";
        private const string USE_CLINICAL_ATTACHMENT_LEVEL_WARNING = @"Display\UseClinicalAttachmentLevelWarning";
        private const string CLINICAL_ATTACHMENT_LEVEL_WARNING = @"Display\ClinicalAttachmentLevelWarning";
        private const string SHOW_ALL_RED_FLAG = @"Display\ShowAllRedFlag";
        private const string SELECTED_SHOW_MEASUREMENTS = @"Display\SelectedShowMeasurements";
        private const string EXAM_COMPARISON = @"Display\ExamComparison";
        private const string EXAM_HISTORY = @"Display\ExamHistory";
        /// <summary>
        /// Unlike the Display keys, this one has no path prefix and is read from a section other
        /// than PERIOKEY.
        /// </summary>
        private const string TOOTH_NSYSTEM = "IntlToothNum";

        // general options
        private const string PRINT_DIRECTORY = @"Print\PrintDirectory";        

        // local cache members.
        private static bool        m_hasLoadedSettings             = false;

        // perio defaults.
        private static Color       m_ProbingDepthRectangleColor        = Color.FromArgb(0, 255, 0);
        /// <summary>
        /// These initial values are what LoadSettings passes to the store as fallbacks for most
        /// keys. The getters always load first, so callers only see a default when the store has no
        /// entry for its key.
        /// </summary>
        private static Color       m_GingivalMarginLineColor           = Color.FromArgb(255, 70, 70);
        private static Color       m_ClinicalAttachmentLevelLineColor  = Color.FromArgb(255, 219, 37);
        private static Color       m_MucogingivalJunctionLineColor     = Color.FromArgb(75, 174, 235);
        /// <summary>
        /// Built with FromArgb, so it is not a named color and is stored as an ARGB number even
        /// though it is white. Among the color defaults, only Color.RoyalBlue and Color.Blue are
        /// stored by name.
        /// </summary>
        private static Color       m_BorderColor                       = Color.FromArgb(255, 255, 255);
        private static Color       m_Exam1Color                        = Color.FromArgb(75, 174, 253);
        private static Color       m_Exam2Color                        = Color.FromArgb(105, 46, 153);
        private static Color       m_Exam3Color                        = Color.FromArgb(255, 218, 32);
        private static Color       m_Exam4Color                        = Color.FromArgb(16, 177, 1);
        private static Color       m_Exam5Color                        = Color.FromArgb(16, 177, 2);
        private static Color       m_innerColor                        = Color.FromArgb(11,23,64);
        private static Color       m_gingivaColor                      = Color.FromArgb(38,59,135);
        private static Color       m_selectionColor                    = Color.RoyalBlue;
        private static Color       m_numberColor                       = Color.FromArgb(75, 174, 235);
        private static Color       m_PaintTypeColor                    = Color.Blue;
        private static Color       m_RedFlagLimitRectangleColor        = Color.FromArgb(255, 0,0);
        private static Color       m_GingivalLinesLineColor            = Color.FromArgb(0, 0, 0);
        private static EBackgroundStyle m_ebackgroundStyle             = EBackgroundStyle.paleBlue;
        private static bool        m_showGingivaLines                  = true;
        private static bool        m_LandRLegend                       = true;
        private static EToothSets  m_eTeethSet                         = EToothSets.adults;
        private static bool        m_RootDirection                     = false;
        private static int         m_SelectedPaintTypes                = 0;
        private static bool        m_UseProbeDepthWarning              = false;
        private static int         m_ProbeDepthWarning                 = 4; 
        private static bool        m_UseClinicalAttachmentLevelWarning = false;
        private static int         m_ClinicalAttachmentLevelWarning    = 5;
        private static bool        m_ShowAllRedFlag                    = true;
        private static int         m_ExamComparison                    = 4;
        private static int         m_ExamHistory                       = 4;
        private static int         m_SelectedShowMeasurements          = 255;
        
        // core defaults.
        private static string                    m_PrintDirectory = null;
        /// <summary>
        /// Has no initializer, so it starts as the enum's zero value, which LoadSettings uses as
        /// the fallback when nothing is stored.
        /// </summary>
        private static UIToothNumberingSystem    m_eNumberSystem;
        #endregion
        
        #region Event Handler Declarations
        /// <summary>
        /// Backing delegate for the AppearanceChanged event. It is null until a handler is added,
        /// and because the field is static it keeps every subscriber reachable until that
        /// subscriber is removed.
        /// </summary>
        private static PerioAppearanceEventHandler onAppearanceChanged;
        #endregion

        #region Appearance Settings
        /// <summary>
        /// Reads one color setting, encoding defaultColor exactly as ApplyColorSetting writes
        /// colors, so the fallback parses back through the same branches. Example:
        /// Color.FromArgb(0, 255, 0) is not a named color, so its ToArgb value 0xFF00FF00, which is
        /// -16711936 as a signed int, becomes "ARGB:-16711936". Parsing that string gives
        /// FromArgb(-16711936), the same opaque green.
        /// </summary>
        private static Color GetSettingColor( string valueKey, Color defaultColor )
        {
            Color rColor;
            string defaultColorString;
            
            // Named colors, such as the RoyalBlue default, are stored by name so they come back as
            // named colors.
            if (defaultColor.IsNamedColor)
                defaultColorString = string.Copy(defaultColor.Name);
            else
                defaultColorString = string.Format("ARGB:{0}",defaultColor.ToArgb());

            string colorString = m_AppSettings.GetAppSettingsString(PERIOKEY, valueKey, defaultColorString);

            // Checking Length > 5 first stops Substring(0,5) from throwing on short names such as
            // "Red". A bare "ARGB:" has no digits and falls through to the name branch.
            if (colorString.Length>5 && colorString.Substring(0,5)=="ARGB:")
            {
                // Parses the signed base-10 number after the prefix. Text that is not a valid
                // Int32 makes Convert.ToInt32 throw, and nothing here catches it, so the property
                // getter that asked for the color throws as well.
                Int32 argbValue = Convert.ToInt32(colorString.Substring(5),10);
                // FromArgb(int) takes alpha from the top byte, so a stored transparency survives
                // the round trip.
                rColor = Color.FromArgb(argbValue);
            }
            else {
                // Any string without the ARGB prefix is treated as a color name.
                rColor = Color.FromName(colorString);
            }
            return rColor;                
        }

        /// <summary>
        /// Conditionally loads properties into local cache.
        /// If reloadit==true, then load regardless of current cache status.
        /// </summary>
        /// <param name="reloadit"></param> 
        private static void LoadSettings(bool reloadit) 
        {
            // For most keys the fallback is the field's current value. So on a reload, a key
            // missing from the store leaves that field unchanged instead of resetting it to the
            // compiled default.
            if (!m_hasLoadedSettings || reloadit) 
            {
                m_ProbingDepthRectangleColor        = GetSettingColor( PROBING_DEPTH_RECTANGLE_COLOR, m_ProbingDepthRectangleColor );
                m_GingivalMarginLineColor           = GetSettingColor( GINGIVAL_MARGIN_LINE_COLOR, m_GingivalMarginLineColor );
                m_ClinicalAttachmentLevelLineColor  = GetSettingColor( CLINICAL_ATTACHMENT_LEVEL_LINE_COLOR, m_ClinicalAttachmentLevelLineColor );
                m_MucogingivalJunctionLineColor     = GetSettingColor( MUCOGINGIVAL_JUNCTION_LINE_COLOR, m_MucogingivalJunctionLineColor );
                m_BorderColor                       = GetSettingColor( BORDER_COLOR, m_BorderColor );
                m_Exam1Color                        = GetSettingColor( EXAM_1_COLOR, m_Exam1Color );
                m_Exam2Color                        = GetSettingColor( EXAM_2_COLOR, m_Exam2Color );
                m_Exam3Color                        = GetSettingColor( EXAM_3_COLOR, m_Exam3Color );
                m_Exam4Color                        = GetSettingColor( EXAM_4_COLOR, m_Exam4Color );
                m_Exam5Color                        = GetSettingColor( EXAM_5_COLOR, m_Exam5Color );
                m_innerColor                        = GetSettingColor( INNER_COLOR, m_innerColor );
                m_gingivaColor                      = GetSettingColor( GINGIVA_COLOR, m_gingivaColor );
				m_selectionColor                    = GetSettingColor( SELECTION_COLOR, m_selectionColor );
				m_numberColor                       = GetSettingColor( NUMBER_COLOR, m_numberColor );
                m_PaintTypeColor                    = GetSettingColor( PAINT_TYPE_COLOR, m_PaintTypeColor );
                m_RedFlagLimitRectangleColor        = GetSettingColor( RED_FLAG_LIMIT_RECTANGLE_COLOR, m_RedFlagLimitRectangleColor );
                m_GingivalLinesLineColor            = GetSettingColor( GINGIVAL_LINES_LINE_COLOR, m_GingivalLinesLineColor );
                // The stored int is cast straight to the enum with no range check, so an unknown
                // number produces an enum value that has no named member.
                m_ebackgroundStyle                  = (EBackgroundStyle)m_AppSettings.GetAppSettingsInt( PERIOKEY, BACKGROUND_STYLE, (int)m_ebackgroundStyle );
                m_showGingivaLines                  = m_AppSettings.GetAppSettingsBool( PERIOKEY, SHOW_GINGIVALINES, m_showGingivaLines );
                m_LandRLegend                       = m_AppSettings.GetAppSettingsBool( PERIOKEY, SHOW_LANDR_LEGEND, m_LandRLegend );
                m_eTeethSet                         = (EToothSets)m_AppSettings.GetAppSettingsInt( PERIOKEY, TOOTH_SET, (int)m_eTeethSet );
                m_RootDirection                     = m_AppSettings.GetAppSettingsBool( PERIOKEY, ROOT_DIRECTION, m_RootDirection );
                m_UseProbeDepthWarning              = m_AppSettings.GetAppSettingsBool( PERIOKEY, USE_PROBE_DEPTH_WARNING, m_UseProbeDepthWarning );
                m_ProbeDepthWarning                 = m_AppSettings.GetAppSettingsInt( PERIOKEY, PROBE_DEPTH_WARNING, 5 );
                m_UseClinicalAttachmentLevelWarning = m_AppSettings.GetAppSettingsBool( PERIOKEY, USE_CLINICAL_ATTACHMENT_LEVEL_WARNING, m_UseClinicalAttachmentLevelWarning );
                m_ClinicalAttachmentLevelWarning    = m_AppSettings.GetAppSettingsInt( PERIOKEY, CLINICAL_ATTACHMENT_LEVEL_WARNING, 5 );
                m_ShowAllRedFlag                    = m_AppSettings.GetAppSettingsBool( PERIOKEY, SHOW_ALL_RED_FLAG, m_ShowAllRedFlag );
                m_eNumberSystem                     = (UIToothNumberingSystem)m_AppSettings.GetAppSettingsInt( "GENERAL", TOOTH_NSYSTEM, (int)m_eNumberSystem );
                // Falls back to an empty string rather than the field's initial null when no print
                // directory is stored.
                m_PrintDirectory                    = m_AppSettings.GetAppSettingsString( "Print", PRINT_DIRECTORY, "" ); 
                m_SelectedPaintTypes                = m_AppSettings.GetAppSettingsInt( PERIOKEY, SELECTED_PAINT_TYPES, m_SelectedPaintTypes );
                m_SelectedShowMeasurements          = m_AppSettings.GetAppSettingsInt( PERIOKEY, SELECTED_SHOW_MEASUREMENTS, m_SelectedShowMeasurements );
                m_ExamComparison                    = m_AppSettings.GetAppSettingsInt( PERIOKEY, EXAM_COMPARISON, m_ExamComparison );
                m_ExamHistory                       = m_AppSettings.GetAppSettingsInt( PERIOKEY, EXAM_HISTORY, m_ExamHistory );
                // Set only after every read above has succeeded. If one throws, for example on a
                // malformed ARGB string, the flag stays false and the next getter retries the
                // whole load; fields read before the failure are already refreshed.
                m_hasLoadedSettings = true;
            }
        }

        /// <summary>
        /// Shared setter body for every color property. An unchanged color does nothing; otherwise
        /// the cache is updated, the color is written in the name-or-ARGB form GetSettingColor
        /// reads, and AppearanceChanged is raised with flag. Color equality also compares names, so
        /// Color.Red and FromArgb(255, 0, 0) count as different and the write still happens.
        /// </summary>
        private static void ApplyColorSetting(ref Color destColor, Color sourceColor, string valueKey, Rallato.Perio.Common.EChangedSettingsFlag flag)
        {
            if (destColor != sourceColor) {
                string colorString;
                if (sourceColor.IsNamedColor)
                    colorString = string.Copy(sourceColor.Name);
                else
                    colorString = string.Format("ARGB:{0}",sourceColor.ToArgb());
                // The field and the store are both updated before the event fires. A handler that
                // reads the property therefore gets the new color, even if that read triggers the
                // first load.
                destColor = sourceColor;
                m_AppSettings.WriteAppSettingsString(PERIOKEY, valueKey, colorString );
                OnAppearanceChanged( new PerioAppearanceEventArgs(flag));
            }        
        }

        /// <summary>
        /// Each getter makes sure the cache is loaded before returning, which after the first load
        /// costs only a flag check. Setters never read from the store.
        /// </summary>
        public static Color ProbingDepthRectangleColor 
        {
            get { LoadSettings(false); return m_ProbingDepthRectangleColor; }
            set { ApplyColorSetting(ref m_ProbingDepthRectangleColor, value, PROBING_DEPTH_RECTANGLE_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfProbingDepthRectangleColor ); }
        }

        public static Color GingivalMarginLineColor 
        {
            get { LoadSettings(false); return m_GingivalMarginLineColor; }
            set { ApplyColorSetting(ref m_GingivalMarginLineColor, value, GINGIVAL_MARGIN_LINE_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfGingivalMarginLineColor ); }
        }
        
        public static Color ClinicalAttachmentLevelLineColor 
        {
            get { LoadSettings(false); return m_ClinicalAttachmentLevelLineColor; }
            set { ApplyColorSetting(ref m_ClinicalAttachmentLevelLineColor, value, CLINICAL_ATTACHMENT_LEVEL_LINE_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfClinicalAttachmentLevelLineColor ); }
        }

        public static Color MucogingivalJunctionLineColor 
        {
            get { LoadSettings(false); return m_MucogingivalJunctionLineColor; }
            set { ApplyColorSetting(ref m_MucogingivalJunctionLineColor, value, MUCOGINGIVAL_JUNCTION_LINE_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfMucogingivalJunctionLineColor ); }
        }

        public static Color BorderColor 
        {
            get { LoadSettings(false); return m_BorderColor; }
            set { ApplyColorSetting(ref m_BorderColor, value, BORDER_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfBorderColor ); }
        }

        public static Color Exam1Color 
        {
            get { LoadSettings(false); return m_Exam1Color; }
            // All five exam colors raise the same csfExamColors flag, so a handler cannot tell
            // from the flag alone which exam's color changed.
            set { ApplyColorSetting(ref m_Exam1Color, value, EXAM_1_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfExamColors ); }
        }

        public static Color Exam2Color 
        {
            get { LoadSettings(false); return m_Exam2Color; }
            set { ApplyColorSetting(ref m_Exam2Color, value, EXAM_2_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfExamColors ); }
        }
        public static Color Exam3Color 
        {
            get { LoadSettings(false); return m_Exam3Color; }
            set { ApplyColorSetting(ref m_Exam3Color, value, EXAM_3_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfExamColors ); }
        }
        public static Color Exam4Color 
        {
            get { LoadSettings(false); return m_Exam4Color; }
            set { ApplyColorSetting(ref m_Exam4Color, value, EXAM_4_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfExamColors ); }
        }
        public static Color Exam5Color 
        {
            get { LoadSettings(false); return m_Exam5Color; }
            set { ApplyColorSetting(ref m_Exam5Color, value, EXAM_5_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfExamColors ); }
        }
        public static Color InnerColor 
        {
            get { LoadSettings(false); return m_innerColor; }
            set { ApplyColorSetting(ref m_innerColor, value, INNER_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfInnerColor ); }
        }
        public static Color GingivaColor 
        {
            get { LoadSettings(false); return m_gingivaColor; }
            set { ApplyColorSetting(ref m_gingivaColor, value, GINGIVA_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfGingivaColor ); }
        }
		public static Color SelectionColor 
        {
            get { LoadSettings(false); return m_selectionColor; }
            set { ApplyColorSetting(ref m_selectionColor, value, SELECTION_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfSelectionColor ); }
        }
		public static Color NumberColor 
        {
            get { LoadSettings(false); return m_numberColor; }
            set { ApplyColorSetting(ref m_numberColor, value, NUMBER_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfNumberColor ); }
        }

        /// <summary>
        /// The property is named PaintTypesColor but uses the PAINT_TYPE_COLOR key and the
        /// m_PaintTypeColor field.
        /// </summary>
        public static Color PaintTypesColor 
        {
            get { LoadSettings(false); return m_PaintTypeColor; }
            set { ApplyColorSetting( ref m_PaintTypeColor, value, PAINT_TYPE_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfPaintTypesColor ); }
        }

        public static Color GingivalLinesLineColor 
        {
            get { LoadSettings(false); return m_GingivalLinesLineColor; }
            set { ApplyColorSetting(ref m_GingivalLinesLineColor, value, GINGIVAL_LINES_LINE_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfGingivalLinesLineColor ); }
        }

        public static Color RedFlagLimitRectangleColor 
        {
            get { LoadSettings(false); return m_RedFlagLimitRectangleColor; }
            set { ApplyColorSetting(ref m_RedFlagLimitRectangleColor, value, RED_FLAG_LIMIT_RECTANGLE_COLOR, Rallato.Perio.Common.EChangedSettingsFlag.csfRedFlagLimitRectangleColor ); }
        }

        /// <summary>
        /// The non-color setters share one pattern: return early if unchanged, write to the store,
        /// update the field, then raise the event.
        /// </summary>
        public static EBackgroundStyle BackgroundStyle 
        {
            get { LoadSettings(false); return m_ebackgroundStyle; }
            set {
                if (m_ebackgroundStyle != value)
                {
                    // The write comes before the field update, so if the write throws, the cached
                    // value keeps its old value and no event is raised.
                    m_AppSettings.WriteAppSettingsInt( PERIOKEY, BACKGROUND_STYLE, (int)value );
                    m_ebackgroundStyle = value;
                    OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfBackgroundStyle));
                }
            }
        }

        public static bool ShowGingivaLines 
        {
            get { LoadSettings(false); return m_showGingivaLines; }
            set
            {
				if (m_showGingivaLines != value) 
				{
					m_AppSettings.WriteAppSettingsBool(PERIOKEY, SHOW_GINGIVALINES, value);
					m_showGingivaLines = value;
					OnAppearanceChanged(new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfShowGingivaLines));
				}
			}
        }

        /// <summary>
        /// Uses the SHOW_LANDR_LEGEND key and raises csfLandRLegends.
        /// </summary>
        public static bool LandRLegends 
        {
            get { LoadSettings(false); return m_LandRLegend; } 
            set
            {
				if (m_LandRLegend != value) 
				{
					m_AppSettings.WriteAppSettingsBool(PERIOKEY, SHOW_LANDR_LEGEND, value);
					m_LandRLegend = value;
					OnAppearanceChanged(new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfLandRLegends));
				}
			}
        }

        /// <summary>
        /// The key and the flag both mention 3D teeth, but the stored value is the EToothSets enum
        /// written as an int.
        /// </summary>
        public static EToothSets TeethSet 
        {
            get { LoadSettings(false); return m_eTeethSet; }
            set { 
                if (m_eTeethSet != value ) { 
                    m_AppSettings.WriteAppSettingsInt( PERIOKEY, TOOTH_SET, (int)value );
                    m_eTeethSet = value;
                    OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfView3DTeeth));
                }
            }
        }

        public static bool RootDirection 
        {
            get { LoadSettings(false); return m_RootDirection; }
            set { 
                if (m_RootDirection != value ) { 
                    m_AppSettings.WriteAppSettingsBool( PERIOKEY, ROOT_DIRECTION, value );
                    m_RootDirection = value;
                    OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfRootDirection));
                }
            }
        }

        /// <summary>
        /// The value is written and announced to listeners, and is reloaded from the store on load.
        /// </summary>
        public static int SelectedPaintTypes 
		{
            get { LoadSettings(false); return m_SelectedPaintTypes; }
            set 
			{
				if (m_SelectedPaintTypes != value) 
				{ 
					m_AppSettings.WriteAppSettingsInt( PERIOKEY, SELECTED_PAINT_TYPES, value );
					m_SelectedPaintTypes = value;
					OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfSelectedPaintTypes));
				}
			}
        }

        public static bool UseProbeDepthWarning 
        {
            get { LoadSettings(false); return m_UseProbeDepthWarning; }
            set 
			{ 
				if (m_UseProbeDepthWarning != value) 
				{
					m_AppSettings.WriteAppSettingsBool(PERIOKEY, USE_PROBE_DEPTH_WARNING, value);
					m_UseProbeDepthWarning = value;
					OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfUseProbeDepthWarning));
				}
			}
        }

        /// <summary>
        /// Paired with UseProbeDepthWarning, which has its own key and flag; setting one leaves the
        /// other untouched.
        /// </summary>
        public static int probeDepthWarning
        {
            get { LoadSettings(false); return m_ProbeDepthWarning; }
            set
			{ 
				if (m_ProbeDepthWarning != value) 
				{
					m_AppSettings.WriteAppSettingsInt(PERIOKEY, PROBE_DEPTH_WARNING, value);
					m_ProbeDepthWarning = value;
					OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfProbeDepthWarning));
				}
			}
        }

        public static bool UseClinicalAttachmentLevelWarning 
		{
            get { LoadSettings(false); return m_UseClinicalAttachmentLevelWarning; }
            set 
			{ 
				if (m_UseClinicalAttachmentLevelWarning != value) 
				{
					m_AppSettings.WriteAppSettingsBool(PERIOKEY, USE_CLINICAL_ATTACHMENT_LEVEL_WARNING, value);
					m_UseClinicalAttachmentLevelWarning = value;
					OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfUseClinicalAttachmentLevelWarning));
				}
			}
        }

		public static int ClinicalAttachmentLevelWarning 
        {
            get { LoadSettings(false); return m_ClinicalAttachmentLevelWarning; }
            set { 
                if (m_ClinicalAttachmentLevelWarning != value ) { 
                    m_AppSettings.WriteAppSettingsInt( PERIOKEY, CLINICAL_ATTACHMENT_LEVEL_WARNING, value );
                    m_ClinicalAttachmentLevelWarning = value;
                    OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfClinicalAttachmentLevelWarning));
                }
            }
        }

        public static bool ShowAllRedFlag 
        {
            get { LoadSettings(false); return m_ShowAllRedFlag; }
            set {
                if (m_ShowAllRedFlag != value)
                {
                    m_AppSettings.WriteAppSettingsBool(PERIOKEY, SHOW_ALL_RED_FLAG, value);
                    m_ShowAllRedFlag = value;
                    OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfShowAllRedFlag));
                }
            }
        }

        /// <summary>
        /// The value is written on change and read back when loading, so it keeps its saved value
        /// across starts.
        /// </summary>
        public static int ExamComparison
        {
            get { LoadSettings(false); return m_ExamComparison; }
            set {
                if (m_ExamComparison != value)
                {
                    m_AppSettings.WriteAppSettingsInt(PERIOKEY, EXAM_COMPARISON, value);
                    m_ExamComparison = value;
                    OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfExamComparison));
                }
            }
        }

		/// <summary>
		/// Follows the same store-and-notify path as ExamComparison with its own key and flag. No
		/// range is enforced, so any int is accepted and persisted.
		/// </summary>
		public static int ExamHistory
		{
			get { LoadSettings(false); return m_ExamHistory; }
			set {
				if (m_ExamHistory != value) 
				{
					m_AppSettings.WriteAppSettingsInt(PERIOKEY, EXAM_HISTORY, value);
					m_ExamHistory = value;
					OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfExamHistory));
				}
			}
		}

        /// <summary>
        /// The default of 255 is kept as a plain int, and the store value is reloaded on load.
        /// </summary>
        public static int SelectedShowMeasurements 
		{
            get { LoadSettings(false); return m_SelectedShowMeasurements; }
            set 
			{
				if (m_SelectedShowMeasurements != value) 
				{ 
					m_AppSettings.WriteAppSettingsInt( PERIOKEY, SELECTED_SHOW_MEASUREMENTS, value );
					m_SelectedShowMeasurements = value;
					OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfSelectedShowMeasurements));
				}
			}
        }

        /// <summary>
        /// Raises csfNumberSystem on change. Until a value is stored, the getter returns the enum's
        /// zero value.
        /// </summary>
        public static UIToothNumberingSystem NumberSystem 
        {
            get { LoadSettings(false); return m_eNumberSystem; }
            set { 
                if (m_eNumberSystem != value ) 
				{ 
                    m_AppSettings.WriteAppSettingsInt( "General", TOOTH_NSYSTEM, (int)value );
                    m_eNumberSystem = value;
                    OnAppearanceChanged( new PerioAppearanceEventArgs(Rallato.Perio.Common.EChangedSettingsFlag.csfNumberSystem));
                }
            }
        }

        /// <summary>
        /// The != operator on strings compares their contents, so assigning an equal string does
        /// not write or raise an event.
        /// </summary>
        public static string PrintDirectory 
        {
            get { LoadSettings(false); return m_PrintDirectory; }
            set { 
                if (m_PrintDirectory != value ) { 
                    // The write goes to section "Print", the same section the load reads. The key
                    // path also already begins with "Print\".
                    m_AppSettings.WriteAppSettingsString( "Print", PRINT_DIRECTORY, value );
                    m_PrintDirectory = value;
                    OnAppearanceChanged( new PerioAppearanceEventArgs( Rallato.Perio.Common.EChangedSettingsFlag.csfPrintDirectory) );
                }
            }
        }
        #endregion        
        
        #region Event Logic
        /// <summary>
        /// Custom accessors that forward to the static delegate. Handlers stay registered for the
        /// life of the process unless they are removed.
        /// </summary>
        public static event PerioAppearanceEventHandler AppearanceChanged 
        {
            add { onAppearanceChanged += value; }
            remove { onAppearanceChanged -= value; }
        }

        /// <summary>
        /// Handlers run synchronously inside the property setter, after the new value has been
        /// stored. An exception thrown by a handler propagates out of the setter, and any handlers
        /// after it in the list do not run.
        /// </summary>
        protected static void OnAppearanceChanged(PerioAppearanceEventArgs e) 
        {
            if (onAppearanceChanged != null) {
                onAppearanceChanged(e);
            }
        }
        #endregion
    }
}
