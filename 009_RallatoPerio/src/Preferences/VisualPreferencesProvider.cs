/*
 * Wraps one IVisualPreferences object and exposes its settings through the
 * IVisualPreferencesProvider interface. Whenever a setting property or the whole preferences
 * object is assigned, it raises VisualPreferenceChanged. Scalar properties forward to the wrapped
 * object. GetColor and SetColor map each ColorPreference value onto a color property of the data
 * entry, graphical chart or exam comparison sub-preferences. Changes made through SetColor and
 * SetShowPaintType raise no event, so listeners hear only about property assignments. Replacing
 * the wrapped object through VisualPreferences sends every later read and write to the new
 * instance.
 */
using Rallato.Perio.Common;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Perio.Preferences
{
	public class VisualPreferencesProvider : IVisualPreferencesProvider 
	{
		/// <summary>
		/// Every property and method below goes through this reference, so it must be non-null. Its
		/// sub-preference objects must also be non-null before GetColor or SetColor reach into
		/// them.
		/// </summary>
		private IVisualPreferences _vp;
		private static bool Run_Once;
		public VisualPreferencesProvider()
		{
			Run_Once = true;
			// A fresh VisualPreferences makes the provider usable before any caller assigns
			// VisualPreferences. The constructor does not call OnVPChanged, so no event is raised
			// here.
			_vp = new Rallato.Perio.Preferences.VisualPreferences();
		}
		#region IVisualPreferencesProvider Members

		/// <summary>
		/// Assigning a sub-preference object replaces the reference held by the wrapped preferences
		/// and always raises the change event. Later GetColor and SetColor calls for that group use
		/// the new object.
		/// </summary>
		public IDataEntryPreferences DataEntryPref {
			get { return _vp.DataEntryPrefs; }
			set { _vp.DataEntryPrefs = value; OnVPChanged();}
		}

		public IGraphicalChartPreferences GraphicalChartPref {
			get { return _vp.GraphicalChartPrefs; }
			set { _vp.GraphicalChartPrefs = value; OnVPChanged();}
		}

		public IExamComparisonPreferences ExamComparisonPref {
			get { return _vp.ExamComparisonPrefs; }
			set { _vp.ExamComparisonPrefs = value; OnVPChanged();}
		}

		public int PaintTypes {
			get { return _vp.PaintTypes; }
			// The comparison skips only the redundant assignment. OnVPChanged sits outside the if,
			// so assigning the current value still notifies listeners: setting PaintTypes to 3
			// when it is already 3 raises the event once. The setters below follow the same
			// pattern.
			set { if (_vp.PaintTypes != value) {
					_vp.PaintTypes = value;
				}
				OnVPChanged();
			
			}
		}

		public bool GradientOnBackground {
			get { return _vp.GradientOnBackground; }
			set { if  (_vp.GradientOnBackground != value) {
					_vp.GradientOnBackground = value;
				}
				OnVPChanged();
			}
		}

		public bool ShowGingivaLines {
			get { return _vp.ShowGingivaLines; }
			set { if (_vp.ShowGingivaLines != value) {
					_vp.ShowGingivaLines = value;
				}
				OnVPChanged();
			}
		}

		public bool ShowLeftRightLegend {
			get { return _vp.ShowLeftRightLegend; }
			set { if (_vp.ShowLeftRightLegend != value) {
					_vp.ShowLeftRightLegend = value;
				}
				OnVPChanged();
			}
		}

		public EToothSets ToothStyle {
			get { return _vp.ToothStyle; }
			set {if (_vp.ToothStyle != value) {
					_vp.ToothStyle = value;
				}
				OnVPChanged();
			}
		}

		public bool TeethPointSameDirection {
			get { return _vp.TeethPointSameDirection; }
			set {if (_vp.TeethPointSameDirection != value) {
					_vp.TeethPointSameDirection = value;
				}
				OnVPChanged();
			}
		}

		/// <summary>
		/// The Has... flag and its limit value are separate settings, and each raises its own
		/// event. Setting both, for example to true and 5, fires the event twice.
		/// </summary>
		public bool HasProbingDepthRedFlagLimit {
			get { return _vp.HasProbingDepthRedFlagLimit; }
			set {if (_vp.HasProbingDepthRedFlagLimit != value) {
					_vp.HasProbingDepthRedFlagLimit = value;
				}
				OnVPChanged();
			}
	
		}

		public int ProbingDepthRedFlagLimit {
			get { return _vp.ProbingDepthRedFlagLimit; }
			set { if (_vp.ProbingDepthRedFlagLimit != value) {
					_vp.ProbingDepthRedFlagLimit = value;
				}
				OnVPChanged();
			}
		}

		public bool ShowEntireMeasurementInRedFlagColor {
			get { return _vp.ShowEntireMeasurementInRedFlagColor; }
			set { if (_vp.ShowEntireMeasurementInRedFlagColor!= value) {
					_vp.ShowEntireMeasurementInRedFlagColor = value;
				}
				OnVPChanged();
			}
		}
		public bool HasClinicalAttachmentLevelRedFlagLimit {
			get { return _vp.HasClinicalAttachmentLevelRedFlagLimit; }
			set {if (_vp.HasClinicalAttachmentLevelRedFlagLimit != value) {
					_vp.HasClinicalAttachmentLevelRedFlagLimit = value;
				}
				OnVPChanged();
			}
		}

		public int ClinicalAttachmentLevelRedFlagLimit {
			get { return _vp.ClinicalAttachmentLevelRedFlagLimit; }
			set { if (_vp.ClinicalAttachmentLevelRedFlagLimit != value) {
					_vp.ClinicalAttachmentLevelRedFlagLimit = value;
				}
				OnVPChanged();
			}
		}

		/// <summary>
		/// On an interface type, != compares references. Assigning a different object with equal
		/// contents therefore still replaces the stored one, and the event fires either way.
		/// </summary>
		public IAppSettings AppSettings {
			get { return _vp.AppSettings; }
			set { if (_vp.AppSettings != value) {
					_vp.AppSettings = value;
				}
				OnVPChanged();
			}
		}

		/// <summary>
		/// Each ColorPreference value selects one property on one of the three sub-preference
		/// groups, matching the DE, GC and EC prefixes of the enum names. A value with no case
		/// falls to the default and returns Color.Black instead of throwing, so any value not
		/// listed yields black.
		/// </summary>
		public Color GetColor(ColorPreference whichColor) {
			switch (whichColor) {
				case ColorPreference.DEBackgroundStart: return _vp.DataEntryPrefs.BackgroundStartColor;
				case ColorPreference.DEBackgroundEnd: return _vp.DataEntryPrefs.BackgroundEndColor;
				case ColorPreference.DEDataBackgroundStart: return _vp.DataEntryPrefs.DE_DataBackgroundStartColor;
				case ColorPreference.DEDataBackgroundEnd: return _vp.DataEntryPrefs.DE_DataBackgroundEndColor;
				case ColorPreference.DEToothNumber: return _vp.DataEntryPrefs.ToothNumbersColor;
				case ColorPreference.DEDataLabels: return _vp.DataEntryPrefs.DE_DataLabelColor;
				case ColorPreference.DEData: return _vp.DataEntryPrefs.DE_DataColor;
				case ColorPreference.DERedFlag: return _vp.DataEntryPrefs.DE_RedFlagColor;
				case ColorPreference.DESelectedData: return _vp.DataEntryPrefs.DE_SelectedDataColor;
				case ColorPreference.DESelectedFocus: return _vp.DataEntryPrefs.DE_SelectedFocusColor;
				case ColorPreference.GCRedFlag: return _vp.GraphicalChartPrefs.GC_RedFlagColor;
				case ColorPreference.GCPD: return _vp.GraphicalChartPrefs.GC_PDColor;
				case ColorPreference.GCMGJ: return _vp.GraphicalChartPrefs.GC_MGJColor;
				case ColorPreference.GCCAL: return _vp.GraphicalChartPrefs.GC_CALColor;
				case ColorPreference.GCGM: return _vp.GraphicalChartPrefs.GC_GMColor;
				case ColorPreference.GCPaintTypes: return _vp.GraphicalChartPrefs.GC_PaintTypesColor; 
				case ColorPreference.GCZooming: return _vp.GraphicalChartPrefs.GC_ZoomingColor;
				case ColorPreference.GCToothNumber: return _vp.GraphicalChartPrefs.ToothNumbersColor;
				case ColorPreference.GCGingivaLines: return _vp.GraphicalChartPrefs.GC_GingivaLinesColor;
				case ColorPreference.GCDataBackground: return _vp.GraphicalChartPrefs.GC_DataBackgroundColor;
				case ColorPreference.GCBackgroundEnd: return _vp.GraphicalChartPrefs.BackgroundEndColor;
				case ColorPreference.GCBackgroundStart: return _vp.GraphicalChartPrefs.BackgroundStartColor;
                // The five bar values map to EC_FirstColor through EC_FifthColor. Background and
                // tooth number colors use the unprefixed property names.
                case ColorPreference.ECFifthBar: return _vp.ExamComparisonPrefs.EC_FifthColor;
                case ColorPreference.ECFourthBar: return _vp.ExamComparisonPrefs.EC_FourthColor;
                case ColorPreference.ECThirdBar: return _vp.ExamComparisonPrefs.EC_ThirdColor;
                case ColorPreference.ECSecondBar: return _vp.ExamComparisonPrefs.EC_SecondColor;
                case ColorPreference.ECFirstBar: return _vp.ExamComparisonPrefs.EC_FirstColor;
                case ColorPreference.ECRedFlag: return _vp.ExamComparisonPrefs.EC_RedFlagColor;
                case ColorPreference.ECData: return _vp.ExamComparisonPrefs.EC_DataColor;
                case ColorPreference.ECDataLabels: return _vp.ExamComparisonPrefs.EC_DataLabelsColor;
                case ColorPreference.ECToothNumbers: return _vp.ExamComparisonPrefs.ToothNumbersColor;
                case ColorPreference.ECGingivaLines: return _vp.ExamComparisonPrefs.EC_GingivaLinesColor;
                case ColorPreference.ECCellBackgroundEnd: return _vp.ExamComparisonPrefs.EC_CellBackgroundEndColor;
                case ColorPreference.ECCellBackgroundStart: return _vp.ExamComparisonPrefs.EC_CellBackgroundStartColor;
                case ColorPreference.ECBackgroundEnd: return _vp.ExamComparisonPrefs.BackgroundEndColor;
                case ColorPreference.ECBackgroundStart: return _vp.ExamComparisonPrefs.BackgroundStartColor;
				default: return (Color.Black);
			}
		}

		/// <summary>
		/// Mirrors GetColor case for case and writes into the same sub-preference property; a value
		/// with no case is ignored. No change event is raised here, so a caller that needs
		/// listeners notified must call the public OnVPChanged itself.
		/// </summary>
		public void SetColor(ColorPreference whichColor, Color color) {
			switch (whichColor) {
				case ColorPreference.DEBackgroundStart: _vp.DataEntryPrefs.BackgroundStartColor = color; break;
				case ColorPreference.DEBackgroundEnd: _vp.DataEntryPrefs.BackgroundEndColor = color; break;
				case ColorPreference.DEDataBackgroundStart: _vp.DataEntryPrefs.DE_DataBackgroundStartColor = color; break;
				case ColorPreference.DEDataBackgroundEnd: _vp.DataEntryPrefs.DE_DataBackgroundEndColor = color; break;
				case ColorPreference.DEToothNumber: _vp.DataEntryPrefs.ToothNumbersColor = color; break;
				case ColorPreference.DEDataLabels: _vp.DataEntryPrefs.DE_DataLabelColor = color; break;
				case ColorPreference.DEData: _vp.DataEntryPrefs.DE_DataColor = color; break;
				case ColorPreference.DERedFlag: _vp.DataEntryPrefs.DE_RedFlagColor = color; break;
				case ColorPreference.DESelectedData: _vp.DataEntryPrefs.DE_SelectedDataColor = color; break;
				case ColorPreference.DESelectedFocus: _vp.DataEntryPrefs.DE_SelectedFocusColor = color; break;
				case ColorPreference.GCRedFlag: _vp.GraphicalChartPrefs.GC_RedFlagColor = color; break;
				case ColorPreference.GCPD: _vp.GraphicalChartPrefs.GC_PDColor = color; break;
				case ColorPreference.GCMGJ: _vp.GraphicalChartPrefs.GC_MGJColor = color; break;
				case ColorPreference.GCCAL: _vp.GraphicalChartPrefs.GC_CALColor = color; break;
				case ColorPreference.GCGM: _vp.GraphicalChartPrefs.GC_GMColor = color; break;
				case ColorPreference.GCPaintTypes: _vp.GraphicalChartPrefs.GC_PaintTypesColor = color; break;
				case ColorPreference.GCZooming: _vp.GraphicalChartPrefs.GC_ZoomingColor = color; break;
				case ColorPreference.GCToothNumber: _vp.GraphicalChartPrefs.ToothNumbersColor = color; break;
				case ColorPreference.GCGingivaLines: _vp.GraphicalChartPrefs.GC_GingivaLinesColor = color; break;
				case ColorPreference.GCDataBackground: _vp.GraphicalChartPrefs.GC_DataBackgroundColor = color; break;
				case ColorPreference.GCBackgroundEnd: _vp.GraphicalChartPrefs.BackgroundEndColor = color; break;
				case ColorPreference.GCBackgroundStart: _vp.GraphicalChartPrefs.BackgroundStartColor = color; break;
                case ColorPreference.ECFifthBar: _vp.ExamComparisonPrefs.EC_FifthColor = color; break;
                case ColorPreference.ECFourthBar: _vp.ExamComparisonPrefs.EC_FourthColor = color; break;
                case ColorPreference.ECThirdBar: _vp.ExamComparisonPrefs.EC_ThirdColor = color; break;
                case ColorPreference.ECSecondBar: _vp.ExamComparisonPrefs.EC_SecondColor = color; break;
                case ColorPreference.ECFirstBar: _vp.ExamComparisonPrefs.EC_FirstColor = color; break;
                case ColorPreference.ECRedFlag: _vp.ExamComparisonPrefs.EC_RedFlagColor = color; break;
                case ColorPreference.ECData: _vp.ExamComparisonPrefs.EC_DataColor = color; break;
                case ColorPreference.ECDataLabels: _vp.ExamComparisonPrefs.EC_DataLabelsColor = color; break;
                case ColorPreference.ECToothNumbers: _vp.ExamComparisonPrefs.ToothNumbersColor = color; break;
                case ColorPreference.ECGingivaLines: _vp.ExamComparisonPrefs.EC_GingivaLinesColor = color; break;
                case ColorPreference.ECCellBackgroundEnd: _vp.ExamComparisonPrefs.EC_CellBackgroundEndColor = color; break;
                case ColorPreference.ECCellBackgroundStart: _vp.ExamComparisonPrefs.EC_CellBackgroundStartColor = color; break;
                case ColorPreference.ECBackgroundEnd: _vp.ExamComparisonPrefs.BackgroundEndColor = color; break;
                case ColorPreference.ECBackgroundStart: _vp.ExamComparisonPrefs.BackgroundStartColor = color; break;
			}
		}

		/// <summary>
		/// Paint-type visibility is handled entirely by the wrapped preferences. Like SetColor, the
		/// setter below raises no change event.
		/// </summary>
		public bool GetShowPaintType(PaintType whichPaintType) {
			return _vp.GetShowPaintType(whichPaintType);
		}

		public void SetShowPaintType(PaintType whichPaintType, bool showIt) {
			_vp.SetShowPaintType(whichPaintType, showIt);
		}

		/// <summary>
		/// Commit, BeginUpdate and EndUpdate have empty bodies, so calls to them have no effect. In
		/// particular, BeginUpdate does not hold back the events raised by the setters.
		/// </summary>
		public void Commit() {
		}

		public void BeginUpdate() {
		}

		public void EndUpdate() {
		}

		/// <summary>
		/// The numbering system argument is not used. The internal number is returned as decimal
		/// text, so 18 gives "18" whatever system is passed.
		/// </summary>
		public string GetToothNum(int internalToothNum, UIToothNumberingSystem numberingSystem) {
			return (internalToothNum.ToString());
		}

		public string ThemeName {
			get { return _vp.ThemeName; }
			// String != compares contents, so only a different theme name is stored. The event is
			// still raised on every assignment, as in the other setters.
			set { if (_vp.ThemeName != value) {
					_vp.ThemeName = value;
				}
				OnVPChanged();
			}
		}
		public Rallato.Common.Interfaces.Settings.EThemeType ThemeType {
			get { return _vp.ThemeType;}
			set{if (_vp.ThemeType != value) {
					_vp.ThemeType = value;
				}
				OnVPChanged();
			}

		}
		#endregion
		/// <summary>
		/// This method is public, so callers can force a notification. The null check covers the
		/// case of no subscribers, when the event field is null. The provider passes itself as the
		/// only argument.
		/// </summary>
		public void OnVPChanged() {
			if (this.VisualPreferenceChanged != null) {
				this.VisualPreferenceChanged(this);
			}
		}
		#region IVisualPreferencesProvider Members

		/// <summary>
		/// Replacing the wrapped object means the provider no longer sees any setting held by the
		/// previous one. The change event is raised so listeners learn of the switch.
		/// </summary>
		public IVisualPreferences VisualPreferences {
			set {
				_vp = value;
				OnVPChanged();
				}
			get { return _vp; }
		}

		#endregion

		#region IVisualPreferencesProvider Members


		/// <summary>
		/// OnVPChanged raises this event after property assignments and after the whole preferences
		/// object is replaced. SetColor and SetShowPaintType do not raise it.
		/// </summary>
		public event VisualPreferenceChangedEventHandler VisualPreferenceChanged;
		#endregion
	}
}
