namespace Rallato.Perio.VisualPreferencesNS
{
	#region Using Statements
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Rallato.Customizer.ThemeManager;
	using Rallato.Common.Interfaces.Settings;
	using Rallato.Perio.Common;
	using Rallato.Perio.Preferences;
	
	#endregion

	#region VisualPreferencesView Class
	public class VisualPreferencesView : ThemeFormBase
	{
		#region Data Members

		/// <summary>
		/// Raised only for the span of ApplyThemeToDialog; CheckModified_Bit returns at once while
		/// it is set, so the bulk control updates there do not mark the theme modified.
		/// </summary>
		private bool m_Initializing;				// Used to keep dialog from firing off events during initialization
		/// <summary>
		/// Provider whose VisualPreferences property supplies the startup theme and receives the
		/// applied one; set by the two-argument constructor or InjectDataSource, and null after the
		/// parameterless constructor until InjectDataSource is called.
		/// </summary>
		private VisualPreferencesProvider _data;
		/// <summary>
		/// Goes from false to true on the first change made outside an inject call; nothing in this
		/// class sets it back to false.
		/// </summary>
		public bool m_IsModified;					// tells whether changes were made in this dialog. 
		/// <summary>
		/// True only while InjectVisualPreferencesProvider or InjectAppSettings is assigning, which
		/// keeps CheckModified and CheckModified_Bit from raising m_IsModified in that span.
		/// </summary>
		public bool m_InInject = false;		
														//	To keep from setting modified bit when data is injected on startup
		private IVisualPreferences m_BackupPreferences = null;
		/// <summary>
		/// Entry settings that decide which paint types are forced on; only the two-argument
		/// constructor supplies it, and while it is null ShouldPaintTypeBeSkipped returns false for
		/// every type.
		/// </summary>
		private IEntrySettingsData m_EntrySettingsData = null;

		/// <summary>
		/// ProcessMnemonic matches the selected page by its caption text, so renaming a tab page
		/// changes which controls the keyboard shortcuts reach.
		/// </summary>
		public System.Windows.Forms.TabControl tabControl1;
		public System.Windows.Forms.TabPage ColorsTP;
		public System.Windows.Forms.TabPage GeneralTP;
		public System.Windows.Forms.GroupBox ScreenColorsGB;
		public System.Windows.Forms.Label BackgroundLbl;
		public System.Windows.Forms.Label GingivaLbl;
		public System.Windows.Forms.Label ToothNumbersLbl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		public System.ComponentModel.Container components = null;
		public System.Windows.Forms.GroupBox RedFlagLimitGB;
		public System.Windows.Forms.CheckBox ShowAllRedFlagCB;
		public System.Windows.Forms.CheckBox ClinicalAttachmentLevelCB;
		public System.Windows.Forms.CheckBox ProbingDepthCB;
		public System.Windows.Forms.Label PaintTypeDescLbl;
		public System.Windows.Forms.CheckBox AllPaintTypesCB;
		/// <summary>
		/// Sorted multi-select list; SetPaintTypesSelections and GetPaintTypesSelections treat
		/// position j here as PaintTypeStrings[j] and as bit j of the mask, which holds while the
		/// sorted order matches the array order.
		/// </summary>
		public System.Windows.Forms.ListBox PaintTypesLB;
		public System.Windows.Forms.Label PaintTypesLbl;
		public System.Windows.Forms.GroupBox RootPointingGB;
		public System.Windows.Forms.RadioButton SameDirectionRB;
		public System.Windows.Forms.RadioButton OppositeDirectionRB;
		/// <summary>
		/// Its SelectedIndex is cast to and from the tooth style enum, so the item order has to
		/// follow the enum's values.
		/// </summary>
		public Infragistics.Win.UltraWinEditors.UltraComboEditor ToothStyleCB;
		public System.Windows.Forms.Label ToothStyleLbl;
		public System.Windows.Forms.CheckBox ShowLandRLegendCB;
		public System.Windows.Forms.CheckBox ShowLinesGingvaCB;
		public System.Windows.Forms.CheckBox UseGradientBackgroundCB;
		/// <summary>
		/// Limited to 4 through 6 in InitializeComponent; ApplyThemeToDialog clamps a stored limit
		/// into that range before assigning Value.
		/// </summary>
		public System.Windows.Forms.NumericUpDown ProbingDepthNUD;
		public System.Windows.Forms.NumericUpDown ClinicalAttachmentLevelNUD;
        
		/// <summary>
		/// InjectVisualPreferencesProvider sets this and m_LocalTheme to the same object.
		/// </summary>
		public IVisualPreferences m_CurrentTheme;
		public IVisualPreferences m_LocalTheme;
		private System.Windows.Forms.TabPage GraphicalChartColorsTP;
		private System.Windows.Forms.TabPage ExamComparisonColorsTP;
        
		public System.Windows.Forms.GroupBox ExamColorsGB;
		public System.Windows.Forms.Label FifthExamLbl;
		public System.Windows.Forms.Label FourthExamLbl;
		public System.Windows.Forms.Label ThirdExamLbl;
		public System.Windows.Forms.Label SecondExamLbl;
		public System.Windows.Forms.Label FirstExamLbl;
		public System.Windows.Forms.GroupBox MeasurementColorsGB;
		public System.Windows.Forms.Label MucogingivalJunctionLbl;
		public System.Windows.Forms.Label ClinicalAttachmentLevelLbl;
		public System.Windows.Forms.Label GingivalMarginLbl;
		public System.Windows.Forms.Label ProbingDepthLbl;
		public System.Windows.Forms.Label label1;
		public System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox LabelsGB;
		public System.Windows.Forms.Label label3;
		public System.Windows.Forms.Label RedFlagLimitLbl;
		private System.Windows.Forms.GroupBox DataColorGB;
		public System.Windows.Forms.Label label5;
		public System.Windows.Forms.Label label6;
		public System.Windows.Forms.Label label7;
		public System.Windows.Forms.Label label8;
		public System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.Label label12;
		public System.Windows.Forms.Label label13;
		public System.Windows.Forms.Label DataLbl;
		public System.Windows.Forms.Label DataBackgroundLbl;

		private System.Windows.Forms.GroupBox groupBox2;
		public System.Windows.Forms.Label label14;
		public System.Windows.Forms.Label label15;
		public System.Windows.Forms.Label ZoomingLbl;
		public System.Windows.Forms.Label GingivaLineLbl;
		public System.Windows.Forms.GroupBox groupBox3;
        
		public System.Windows.Forms.Label label11;
		public System.Windows.Forms.Label label16;
		public System.Windows.Forms.Label label17;
		public System.Windows.Forms.Label label18;
		private System.Windows.Forms.GroupBox groupBox4;
        
		public System.Windows.Forms.Label label19;
		public System.Windows.Forms.Label label21;
		public System.Windows.Forms.Label label22;
		public System.Windows.Forms.Label label23;
		public System.Windows.Forms.Label label24;
		public System.Windows.Forms.Label label25;
		/// <summary>
		/// Picker prefixes follow the tabs: DE_ on Data Entry Colors, GC_ on Graphical Chart
		/// Colors, EC_ on Exam Comparison Colors; each is paired with one ColorPreference key in
		/// GetCurrentTheme and ApplyThemeToDialog.
		/// </summary>
		public Infragistics.Win.UltraWinEditors.UltraColorPicker DE_DataBackgroundEndClr;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker DE_DataBackgroundStartClr;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker DE_BackgroundEndUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker DE_BackgroundStartUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_ToothNumbersUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_ZoomingUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_BackgroundEndUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_BackgroundStartUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_DataBackgroundUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_DataUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_GingivaLineUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_PaintTypesUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_RedFlagUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_MucogingivalJunctionUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_ClinicalAttachmentLevelUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_GingivalMarginUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker GC_ProbingDepthUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker DE_SelectedFocusClr;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker DE_SelectedDataClr;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker DE_RedFlagClr;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker DE_DataClr;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker DE_LabelClr;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker DE_ToothNumbersUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_MGJUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_DataUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_RedFlagUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_ToothNumbersUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_DataLabelsUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_FifthExamUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_FourthExamUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_ThirdExamUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_SecondExamUCP;
		/// <summary>
		/// The five exam pickers map to the EC_CAL1 through EC_CAL5 color keys.
		/// </summary>
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_FirstExamUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_GingivaLinesUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_CellBackgroundEndUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_CellBackgroundStartUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_BackgroundEndUCP;
		public Infragistics.Win.UltraWinEditors.UltraColorPicker EC_BackgroundStartUCP;
		#endregion

		#region Common Methods

		public void InjectDataSource(VisualPreferencesProvider data)
		{
			// Replaces the provider; after the parameterless constructor this call is needed
			// before anything reads _data.
			_data = data;
		}

		/// <summary>
		/// Designer path: with no entry settings no paint type is starred, and
		/// PopulateToothStyleCombo runs after PopulateToothStyles so its built-in names are used
		/// only if ToothStyleStrings left the combo empty.
		/// </summary>
		public VisualPreferencesView()
			: base("", Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.StandAlone, "PerioThemes", typeof(VisualPreferences))
		{
			// Must run first, because the populate calls fill controls that it creates.
			InitializeComponent();
			PopulateToothStyles();
			PopulatePaintTypes();
			PopulateToothStyleCombo();
		}

		/// <summary>
		/// prov must be a VisualPreferencesProvider, or the cast below throws InvalidCastException;
		/// this path does not call PopulateToothStyleCombo.
		/// </summary>
		public VisualPreferencesView(IVisualPreferencesProvider prov, IEntrySettingsData esData) : base("", Rallato.Common.Interfaces.Settings.EThemeManagerFlavor.StandAlone, "PerioThemes", typeof(VisualPreferences))
		{
			_data = (VisualPreferencesProvider)prov;
			// Stored before PopulatePaintTypes so ShouldPaintTypeBeSkipped sees the entry settings
			// when the asterisks are added.
			m_EntrySettingsData = esData;
			InitializeComponent();
			PopulateToothStyles();
			PopulatePaintTypes();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose; the finalizer path
			// goes straight to the base.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );

		}

		/// <summary>
		/// Designer layout: builds the four tab pages and wires each picker's ColorChanged, each
		/// check box's and radio button's CheckedChanged, each spinner's ValueChanged and the tooth
		/// style combo's SelectionChanged to CheckModified_Bit. The two red-flag check boxes also
		/// get handlers that enable their spinners, the All box is wired to Click, and the paint
		/// type list to SelectedIndexChanged and MouseUp. Both spinners start at 4, Opposite
		/// Direction starts checked, and the manage button is hidden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisualPreferencesView));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.ColorsTP = new System.Windows.Forms.TabPage();
			this.DataColorGB = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.DE_SelectedFocusClr = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.DE_SelectedDataClr = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.DE_RedFlagClr = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.DE_DataClr = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.LabelsGB = new System.Windows.Forms.GroupBox();
			this.DE_LabelClr = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.label3 = new System.Windows.Forms.Label();
			this.DE_ToothNumbersUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.ToothNumbersLbl = new System.Windows.Forms.Label();
			this.ScreenColorsGB = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.DE_DataBackgroundEndClr = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.DE_DataBackgroundStartClr = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.GingivaLbl = new System.Windows.Forms.Label();
			this.BackgroundLbl = new System.Windows.Forms.Label();
			this.DE_BackgroundEndUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.DE_BackgroundStartUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.GraphicalChartColorsTP = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.GC_ToothNumbersUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.label14 = new System.Windows.Forms.Label();
			this.GC_ZoomingUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.ZoomingLbl = new System.Windows.Forms.Label();
			this.GC_PaintTypesUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.RedFlagLimitLbl = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.GC_BackgroundEndUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.GC_BackgroundStartUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.DataBackgroundLbl = new System.Windows.Forms.Label();
			this.GC_DataBackgroundUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.GC_DataUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.DataLbl = new System.Windows.Forms.Label();
			this.GC_GingivaLineUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.GingivaLineLbl = new System.Windows.Forms.Label();
			this.MeasurementColorsGB = new System.Windows.Forms.GroupBox();
			this.label15 = new System.Windows.Forms.Label();
			this.GC_RedFlagUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.MucogingivalJunctionLbl = new System.Windows.Forms.Label();
			this.ClinicalAttachmentLevelLbl = new System.Windows.Forms.Label();
			this.GingivalMarginLbl = new System.Windows.Forms.Label();
			this.ProbingDepthLbl = new System.Windows.Forms.Label();
			this.GC_MucogingivalJunctionUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.GC_ClinicalAttachmentLevelUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.GC_GingivalMarginUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.GC_ProbingDepthUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.ExamComparisonColorsTP = new System.Windows.Forms.TabPage();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.EC_DataUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.label22 = new System.Windows.Forms.Label();
			this.EC_RedFlagUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.label23 = new System.Windows.Forms.Label();
			this.EC_ToothNumbersUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.label19 = new System.Windows.Forms.Label();
			this.EC_DataLabelsUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.label21 = new System.Windows.Forms.Label();
			this.EC_MGJUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.label25 = new System.Windows.Forms.Label();
			this.ExamColorsGB = new System.Windows.Forms.GroupBox();
			this.FifthExamLbl = new System.Windows.Forms.Label();
			this.FourthExamLbl = new System.Windows.Forms.Label();
			this.ThirdExamLbl = new System.Windows.Forms.Label();
			this.SecondExamLbl = new System.Windows.Forms.Label();
			this.FirstExamLbl = new System.Windows.Forms.Label();
			this.EC_FifthExamUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.EC_FourthExamUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.EC_ThirdExamUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.EC_SecondExamUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.EC_FirstExamUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.EC_GingivaLinesUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.label24 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.EC_CellBackgroundEndUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.EC_CellBackgroundStartUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.EC_BackgroundEndUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.EC_BackgroundStartUCP = new Infragistics.Win.UltraWinEditors.UltraColorPicker();
			this.GeneralTP = new System.Windows.Forms.TabPage();
			this.RedFlagLimitGB = new System.Windows.Forms.GroupBox();
			this.ClinicalAttachmentLevelNUD = new System.Windows.Forms.NumericUpDown();
			this.ProbingDepthNUD = new System.Windows.Forms.NumericUpDown();
			this.ShowAllRedFlagCB = new System.Windows.Forms.CheckBox();
			this.ClinicalAttachmentLevelCB = new System.Windows.Forms.CheckBox();
			this.ProbingDepthCB = new System.Windows.Forms.CheckBox();
			this.PaintTypeDescLbl = new System.Windows.Forms.Label();
			this.AllPaintTypesCB = new System.Windows.Forms.CheckBox();
			this.PaintTypesLB = new System.Windows.Forms.ListBox();
			this.PaintTypesLbl = new System.Windows.Forms.Label();
			this.RootPointingGB = new System.Windows.Forms.GroupBox();
			this.SameDirectionRB = new System.Windows.Forms.RadioButton();
			this.OppositeDirectionRB = new System.Windows.Forms.RadioButton();
			this.ToothStyleCB = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ToothStyleLbl = new System.Windows.Forms.Label();
			this.ShowLandRLegendCB = new System.Windows.Forms.CheckBox();
			this.ShowLinesGingvaCB = new System.Windows.Forms.CheckBox();
			this.UseGradientBackgroundCB = new System.Windows.Forms.CheckBox();
			this.tabControl1.SuspendLayout();
			this.ColorsTP.SuspendLayout();
			this.DataColorGB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DE_SelectedFocusClr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_SelectedDataClr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_RedFlagClr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_DataClr)).BeginInit();
			this.LabelsGB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DE_LabelClr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_ToothNumbersUCP)).BeginInit();
			this.ScreenColorsGB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DE_DataBackgroundEndClr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_DataBackgroundStartClr)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_BackgroundEndUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_BackgroundStartUCP)).BeginInit();
			this.GraphicalChartColorsTP.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GC_ToothNumbersUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_ZoomingUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_PaintTypesUCP)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GC_BackgroundEndUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_BackgroundStartUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_DataBackgroundUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_DataUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_GingivaLineUCP)).BeginInit();
			this.MeasurementColorsGB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.GC_RedFlagUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_MucogingivalJunctionUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_ClinicalAttachmentLevelUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_GingivalMarginUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_ProbingDepthUCP)).BeginInit();
			this.ExamComparisonColorsTP.SuspendLayout();
			this.groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.EC_DataUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_RedFlagUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_ToothNumbersUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_DataLabelsUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_MGJUCP)).BeginInit();
			this.ExamColorsGB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.EC_FifthExamUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_FourthExamUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_ThirdExamUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_SecondExamUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_FirstExamUCP)).BeginInit();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.EC_GingivaLinesUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_CellBackgroundEndUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_CellBackgroundStartUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_BackgroundEndUCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_BackgroundStartUCP)).BeginInit();
			this.GeneralTP.SuspendLayout();
			this.RedFlagLimitGB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ClinicalAttachmentLevelNUD)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ProbingDepthNUD)).BeginInit();
			this.RootPointingGB.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ToothStyleCB)).BeginInit();
			this.SuspendLayout();
			// 
			// themeComboBox
			// 
			this.themeComboBox.Size = new System.Drawing.Size(168, 24);
			this.themeComboBox.TabIndex = 1;
			// 
			// themesLabel
			// 
			this.themesLabel.TabIndex = 0;
			this.themesLabel.Text = "&Display Theme:";
			// 
			// saveThemeButton
			// 
			this.saveThemeButton.Location = new System.Drawing.Point(192, 24);
			this.saveThemeButton.TabIndex = 2;
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(480, 416);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(552, 416);
			// 
			// manageThemeButton
			// 
			this.manageThemeButton.Location = new System.Drawing.Point(504, 24);
			this.manageThemeButton.TabIndex = 3;
			this.manageThemeButton.Visible = false;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.ColorsTP);
			this.tabControl1.Controls.Add(this.GraphicalChartColorsTP);
			this.tabControl1.Controls.Add(this.ExamComparisonColorsTP);
			this.tabControl1.Controls.Add(this.GeneralTP);
			this.tabControl1.Location = new System.Drawing.Point(8, 56);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(640, 352);
			this.tabControl1.TabIndex = 1;
			// 
			// ColorsTP
			// 
			this.ColorsTP.Controls.Add(this.DataColorGB);
			this.ColorsTP.Controls.Add(this.LabelsGB);
			this.ColorsTP.Controls.Add(this.ScreenColorsGB);
			this.ColorsTP.Location = new System.Drawing.Point(4, 25);
			this.ColorsTP.Name = "ColorsTP";
			this.ColorsTP.Size = new System.Drawing.Size(632, 323);
			this.ColorsTP.TabIndex = 0;
			this.ColorsTP.Text = "Data Entry Colors";
			this.ColorsTP.UseVisualStyleBackColor = true;
			this.ColorsTP.Click += new System.EventHandler(this.ColorsTP_Click);
			// 
			// DataColorGB
			// 
			this.DataColorGB.Controls.Add(this.label7);
			this.DataColorGB.Controls.Add(this.label8);
			this.DataColorGB.Controls.Add(this.DE_SelectedFocusClr);
			this.DataColorGB.Controls.Add(this.DE_SelectedDataClr);
			this.DataColorGB.Controls.Add(this.label5);
			this.DataColorGB.Controls.Add(this.label6);
			this.DataColorGB.Controls.Add(this.DE_RedFlagClr);
			this.DataColorGB.Controls.Add(this.DE_DataClr);
			this.DataColorGB.Location = new System.Drawing.Point(384, 8);
			this.DataColorGB.Name = "DataColorGB";
			this.DataColorGB.Size = new System.Drawing.Size(230, 216);
			this.DataColorGB.TabIndex = 2;
			this.DataColorGB.TabStop = false;
			this.DataColorGB.Text = "Data and Focus Colors";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(160, 16);
			this.label7.TabIndex = 2;
			this.label7.Text = "&Selected Data Background:";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 120);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(160, 16);
			this.label8.TabIndex = 4;
			this.label8.Text = "Selected Data Te&xt:";
			// 
			// DE_SelectedFocusClr
			// 
			this.DE_SelectedFocusClr.Location = new System.Drawing.Point(8, 88);
			this.DE_SelectedFocusClr.Name = "DE_SelectedFocusClr";
			this.DE_SelectedFocusClr.Size = new System.Drawing.Size(160, 24);
			this.DE_SelectedFocusClr.TabIndex = 3;
			this.DE_SelectedFocusClr.Text = "Control";
			this.DE_SelectedFocusClr.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// DE_SelectedDataClr
			// 
			this.DE_SelectedDataClr.Location = new System.Drawing.Point(8, 136);
			this.DE_SelectedDataClr.Name = "DE_SelectedDataClr";
			this.DE_SelectedDataClr.Size = new System.Drawing.Size(160, 24);
			this.DE_SelectedDataClr.TabIndex = 5;
			this.DE_SelectedDataClr.Text = "Control";
			this.DE_SelectedDataClr.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 168);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(160, 16);
			this.label5.TabIndex = 6;
			this.label5.Text = "&Red Flag:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 24);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(160, 16);
			this.label6.TabIndex = 0;
			this.label6.Text = "Data &Text:";
			// 
			// DE_RedFlagClr
			// 
			this.DE_RedFlagClr.Location = new System.Drawing.Point(8, 184);
			this.DE_RedFlagClr.Name = "DE_RedFlagClr";
			this.DE_RedFlagClr.Size = new System.Drawing.Size(160, 24);
			this.DE_RedFlagClr.TabIndex = 7;
			this.DE_RedFlagClr.Text = "Control";
			this.DE_RedFlagClr.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// DE_DataClr
			// 
			this.DE_DataClr.Location = new System.Drawing.Point(8, 40);
			this.DE_DataClr.Name = "DE_DataClr";
			this.DE_DataClr.Size = new System.Drawing.Size(160, 24);
			this.DE_DataClr.TabIndex = 1;
			this.DE_DataClr.Text = "Control";
			this.DE_DataClr.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// LabelsGB
			// 
			this.LabelsGB.Controls.Add(this.DE_LabelClr);
			this.LabelsGB.Controls.Add(this.label3);
			this.LabelsGB.Controls.Add(this.DE_ToothNumbersUCP);
			this.LabelsGB.Controls.Add(this.ToothNumbersLbl);
			this.LabelsGB.Location = new System.Drawing.Point(192, 8);
			this.LabelsGB.Name = "LabelsGB";
			this.LabelsGB.Size = new System.Drawing.Size(184, 216);
			this.LabelsGB.TabIndex = 1;
			this.LabelsGB.TabStop = false;
			this.LabelsGB.Text = "Label Colors";
			// 
			// DE_LabelClr
			// 
			this.DE_LabelClr.Location = new System.Drawing.Point(8, 88);
			this.DE_LabelClr.Name = "DE_LabelClr";
			this.DE_LabelClr.Size = new System.Drawing.Size(160, 24);
			this.DE_LabelClr.TabIndex = 3;
			this.DE_LabelClr.Text = "Control";
			this.DE_LabelClr.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Data D&escriptions:";
			// 
			// DE_ToothNumbersUCP
			// 
			this.DE_ToothNumbersUCP.Location = new System.Drawing.Point(8, 40);
			this.DE_ToothNumbersUCP.Name = "DE_ToothNumbersUCP";
			this.DE_ToothNumbersUCP.Size = new System.Drawing.Size(160, 24);
			this.DE_ToothNumbersUCP.TabIndex = 1;
			this.DE_ToothNumbersUCP.Text = "Control";
			this.DE_ToothNumbersUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// ToothNumbersLbl
			// 
			this.ToothNumbersLbl.Location = new System.Drawing.Point(8, 24);
			this.ToothNumbersLbl.Name = "ToothNumbersLbl";
			this.ToothNumbersLbl.Size = new System.Drawing.Size(160, 16);
			this.ToothNumbersLbl.TabIndex = 0;
			this.ToothNumbersLbl.Text = "Tooth &Numbers:";
			// 
			// ScreenColorsGB
			// 
			this.ScreenColorsGB.Controls.Add(this.label1);
			this.ScreenColorsGB.Controls.Add(this.label2);
			this.ScreenColorsGB.Controls.Add(this.DE_DataBackgroundEndClr);
			this.ScreenColorsGB.Controls.Add(this.DE_DataBackgroundStartClr);
			this.ScreenColorsGB.Controls.Add(this.GingivaLbl);
			this.ScreenColorsGB.Controls.Add(this.BackgroundLbl);
			this.ScreenColorsGB.Controls.Add(this.DE_BackgroundEndUCP);
			this.ScreenColorsGB.Controls.Add(this.DE_BackgroundStartUCP);
			this.ScreenColorsGB.Location = new System.Drawing.Point(8, 8);
			this.ScreenColorsGB.Name = "ScreenColorsGB";
			this.ScreenColorsGB.Size = new System.Drawing.Size(176, 216);
			this.ScreenColorsGB.TabIndex = 0;
			this.ScreenColorsGB.TabStop = false;
			this.ScreenColorsGB.Text = "Screen Colors";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 168);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Data Backgr&ound (Lingual):";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 120);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Data Bac&kground (Facial):";
			// 
			// DE_DataBackgroundEndClr
			// 
			this.DE_DataBackgroundEndClr.Location = new System.Drawing.Point(8, 184);
			this.DE_DataBackgroundEndClr.Name = "DE_DataBackgroundEndClr";
			this.DE_DataBackgroundEndClr.Size = new System.Drawing.Size(160, 24);
			this.DE_DataBackgroundEndClr.TabIndex = 7;
			this.DE_DataBackgroundEndClr.Text = "Control";
			this.DE_DataBackgroundEndClr.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// DE_DataBackgroundStartClr
			// 
			this.DE_DataBackgroundStartClr.Location = new System.Drawing.Point(8, 136);
			this.DE_DataBackgroundStartClr.Name = "DE_DataBackgroundStartClr";
			this.DE_DataBackgroundStartClr.Size = new System.Drawing.Size(160, 24);
			this.DE_DataBackgroundStartClr.TabIndex = 5;
			this.DE_DataBackgroundStartClr.Text = "Control";
			this.DE_DataBackgroundStartClr.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// GingivaLbl
			// 
			this.GingivaLbl.Location = new System.Drawing.Point(8, 72);
			this.GingivaLbl.Name = "GingivaLbl";
			this.GingivaLbl.Size = new System.Drawing.Size(160, 16);
			this.GingivaLbl.TabIndex = 2;
			this.GingivaLbl.Text = "Ba&ckground (Lingual):";
			// 
			// BackgroundLbl
			// 
			this.BackgroundLbl.Location = new System.Drawing.Point(8, 24);
			this.BackgroundLbl.Name = "BackgroundLbl";
			this.BackgroundLbl.Size = new System.Drawing.Size(160, 16);
			this.BackgroundLbl.TabIndex = 0;
			this.BackgroundLbl.Text = "&Background (Facial):";
			// 
			// DE_BackgroundEndUCP
			// 
			this.DE_BackgroundEndUCP.Location = new System.Drawing.Point(8, 88);
			this.DE_BackgroundEndUCP.Name = "DE_BackgroundEndUCP";
			this.DE_BackgroundEndUCP.Size = new System.Drawing.Size(160, 24);
			this.DE_BackgroundEndUCP.TabIndex = 3;
			this.DE_BackgroundEndUCP.Text = "Control";
			this.DE_BackgroundEndUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// DE_BackgroundStartUCP
			// 
			this.DE_BackgroundStartUCP.Location = new System.Drawing.Point(8, 40);
			this.DE_BackgroundStartUCP.Name = "DE_BackgroundStartUCP";
			this.DE_BackgroundStartUCP.Size = new System.Drawing.Size(160, 24);
			this.DE_BackgroundStartUCP.TabIndex = 1;
			this.DE_BackgroundStartUCP.Text = "Control";
			this.DE_BackgroundStartUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// GraphicalChartColorsTP
			// 
			this.GraphicalChartColorsTP.Controls.Add(this.groupBox2);
			this.GraphicalChartColorsTP.Controls.Add(this.groupBox1);
			this.GraphicalChartColorsTP.Controls.Add(this.MeasurementColorsGB);
			this.GraphicalChartColorsTP.Location = new System.Drawing.Point(4, 25);
			this.GraphicalChartColorsTP.Name = "GraphicalChartColorsTP";
			this.GraphicalChartColorsTP.Size = new System.Drawing.Size(632, 323);
			this.GraphicalChartColorsTP.TabIndex = 2;
			this.GraphicalChartColorsTP.Text = "Graphical Chart Colors";
			this.GraphicalChartColorsTP.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.GC_ToothNumbersUCP);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Controls.Add(this.GC_ZoomingUCP);
			this.groupBox2.Controls.Add(this.ZoomingLbl);
			this.groupBox2.Controls.Add(this.GC_PaintTypesUCP);
			this.groupBox2.Controls.Add(this.RedFlagLimitLbl);
			this.groupBox2.Location = new System.Drawing.Point(192, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(176, 262);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Label/Paint Type Colors";
			// 
			// GC_ToothNumbersUCP
			// 
			this.GC_ToothNumbersUCP.Location = new System.Drawing.Point(8, 40);
			this.GC_ToothNumbersUCP.Name = "GC_ToothNumbersUCP";
			this.GC_ToothNumbersUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_ToothNumbersUCP.TabIndex = 1;
			this.GC_ToothNumbersUCP.Text = "Control";
			this.GC_ToothNumbersUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 24);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(160, 16);
			this.label14.TabIndex = 0;
			this.label14.Text = "Tooth &Numbers:";
			// 
			// GC_ZoomingUCP
			// 
			this.GC_ZoomingUCP.Location = new System.Drawing.Point(8, 88);
			this.GC_ZoomingUCP.Name = "GC_ZoomingUCP";
			this.GC_ZoomingUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_ZoomingUCP.TabIndex = 3;
			this.GC_ZoomingUCP.Text = "Control";
			this.GC_ZoomingUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// ZoomingLbl
			// 
			this.ZoomingLbl.Location = new System.Drawing.Point(8, 72);
			this.ZoomingLbl.Name = "ZoomingLbl";
			this.ZoomingLbl.Size = new System.Drawing.Size(160, 16);
			this.ZoomingLbl.TabIndex = 2;
			this.ZoomingLbl.Text = "&Zooming:";
			// 
			// GC_PaintTypesUCP
			// 
			this.GC_PaintTypesUCP.Location = new System.Drawing.Point(9, 136);
			this.GC_PaintTypesUCP.Name = "GC_PaintTypesUCP";
			this.GC_PaintTypesUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_PaintTypesUCP.TabIndex = 5;
			this.GC_PaintTypesUCP.Text = "Control";
			this.GC_PaintTypesUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// RedFlagLimitLbl
			// 
			this.RedFlagLimitLbl.Location = new System.Drawing.Point(9, 120);
			this.RedFlagLimitLbl.Name = "RedFlagLimitLbl";
			this.RedFlagLimitLbl.Size = new System.Drawing.Size(160, 16);
			this.RedFlagLimitLbl.TabIndex = 4;
			this.RedFlagLimitLbl.Text = "Paint &Type:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.label13);
			this.groupBox1.Controls.Add(this.GC_BackgroundEndUCP);
			this.groupBox1.Controls.Add(this.GC_BackgroundStartUCP);
			this.groupBox1.Controls.Add(this.DataBackgroundLbl);
			this.groupBox1.Controls.Add(this.GC_DataBackgroundUCP);
			this.groupBox1.Controls.Add(this.GC_DataUCP);
			this.groupBox1.Controls.Add(this.DataLbl);
			this.groupBox1.Controls.Add(this.GC_GingivaLineUCP);
			this.groupBox1.Controls.Add(this.GingivaLineLbl);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(176, 262);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Screen Colors";
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 72);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(160, 16);
			this.label12.TabIndex = 2;
			this.label12.Text = "Ba&ckground (Lingual):";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 24);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(160, 16);
			this.label13.TabIndex = 0;
			this.label13.Text = "&Background (Facial):";
			// 
			// GC_BackgroundEndUCP
			// 
			this.GC_BackgroundEndUCP.Location = new System.Drawing.Point(8, 88);
			this.GC_BackgroundEndUCP.Name = "GC_BackgroundEndUCP";
			this.GC_BackgroundEndUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_BackgroundEndUCP.TabIndex = 3;
			this.GC_BackgroundEndUCP.Text = "Control";
			this.GC_BackgroundEndUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// GC_BackgroundStartUCP
			// 
			this.GC_BackgroundStartUCP.Location = new System.Drawing.Point(8, 40);
			this.GC_BackgroundStartUCP.Name = "GC_BackgroundStartUCP";
			this.GC_BackgroundStartUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_BackgroundStartUCP.TabIndex = 1;
			this.GC_BackgroundStartUCP.Text = "Control";
			this.GC_BackgroundStartUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// DataBackgroundLbl
			// 
			this.DataBackgroundLbl.Location = new System.Drawing.Point(8, 168);
			this.DataBackgroundLbl.Name = "DataBackgroundLbl";
			this.DataBackgroundLbl.Size = new System.Drawing.Size(160, 16);
			this.DataBackgroundLbl.TabIndex = 6;
			this.DataBackgroundLbl.Text = "Data Bac&kground:";
			// 
			// GC_DataBackgroundUCP
			// 
			this.GC_DataBackgroundUCP.Location = new System.Drawing.Point(8, 184);
			this.GC_DataBackgroundUCP.Name = "GC_DataBackgroundUCP";
			this.GC_DataBackgroundUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_DataBackgroundUCP.TabIndex = 7;
			this.GC_DataBackgroundUCP.Text = "Control";
			this.GC_DataBackgroundUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// GC_DataUCP
			// 
			this.GC_DataUCP.Location = new System.Drawing.Point(8, 136);
			this.GC_DataUCP.Name = "GC_DataUCP";
			this.GC_DataUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_DataUCP.TabIndex = 5;
			this.GC_DataUCP.Text = "Control";
			this.GC_DataUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// DataLbl
			// 
			this.DataLbl.Location = new System.Drawing.Point(8, 120);
			this.DataLbl.Name = "DataLbl";
			this.DataLbl.Size = new System.Drawing.Size(160, 16);
			this.DataLbl.TabIndex = 4;
			this.DataLbl.Text = "Data Te&xt:";
			// 
			// GC_GingivaLineUCP
			// 
			this.GC_GingivaLineUCP.Location = new System.Drawing.Point(8, 232);
			this.GC_GingivaLineUCP.Name = "GC_GingivaLineUCP";
			this.GC_GingivaLineUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_GingivaLineUCP.TabIndex = 9;
			this.GC_GingivaLineUCP.Text = "Control";
			this.GC_GingivaLineUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// GingivaLineLbl
			// 
			this.GingivaLineLbl.Location = new System.Drawing.Point(8, 216);
			this.GingivaLineLbl.Name = "GingivaLineLbl";
			this.GingivaLineLbl.Size = new System.Drawing.Size(160, 16);
			this.GingivaLineLbl.TabIndex = 8;
			this.GingivaLineLbl.Text = "&Gingiva Lines:";
			// 
			// MeasurementColorsGB
			// 
			this.MeasurementColorsGB.Controls.Add(this.label15);
			this.MeasurementColorsGB.Controls.Add(this.GC_RedFlagUCP);
			this.MeasurementColorsGB.Controls.Add(this.MucogingivalJunctionLbl);
			this.MeasurementColorsGB.Controls.Add(this.ClinicalAttachmentLevelLbl);
			this.MeasurementColorsGB.Controls.Add(this.GingivalMarginLbl);
			this.MeasurementColorsGB.Controls.Add(this.ProbingDepthLbl);
			this.MeasurementColorsGB.Controls.Add(this.GC_MucogingivalJunctionUCP);
			this.MeasurementColorsGB.Controls.Add(this.GC_ClinicalAttachmentLevelUCP);
			this.MeasurementColorsGB.Controls.Add(this.GC_GingivalMarginUCP);
			this.MeasurementColorsGB.Controls.Add(this.GC_ProbingDepthUCP);
			this.MeasurementColorsGB.Location = new System.Drawing.Point(376, 8);
			this.MeasurementColorsGB.Name = "MeasurementColorsGB";
			this.MeasurementColorsGB.Size = new System.Drawing.Size(176, 262);
			this.MeasurementColorsGB.TabIndex = 0;
			this.MeasurementColorsGB.TabStop = false;
			this.MeasurementColorsGB.Text = "Measurement Colors";
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(8, 216);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(160, 16);
			this.label15.TabIndex = 8;
			this.label15.Text = "&Red Flag:";
			// 
			// GC_RedFlagUCP
			// 
			this.GC_RedFlagUCP.Location = new System.Drawing.Point(8, 232);
			this.GC_RedFlagUCP.Name = "GC_RedFlagUCP";
			this.GC_RedFlagUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_RedFlagUCP.TabIndex = 9;
			this.GC_RedFlagUCP.Text = "Control";
			this.GC_RedFlagUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// MucogingivalJunctionLbl
			// 
			this.MucogingivalJunctionLbl.Location = new System.Drawing.Point(8, 167);
			this.MucogingivalJunctionLbl.Name = "MucogingivalJunctionLbl";
			this.MucogingivalJunctionLbl.Size = new System.Drawing.Size(160, 16);
			this.MucogingivalJunctionLbl.TabIndex = 6;
			this.MucogingivalJunctionLbl.Text = "Mucogingival &Junction:";
			// 
			// ClinicalAttachmentLevelLbl
			// 
			this.ClinicalAttachmentLevelLbl.Location = new System.Drawing.Point(8, 119);
			this.ClinicalAttachmentLevelLbl.Name = "ClinicalAttachmentLevelLbl";
			this.ClinicalAttachmentLevelLbl.Size = new System.Drawing.Size(160, 16);
			this.ClinicalAttachmentLevelLbl.TabIndex = 4;
			this.ClinicalAttachmentLevelLbl.Text = "Clinical Attachment &Level:";
			// 
			// GingivalMarginLbl
			// 
			this.GingivalMarginLbl.Location = new System.Drawing.Point(8, 71);
			this.GingivalMarginLbl.Name = "GingivalMarginLbl";
			this.GingivalMarginLbl.Size = new System.Drawing.Size(160, 16);
			this.GingivalMarginLbl.TabIndex = 2;
			this.GingivalMarginLbl.Text = "Gingi&val Margin:";
			// 
			// ProbingDepthLbl
			// 
			this.ProbingDepthLbl.Location = new System.Drawing.Point(8, 24);
			this.ProbingDepthLbl.Name = "ProbingDepthLbl";
			this.ProbingDepthLbl.Size = new System.Drawing.Size(160, 16);
			this.ProbingDepthLbl.TabIndex = 0;
			this.ProbingDepthLbl.Text = "&Probing Depth:";
			// 
			// GC_MucogingivalJunctionUCP
			// 
			this.GC_MucogingivalJunctionUCP.Location = new System.Drawing.Point(8, 183);
			this.GC_MucogingivalJunctionUCP.Name = "GC_MucogingivalJunctionUCP";
			this.GC_MucogingivalJunctionUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_MucogingivalJunctionUCP.TabIndex = 7;
			this.GC_MucogingivalJunctionUCP.Text = "Control";
			this.GC_MucogingivalJunctionUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// GC_ClinicalAttachmentLevelUCP
			// 
			this.GC_ClinicalAttachmentLevelUCP.Location = new System.Drawing.Point(8, 135);
			this.GC_ClinicalAttachmentLevelUCP.Name = "GC_ClinicalAttachmentLevelUCP";
			this.GC_ClinicalAttachmentLevelUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_ClinicalAttachmentLevelUCP.TabIndex = 5;
			this.GC_ClinicalAttachmentLevelUCP.Text = "Control";
			this.GC_ClinicalAttachmentLevelUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// GC_GingivalMarginUCP
			// 
			this.GC_GingivalMarginUCP.Location = new System.Drawing.Point(8, 87);
			this.GC_GingivalMarginUCP.Name = "GC_GingivalMarginUCP";
			this.GC_GingivalMarginUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_GingivalMarginUCP.TabIndex = 3;
			this.GC_GingivalMarginUCP.Text = "Control";
			this.GC_GingivalMarginUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// GC_ProbingDepthUCP
			// 
			this.GC_ProbingDepthUCP.Location = new System.Drawing.Point(8, 40);
			this.GC_ProbingDepthUCP.Name = "GC_ProbingDepthUCP";
			this.GC_ProbingDepthUCP.Size = new System.Drawing.Size(160, 24);
			this.GC_ProbingDepthUCP.TabIndex = 1;
			this.GC_ProbingDepthUCP.Text = "Control";
			this.GC_ProbingDepthUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// ExamComparisonColorsTP
			// 
			this.ExamComparisonColorsTP.Controls.Add(this.groupBox4);
			this.ExamComparisonColorsTP.Controls.Add(this.ExamColorsGB);
			this.ExamComparisonColorsTP.Controls.Add(this.groupBox3);
			this.ExamComparisonColorsTP.Location = new System.Drawing.Point(4, 25);
			this.ExamComparisonColorsTP.Name = "ExamComparisonColorsTP";
			this.ExamComparisonColorsTP.Size = new System.Drawing.Size(632, 323);
			this.ExamComparisonColorsTP.TabIndex = 3;
			this.ExamComparisonColorsTP.Text = "Exam Comparison Colors";
			this.ExamComparisonColorsTP.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.EC_DataUCP);
			this.groupBox4.Controls.Add(this.label22);
			this.groupBox4.Controls.Add(this.EC_RedFlagUCP);
			this.groupBox4.Controls.Add(this.label23);
			this.groupBox4.Controls.Add(this.EC_ToothNumbersUCP);
			this.groupBox4.Controls.Add(this.label19);
			this.groupBox4.Controls.Add(this.EC_DataLabelsUCP);
			this.groupBox4.Controls.Add(this.label21);
			this.groupBox4.Controls.Add(this.EC_MGJUCP);
			this.groupBox4.Controls.Add(this.label25);
			this.groupBox4.Location = new System.Drawing.Point(192, 8);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(176, 265);
			this.groupBox4.TabIndex = 1;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Text/Data/Label Colors";
			// 
			// EC_DataUCP
			// 
			this.EC_DataUCP.Location = new System.Drawing.Point(8, 88);
			this.EC_DataUCP.Name = "EC_DataUCP";
			this.EC_DataUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_DataUCP.TabIndex = 3;
			this.EC_DataUCP.Text = "Control";
			this.EC_DataUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 72);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(160, 16);
			this.label22.TabIndex = 2;
			this.label22.Text = "Da&ta Text:";
			// 
			// EC_RedFlagUCP
			// 
			this.EC_RedFlagUCP.Location = new System.Drawing.Point(8, 184);
			this.EC_RedFlagUCP.Name = "EC_RedFlagUCP";
			this.EC_RedFlagUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_RedFlagUCP.TabIndex = 7;
			this.EC_RedFlagUCP.Text = "Control";
			this.EC_RedFlagUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(8, 168);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(160, 16);
			this.label23.TabIndex = 6;
			this.label23.Text = "&Red Flag:";
			// 
			// EC_ToothNumbersUCP
			// 
			this.EC_ToothNumbersUCP.Location = new System.Drawing.Point(8, 40);
			this.EC_ToothNumbersUCP.Name = "EC_ToothNumbersUCP";
			this.EC_ToothNumbersUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_ToothNumbersUCP.TabIndex = 1;
			this.EC_ToothNumbersUCP.Text = "Control";
			this.EC_ToothNumbersUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(8, 24);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(160, 16);
			this.label19.TabIndex = 0;
			this.label19.Text = "Tooth &Numbers:";
			// 
			// EC_DataLabelsUCP
			// 
			this.EC_DataLabelsUCP.Location = new System.Drawing.Point(8, 136);
			this.EC_DataLabelsUCP.Name = "EC_DataLabelsUCP";
			this.EC_DataLabelsUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_DataLabelsUCP.TabIndex = 5;
			this.EC_DataLabelsUCP.Text = "Control";
			this.EC_DataLabelsUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// label21
			// 
			this.label21.Location = new System.Drawing.Point(8, 120);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(160, 16);
			this.label21.TabIndex = 4;
			this.label21.Text = "Dat&e Labels:";
			// 
			// EC_MGJUCP
			// 
			this.EC_MGJUCP.Location = new System.Drawing.Point(8, 232);
			this.EC_MGJUCP.Name = "EC_MGJUCP";
			this.EC_MGJUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_MGJUCP.TabIndex = 9;
			this.EC_MGJUCP.Text = "Control";
			this.EC_MGJUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(8, 216);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(160, 16);
			this.label25.TabIndex = 8;
			this.label25.Text = "Mucogingival &Junction:";
			// 
			// ExamColorsGB
			// 
			this.ExamColorsGB.Controls.Add(this.FifthExamLbl);
			this.ExamColorsGB.Controls.Add(this.FourthExamLbl);
			this.ExamColorsGB.Controls.Add(this.ThirdExamLbl);
			this.ExamColorsGB.Controls.Add(this.SecondExamLbl);
			this.ExamColorsGB.Controls.Add(this.FirstExamLbl);
			this.ExamColorsGB.Controls.Add(this.EC_FifthExamUCP);
			this.ExamColorsGB.Controls.Add(this.EC_FourthExamUCP);
			this.ExamColorsGB.Controls.Add(this.EC_ThirdExamUCP);
			this.ExamColorsGB.Controls.Add(this.EC_SecondExamUCP);
			this.ExamColorsGB.Controls.Add(this.EC_FirstExamUCP);
			this.ExamColorsGB.Location = new System.Drawing.Point(376, 8);
			this.ExamColorsGB.Name = "ExamColorsGB";
			this.ExamColorsGB.Size = new System.Drawing.Size(176, 265);
			this.ExamColorsGB.TabIndex = 2;
			this.ExamColorsGB.TabStop = false;
			this.ExamColorsGB.Text = "Exam Colors";
			// 
			// FifthExamLbl
			// 
			this.FifthExamLbl.Location = new System.Drawing.Point(8, 216);
			this.FifthExamLbl.Name = "FifthExamLbl";
			this.FifthExamLbl.Size = new System.Drawing.Size(160, 16);
			this.FifthExamLbl.TabIndex = 8;
			this.FifthExamLbl.Text = "Exam &5:";
			// 
			// FourthExamLbl
			// 
			this.FourthExamLbl.Location = new System.Drawing.Point(8, 168);
			this.FourthExamLbl.Name = "FourthExamLbl";
			this.FourthExamLbl.Size = new System.Drawing.Size(160, 16);
			this.FourthExamLbl.TabIndex = 6;
			this.FourthExamLbl.Text = "Exam &4:";
			// 
			// ThirdExamLbl
			// 
			this.ThirdExamLbl.Location = new System.Drawing.Point(8, 120);
			this.ThirdExamLbl.Name = "ThirdExamLbl";
			this.ThirdExamLbl.Size = new System.Drawing.Size(160, 16);
			this.ThirdExamLbl.TabIndex = 4;
			this.ThirdExamLbl.Text = "Exam &3:";
			// 
			// SecondExamLbl
			// 
			this.SecondExamLbl.Location = new System.Drawing.Point(8, 72);
			this.SecondExamLbl.Name = "SecondExamLbl";
			this.SecondExamLbl.Size = new System.Drawing.Size(160, 16);
			this.SecondExamLbl.TabIndex = 2;
			this.SecondExamLbl.Text = "Exam &2:";
			// 
			// FirstExamLbl
			// 
			this.FirstExamLbl.Location = new System.Drawing.Point(8, 24);
			this.FirstExamLbl.Name = "FirstExamLbl";
			this.FirstExamLbl.Size = new System.Drawing.Size(160, 16);
			this.FirstExamLbl.TabIndex = 0;
			this.FirstExamLbl.Text = "Exam &1:";
			// 
			// EC_FifthExamUCP
			// 
			this.EC_FifthExamUCP.Location = new System.Drawing.Point(8, 232);
			this.EC_FifthExamUCP.Name = "EC_FifthExamUCP";
			this.EC_FifthExamUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_FifthExamUCP.TabIndex = 9;
			this.EC_FifthExamUCP.Text = "Control";
			this.EC_FifthExamUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// EC_FourthExamUCP
			// 
			this.EC_FourthExamUCP.Location = new System.Drawing.Point(8, 184);
			this.EC_FourthExamUCP.Name = "EC_FourthExamUCP";
			this.EC_FourthExamUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_FourthExamUCP.TabIndex = 7;
			this.EC_FourthExamUCP.Text = "Control";
			this.EC_FourthExamUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// EC_ThirdExamUCP
			// 
			this.EC_ThirdExamUCP.Location = new System.Drawing.Point(8, 136);
			this.EC_ThirdExamUCP.Name = "EC_ThirdExamUCP";
			this.EC_ThirdExamUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_ThirdExamUCP.TabIndex = 5;
			this.EC_ThirdExamUCP.Text = "Control";
			this.EC_ThirdExamUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// EC_SecondExamUCP
			// 
			this.EC_SecondExamUCP.Location = new System.Drawing.Point(8, 88);
			this.EC_SecondExamUCP.Name = "EC_SecondExamUCP";
			this.EC_SecondExamUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_SecondExamUCP.TabIndex = 3;
			this.EC_SecondExamUCP.Text = "Control";
			this.EC_SecondExamUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// EC_FirstExamUCP
			// 
			this.EC_FirstExamUCP.Location = new System.Drawing.Point(8, 40);
			this.EC_FirstExamUCP.Name = "EC_FirstExamUCP";
			this.EC_FirstExamUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_FirstExamUCP.TabIndex = 1;
			this.EC_FirstExamUCP.Text = "Control";
			this.EC_FirstExamUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.EC_GingivaLinesUCP);
			this.groupBox3.Controls.Add(this.label24);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.label16);
			this.groupBox3.Controls.Add(this.EC_CellBackgroundEndUCP);
			this.groupBox3.Controls.Add(this.EC_CellBackgroundStartUCP);
			this.groupBox3.Controls.Add(this.label17);
			this.groupBox3.Controls.Add(this.label18);
			this.groupBox3.Controls.Add(this.EC_BackgroundEndUCP);
			this.groupBox3.Controls.Add(this.EC_BackgroundStartUCP);
			this.groupBox3.Location = new System.Drawing.Point(8, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(176, 265);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Screen Colors";
			// 
			// EC_GingivaLinesUCP
			// 
			this.EC_GingivaLinesUCP.Location = new System.Drawing.Point(8, 232);
			this.EC_GingivaLinesUCP.Name = "EC_GingivaLinesUCP";
			this.EC_GingivaLinesUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_GingivaLinesUCP.TabIndex = 9;
			this.EC_GingivaLinesUCP.Text = "Control";
			this.EC_GingivaLinesUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 216);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(160, 16);
			this.label24.TabIndex = 8;
			this.label24.Text = "&Gingiva Lines:";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 168);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(160, 16);
			this.label11.TabIndex = 6;
			this.label11.Text = "Data Backgr&ound (Lingual):";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(8, 120);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(160, 16);
			this.label16.TabIndex = 4;
			this.label16.Text = "Data Bac&kground (Facial):";
			// 
			// EC_CellBackgroundEndUCP
			// 
			this.EC_CellBackgroundEndUCP.Location = new System.Drawing.Point(8, 184);
			this.EC_CellBackgroundEndUCP.Name = "EC_CellBackgroundEndUCP";
			this.EC_CellBackgroundEndUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_CellBackgroundEndUCP.TabIndex = 7;
			this.EC_CellBackgroundEndUCP.Text = "Control";
			this.EC_CellBackgroundEndUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// EC_CellBackgroundStartUCP
			// 
			this.EC_CellBackgroundStartUCP.Location = new System.Drawing.Point(8, 136);
			this.EC_CellBackgroundStartUCP.Name = "EC_CellBackgroundStartUCP";
			this.EC_CellBackgroundStartUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_CellBackgroundStartUCP.TabIndex = 5;
			this.EC_CellBackgroundStartUCP.Text = "Control";
			this.EC_CellBackgroundStartUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 72);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(160, 16);
			this.label17.TabIndex = 2;
			this.label17.Text = "Ba&ckground (Lingual):";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(8, 20);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(160, 16);
			this.label18.TabIndex = 0;
			this.label18.Text = "&Background (Facial):";
			// 
			// EC_BackgroundEndUCP
			// 
			this.EC_BackgroundEndUCP.Location = new System.Drawing.Point(8, 88);
			this.EC_BackgroundEndUCP.Name = "EC_BackgroundEndUCP";
			this.EC_BackgroundEndUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_BackgroundEndUCP.TabIndex = 3;
			this.EC_BackgroundEndUCP.Text = "Control";
			this.EC_BackgroundEndUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// EC_BackgroundStartUCP
			// 
			this.EC_BackgroundStartUCP.Location = new System.Drawing.Point(8, 40);
			this.EC_BackgroundStartUCP.Name = "EC_BackgroundStartUCP";
			this.EC_BackgroundStartUCP.Size = new System.Drawing.Size(160, 24);
			this.EC_BackgroundStartUCP.TabIndex = 1;
			this.EC_BackgroundStartUCP.Text = "Control";
			this.EC_BackgroundStartUCP.ColorChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// GeneralTP
			// 
			this.GeneralTP.Controls.Add(this.RedFlagLimitGB);
			this.GeneralTP.Controls.Add(this.PaintTypeDescLbl);
			this.GeneralTP.Controls.Add(this.AllPaintTypesCB);
			this.GeneralTP.Controls.Add(this.PaintTypesLB);
			this.GeneralTP.Controls.Add(this.PaintTypesLbl);
			this.GeneralTP.Controls.Add(this.RootPointingGB);
			this.GeneralTP.Controls.Add(this.ToothStyleCB);
			this.GeneralTP.Controls.Add(this.ToothStyleLbl);
			this.GeneralTP.Controls.Add(this.ShowLandRLegendCB);
			this.GeneralTP.Controls.Add(this.ShowLinesGingvaCB);
			this.GeneralTP.Controls.Add(this.UseGradientBackgroundCB);
			this.GeneralTP.Location = new System.Drawing.Point(4, 25);
			this.GeneralTP.Name = "GeneralTP";
			this.GeneralTP.Size = new System.Drawing.Size(632, 323);
			this.GeneralTP.TabIndex = 1;
			this.GeneralTP.Text = "General";
			this.GeneralTP.UseVisualStyleBackColor = true;
			// 
			// RedFlagLimitGB
			// 
			this.RedFlagLimitGB.Controls.Add(this.ClinicalAttachmentLevelNUD);
			this.RedFlagLimitGB.Controls.Add(this.ProbingDepthNUD);
			this.RedFlagLimitGB.Controls.Add(this.ShowAllRedFlagCB);
			this.RedFlagLimitGB.Controls.Add(this.ClinicalAttachmentLevelCB);
			this.RedFlagLimitGB.Controls.Add(this.ProbingDepthCB);
			this.RedFlagLimitGB.Location = new System.Drawing.Point(418, 8);
			this.RedFlagLimitGB.Name = "RedFlagLimitGB";
			this.RedFlagLimitGB.Size = new System.Drawing.Size(199, 173);
			this.RedFlagLimitGB.TabIndex = 213;
			this.RedFlagLimitGB.TabStop = false;
			this.RedFlagLimitGB.Text = "Red Flag Limit";
			// 
			// ClinicalAttachmentLevelNUD
			// 
			this.ClinicalAttachmentLevelNUD.Location = new System.Drawing.Point(144, 56);
			this.ClinicalAttachmentLevelNUD.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
			this.ClinicalAttachmentLevelNUD.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.ClinicalAttachmentLevelNUD.Name = "ClinicalAttachmentLevelNUD";
			this.ClinicalAttachmentLevelNUD.Size = new System.Drawing.Size(40, 22);
			this.ClinicalAttachmentLevelNUD.TabIndex = 217;
			this.ClinicalAttachmentLevelNUD.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.ClinicalAttachmentLevelNUD.ValueChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// ProbingDepthNUD
			// 
			this.ProbingDepthNUD.Location = new System.Drawing.Point(144, 24);
			this.ProbingDepthNUD.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
			this.ProbingDepthNUD.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.ProbingDepthNUD.Name = "ProbingDepthNUD";
			this.ProbingDepthNUD.Size = new System.Drawing.Size(40, 22);
			this.ProbingDepthNUD.TabIndex = 215;
			this.ProbingDepthNUD.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.ProbingDepthNUD.ValueChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// ShowAllRedFlagCB
			// 
			this.ShowAllRedFlagCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ShowAllRedFlagCB.Location = new System.Drawing.Point(16, 87);
			this.ShowAllRedFlagCB.Name = "ShowAllRedFlagCB";
			this.ShowAllRedFlagCB.Size = new System.Drawing.Size(168, 32);
			this.ShowAllRedFlagCB.TabIndex = 218;
			this.ShowAllRedFlagCB.Text = "Show Entire Measurement in &Red Flag Limit color";
			this.ShowAllRedFlagCB.CheckedChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// ClinicalAttachmentLevelCB
			// 
			this.ClinicalAttachmentLevelCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ClinicalAttachmentLevelCB.Location = new System.Drawing.Point(16, 49);
			this.ClinicalAttachmentLevelCB.Name = "ClinicalAttachmentLevelCB";
			this.ClinicalAttachmentLevelCB.Size = new System.Drawing.Size(120, 32);
			this.ClinicalAttachmentLevelCB.TabIndex = 216;
			this.ClinicalAttachmentLevelCB.Text = "&Clinical Attachment Level:";
			this.ClinicalAttachmentLevelCB.CheckedChanged += new System.EventHandler(this.CheckModified_Bit);
			this.ClinicalAttachmentLevelCB.CheckedChanged += new System.EventHandler(this.ClinicalAttachmentLevelCB_CheckedChanged);
			// 
			// ProbingDepthCB
			// 
			this.ProbingDepthCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ProbingDepthCB.Location = new System.Drawing.Point(16, 24);
			this.ProbingDepthCB.Name = "ProbingDepthCB";
			this.ProbingDepthCB.Size = new System.Drawing.Size(120, 24);
			this.ProbingDepthCB.TabIndex = 214;
			this.ProbingDepthCB.Text = "&Probing Depth:";
			this.ProbingDepthCB.CheckedChanged += new System.EventHandler(this.CheckModified_Bit);
			this.ProbingDepthCB.CheckedChanged += new System.EventHandler(this.ProbingDepthCB_CheckedChanged);
			// 
			// PaintTypeDescLbl
			// 
			this.PaintTypeDescLbl.Location = new System.Drawing.Point(197, 212);
			this.PaintTypeDescLbl.Name = "PaintTypeDescLbl";
			this.PaintTypeDescLbl.Size = new System.Drawing.Size(204, 112);
			this.PaintTypeDescLbl.TabIndex = 212;
			this.PaintTypeDescLbl.Text = "* Any Conditions that have been selected to be skipped from Perio Entry Settings " +
				"may not be removed from this list.  Those conditions will automatically display" +
				" and cannot be cleared.";
			// 
			// AllPaintTypesCB
			// 
			this.AllPaintTypesCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.AllPaintTypesCB.Location = new System.Drawing.Point(200, 185);
			this.AllPaintTypesCB.Name = "AllPaintTypesCB";
			this.AllPaintTypesCB.Size = new System.Drawing.Size(136, 24);
			this.AllPaintTypesCB.TabIndex = 211;
			this.AllPaintTypesCB.Text = "A&ll";
			this.AllPaintTypesCB.Click += new System.EventHandler(this.AllPaintTypesCB_Click);
			this.AllPaintTypesCB.CheckedChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// PaintTypesLB
			// 
			this.PaintTypesLB.ItemHeight = 16;
			this.PaintTypesLB.Location = new System.Drawing.Point(200, 32);
			this.PaintTypesLB.Name = "PaintTypesLB";
			this.PaintTypesLB.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.PaintTypesLB.Size = new System.Drawing.Size(201, 132);
			this.PaintTypesLB.Sorted = true;
			this.PaintTypesLB.TabIndex = 210;
			this.PaintTypesLB.SelectedIndexChanged += new System.EventHandler(this.PaintTypesLB_SelectedIndexChanged);
			this.PaintTypesLB.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PaintTypesLB_MouseUp);
			// 
			// PaintTypesLbl
			// 
			this.PaintTypesLbl.Location = new System.Drawing.Point(200, 8);
			this.PaintTypesLbl.Name = "PaintTypesLbl";
			this.PaintTypesLbl.Size = new System.Drawing.Size(100, 23);
			this.PaintTypesLbl.TabIndex = 209;
			this.PaintTypesLbl.Text = "Paint &Types";
			// 
			// RootPointingGB
			// 
			this.RootPointingGB.Controls.Add(this.SameDirectionRB);
			this.RootPointingGB.Controls.Add(this.OppositeDirectionRB);
			this.RootPointingGB.Location = new System.Drawing.Point(8, 200);
			this.RootPointingGB.Name = "RootPointingGB";
			this.RootPointingGB.Size = new System.Drawing.Size(175, 100);
			this.RootPointingGB.TabIndex = 206;
			this.RootPointingGB.TabStop = false;
			this.RootPointingGB.Text = "Show Facial and Lingual Roots Pointing in the:";
			// 
			// SameDirectionRB
			// 
			this.SameDirectionRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.SameDirectionRB.Location = new System.Drawing.Point(16, 64);
			this.SameDirectionRB.Name = "SameDirectionRB";
			this.SameDirectionRB.Size = new System.Drawing.Size(144, 24);
			this.SameDirectionRB.TabIndex = 208;
			this.SameDirectionRB.Text = "Sam&e Direction";
			this.SameDirectionRB.CheckedChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// OppositeDirectionRB
			// 
			this.OppositeDirectionRB.Checked = true;
			this.OppositeDirectionRB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.OppositeDirectionRB.Location = new System.Drawing.Point(16, 32);
			this.OppositeDirectionRB.Name = "OppositeDirectionRB";
			this.OppositeDirectionRB.Size = new System.Drawing.Size(144, 24);
			this.OppositeDirectionRB.TabIndex = 207;
			this.OppositeDirectionRB.TabStop = true;
			this.OppositeDirectionRB.Text = "&Opposite Direction";
			this.OppositeDirectionRB.CheckedChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// ToothStyleCB
			// 
			this.ToothStyleCB.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this.ToothStyleCB.Location = new System.Drawing.Point(8, 160);
			this.ToothStyleCB.Name = "ToothStyleCB";
			this.ToothStyleCB.Size = new System.Drawing.Size(175, 24);
			this.ToothStyleCB.TabIndex = 205;
			this.ToothStyleCB.SelectionChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// ToothStyleLbl
			// 
			this.ToothStyleLbl.Location = new System.Drawing.Point(8, 136);
			this.ToothStyleLbl.Name = "ToothStyleLbl";
			this.ToothStyleLbl.Size = new System.Drawing.Size(175, 23);
			this.ToothStyleLbl.TabIndex = 204;
			this.ToothStyleLbl.Text = "Tooth St&yle";
			// 
			// ShowLandRLegendCB
			// 
			this.ShowLandRLegendCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ShowLandRLegendCB.Location = new System.Drawing.Point(8, 88);
			this.ShowLandRLegendCB.Name = "ShowLandRLegendCB";
			this.ShowLandRLegendCB.Size = new System.Drawing.Size(175, 24);
			this.ShowLandRLegendCB.TabIndex = 203;
			this.ShowLandRLegendCB.Text = "S&how L and R Legend";
			this.ShowLandRLegendCB.CheckedChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// ShowLinesGingvaCB
			// 
			this.ShowLinesGingvaCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ShowLinesGingvaCB.Location = new System.Drawing.Point(8, 56);
			this.ShowLinesGingvaCB.Name = "ShowLinesGingvaCB";
			this.ShowLinesGingvaCB.Size = new System.Drawing.Size(175, 24);
			this.ShowLinesGingvaCB.TabIndex = 202;
			this.ShowLinesGingvaCB.Text = "&Show Lines on Gingiva";
			this.ShowLinesGingvaCB.CheckedChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// UseGradientBackgroundCB
			// 
			this.UseGradientBackgroundCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.UseGradientBackgroundCB.Location = new System.Drawing.Point(8, 16);
			this.UseGradientBackgroundCB.Name = "UseGradientBackgroundCB";
			this.UseGradientBackgroundCB.Size = new System.Drawing.Size(175, 32);
			this.UseGradientBackgroundCB.TabIndex = 201;
			this.UseGradientBackgroundCB.Text = "&Use Gradient on Background";
			this.UseGradientBackgroundCB.CheckedChanged += new System.EventHandler(this.CheckModified_Bit);
			// 
			// VisualPreferencesView
			// 
			this.ClientSize = new System.Drawing.Size(682, 446);
			this.Controls.Add(this.tabControl1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "VisualPreferencesView";
			this.ShowInTaskbar = false;
			this.Text = "Setup Perio Display";
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.themesLabel, 0);
			this.Controls.SetChildIndex(this.themeComboBox, 0);
			this.Controls.SetChildIndex(this.saveThemeButton, 0);
			this.Controls.SetChildIndex(this.OKButton, 0);
			this.Controls.SetChildIndex(this.cancelButton, 0);
			this.Controls.SetChildIndex(this.manageThemeButton, 0);
			this.tabControl1.ResumeLayout(false);
			this.ColorsTP.ResumeLayout(false);
			this.DataColorGB.ResumeLayout(false);
			this.DataColorGB.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DE_SelectedFocusClr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_SelectedDataClr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_RedFlagClr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_DataClr)).EndInit();
			this.LabelsGB.ResumeLayout(false);
			this.LabelsGB.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DE_LabelClr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_ToothNumbersUCP)).EndInit();
			this.ScreenColorsGB.ResumeLayout(false);
			this.ScreenColorsGB.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DE_DataBackgroundEndClr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_DataBackgroundStartClr)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_BackgroundEndUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DE_BackgroundStartUCP)).EndInit();
			this.GraphicalChartColorsTP.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.GC_ToothNumbersUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_ZoomingUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_PaintTypesUCP)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.GC_BackgroundEndUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_BackgroundStartUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_DataBackgroundUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_DataUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_GingivaLineUCP)).EndInit();
			this.MeasurementColorsGB.ResumeLayout(false);
			this.MeasurementColorsGB.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.GC_RedFlagUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_MucogingivalJunctionUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_ClinicalAttachmentLevelUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_GingivalMarginUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GC_ProbingDepthUCP)).EndInit();
			this.ExamComparisonColorsTP.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.EC_DataUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_RedFlagUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_ToothNumbersUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_DataLabelsUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_MGJUCP)).EndInit();
			this.ExamColorsGB.ResumeLayout(false);
			this.ExamColorsGB.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.EC_FifthExamUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_FourthExamUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_ThirdExamUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_SecondExamUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_FirstExamUCP)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.EC_GingivaLinesUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_CellBackgroundEndUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_CellBackgroundStartUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_BackgroundEndUCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.EC_BackgroundStartUCP)).EndInit();
			this.GeneralTP.ResumeLayout(false);
			this.GeneralTP.PerformLayout();
			this.RedFlagLimitGB.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ClinicalAttachmentLevelNUD)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ProbingDepthNUD)).EndInit();
			this.RootPointingGB.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ToothStyleCB)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Visual Preferences Dialog Methods

		/// <summary>
		/// Populates the tooth style.
		/// </summary>
		public void PopulateToothStyles()
		{
			// BeginUpdate is paired with EndUpdate in the finally block so drawing resumes even if
			// an add throws; clearing first lets a repeat call run without duplicating items.
			this.ToothStyleCB.BeginUpdate();
			try
			{
				this.ToothStyleCB.Items.Clear();

				// Item order follows ToothStyleStrings, and that position is the index cast to the
				// tooth style enum elsewhere.
				foreach(string s in DisplayStringTypes.ToothStyleStrings)
					this.ToothStyleCB.Items.Add(s);
			}
			finally
			{
				this.ToothStyleCB.EndUpdate();
			}
		}
        
		/// <summary>
		/// Populates the paint types.
		/// </summary>
		public void PopulatePaintTypes()
		{
			// Same BeginUpdate/EndUpdate pairing as PopulateToothStyles; clearing gives one item
			// per paint type string on every call.
			this.PaintTypesLB.BeginUpdate();
			try
			{
				this.PaintTypesLB.Items.Clear();

                foreach (string s in DisplayStringTypes.PaintTypeStrings)
                {
                    // A type the entry settings skip is added with a trailing asterisk, e.g.
                    // "Unerupted" becomes "Unerupted*" when the Unerupted setting is on;
                    // PaintTypesLB_SelectedIndexChanged relies on that suffix to keep the item
                    // selected.
                    if (!ShouldPaintTypeBeSkipped(s))
                        this.PaintTypesLB.Items.Add(s);
                    else
                        this.PaintTypesLB.Items.Add(s + "*");
                }
			}
			finally
			{
				this.PaintTypesLB.EndUpdate();
			}
		}

        /// <summary>
        /// Checks to see whether a paint type should be skipped.
        /// </summary>
        private bool ShouldPaintTypeBeSkipped(string paintType)
        {
            bool retval = false;
            // Without entry settings, as after the parameterless constructor, nothing is skipped.
            if (m_EntrySettingsData == null)
                return retval;
            // Matching is exact on the display string, so a string that differs from every case
            // label, or one already ending in an asterisk, returns false.
            switch (paintType)
            {
                case "Crown - Solid" :
                case "Crown - Hatched" :
                case "Crown - Outline" :
                case "3/4 Crown - Solid" :
                case "3/4 Crown - Hatched" :
                case "3/4 Crown - Outline" :
                case "Bridge Retainer Crown - Solid" :
                case "Bridge Retainer Crown - Hatched" :
                case "Bridge Retainer Crown - Outline" :
                    // ImplantAndCrown skips both this crown group and the implant group below;
                    // e.g. with only ImplantAndCrown set, "Crown - Solid" and "Implant - Blade"
                    // both return true.
                    if (m_EntrySettingsData.Crown || m_EntrySettingsData.ImplantAndCrown)
                        retval = true;
                    break;
                case "Implant - Cylinder" :
                case "Implant - Blade" :
                    if (m_EntrySettingsData.Implant || m_EntrySettingsData.ImplantAndCrown)
                        retval = true;
                    break;
                case "Impacted - Mesial" :
                    if (m_EntrySettingsData.ImpactedMesial)
                        retval = true;
                    break;
                case "Impacted - Distal" :
                    if (m_EntrySettingsData.ImpactedDistal)
                        retval = true;
                    break;
                case "Bridge - Solid" :
                case "Bridge - Hatched" :
                case "Bridge - Outline" :
                    // The three bridge variants follow the Pontic setting.
                    if (m_EntrySettingsData.Pontic)
                        retval = true;
                    break;
                case "Unerupted" :
                    if (m_EntrySettingsData.Unerupted)
                        retval = true;
                    break;
                // Types not listed above are never skipped.
                default :
                    break;
            }
            return retval;
        }
        /// <summary>
        /// Sets up the dialog with the given visualPreferencesProvider info
        /// </summary>
        ///	<param name="a_CurrentPreferences"> pass back current settings.</param>
        public void GetCurrentTheme(IVisualPreferences a_CurrentPreferences)
        {
            // Copies the dialog's current control values into the given object despite the Get
            // prefix; null does nothing. Unlike GetThemeFromDialog it leaves the gradient, gingiva
            // line, legend, tooth style and root direction settings of the target as they were.
            if(a_CurrentPreferences != null)
            {
                // The reference itself is kept in the field, so later changes to this object are
                // seen through it.
                this.m_BackupPreferences = a_CurrentPreferences;

                // Data entry colors first, then graphical chart and exam comparison colors, each
                // picker paired with the same ColorPreference key that ApplyThemeToDialog reads
                // back.
                a_CurrentPreferences.SetColor(ColorPreference.BackgroundStart, this.DE_BackgroundStartUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.BackgroundEnd, this.DE_BackgroundEndUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.DataBackgroundStart, this.DE_DataBackgroundStartClr.Color);
                a_CurrentPreferences.SetColor(ColorPreference.DataBackgroundEnd, this.DE_DataBackgroundEndClr.Color);
                a_CurrentPreferences.SetColor(ColorPreference.ToothNumbers, this.DE_ToothNumbersUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.Label, this.DE_LabelClr.Color);
                a_CurrentPreferences.SetColor(ColorPreference.Data, this.DE_DataClr.Color);
                a_CurrentPreferences.SetColor(ColorPreference.RedFlag, this.DE_RedFlagClr.Color);
                a_CurrentPreferences.SetColor(ColorPreference.SelectedData, this.DE_SelectedDataClr.Color);
                a_CurrentPreferences.SetColor(ColorPreference.SelectedFocus, this.DE_SelectedFocusClr.Color);

                a_CurrentPreferences.SetColor(ColorPreference.GC_RedFlag, this.GC_RedFlagUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_PD, this.GC_ProbingDepthUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_MGJ, this.GC_MucogingivalJunctionUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_CAL, this.GC_ClinicalAttachmentLevelUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_GM, this.GC_GingivalMarginUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_PaintTypes, this.GC_PaintTypesUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_Zooming, this.GC_ZoomingUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_ToothNumbers, this.GC_ToothNumbersUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_GingivaLines, this.GC_GingivaLineUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_DataBackground, this.GC_DataBackgroundUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_DataText, this.GC_DataUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_BackgroundEnd, this.GC_BackgroundEndUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.GC_BackgroundStart, this.GC_BackgroundStartUCP.Color);

                a_CurrentPreferences.SetColor(ColorPreference.EC_CAL5, this.EC_FifthExamUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_CAL4, this.EC_FourthExamUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_CAL3, this.EC_ThirdExamUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_CAL2, this.EC_SecondExamUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_CAL1, this.EC_FirstExamUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_MGJ, this.EC_MGJUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_RedFlag, this.EC_RedFlagUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_Data, this.EC_DataUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_Labels, this.EC_DataLabelsUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_ToothNumbers, this.EC_ToothNumbersUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_GingivaLines, this.EC_GingivaLinesUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_CellBackgroundEnd, this.EC_CellBackgroundEndUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_CellBackgroundStart, this.EC_CellBackgroundStartUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_BackgroundEnd, this.EC_BackgroundEndUCP.Color);
                a_CurrentPreferences.SetColor(ColorPreference.EC_BackgroundStart, this.EC_BackgroundStartUCP.Color);

                // Paint types go out as a bitmask built from the list selection.
                GetPaintTypesSelections(a_CurrentPreferences);
                a_CurrentPreferences.HasProbingDepthRedFlagLimit = this.ProbingDepthCB.Checked;
                // The decimal spinner value is truncated to int; within the 4 to 6 range the limit
                // is 4, 5 or 6.
                a_CurrentPreferences.ProbingDepthRedFlagLimit = (int)this.ProbingDepthNUD.Value;
                a_CurrentPreferences.HasClinicalAttachmentLevelRedFlagLimit = this.ClinicalAttachmentLevelCB.Checked;
                a_CurrentPreferences.ClinicalAttachmentLevelRedFlagLimit = (int)this.ClinicalAttachmentLevelNUD.Value;
                a_CurrentPreferences.ShowEntireMeasurementInRedFlagColor = this.ShowAllRedFlagCB.Checked;
            }
        }

        /// <summary>
        /// Injects the visual preferences provider.
        /// </summary>		
        public void InjectVisualPreferencesProvider(IVisualPreferences prefProvider)
        {
            // Both fields end up referring to one preferences object; the flag keeps any modified
            // check during this span from raising m_IsModified.
            m_InInject = true;
            try
            {
                m_CurrentTheme = prefProvider;
                m_LocalTheme = prefProvider;
            }
            finally
            {
                m_InInject = false;
            }
        }

		public void InjectAppSettings(IAppSettings a_AppSettings)
		{
			m_InInject = true;
			try 
			{
				// _data must already be set or this throws NullReferenceException; the finally
				// block clears m_InInject either way.
				_data.AppSettings = a_AppSettings;
			}
			finally
			{
				m_InInject = false;
			}
		}

        /// <summary>
        /// mouse up event for paint types listbox
        /// </summary>
        public void PaintTypesLB_MouseUp(object sender, MouseEventArgs e)
        {
            // Runs on every mouse release over the list, so it marks the theme modified even when
            // the click changed nothing, and it does not look at m_Initializing.
            this.CheckModified();
            // Setting Checked raises CheckedChanged (another modified check) but not Click, so
            // ChangeListBoxState does not run and the user's selection stands.
            this.AllPaintTypesCB.Checked = this.AllSelected(this.PaintTypesLB);
        }

        /// <summary>
        /// Determine whether all has been selected on a listBox 
        /// </summary>
        /// <param name="listBox">the listBox to test</param>
        public bool AllSelected(ListBox listBox)
        {
            // Stops at the first unselected item; an empty list counts as all selected, since the
            // loop never runs and true is returned.
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                if (!listBox.GetSelected(i))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// change the state of of a listBox on all
        /// </summary>
        public void ChangeListBoxState(ListBox listBox, bool selectState)
        {
            // Layout is suspended on the form, not the list. Each SetSelected raises
            // SelectedIndexChanged, whose handler re-selects starred items, so clearing everything
            // still leaves each starred paint type selected.
            this.SuspendLayout();
            for (int i = 0; i < listBox.Items.Count; i++)
            {
                listBox.SetSelected(i, selectState);
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Checked is already toggled when Click is raised, so it holds the new state: checking All
        /// selects every item, unchecking clears all but the starred ones.
        /// </summary>
        public void AllPaintTypesCB_Click(object sender, EventArgs e)
        {
            ChangeListBoxState(this.PaintTypesLB, this.AllPaintTypesCB.Checked);
        }

        /// <summary>
        /// set the current paint type bitmask on the dialog.
        /// </summary>
        public void SetPaintTypesSelections(IVisualPreferences a_CurrentPreferences)
        {
            // a walks single bits from 0x0001 up to 0x00400000 (bit 22), so at most 23 types are
            // mapped, and the loop also stops at the end of PaintTypeStrings. Example: mask 5
            // (binary 101) selects positions 0 and 2 and clears 1, except that a skipped type is
            // selected whatever its bit says.
            int a = 0x0001;// 00000000000000000000000000000001
            int j = 0;
            int paintTypesMask = a_CurrentPreferences.PaintTypes;

            while (a <= 0x00400000 && j < DisplayStringTypes.PaintTypeStrings.Length)
            {
                // The skip test reads the array string without asterisk while SetSelected uses the
                // same index in the list, which PopulatePaintTypes fills with one item per array
                // string.
                if(this.ShouldPaintTypeBeSkipped(DisplayStringTypes.PaintTypeStrings[j]))
                    this.PaintTypesLB.SetSelected(j, true);
                else
                    this.PaintTypesLB.SetSelected(j, (a & paintTypesMask) > 0);

                a <<= 1;
                j++;
            }

            // Keeps All in step with the result; the CheckedChanged this raises is ignored while
            // ApplyThemeToDialog has m_Initializing set.
            this.AllPaintTypesCB.Checked = this.AllSelected(this.PaintTypesLB);
        }

        /// <summary>
        /// Gets the paint types selections.
        /// </summary>

        public void GetPaintTypesSelections(IVisualPreferences a_CurrentPreferences)
        {
            // Inverse of SetPaintTypesSelections: the mask starts at zero and bit j is set for
            // each selected position j up to bit 22. Example: positions 0 and 3 selected give 1 |
            // 8 = 9. The target's old mask is replaced, not merged, so bits past the last visited
            // position come out zero.
            int tempbits = 0x0001;// 00000000000000000000000000000001
            int j = 0;
            int paintTypesMask = 0;
            while (tempbits <= 0x00400000 && j < DisplayStringTypes.PaintTypeStrings.Length) 
            {
                if(this.PaintTypesLB.GetSelected(j))
                    paintTypesMask |= tempbits;

                tempbits <<= 1;
                j++;
            }
            a_CurrentPreferences.PaintTypes = paintTypesMask;
        }

        public void CheckModified_Bit(object sender, EventArgs e)
        {
            // Shared handler for the input controls; returns at once while ApplyThemeToDialog is
            // loading controls, so a theme load never marks itself modified.
            if (m_Initializing) return;

            // Each accepted change calls the AllPreferences notification and the base class's
            // SetThemeModifiedBit even during an inject; only m_IsModified honors m_InInject.
            AllPreferences.VisualPreferenceChanged();
            this.SetThemeModifiedBit();

            if ((!m_IsModified) && (!m_InInject))
                m_IsModified = true;
            
        }
		/// <summary>
		/// Same as CheckModified_Bit without the m_Initializing check; PaintTypesLB_MouseUp calls
		/// it directly.
		/// </summary>
		public void CheckModified()
		{
			AllPreferences.VisualPreferenceChanged();
			this.SetThemeModifiedBit();

			if ((!m_IsModified) && (!m_InInject))
				m_IsModified = true;
		}

        #region ThemeForm Methods
        public override void ApplyThemeToDialog(ITheme theme)
        {
            // Set before any control is touched, because each assignment below raises a change
            // event that would otherwise reach CheckModified_Bit.
            this.m_Initializing = true;

            // theme must implement IVisualPreferences, or this cast throws InvalidCastException.
            IVisualPreferences prefs = (IVisualPreferences)theme;

            // Select the theme in the combo box
            this.themeComboBox.SelectedIndex = this.themeComboBox.FindString(theme.ThemeName);

            // Set up the dialog control values
            this.DE_BackgroundStartUCP.Color = prefs.GetColor(ColorPreference.BackgroundStart);
            this.DE_BackgroundEndUCP.Color = prefs.GetColor(ColorPreference.BackgroundEnd);
            this.DE_DataBackgroundStartClr.Color = prefs.GetColor(ColorPreference.DataBackgroundStart);
            this.DE_DataBackgroundEndClr.Color = prefs.GetColor(ColorPreference.DataBackgroundEnd);
            this.DE_ToothNumbersUCP.Color = prefs.GetColor(ColorPreference.ToothNumbers);
            this.DE_LabelClr.Color = prefs.GetColor(ColorPreference.Label);
            this.DE_DataClr.Color = prefs.GetColor(ColorPreference.Data);
            this.DE_RedFlagClr.Color = prefs.GetColor(ColorPreference.RedFlag);
            this.DE_SelectedDataClr.Color = prefs.GetColor(ColorPreference.SelectedData);
            this.DE_SelectedFocusClr.Color = prefs.GetColor(ColorPreference.SelectedFocus);


            // Chart and exam comparison pickers are loaded with the same ColorPreference keys that
            // GetCurrentTheme writes.
            this.GC_RedFlagUCP.Color = prefs.GetColor(ColorPreference.GC_RedFlag);
            this.GC_ProbingDepthUCP.Color = prefs.GetColor(ColorPreference.GC_PD);
            this.GC_MucogingivalJunctionUCP.Color = prefs.GetColor(ColorPreference.GC_MGJ);
            this.GC_ClinicalAttachmentLevelUCP.Color = prefs.GetColor(ColorPreference.GC_CAL);
            this.GC_GingivalMarginUCP.Color = prefs.GetColor(ColorPreference.GC_GM);
            this.GC_PaintTypesUCP.Color = prefs.GetColor(ColorPreference.GC_PaintTypes);
            this.GC_ZoomingUCP.Color = prefs.GetColor(ColorPreference.GC_Zooming);
            this.GC_ToothNumbersUCP.Color = prefs.GetColor(ColorPreference.GC_ToothNumbers);
            this.GC_GingivaLineUCP.Color = prefs.GetColor(ColorPreference.GC_GingivaLines);
            this.GC_DataBackgroundUCP.Color = prefs.GetColor(ColorPreference.GC_DataBackground);
            this.GC_DataUCP.Color = prefs.GetColor(ColorPreference.GC_DataText);
            this.GC_BackgroundEndUCP.Color = prefs.GetColor(ColorPreference.GC_BackgroundEnd);
            this.GC_BackgroundStartUCP.Color = prefs.GetColor(ColorPreference.GC_BackgroundStart);

            this.EC_FifthExamUCP.Color = prefs.GetColor(ColorPreference.EC_CAL5);
            this.EC_FourthExamUCP.Color = prefs.GetColor(ColorPreference.EC_CAL4);
            this.EC_ThirdExamUCP.Color = prefs.GetColor(ColorPreference.EC_CAL3);
            this.EC_SecondExamUCP.Color = prefs.GetColor(ColorPreference.EC_CAL2);
            this.EC_FirstExamUCP.Color = prefs.GetColor(ColorPreference.EC_CAL1);
            this.EC_MGJUCP.Color = prefs.GetColor(ColorPreference.EC_MGJ);
            this.EC_RedFlagUCP.Color = prefs.GetColor(ColorPreference.EC_RedFlag);
            this.EC_DataUCP.Color = prefs.GetColor(ColorPreference.EC_Data);
            this.EC_DataLabelsUCP.Color = prefs.GetColor(ColorPreference.EC_Labels);
            this.EC_ToothNumbersUCP.Color = prefs.GetColor(ColorPreference.EC_ToothNumbers);
            this.EC_GingivaLinesUCP.Color = prefs.GetColor(ColorPreference.EC_GingivaLines);
            this.EC_CellBackgroundEndUCP.Color = prefs.GetColor(ColorPreference.EC_CellBackgroundEnd);
            this.EC_CellBackgroundStartUCP.Color = prefs.GetColor(ColorPreference.EC_CellBackgroundStart);
            this.EC_BackgroundEndUCP.Color = prefs.GetColor(ColorPreference.EC_BackgroundEnd);
            this.EC_BackgroundStartUCP.Color = prefs.GetColor(ColorPreference.EC_BackgroundStart);

            this.UseGradientBackgroundCB.Checked = prefs.GradientOnBackground;
            this.ShowLinesGingvaCB.Checked = prefs.ShowGingivaLines;
            this.ShowLandRLegendCB.Checked = prefs.ShowLeftRightLegend;
            // The enum value is used directly as the combo index; e.g. value 0 selects the first
            // item, so enum and item order must match.
            this.ToothStyleCB.SelectedIndex = (int)prefs.ToothStyle;
            // Both buttons are set from one flag, one of them negated, so exactly one ends
            // checked.
            this.OppositeDirectionRB.Checked = !prefs.TeethPointSameDirection;
            this.SameDirectionRB.Checked = prefs.TeethPointSameDirection;
            // Skipped paint types come out selected whatever the stored mask says.
            this.SetPaintTypesSelections(prefs);
            this.ProbingDepthCB.Checked = prefs.HasProbingDepthRedFlagLimit;

            // NumericUpDown throws ArgumentOutOfRangeException for a Value outside
            // Minimum..Maximum, so the stored limit is clamped to 4..6 first: a stored 8 shows as
            // 6, a stored 2 as 4, and a stored 5 stays 5.
            if (prefs.ProbingDepthRedFlagLimit < this.ProbingDepthNUD.Minimum)
                this.ProbingDepthNUD.Value = this.ProbingDepthNUD.Minimum;
            else if (prefs.ProbingDepthRedFlagLimit > this.ProbingDepthNUD.Maximum)
                this.ProbingDepthNUD.Value = this.ProbingDepthNUD.Maximum;
            else
                this.ProbingDepthNUD.Value = prefs.ProbingDepthRedFlagLimit;

            // The spinner follows its check box here and whenever the box is toggled later.
            this.ProbingDepthNUD.Enabled = this.ProbingDepthCB.Checked;

            // Same sequence for the clinical attachment level limit.
            this.ClinicalAttachmentLevelCB.Checked = prefs.HasClinicalAttachmentLevelRedFlagLimit;

            if(prefs.ClinicalAttachmentLevelRedFlagLimit < this.ClinicalAttachmentLevelNUD.Minimum)
                this.ClinicalAttachmentLevelNUD.Value = this.ClinicalAttachmentLevelNUD.Minimum;
            else if(prefs.ClinicalAttachmentLevelRedFlagLimit > this.ClinicalAttachmentLevelNUD.Maximum)
                this.ClinicalAttachmentLevelNUD.Value = this.ClinicalAttachmentLevelNUD.Maximum;
            else
                this.ClinicalAttachmentLevelNUD.Value = prefs.ClinicalAttachmentLevelRedFlagLimit;

            // Assigned here because setting Checked to the value it already has raises no
            // CheckedChanged, so the enable handler would not run.
            this.ClinicalAttachmentLevelNUD.Enabled = this.ClinicalAttachmentLevelCB.Checked;

            this.ShowAllRedFlagCB.Checked = prefs.ShowEntireMeasurementInRedFlagColor;
            // Cleared before the single notification, so listeners see one change for the whole
            // load rather than one per control.
            this.m_Initializing = false;
            AllPreferences.VisualPreferenceChanged();

        }

        public override ITheme GetThemeFromDialog()
        {
            // A new VisualPreferences is built from the controls on every call and tagged as
            // user-created.
            VisualPreferences prefs = new VisualPreferences();

            prefs.ThemeType = EThemeType.UserCreated;

            // Data entry colors go into DataEntryPrefs, chart colors into GraphicalChartPrefs and
            // comparison colors into ExamComparisonPrefs.
            prefs.DataEntryPrefs.BackgroundStartColor = this.DE_BackgroundStartUCP.Color;
            prefs.DataEntryPrefs.BackgroundEndColor = this.DE_BackgroundEndUCP.Color;
            prefs.DataEntryPrefs.DE_DataBackgroundStartColor = this.DE_DataBackgroundStartClr.Color;
            prefs.DataEntryPrefs.DE_DataBackgroundEndColor = this.DE_DataBackgroundEndClr.Color;
            prefs.DataEntryPrefs.ToothNumbersColor = this.DE_ToothNumbersUCP.Color;
            prefs.DataEntryPrefs.DE_DataLabelColor = this.DE_LabelClr.Color;
            prefs.DataEntryPrefs.DE_DataColor = this.DE_DataClr.Color;
            prefs.DataEntryPrefs.DE_RedFlagColor = this.DE_RedFlagClr.Color;
            prefs.DataEntryPrefs.DE_SelectedDataColor = this.DE_SelectedDataClr.Color;
            prefs.DataEntryPrefs.DE_SelectedFocusColor = this.DE_SelectedFocusClr.Color;

            prefs.GraphicalChartPrefs.GC_RedFlagColor = this.GC_RedFlagUCP.Color;
            prefs.GraphicalChartPrefs.GC_PDColor = this.GC_ProbingDepthUCP.Color;
            prefs.GraphicalChartPrefs.GC_MGJColor = this.GC_MucogingivalJunctionUCP.Color;
            prefs.GraphicalChartPrefs.GC_CALColor = this.GC_ClinicalAttachmentLevelUCP.Color;
            prefs.GraphicalChartPrefs.GC_GMColor = this.GC_GingivalMarginUCP.Color;
            prefs.GraphicalChartPrefs.GC_PaintTypesColor = this.GC_PaintTypesUCP.Color;
            prefs.GraphicalChartPrefs.GC_ZoomingColor = this.GC_ZoomingUCP.Color;
            prefs.GraphicalChartPrefs.ToothNumbersColor = this.GC_ToothNumbersUCP.Color;
            prefs.GraphicalChartPrefs.GC_GingivaLinesColor = this.GC_GingivaLineUCP.Color;
            prefs.GraphicalChartPrefs.GC_DataTextColor = this.GC_DataUCP.Color;
            prefs.GraphicalChartPrefs.GC_DataBackgroundColor = this.GC_DataBackgroundUCP.Color;
            prefs.GraphicalChartPrefs.BackgroundEndColor = this.GC_BackgroundEndUCP.Color;
            prefs.GraphicalChartPrefs.BackgroundStartColor = this.GC_BackgroundStartUCP.Color;

            prefs.ExamComparisonPrefs.EC_FifthColor = this.EC_FifthExamUCP.Color;
            prefs.ExamComparisonPrefs.EC_FourthColor = this.EC_FourthExamUCP.Color;
            prefs.ExamComparisonPrefs.EC_ThirdColor = this.EC_ThirdExamUCP.Color;
            prefs.ExamComparisonPrefs.EC_SecondColor = this.EC_SecondExamUCP.Color;
            prefs.ExamComparisonPrefs.EC_FirstColor = this.EC_FirstExamUCP.Color;
            prefs.ExamComparisonPrefs.EC_MGJColor = this.EC_MGJUCP.Color;
            prefs.ExamComparisonPrefs.EC_RedFlagColor = this.EC_RedFlagUCP.Color;
            prefs.ExamComparisonPrefs.EC_DataColor = this.EC_DataUCP.Color;
            prefs.ExamComparisonPrefs.EC_DataLabelsColor = this.EC_DataLabelsUCP.Color;
            prefs.ExamComparisonPrefs.ToothNumbersColor = this.EC_ToothNumbersUCP.Color;
            prefs.ExamComparisonPrefs.EC_GingivaLinesColor = this.EC_GingivaLinesUCP.Color;
            prefs.ExamComparisonPrefs.EC_CellBackgroundEndColor = this.EC_CellBackgroundEndUCP.Color;
            prefs.ExamComparisonPrefs.EC_CellBackgroundStartColor = this.EC_CellBackgroundStartUCP.Color;
            prefs.ExamComparisonPrefs.BackgroundEndColor = this.EC_BackgroundEndUCP.Color;
            prefs.ExamComparisonPrefs.BackgroundStartColor = this.EC_BackgroundStartUCP.Color;

            // Both limits are stored even when their check boxes are clear, next to separate
            // Has... flags taken from those boxes.
            prefs.ClinicalAttachmentLevelRedFlagLimit = (int)this.ClinicalAttachmentLevelNUD.Value;
            prefs.ProbingDepthRedFlagLimit = (int)this.ProbingDepthNUD.Value;
            prefs.ShowEntireMeasurementInRedFlagColor = this.ShowAllRedFlagCB.Checked;
            prefs.HasClinicalAttachmentLevelRedFlagLimit = this.ClinicalAttachmentLevelCB.Checked;
            prefs.HasProbingDepthRedFlagLimit = this.ProbingDepthCB.Checked;
            prefs.ShowLeftRightLegend = this.ShowLandRLegendCB.Checked;
            prefs.ShowGingivaLines = this.ShowLinesGingvaCB.Checked;
            prefs.GradientOnBackground = this.UseGradientBackgroundCB.Checked;
            // Only SameDirectionRB is read; both radio buttons sit in one group box, so Opposite
            // is its complement.
            prefs.TeethPointSameDirection = this.SameDirectionRB.Checked;
            // SelectedIndex is cast straight to EToothSets, the reverse of the cast in
            // ApplyThemeToDialog.
            prefs.ToothStyle = (EToothSets)this.ToothStyleCB.SelectedIndex;
            GetPaintTypesSelections(prefs);

            return prefs;
        }

        #endregion
        private void ColorsTP_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Runs beside CheckModified_Bit on the same CheckedChanged event, so the spinner is usable
        /// only while its limit is on; the P key on the General tab reaches it by toggling Checked.
        /// </summary>
        private void ProbingDepthCB_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ProbingDepthNUD.Enabled = this.ProbingDepthCB.Checked;
        }

        /// <summary>
        /// Same pairing for the clinical attachment level spinner; the C key on the General tab
        /// reaches it.
        /// </summary>
        private void ClinicalAttachmentLevelCB_CheckedChanged(object sender, System.EventArgs e)
        {
            this.ClinicalAttachmentLevelNUD.Enabled = this.ClinicalAttachmentLevelCB.Checked;
        }

        #region Theme Base implementation

		/// <summary>
		/// Implements the ThemeBase abstract method for when the 
		///	dialog needs to get the theme from the data manager
		/// </summary>
		/// <returns></returns>
		public override ITheme GetStartupTheme()
		{
			// Reads through _data, so the provider must be set before the base class asks for the
			// startup theme.
			return this._data.VisualPreferences; 
		}

		/// <summary>
		/// Implements the ThemeFormBase abstract method
		/// </summary>
		/// <param name="theme"></param>
		public override void ApplyThemeToSettingManager(ITheme theme)
		{
			// A null theme is ignored.
			if(theme != null)
			{
				// The theme keeps the name it is listed under, and Perio starts with it next time.
				theme.ThemeName = this.themeComboBox.Text;
				// A new AppSettings facade is created for this one call to record the last theme
				// name.
				new Rallato.Perio.Facades.AppSettings().SetLastTheme(theme.ThemeName);
				// theme must implement IVisualPreferences or the cast throws; the provider then
				// holds this object.
				this._data.VisualPreferences = (IVisualPreferences)theme;
				AllPreferences.VisualPreferenceChanged();
			}
		}
		#endregion

		/// <summary>
		/// Process <see cref="Mnemonic"/> for modal dialogs
		/// </summary>
		/// <param name="charCode"></param>
		/// <returns></returns>
		protected override bool ProcessMnemonic(char charCode)
		{
			// Starts as handled and only the default branch reports false; base.ProcessMnemonic is
			// never called, so this switch decides every mnemonic in either case, and a letter
			// with no target on the current tab still returns true.
			bool retVal = true;
			// Targets depend on the selected tab, compared by its caption text.
			TabPage tp = tabControl1.SelectedTab;
			switch(charCode)
			{
				case 'a':
				case 'A':
					// A, D and M reach the base form's theme controls on any tab.
					this.saveThemeButton.Focus();
					break;
				case 'b':
				case 'B':
					if(tp.Text.Equals("Data Entry Colors"))
					{
						this.DE_BackgroundStartUCP.Focus();
					}
					else if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_BackgroundStartUCP.Focus();
					}
					else if(tp.Text.Equals("Exam Comparison Colors"))
					{
						this.EC_BackgroundStartUCP.Focus();
					}
				break;
				case 'c':
				case 'C':
					if(tp.Text.Equals("Data Entry Colors"))
					{
						this.DE_BackgroundEndUCP.Focus();
					}
					else if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_BackgroundEndUCP.Focus();
					}
					else if(tp.Text.Equals("Exam Comparison Colors"))
					{
						this.EC_BackgroundEndUCP.Focus();
					}
					else if(tp.Text.Equals("General"))
					{
						// On General, C toggles the clinical attachment limit, which also enables
						// or disables its spinner through CheckedChanged, then focuses that
						// spinner.
						this.ClinicalAttachmentLevelCB.Checked = !this.ClinicalAttachmentLevelCB.Checked;
						this.ClinicalAttachmentLevelNUD.Focus();
					}
					break;
				case 'd':
				case 'D':
					this.themeComboBox.Focus();
					break;
				case 'e':
				case 'E':
					if(tp.Text.Equals("Data Entry Colors"))
					{
						this.DE_LabelClr.Focus();
					}
					else if(tp.Text.Equals("Exam Comparison Colors"))
					{
						this.EC_DataLabelsUCP.Focus();
					}
					else if(tp.Text.Equals("General"))
					{
						// Flips Same Direction and sets Opposite to the complement; e.g. starting
						// from Opposite checked, E leaves Same checked and focused.
						this.SameDirectionRB.Checked = !this.SameDirectionRB.Checked;
						this.OppositeDirectionRB.Checked = !this.SameDirectionRB.Checked;
						if(this.SameDirectionRB.Checked)
							this.SameDirectionRB.Focus();
						else
							this.OppositeDirectionRB.Focus();
					}
					break;
				case 'g':
				case 'G':
					if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_GingivaLineUCP.Focus();
					}
					else if(tp.Text.Equals("Exam Comparison Colors"))
					{
						this.EC_GingivaLinesUCP.Focus();
					}
					break;
				case 'h':
				case 'H':
					if(tp.Text.Equals("General"))
					{
						this.ShowLandRLegendCB.Checked = !this.ShowLandRLegendCB.Checked;
						this.ShowLandRLegendCB.Focus();
					}
					break;
				case 'j':
				case 'J':
					if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_MucogingivalJunctionUCP.Focus();
					}
					else if(tp.Text.Equals("Exam Comparison Colors"))
					{
						this.EC_MGJUCP.Focus();
					}
					break;
				case 'k':
				case 'K':
					if(tp.Text.Equals("Data Entry Colors"))
					{
						this.DE_DataBackgroundStartClr.Focus();
					}
					else if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_DataBackgroundUCP.Focus();
					}
					else if(tp.Text.Equals("Exam Comparison Colors"))
					{
						this.EC_CellBackgroundStartUCP.Focus();
					}
					break;
				case 'l':
				case 'L':
					if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_ClinicalAttachmentLevelUCP.Focus();
					}
					else if(tp.Text.Equals("General"))
					{
						this.AllPaintTypesCB.Checked = !this.AllPaintTypesCB.Checked;
						this.AllPaintTypesCB.Focus();
					}
					break;
				case 'm':
				case 'M':
					this.manageThemeButton.Focus();
					break;
				case 'n':
				case 'N':
					if(tp.Text.Equals("Data Entry Colors"))
					{
						this.DE_ToothNumbersUCP.Focus();
					}
					else if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_ToothNumbersUCP.Focus();
					}
					else if(tp.Text.Equals("Exam Comparison Colors"))
					{
						this.EC_ToothNumbersUCP.Focus();
					}
					break;
				case 'o':
				case 'O':
					if(tp.Text.Equals("Data Entry Colors"))
					{
						this.DE_DataBackgroundEndClr.Focus();
					}
					else if(tp.Text.Equals("Exam Comparison Colors"))
					{
						this.EC_CellBackgroundEndUCP.Focus();
					}
					else if(tp.Text.Equals("General"))
					{
						// Mirror of the E key: O flips Opposite, sets Same to the complement, then
						// focuses whichever ends checked.
						this.OppositeDirectionRB.Checked = !this.OppositeDirectionRB.Checked;
						this.SameDirectionRB.Checked = !this.OppositeDirectionRB.Checked;
						if(this.SameDirectionRB.Checked)
							this.SameDirectionRB.Focus();
						else
							this.OppositeDirectionRB.Focus();
					}
					break;
				case 'p':
				case 'P':
					if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_ProbingDepthUCP.Focus();
					}
					else if(tp.Text.Equals("General"))
					{
						this.ProbingDepthCB.Checked = !this.ProbingDepthCB.Checked;
						this.ProbingDepthNUD.Focus();
					}
					break;
				case 'r':
				case 'R':
					if(tp.Text.Equals("Data Entry Colors"))
					{
						this.DE_RedFlagClr.Focus();
					}
					else if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_RedFlagUCP.Focus();
					}
					else if(tp.Text.Equals("Exam Comparison Colors"))
					{
						this.EC_RedFlagUCP.Focus();
					}
					else if(tp.Text.Equals("General"))
					{
						// On General, R toggles showing the whole measurement in the red flag
						// color.
						this.ShowAllRedFlagCB.Checked = !this.ShowAllRedFlagCB.Checked;
						this.ShowAllRedFlagCB.Focus();
					}
					break;
				case 's':
				case 'S':
					if(tp.Text.Equals("Data Entry Colors"))
					{
						this.DE_SelectedFocusClr.Focus();
					}
					else if(tp.Text.Equals("General"))
					{
						this.ShowLinesGingvaCB.Checked = !this.ShowLinesGingvaCB.Checked;
						this.ShowLinesGingvaCB.Focus();
					}
					break;
				case 't':
				case 'T':
					if(tp.Text.Equals("Data Entry Colors"))
					{
						this.DE_DataClr.Focus();
					}
					else if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_PaintTypesUCP.Focus();
					}
					else if(tp.Text.Equals("Exam Comparison Colors"))
					{
						this.EC_DataUCP.Focus();
					}
					else if(tp.Text.Equals("General"))
					{
						// On General, T only focuses the paint type list and leaves its selection
						// alone.
						this.PaintTypesLB.Focus();
					}
					break;
				case 'u':
				case 'U':
					if(tp.Text.Equals("General"))
					{
						this.UseGradientBackgroundCB.Checked = !this.UseGradientBackgroundCB.Checked;
						this.UseGradientBackgroundCB.Focus();
					}
					break;
				case 'v':
				case 'V':
					if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_GingivalMarginUCP.Focus();
					}
					break;
				case 'x':
				case 'X':
					if(tp.Text.Equals("Data Entry Colors"))
					{
						this.DE_SelectedDataClr.Focus();
					}
					else if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_DataUCP.Focus();
					}
					break;
				case 'y':
				case 'Y':
					if(tp.Text.Equals("General"))
					{
						this.ToothStyleCB.Focus();
					}
					break;
				case 'z':
				case 'Z':
					if(tp.Text.Equals("Graphical Chart Colors"))
					{
						this.GC_ZoomingUCP.Focus();
					}
					break;
				case '1':
					// Digits reach the exam color pickers whatever tab is showing; the selected
					// tab is not changed.
					this.EC_FirstExamUCP.Focus();
					break;
				case '2':
					this.EC_SecondExamUCP.Focus();
					break;
				case '3':
					this.EC_ThirdExamUCP.Focus();
					break;
				case '4':
					this.EC_FourthExamUCP.Focus();
					break;
				case '5':
					this.EC_FifthExamUCP.Focus();
					break;
				default:
					// Characters with no mapping report the mnemonic as not handled.
					retVal = false;
					break;
			}
			return retVal;
		}

		private void PopulateToothStyleCombo()
		{
			// These names are added only when the combo is still empty, so a list already filled
			// by PopulateToothStyles is kept.
			if(ToothStyleCB.Items.Count > 0)
				return;
			// Fallback names; their order is the combo index that ApplyThemeToDialog and
			// GetThemeFromDialog cast to and from the tooth style enum.
			string[] strToothStyle = {"Shaded", "Light Shaded", "Shaded Grey", "Colored Outline", "Outline"};
			foreach(string s in strToothStyle)
				ToothStyleCB.Items.Add(s);
		}

        /// <summary>
        /// Keeps starred paint types selected: after any selection change, each starred item the
        /// user cleared is selected again, and the change is then reported.
        /// </summary>
        private void PaintTypesLB_SelectedIndexChanged(object sender, EventArgs e)
        {
            //Remove the event handler because the following block 
            //will generate SelectedIndexChanged events.
            this.PaintTypesLB.SelectedIndexChanged -= new EventHandler(PaintTypesLB_SelectedIndexChanged);

            this.PaintTypesLB.SuspendLayout();
            
            //Remember the top item since it will be altered while we are examining the items
            int topIndex = this.PaintTypesLB.TopIndex;
            
            // Example: clicking "Unerupted*" to clear it fires this handler, the loop finds it
            // unselected and selects it again, so it cannot be cleared.
            for (int x = 0; x < this.PaintTypesLB.Items.Count; x++)
            {
                string itemName = this.PaintTypesLB.Items[x].ToString();
                
                // An item counts as starred only if its text ends with an asterisk, as
                // PopulatePaintTypes writes it.
                if (itemName.EndsWith("*") && !this.PaintTypesLB.SelectedItems.Contains(itemName))
                {
                    this.PaintTypesLB.SetSelected(x, true);
                }
            }

            //Restore the state of the ListBox and add the handler
            this.PaintTypesLB.TopIndex = topIndex;
            this.PaintTypesLB.ResumeLayout();
            // Re-attached before CheckModified_Bit so later user clicks are handled again.
            this.PaintTypesLB.SelectedIndexChanged += new EventHandler(PaintTypesLB_SelectedIndexChanged);

            // Reported through CheckModified_Bit, so a selection change made while
            // ApplyThemeToDialog loads controls still does not mark the theme modified.
            CheckModified_Bit(sender, e);

        }
		#endregion
	}
	#endregion
}
