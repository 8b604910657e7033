/*
 * Holds the chart's visual settings: display toggles, probing-depth and clinical-attachment
 * red-flag limits, a paint-type bit mask, a theme name and type, and three colour groups for data
 * entry, graphical chart and exam comparison. VisualPreferences creates one object of each group
 * in its constructor. SetColor and GetColor route each ColorPreference value they handle to one
 * property on one of those groups. DataEntryPreferences and GraphicalChartPreferences keep plain
 * colour fields with fixed defaults, and the data-entry class also derives dimmed colours for
 * older exams from two of them. The XMLDocument and XMLSingleNodeAttribute strings give each class
 * and property a node name for the XML engine.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using Rallato.Common.Interfaces.Settings;
using Rallato.Perio.Common;
using Rallato.XMLEngine;

namespace Rallato.Perio.Preferences
{
    /// <summary>
    /// Top-level settings object that does not store colours itself. SetColor and GetColor only
    /// reach whichever group objects DataEntryPrefs, GraphicalChartPrefs and ExamComparisonPrefs
    /// hold at the moment of the call.
    /// </summary>
    [Serializable]
    [XMLDocument("VisualPref")]
    public class VisualPreferences : IVisualPreferences, ITheme
	{
		#region Member Variables

		private bool m_TeethPointSameDirection = false;
		private EToothSets m_ToothStyle = EToothSets.Sets_National;

		/// <summary>
		/// Read and written only through AppSettings; unlike most properties here it carries no
		/// XMLSingleNodeAttribute.
		/// </summary>
		private IAppSettings m_AppSettings;

		private IVisualDisplayOptions measurements;
		/// <summary>
		/// The constructor creates these three groups, and their property setters can replace them.
		/// SetColor and GetColor dereference them directly, so none may be null when a colour of
		/// its group is read or written.
		/// </summary>
		private IExamComparisonPreferences examComparisonPref;
		private IGraphicalChartPreferences graphicalChartPref;
		private IDataEntryPreferences dataEntryPref;

		#endregion Member Variables

        // Themes & Colors
		#region Theme Settings

        private EThemeType m_eType = EThemeType.Default;
        private string m_ThemeName = "";

		#endregion Theme Settings

		#region Options

		private bool m_GradientOnBackground = true;
		private bool m_ShowGingivaLines = true;
        private bool m_ShowLeftRightLegend = true;
        private bool m_HasProbingDepthRedFlagLimit = true;
        private bool m_ShowEntireMeasurementInRedFlagColor = true;
        private bool m_HasClinicalAttachmentLevelRedFlagLimit = true;
        /// <summary>
        /// Bit mask with one bit per shown PaintType, read by GetShowPaintType and changed by
        /// SetShowPaintType or the PaintTypes setter. 8388607 is 2^23 - 1, so the low 23 bits start
        /// set and any flag within them starts shown.
        /// </summary>
        public int m_PaintTypes = 8388607;
		/// <summary>
		/// Field initializers run before the constructor body, and the constructor then assigns 4
		/// to both red-flag limits and false to ShowEntireMeasurementInRedFlagColor. A new object
		/// therefore ends up with those values rather than the 5, 6 and true written here.
		/// </summary>
		private int m_ProbingDepthRedFlagLimit = 5;
        private int m_ClinicalAttachmentLevelRedFlagLimit = 6;

		#endregion Options

		#region Constructor
		/// <summary>
		/// Create the settings.
		/// </summary>
		public VisualPreferences()
		{
			// The DataEntryPreferences and GraphicalChartPreferences constructors fill in their
			// own default colours, so GetColor returns those defaults until SetColor or a replaced
			// group changes them.
			examComparisonPref		= new ExamComparisonPreferences();
			graphicalChartPref		= new GraphicalChartPreferences();
			dataEntryPref			= new DataEntryPreferences();

            // Set general options
            m_PaintTypes                                = 8388607;
            m_GradientOnBackground                      = true;
            m_ShowGingivaLines                          = true;
            m_ShowLeftRightLegend                       = true;
            m_ToothStyle								= EToothSets.Sets_National;
            m_TeethPointSameDirection					= false;
            m_HasProbingDepthRedFlagLimit		        = true;
            m_ProbingDepthRedFlagLimit					= 4;
            m_ShowEntireMeasurementInRedFlagColor       = false;
            m_HasClinicalAttachmentLevelRedFlagLimit	= true;
            m_ClinicalAttachmentLevelRedFlagLimit		= 4;
            
            // default theme info
            m_ThemeName = "Blue Haven (Default)";
            // Replaces the Default value from the field initializer, so a new object reports
            // Blue_Haven alongside the theme name set just above.
            this.ThemeType = EThemeType.Blue_Haven;
		}
		#endregion Constructor

		#region UpdatingControl Members
        public void EndUpdate()
        {
        }

        public void Commit()
        { // in case someone was going to wait to do specific changes...
        }

        public void BeginUpdate()
        {
        }
        #endregion UpdatingControl Members

		/// <summary>
		/// Adds or removes the bits of whichPaintType in m_PaintTypes without touching other bits.
		/// For a flag of value 4 and a mask of 8388607, clearing gives 8388603 and setting again
		/// gives back 8388607. Setting an already set bit, or clearing an unset one, leaves the
		/// mask unchanged.
		/// </summary>
		public void SetShowPaintType( PaintType whichPaintType, bool showIt )
		{
			if( showIt )
			{
				m_PaintTypes |= (int)whichPaintType;
			}
			else
			{
				m_PaintTypes &= ~((int)whichPaintType);
			}
		}

		#region IVisualPreferences Interface Members

		public IVisualDisplayOptions Measurements
		{
			get {return measurements;}
		}

		[XMLSingleNodeAttribute( "PDRedFlagLimit" )]
		public int ProbingDepthRedFlagLimit
		{
			get {return m_ProbingDepthRedFlagLimit;}

			set {m_ProbingDepthRedFlagLimit = value;}
		}
		/// <summary>How far the data-entry numbers are moved down in the data view, in pixels.</summary>
		public int DataLineOffset
		{
			get { return m_DataLineOffset; }
			set { m_DataLineOffset = value; }
		}
		/// <summary>
		/// Unlike the neighbouring properties it has no XML node attribute, and the constructor
		/// does not assign it, so it starts at 0.
		/// </summary>
		private int m_DataLineOffset;


		[XMLSingleNodeAttribute( "showGingivalLines" )]
		public bool ShowGingivaLines
		{
			get {return m_ShowGingivaLines;}
			set {m_ShowGingivaLines = value;}
		}

        [XMLSingleNodeAttribute("showLRLegend")]
        public bool ShowLeftRightLegend
        {
            get { return m_ShowLeftRightLegend; }
            set { m_ShowLeftRightLegend = value; }
        }

		[XMLSingleNodeAttribute( "useGradient" )]
		public bool GradientOnBackground
		{
			get {return m_GradientOnBackground;}
			set {m_GradientOnBackground = value;}
		}

		[XMLSingleNodeAttribute( "toothStyle" )]
		public EToothSets ToothStyle
		{
			get {return m_ToothStyle;}
			set {m_ToothStyle = value;}
		}

		[XMLSingleNodeAttribute( "CALRedFlag" )]
		public int ClinicalAttachmentLevelRedFlagLimit
		{
			get {return m_ClinicalAttachmentLevelRedFlagLimit;}

			set {m_ClinicalAttachmentLevelRedFlagLimit = value;}
		}

		[XMLSingleNodeAttribute( "useCALRedFlag" )]
		public bool HasClinicalAttachmentLevelRedFlagLimit
		{
			get {return m_HasClinicalAttachmentLevelRedFlagLimit;}
			set {m_HasClinicalAttachmentLevelRedFlagLimit = value;}
		}

		[XMLSingleNodeAttribute( "usePDRedFlag" )]
		public bool HasProbingDepthRedFlagLimit
		{
			get {return m_HasProbingDepthRedFlagLimit;}
			set {m_HasProbingDepthRedFlagLimit = value;}
		}

		[XMLSingleNodeAttribute( "Title" )]
		public string ThemeName
		{
			get {return m_ThemeName;}
			set {m_ThemeName = value;}
		}

		[XMLSingleNodeAttribute( "ThemeType" )]
		public EThemeType ThemeType
		{
			get {return m_eType;}
			set {m_eType = value;}
		}

		/// <summary>
		/// Replacing this group also moves where SetColor and GetColor read and write both the
		/// data-entry colours and the general background pair.
		/// </summary>
		[XMLSingleNodeAttribute( "DEPrefs" )]
		public IDataEntryPreferences DataEntryPrefs
		{
			get {return dataEntryPref;}
			set {dataEntryPref = value;}
		}

		[XMLSingleNodeAttribute( "GCPrefs" )]
		public IGraphicalChartPreferences GraphicalChartPrefs
		{
			get {return graphicalChartPref;}
			set {graphicalChartPref = value;}
		}

		[XMLSingleNodeAttribute( "ECPrefs" )]
		public IExamComparisonPreferences ExamComparisonPrefs
		{
			get {return examComparisonPref;}
			set {examComparisonPref = value;}
		}

		/// <summary>
		/// Assigning here replaces the whole mask at once, overwriting any bits set earlier through
		/// SetShowPaintType.
		/// </summary>
		[XMLSingleNodeAttribute( "paintTypes" )]
		public int PaintTypes
		{
			get {return m_PaintTypes;}
			set {m_PaintTypes = value;}
		}
		#endregion IVisualPreferences Interface Members

		#region IAnalyzerSettings2 Interface Members
		public IAppSettings AppSettings
		{
			get {return m_AppSettings;}
			set {m_AppSettings = value;}
		}
		#endregion IAnalyzerSettings2 Interface Members

		#region INONPERSISTED Interface Members

		[XMLSingleNodeAttribute( "TeethDirection" )]
		public bool TeethPointSameDirection
		{
			get { return m_TeethPointSameDirection; }
			set { m_TeethPointSameDirection = value; }
		}

		[XMLSingleNodeAttribute( "EntireRed" )]
		public bool ShowEntireMeasurementInRedFlagColor
		{
			get {return m_ShowEntireMeasurementInRedFlagColor;}
			set {m_ShowEntireMeasurementInRedFlagColor = value; }
		}

		#endregion INONPERSISTED Interface Members
        
		#region IColorsPreferences

		/// <summary>
		/// Returns true when any bit of whichPaintType is also set in m_PaintTypes. With a mask of
		/// 8388603, a flag of value 4 ANDs to 0 and gives false. A flag of value 6 ANDs to 2 and
		/// gives true, because only part of a multi-bit flag needs to be set.
		/// </summary>
		public bool GetShowPaintType( PaintType whichPaintType )
		{
			return ( ((int)whichPaintType & m_PaintTypes) > 0 );
		}

		/// <summary>
		/// Writes color into the single group property that whichColor names: the data-entry and
		/// general background values go to dataEntryPref, CP_GC values to graphicalChartPref, and
		/// CP_EC values to examComparisonPref. The mapping must stay in step with GetColor so a
		/// written value reads back from the same property.
		/// </summary>
		public void SetColor( ColorPreference whichColor, Color color )
		{
			switch( whichColor )
			{
				// General backgrounds have no storage of their own. They are kept on the
				// data-entry group's IGraphPreferences colours, while the chart and
				// exam-comparison groups have separate background pairs further down.
				case ColorPreference.CP_GeneralBackgroundStart:
					dataEntryPref.BackgroundStartColor = color;
					break;
				case ColorPreference.CP_GeneralBackgroundEnd:
					dataEntryPref.BackgroundEndColor = color;
					break;
				case ColorPreference.CP_DEBackgroundStart:
					dataEntryPref.DE_DataBackgroundStartColor = color;
					break;
				case ColorPreference.CP_DEBackgroundEnd:
					dataEntryPref.DE_DataBackgroundEndColor = color;
					break;
				case ColorPreference.CP_DEToothNumbers:
					dataEntryPref.ToothNumbersColor = color;
					break;
				case ColorPreference.CP_DEMeasurements:
					dataEntryPref.DE_DataLabelColor = color;
					break;
				case ColorPreference.CP_DEData:
					dataEntryPref.DE_DataColor = color;
					break;
				case ColorPreference.CP_DERedFlag:
					dataEntryPref.DE_RedFlagColor = color;
					break;
				case ColorPreference.CP_DESelectedData:
					dataEntryPref.DE_SelectedDataColor = color;
					break;
				case ColorPreference.CP_DESelectedFocus:
					dataEntryPref.DE_SelectedFocusColor = color;
					break;
				case ColorPreference.CP_GCRedFlag:
					graphicalChartPref.GC_RedFlagColor = color;
					break;
				case ColorPreference.CP_GCProbingDepth:
					graphicalChartPref.GC_PDColor = color;
					break;
				case ColorPreference.CP_GCCAMGJ:
					graphicalChartPref.GC_MGJColor = color;
					break;
				case ColorPreference.CP_GCClinicalAttachmentLevel:
					graphicalChartPref.GC_CALColor = color;
					break;
				case ColorPreference.CP_GCGingivaMargin:
					graphicalChartPref.GC_GMColor = color;
					break;
				case ColorPreference.CP_GCPaintTypes:
					graphicalChartPref.GC_PaintTypesColor = color;
					break;
				case ColorPreference.CP_GCZooming:
					graphicalChartPref.GC_ZoomingColor = color;
					break;
				case ColorPreference.CP_GCToothNumbers:
					graphicalChartPref.ToothNumbersColor = color;
					break;
				case ColorPreference.CP_GCGingivaLines:
					graphicalChartPref.GC_GingivaLinesColor = color;
					break;
				case ColorPreference.CP_GCDataText:
					graphicalChartPref.GC_DataTextColor = color;
					break;
				case ColorPreference.CP_GCDataBackground:
					graphicalChartPref.GC_DataBackgroundColor = color;
					break;
				case ColorPreference.CP_GCBackgroundEnd:
					graphicalChartPref.BackgroundEndColor = color;
					break;
				case ColorPreference.CP_GCBackgroundStart:
					graphicalChartPref.BackgroundStartColor = color;
					break;
				case ColorPreference.CP_ECBarFifth:
					examComparisonPref.EC_FifthColor = color;
					break;
				case ColorPreference.CP_ECBarFourth:
					examComparisonPref.EC_FourthColor = color;
					break;
				case ColorPreference.CP_ECBarThird:
					examComparisonPref.EC_ThirdColor = color;
					break;
				case ColorPreference.CP_ECBarSecond:
					examComparisonPref.EC_SecondColor = color;
					break;
				case ColorPreference.CP_ECBarFirst:
					examComparisonPref.EC_FirstColor = color;
					break;
				case ColorPreference.CP_ECMGJ:
					examComparisonPref.EC_MGJColor = color;
					break;
				case ColorPreference.CP_ECRedFlag:
					examComparisonPref.EC_RedFlagColor = color;
					break;
				case ColorPreference.CP_ECData:
					examComparisonPref.EC_DataColor = color;
					break;
				case ColorPreference.CP_ECDataLabels:
					examComparisonPref.EC_DataLabelsColor = color;
					break;
				case ColorPreference.CP_ECToothNumbers:
					examComparisonPref.ToothNumbersColor = color;
					break;
				case ColorPreference.CP_ECGingivaLines:
					examComparisonPref.EC_GingivaLinesColor = color;
					break;
				case ColorPreference.CP_ECCellBackgroundEnd:
					examComparisonPref.EC_CellBackgroundEndColor = color;
					break;
				case ColorPreference.CP_ECCellBackgroundStart:
					examComparisonPref.EC_CellBackgroundStartColor = color;
					break;
				case ColorPreference.CP_ECBackgroundEnd:
					examComparisonPref.BackgroundEndColor = color;
					break;
				case ColorPreference.CP_ECBackgroundStart:
					examComparisonPref.BackgroundStartColor = color;
					break;
				// Debug.Assert fires only in debug builds. In a release build an unhandled value
				// reaches break and the call changes nothing.
				default:
				{
					Debug.Assert( false );
				}
				break;
			}
		}

		/// <summary>
		/// Reads each value from the same group property that SetColor writes for it, so the two
		/// switches must list matching pairs.
		/// </summary>
		public Color GetColor( ColorPreference whichColor )
		{
			switch( whichColor )
			{
				case ColorPreference.CP_GeneralBackgroundStart:
					return dataEntryPref.BackgroundStartColor;
				case ColorPreference.CP_GeneralBackgroundEnd:
					return dataEntryPref.BackgroundEndColor;
				case ColorPreference.CP_DEBackgroundStart:
					return dataEntryPref.DE_DataBackgroundStartColor;
				case ColorPreference.CP_DEBackgroundEnd:
					return dataEntryPref.DE_DataBackgroundEndColor;
				case ColorPreference.CP_DEToothNumbers:
					return dataEntryPref.ToothNumbersColor;
				case ColorPreference.CP_DEMeasurements:
					return dataEntryPref.DE_DataLabelColor;
				case ColorPreference.CP_DEData:
					return dataEntryPref.DE_DataColor;
				case ColorPreference.CP_DERedFlag:
					return dataEntryPref.DE_RedFlagColor;
				case ColorPreference.CP_DESelectedData:
					return dataEntryPref.DE_SelectedDataColor;
				case ColorPreference.CP_DESelectedFocus:
					return dataEntryPref.DE_SelectedFocusColor;
				case ColorPreference.CP_GCRedFlag:
					return graphicalChartPref.GC_RedFlagColor;
				case ColorPreference.CP_GCProbingDepth:
					return graphicalChartPref.GC_PDColor;
				case ColorPreference.CP_GCCAMGJ:
					return graphicalChartPref.GC_MGJColor;
				case ColorPreference.CP_GCClinicalAttachmentLevel:
					return graphicalChartPref.GC_CALColor;
				case ColorPreference.CP_GCGingivaMargin:
					return graphicalChartPref.GC_GMColor;
				case ColorPreference.CP_GCPaintTypes:
					return graphicalChartPref.GC_PaintTypesColor;
				case ColorPreference.CP_GCZooming:
					return graphicalChartPref.GC_ZoomingColor;
				case ColorPreference.CP_GCToothNumbers:
					return graphicalChartPref.ToothNumbersColor;
				case ColorPreference.CP_GCGingivaLines:
					return graphicalChartPref.GC_GingivaLinesColor;
				case ColorPreference.CP_GCDataText:
					return graphicalChartPref.GC_DataTextColor;
				case ColorPreference.CP_GCDataBackground:
					return graphicalChartPref.GC_DataBackgroundColor;
				case ColorPreference.CP_GCBackgroundEnd:
					return graphicalChartPref.BackgroundEndColor;
				case ColorPreference.CP_GCBackgroundStart:
					return graphicalChartPref.BackgroundStartColor;
				case ColorPreference.CP_ECBarFifth:
					return examComparisonPref.EC_FifthColor;
				case ColorPreference.CP_ECBarFourth:
					return examComparisonPref.EC_FourthColor;
				case ColorPreference.CP_ECBarThird:
					return examComparisonPref.EC_ThirdColor;
				case ColorPreference.CP_ECBarSecond:
					return examComparisonPref.EC_SecondColor;
				case ColorPreference.CP_ECBarFirst:
					return examComparisonPref.EC_FirstColor;
				case ColorPreference.CP_ECMGJ:
					return examComparisonPref.EC_MGJColor;
				case ColorPreference.CP_ECRedFlag:
					return examComparisonPref.EC_RedFlagColor;
				case ColorPreference.CP_ECData:
					return examComparisonPref.EC_DataColor;
				case ColorPreference.CP_ECDataLabels:
					return examComparisonPref.EC_DataLabelsColor;
				case ColorPreference.CP_ECToothNumbers:
					return examComparisonPref.ToothNumbersColor;
				case ColorPreference.CP_ECGingivaLines:
					return examComparisonPref.EC_GingivaLinesColor;
				case ColorPreference.CP_ECCellBackgroundEnd:
					return examComparisonPref.EC_CellBackgroundEndColor;
				case ColorPreference.CP_ECCellBackgroundStart:
					return examComparisonPref.EC_CellBackgroundStartColor;
				case ColorPreference.CP_ECBackgroundEnd:
					return examComparisonPref.BackgroundEndColor;
				case ColorPreference.CP_ECBackgroundStart:
					return examComparisonPref.BackgroundStartColor;
				// Unhandled values assert in debug builds and otherwise fall through to the
				// Color.Black return below, so the caller always receives a colour.
				default:
				{
					Debug.Assert( false );
				}
				break;
			}

			return Color.Black;
		}

		#endregion IColorsPreferences
		/// <summary>
		/// Lookup table for non-USA numbering, indexed by internal tooth number; the leading 0 pads
		/// index 0 so internal tooth 1 reads 18. It has 33 entries, so valid indexes are 0 through
		/// 32.
		/// </summary>
		byte[] _internationalToothNumbers = { 
												   0, // sets us offset to #18
												   18, 
												   17, 	16, 	15, 	14, 	13, 	12, 	11, 
				21, 22, 23, 24, 	25, 	26, 	27, 	28,
				38, 37, 36, 35, 	34, 	33, 	32, 	31,
												   41, 
				42, 43, 44, 45, 	46, 	47, 	48
										   };
		/// <summary>
		/// For UNT_USA the internal number comes back unchanged as text, so 5 gives "5"; every
		/// other numbering system goes through the table, so 1 gives "18". For those other systems,
		/// an internal number outside 0 to 32 makes the array index throw IndexOutOfRangeException,
		/// while UNT_USA accepts any int.
		/// </summary>
		public string GetToothNum( int internalToothNum, UIToothNumberingSystem numberingSystem )
		{
			if( numberingSystem == UIToothNumberingSystem.UNT_USA )
			{
				return internalToothNum.ToString();
			}
			else
			{
				return _internationalToothNumbers[ internalToothNum ].ToString();
			}
		}

	}

	/// <summary>
	/// Data-entry colour group. It also holds the general background pair exposed through
	/// IGraphPreferences, which VisualPreferences uses for the CP_GeneralBackground values.
	/// </summary>
	[Serializable]
	[XMLDocument("DEPrefsDoc")]
	public class DataEntryPreferences : IDataEntryPreferences, IGraphPreferences
	{
		#region Member Variables

		private Color de_backgroundStartColor;
		private Color de_backgroundEndColor;

		private Color de_dataBackgroundStartColor;
		private Color de_dataBackgroundEndColor;

		private Color de_toothNumbersColor;
		private Color de_dataLabelColor;
		private Color de_dataColor;

		private Color de_redFlagColor;

		private Color de_selectedDataColor;
		private Color de_selectedFocusColor;

		#endregion Member Variables

		#region Constructor
		/// <summary>
		/// The general background defaults here are the same two blues the chart group starts with,
		/// so both views match until one is changed.
		/// </summary>
		public DataEntryPreferences()
		{
			de_backgroundStartColor				= Color.FromArgb(38,59,135); // blue
			de_backgroundEndColor					= Color.FromArgb(11,23,64);  // very dark blue

			de_dataBackgroundStartColor			= Color.FromArgb(100,122,198); // dusty blue
			de_dataBackgroundEndColor				= Color.FromArgb(38,48,84);    // dark dusty blue

			de_toothNumbersColor					= Color.FromArgb(75,174,235); // tealish
			de_dataLabelColor						= Color.FromArgb(255,255,255); // white
			de_dataColor							= Color.FromArgb(255,255,255); // white

			de_redFlagColor						= Color.FromArgb(255,69,0); // orange red
         de_selectedDataColor					= Color.FromArgb(0,0,0); // black
         de_selectedFocusColor				= Color.FromArgb(255,216,79); // cadium yellow
		}
		#endregion Constructor

		#region IDataEntryEntryPreferences Interface Members

		[XMLSingleNodeAttribute( "deDataLabelClr" )]
		public Color DE_DataLabelColor
		{
			get {return de_dataLabelColor;}
			set {de_dataLabelColor = value;}
		}

		[XMLSingleNodeAttribute( "deSelectedDataClr" )]
		public Color DE_SelectedDataColor
		{
			get {return de_selectedDataColor;}
			set {de_selectedDataColor = value;}
		}

		[XMLSingleNodeAttribute( "deRedFlagClr" )]
		public Color DE_RedFlagColor
		{
			get {return de_redFlagColor;}
			set {de_redFlagColor = value;}
		}

		/// <summary>
		/// Derived on each read from DE_RedFlagColor, so it has no field or XML node and follows
		/// any change to the red-flag colour. Only brightness moves; alpha, hue and saturation are
		/// kept. The default orange red (255,69,0) has brightness (255 + 0) / 2 / 255 = 0.5, takes
		/// the else branch and becomes 0.5 / 1.625, about 0.31.
		/// </summary>
		public Color DE_RedFlagForOldExamColor
		{
			get
			{ 
				Color clr = DE_RedFlagColor; // always base off of DEColor (and not hard-code it)
				float fBrightness = clr.GetBrightness();

				// Both branches keep the result between 0.5 / 1.625 (about 0.31) and 1 / 1.625
				// (about 0.62). A dark colour of 0.2 becomes 0.8 / 1.625, about 0.49, and a light
				// one of 0.9 becomes 0.9 / 1.625, about 0.55.
				if( fBrightness < 0.5 )
				{
					fBrightness = (1-fBrightness)/1.625f; // inverse up a little, if it's dark to begin with
				}
				else
				{
					fBrightness = fBrightness/1.625f; // just darken it a bit
				}

				// ColorFromAhsb receives the original alpha, hue and saturation together with the
				// adjusted brightness.
				return ColorConverter.ColorFromAhsb( clr.A, clr.GetHue(), clr.GetSaturation(), fBrightness );
			}
		}

		[XMLSingleNodeAttribute( "deSelectedFocusClr" )]
		public Color DE_SelectedFocusColor
		{
			get {return de_selectedFocusColor;}
			set {de_selectedFocusColor = value;}
		}

		[XMLSingleNodeAttribute( "deDataBackStartClr" )]
		public Color DE_DataBackgroundStartColor
		{
			get {return de_dataBackgroundStartColor;}
			set {de_dataBackgroundStartColor = value;}
		}

		[XMLSingleNodeAttribute( "deToothNumClr" )]
		public Color ToothNumbersColor
		{
			get {return de_toothNumbersColor;}
			set {de_toothNumbersColor = value;}
		}

		[XMLSingleNodeAttribute( "deDataBackEndClr" )]
		public Color DE_DataBackgroundEndColor
		{
			get {return de_dataBackgroundEndColor;}
			set {de_dataBackgroundEndColor = value;}
		}

		[XMLSingleNodeAttribute( "deDataClr" )]
		public Color DE_DataColor
		{
			get {return de_dataColor;}
			set {de_dataColor = value;}
		}

		/// <summary>
		/// Applies the same brightness rule as DE_RedFlagForOldExamColor, but to DE_DataColor, and
		/// like it has no field or XML node. The default white has brightness 1.0 and becomes 1 /
		/// 1.625, about 0.62.
		/// </summary>
		public Color DE_DataFromOldExamColor
		{
			get
			{ 
				Color clr = DE_DataColor; // always base off of DEColor (and not hard-code it)
				float fBrightness = clr.GetBrightness();

				if( fBrightness < 0.5 )
				{
					fBrightness = (1-fBrightness)/1.625f; // inverse up a little, if it's dark to begin with
				}
				else
				{
					fBrightness = fBrightness/1.625f; // just darken it a bit
				}

				return ColorConverter.ColorFromAhsb( clr.A, clr.GetHue(), clr.GetSaturation(), fBrightness );
			}
		}
		#endregion IDataEntryEntryPreferences Interface Members

		#region IGraphPreferences Interface Members

		[XMLSingleNodeAttribute( "deBackEndClr" )]
		public Color BackgroundEndColor
		{
			get {return de_backgroundEndColor;}
			set {de_backgroundEndColor = value;}
		}

		[XMLSingleNodeAttribute( "deBackStartClr" )]
		public Color BackgroundStartColor
		{
			get {return de_backgroundStartColor;}
			set {de_backgroundStartColor = value;}
		}

		#endregion IGraphPreferences Interface Members
	}

	/// <summary>
	/// Graphical-chart colour group. Its background pair is stored apart from the data-entry pair,
	/// so changing one never changes the other.
	/// </summary>
	[Serializable]
	[XMLDocument("GCPrefsDoc")]
	public class GraphicalChartPreferences : IGraphicalChartPreferences, IGraphPreferences
	{
		#region Member Variables

		private Color gc_RedFlagColor;
		private Color gc_PDColor;
		private Color gc_MGJColor;
		private Color gc_CALColor;
		private Color gc_GMColor;

		private Color gc_PaintTypesColor;
		private Color gc_ZoomingColor;
		private Color gc_ToothNumbersColor;
		private Color gc_GingivaLinesColor;

		private Color gc_DataBackgroundColor;
		private Color gc_BackgroundEndColor;
		private Color gc_BackgroundStartColor;
		private Color gc_DataTextColor;
		#endregion Member Variables

		#region Constructor
		/// <summary>
		/// The MGJ and tooth-number defaults share one teal value, and the red-flag default equals
		/// the data-entry red flag, so each pair looks alike until changed separately.
		/// </summary>
		public GraphicalChartPreferences()
		{
			gc_RedFlagColor			= Color.FromArgb(255,69,0); // orange red
			gc_PDColor					= Color.FromArgb(16,177,0); // kelly green
			gc_MGJColor					= Color.FromArgb(75,174,235); // tealish
			gc_CALColor					= Color.FromArgb(255,218,32); // orange
			gc_GMColor					= Color.FromArgb(105,46,153); // purple

			gc_PaintTypesColor		= Color.Blue;
			gc_ZoomingColor			= Color.White;
			gc_ToothNumbersColor		= Color.FromArgb(75,174,235); // tealish
			gc_GingivaLinesColor		= Color.Black; // black

			gc_DataTextColor			= Color.White;
			gc_DataBackgroundColor	= Color.FromArgb(51,63,101); // dusty blue
			gc_BackgroundEndColor	= Color.FromArgb(11,23,64);  // very dark blue
			gc_BackgroundStartColor	= Color.FromArgb(38,59,135); // blue
		}
		#endregion Constructor

		#region IGraphPreferences Interface Members

		[XMLSingleNodeAttribute( "gcBackStartClr" )]
		public Color BackgroundStartColor
		{
			get {return gc_BackgroundStartColor;}
			set {gc_BackgroundStartColor = value;}
		}

		[XMLSingleNodeAttribute( "gcBackEndClr" )]
		public Color BackgroundEndColor
		{
			get {return gc_BackgroundEndColor;}
			set {gc_BackgroundEndColor = value;}
		}

		[XMLSingleNodeAttribute( "gcDataTextClr" )]
		public Color GC_DataTextColor
		{
			get {return gc_DataTextColor;}
			set {gc_DataTextColor = value;}
		}

		[XMLSingleNodeAttribute( "gcDataBackClr" )]
		public Color GC_DataBackgroundColor
		{
			get {return gc_DataBackgroundColor;}
			set {gc_DataBackgroundColor = value;}
		}

		[XMLSingleNodeAttribute( "gcGingivaLinesClr" )]
		public Color GC_GingivaLinesColor
		{
			get {return gc_GingivaLinesColor;}
			set {gc_GingivaLinesColor = value;}
		}

		[XMLSingleNodeAttribute( "gcToothNumClr" )]
		public Color ToothNumbersColor
		{
			get {return gc_ToothNumbersColor;}
			set {gc_ToothNumbersColor = value;}
		}

		[XMLSingleNodeAttribute( "gcZoomClr" )]
		public Color GC_ZoomingColor
		{
			get {return gc_ZoomingColor;}
			set {gc_ZoomingColor = value;}
		}

		[XMLSingleNodeAttribute( "gcPaintTypesClr" )]
		public Color GC_PaintTypesColor
		{
			get {return gc_PaintTypesColor;}
			set {gc_PaintTypesColor = value;}
		}
		#endregion IGraphPreferences Interface Members

		#region IGraphicalChartPreferences Interface Members

		[XMLSingleNodeAttribute( "gcGMClr" )]
		public Color GC_GMColor
		{
			get {return gc_GMColor;}
			set {gc_GMColor = value;}
		}

		[XMLSingleNodeAttribute( "gcCALClr" )]
		public Color GC_CALColor
		{
			get {return gc_CALColor;}
			set {gc_CALColor = value;}
		}

		[XMLSingleNodeAttribute( "gcMGJClr" )]
		public Color GC_MGJColor
		{
			get {return gc_MGJColor;}
			set {gc_MGJColor = value;}
		}

		[XMLSingleNodeAttribute( "gcPDClr" )]
		public Color GC_PDColor
		{
			get {return gc_PDColor;}
			set {gc_PDColor = value;}
		}

		[XMLSingleNodeAttribute( "gcRedFlagClr" )]
		public Color GC_RedFlagColor
		{
			get {return gc_RedFlagColor;}
			set {gc_RedFlagColor = value;}
		}
		#endregion IGraphicalChartPreferences Interface Members
	}
}
