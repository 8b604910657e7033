/*
 * Provides the exam comparison window, which shows periodontal measurements from up to five exams
 * either as a data grid or as a tooth graphic, depending on the Compare selection. The constructor
 * and the Inject methods wire in the shared exam comparison data, visual preferences, print facade
 * and navigator. Data events refresh the title, the date combo and whichever of the two views is
 * visible. Checkbox and combo handlers write display options back to the shared data and push them
 * into the graphic control. Public Do methods let the navigator drive the same actions as the
 * buttons and drop-down lists without the mouse.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Perio.Common;
using Rallato.Perio.PrintOptions;
using Rallato.Perio.PerioClasses;
using Rallato.Perio.VisualPreferencesNS;
using Rallato.Perio.Facades;
using Rallato.Perio.ChooseExam;
using Rallato.POAssist.Progress.Mouth;
using System.Drawing;
using System.Drawing.Printing;  
using Rallato.Common.Reports.Perio;
using Rallato.ReportEngine;
using Microsoft.Win32;
using Rallato.Customizer;
using Infragistics.Win.UltraWinEditors;
namespace Rallato.Perio.ExamComparison
{
	/// <summary>
	/// Summary description for ExamComparisonView.
	/// </summary>
	public class ExamComparisonView : System.Windows.Forms.Form, 
		Rallato.Perio.Common.IExamComparisonView, ICustomizable
	{
		/// <summary>
		/// Set by the Compare handler: true only while a graphic view is selected, false for every
		/// data view; read back through VoiceOptions.
		/// </summary>
		public bool bVoiceOptions;

		/// <summary>
		/// Set only by InjectPrintFacade; the Print handler reads it without a null check, so it
		/// must be injected before printing.
		/// </summary>
		private Rallato.Perio.Common.IPrintFacade m_PrintData = null;

		/// <summary>
		/// Set only by InjectNavigator; Activated, Deactivate, the Show/Hide Options button and the
		/// drop-list handlers all call through it without a null check.
		/// </summary>
		private ExamComparisonNavigator _navigator = null;

		private Rallato.Perio.Common.IExamComparisonData _examComparisonData;
		private Rallato.Perio.Common.IVisualDisplayOptions m_VisualDisplayOptions;
		/// <summary>
		/// True while the two option group boxes are shown; BtnShowOptions flips it and the Resize
		/// handler uses it to choose how much height to leave below the grid and graph.
		/// </summary>
		private bool m_bDisplayOptions=true; 
		private Rallato.Perio.Common.IVisualPreferencesProvider m_VisualPreferenceData = null;
		private Rallato.Perio.Common.IEntrySettingsData m_EntrySettingsData=null;
		public Rallato.Perio.Common.IVisualPreferencesProvider VisualPreferenceData
		{
			get { return m_VisualPreferenceData; }
			set { m_VisualPreferenceData = value; }
		}


		/// <summary>
		/// Held only for the Dates property; the methods in this class read exam dates from
		/// ExamComparisonData.ExamDates instead.
		/// </summary>
		System.Collections.ArrayList dates = new ArrayList();
		/// <summary>
		/// Stores the data before anything else because FillExamples and LoadExamDates both read
		/// from it. The preference subscription is made before InitializeComponent, but
		/// FillExamples runs only afterwards, since it colours the sample panels that
		/// InitializeComponent creates.
		/// </summary>
		public ExamComparisonView(Rallato.Perio.Common.IExamComparisonData data)
		{
			ExamComparisonData = data;
			VisualPreferenceData = data.GetVisualPreferencesProvider();
			if (VisualPreferenceData != null)
			{
				VisualPreferenceData.VisualPreferenceChanged += new VisualPreferenceChangedEventHandler(VisualPreferencesProvider_VisualPreferenceChanged);
			}

			InitializeComponent();
			// Starts on the first Compare entry, the probing depth data view.
			m_cboCompare.SelectedIndex = 0;

			// Kept in a field here; no other method in this class reads it.
			m_VisualDisplayOptions = data.DisplayOptions;
			if (VisualPreferenceData != null)
			{
				// Skipped when there is no preferences provider, because FillExamples dereferences
				// it without a check.
				FillExamples();
			}

			LoadExamDates();
		}

		#region WIN32 support
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region IExamComparisonView Members
		/// <summary>
		/// Replaces the data, copies its saved Show flags and Compare selection into the controls,
		/// then subscribes to its change, tooth and close events. The checkboxes are then set a
		/// second time from ECVisualDisplayOptions, so those values win over the ones
		/// UpdateFromData copied.
		/// </summary>
		public void InjectExamComparisonData(Rallato.Perio.Common.IExamComparisonData examComparisonData)
		{
			ExamComparisonData = examComparisonData;
			UpdateFromData();
			ExamComparisonData.Update += new Rallato.Perio.Common.SomethingChanged(ExamComparisonData_Update);
			ExamComparisonData.ToothChanged += new Rallato.Perio.Common.ToothChangedHandler(ExamComparisonData_ToothChanged);
			ExamComparisonData.TimeToClose += new Rallato.Perio.Common.SomethingChanged(PatientChangedSoClose);
			m_chkMGJ.Checked = examComparisonData.ECVisualDisplayOptions.GetDisplayOption(DisplayOptions.VDO_DISP_OPTION_MGJ);
			m_chkBleeding.Checked = examComparisonData.ECVisualDisplayOptions.GetDisplayOption(DisplayOptions.VDO_DISP_OPTION_BLEEDING);
			m_chkSuppuration.Checked = examComparisonData.ECVisualDisplayOptions.GetDisplayOption(DisplayOptions.VDO_DISP_OPTION_SUPPURATION);
			m_chkMobility.Checked = examComparisonData.ECVisualDisplayOptions.GetDisplayOption(DisplayOptions.VDO_DISP_OPTION_MOBILITY);
			m_chkFurcation.Checked = examComparisonData.ECVisualDisplayOptions.GetDisplayOption(DisplayOptions.VDO_DISP_OPTION_FURCATION);
			// BtnShowOptions flips the flag, so it is loaded with the inverse of the stored
			// option; after the call below the flag equals the stored value, which BtnShowOptions
			// writes back, and the group boxes and button caption match it.
			m_bDisplayOptions = !examComparisonData.ECVisualDisplayOptions.GetDisplayOption(DisplayOptions.VDO_DISP_OPTIONS_HIDE_DISPLAY_OPTIONS);
			BtnShowOptions(this, null);

			// Hands the graphic control the mouth state of the patient's current exam, cast to the
			// chart filter interface.
			comparisonGraph2.m_teeth2dControlForExamComparison.Mouth = (IChartMouthFilter)examComparisonData.Patient.Exams.CurrentExam.MouthState;
		}

		/// <summary>
		/// Unsubscribes from the old provider before subscribing to the new one, so only one
		/// provider can raise preference changes into this view; a null argument leaves the view
		/// with no provider and no subscription.
		/// </summary>
		public void InjectVisualPreferences(Rallato.Perio.Common.IVisualPreferencesProvider data)
		{

			if (VisualPreferenceData != null)
			{
				VisualPreferenceData.VisualPreferenceChanged -= new VisualPreferenceChangedEventHandler(VisualPreferencesProvider_VisualPreferenceChanged);
			}
			if (data != null)
			{
				data.VisualPreferenceChanged += new VisualPreferenceChangedEventHandler(VisualPreferencesProvider_VisualPreferenceChanged);
			}
			VisualPreferenceData = data;
			comparisonGraph2.m_teeth2dControlForExamComparison.InjectVisualPreferencesProvider(data);
		}

		/// <summary>
		/// Passes tooth images through to the graphic control when that control exists.
		/// </summary>
		public void InjectImages(PerioToothImages images)
		{
			if (comparisonGraph2.m_teeth2dControlForExamComparison != null)
			{
				comparisonGraph2.m_teeth2dControlForExamComparison.InjectImages(images);
			}
		}

		public bool GetDisplayOptions()
		{
			return m_bDisplayOptions;
		}

		public void InjectEntrySettingsData(Rallato.Perio.Common.IEntrySettingsData edata)
		{
			m_EntrySettingsData = edata;
		}
		#endregion //IExamComparisonView Members
		
		#region CSRE generated code

		/// <summary>
		/// Container that Dispose releases; designer code may add components to it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		private UltraComboEditor m_cboGraphicChartDisplayOptionsFor;
		private UltraComboEditor m_cboCompare;
		private System.Windows.Forms.Button m_btnClose;
		private System.Windows.Forms.Button m_btnPrint;
		private System.Windows.Forms.Button m_btnShowHide;
		private System.Windows.Forms.Button ShowHideBtn;
		private System.Windows.Forms.Button SelectExams;
		private System.Windows.Forms.CheckBox m_chkFurcation;
		private System.Windows.Forms.CheckBox m_chkMobility;
		private System.Windows.Forms.CheckBox m_chkBleeding;
		private System.Windows.Forms.CheckBox m_chkSuppuration;		
		private System.Windows.Forms.CheckBox m_chkMGJ;
		private ComparisonGrid comparisonGrid1;
		private ComparisonGraph comparisonGraph2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label m_lblGraphicChartDisplayOptionsFor;
		private System.Windows.Forms.Label m_lblFifthExam;
		private System.Windows.Forms.Label m_lblFourthExam;
		private System.Windows.Forms.Label m_lblThirdExam;
		private System.Windows.Forms.Label m_lblSecondExam;
		private System.Windows.Forms.Label m_lblFirstExam;
		private System.Windows.Forms.Panel FirstExamSample;
		private System.Windows.Forms.Panel ThirdExamSample;
		private System.Windows.Forms.Panel FifthExamSample;
		private System.Windows.Forms.Panel FourthExamSample;
		private System.Windows.Forms.Panel SecondExamSample;
		private System.Windows.Forms.TextBox DateBox1;
		private System.Windows.Forms.TextBox DateBox2;
		private System.Windows.Forms.TextBox DateBox3;
		private System.Windows.Forms.TextBox DateBox4;
		private System.Windows.Forms.TextBox DateBox5;

		/// <summary>
		/// Builds the layout. The grid and the graph are placed at the same location with nearly
		/// the same size and overlap; the Compare handler keeps only one of them visible. The
		/// labels for exams 3 to 5 start hidden, and ShowControls sets their visibility from the
		/// number of dates.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExamComparisonView));
			this.m_btnClose = new System.Windows.Forms.Button();
			this.m_btnPrint = new System.Windows.Forms.Button();
			this.m_btnShowHide = new System.Windows.Forms.Button();
			this.m_lblGraphicChartDisplayOptionsFor = new System.Windows.Forms.Label();
			this.m_cboGraphicChartDisplayOptionsFor = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.m_chkFurcation = new System.Windows.Forms.CheckBox();
			this.m_chkMobility = new System.Windows.Forms.CheckBox();
			this.m_chkBleeding = new System.Windows.Forms.CheckBox();
			this.m_chkSuppuration = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_chkMGJ = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.DateBox5 = new System.Windows.Forms.TextBox();
			this.DateBox4 = new System.Windows.Forms.TextBox();
			this.DateBox3 = new System.Windows.Forms.TextBox();
			this.DateBox2 = new System.Windows.Forms.TextBox();
			this.DateBox1 = new System.Windows.Forms.TextBox();
			this.SelectExams = new System.Windows.Forms.Button();
			this.ThirdExamSample = new System.Windows.Forms.Panel();
			this.FirstExamSample = new System.Windows.Forms.Panel();
			this.m_lblFifthExam = new System.Windows.Forms.Label();
			this.m_lblFourthExam = new System.Windows.Forms.Label();
			this.m_lblThirdExam = new System.Windows.Forms.Label();
			this.m_lblSecondExam = new System.Windows.Forms.Label();
			this.m_lblFirstExam = new System.Windows.Forms.Label();
			this.m_cboCompare = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.SecondExamSample = new System.Windows.Forms.Panel();
			this.FourthExamSample = new System.Windows.Forms.Panel();
			this.FifthExamSample = new System.Windows.Forms.Panel();
			this.ShowHideBtn = new System.Windows.Forms.Button();
			this.comparisonGraph2 = new ComparisonGraph();
			this.comparisonGrid1 = new ComparisonGrid();
			((System.ComponentModel.ISupportInitialize)(this.m_cboGraphicChartDisplayOptionsFor)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_cboCompare)).BeginInit();
			this.SuspendLayout();
			// 
			// m_btnClose
			// 
			this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnClose.Location = new System.Drawing.Point(707, 595);
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Size = new System.Drawing.Size(75, 23);
			this.m_btnClose.TabIndex = 17;
			this.m_btnClose.Text = "Close";
			this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
			// 
			// m_btnPrint
			// 
			this.m_btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnPrint.Location = new System.Drawing.Point(626, 595);
			this.m_btnPrint.Name = "m_btnPrint";
			this.m_btnPrint.Size = new System.Drawing.Size(75, 23);
			this.m_btnPrint.TabIndex = 16;
			this.m_btnPrint.Text = "&Print";
			this.m_btnPrint.Click += new System.EventHandler(this.m_btnPrint_Click);
			// 
			// m_btnShowHide
			// 
			this.m_btnShowHide.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_btnShowHide.Location = new System.Drawing.Point(10, 596);
			this.m_btnShowHide.Name = "m_btnShowHide";
			this.m_btnShowHide.Size = new System.Drawing.Size(98, 24);
			this.m_btnShowHide.TabIndex = 15;
			this.m_btnShowHide.Text = "Perio &Display...";
			this.m_btnShowHide.Click += new System.EventHandler(this.m_btnShowHide_Click);
			// 
			// m_lblGraphicChartDisplayOptionsFor
			// 
			this.m_lblGraphicChartDisplayOptionsFor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_lblGraphicChartDisplayOptionsFor.AutoSize = true;
			this.m_lblGraphicChartDisplayOptionsFor.Location = new System.Drawing.Point(489, 24);
			this.m_lblGraphicChartDisplayOptionsFor.Name = "m_lblGraphicChartDisplayOptionsFor";
			this.m_lblGraphicChartDisplayOptionsFor.Size = new System.Drawing.Size(101, 13);
			this.m_lblGraphicChartDisplayOptionsFor.TabIndex = 5;
			this.m_lblGraphicChartDisplayOptionsFor.Text = "Display &Options For:";
			// 
			// m_cboGraphicChartDisplayOptionsFor
			// 
			this.m_cboGraphicChartDisplayOptionsFor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_cboGraphicChartDisplayOptionsFor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			this.m_cboGraphicChartDisplayOptionsFor.Location = new System.Drawing.Point(605, 17);
			this.m_cboGraphicChartDisplayOptionsFor.Name = "m_cboGraphicChartDisplayOptionsFor";
			this.m_cboGraphicChartDisplayOptionsFor.Size = new System.Drawing.Size(92, 21);
			this.m_cboGraphicChartDisplayOptionsFor.TabIndex = 6;
			this.m_cboGraphicChartDisplayOptionsFor.AfterCloseUp += new System.EventHandler(this.m_cboGraphicChartDisplayOptionsFor_AfterCloseUp);
			this.m_cboGraphicChartDisplayOptionsFor.ValueChanged += new System.EventHandler(this.m_cboGraphicChartDisplayOptionsFor_ValueChanged);
			this.m_cboGraphicChartDisplayOptionsFor.AfterDropDown += new System.EventHandler(this.m_cboGraphicChartDisplayOptionsFor_AfterDropDown);
			// 
			// m_chkFurcation
			// 
			this.m_chkFurcation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_chkFurcation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_chkFurcation.Location = new System.Drawing.Point(397, 24);
			this.m_chkFurcation.Name = "m_chkFurcation";
			this.m_chkFurcation.Size = new System.Drawing.Size(74, 17);
			this.m_chkFurcation.TabIndex = 4;
			this.m_chkFurcation.Text = "&Furcation";
			this.m_chkFurcation.CheckedChanged += new System.EventHandler(this.m_chkFurcation_CheckedChanged);
			// 
			// m_chkMobility
			// 
			this.m_chkMobility.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_chkMobility.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_chkMobility.Location = new System.Drawing.Point(328, 24);
			this.m_chkMobility.Name = "m_chkMobility";
			this.m_chkMobility.Size = new System.Drawing.Size(61, 17);
			this.m_chkMobility.TabIndex = 3;
			this.m_chkMobility.Text = "&Mobility";
			this.m_chkMobility.CheckedChanged += new System.EventHandler(this.m_chkMobility_CheckedChanged);
			// 
			// m_chkBleeding
			// 
			this.m_chkBleeding.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_chkBleeding.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_chkBleeding.Location = new System.Drawing.Point(154, 24);
			this.m_chkBleeding.Name = "m_chkBleeding";
			this.m_chkBleeding.Size = new System.Drawing.Size(71, 17);
			this.m_chkBleeding.TabIndex = 1;
			this.m_chkBleeding.Text = "&Bleeding";
			this.m_chkBleeding.CheckedChanged += new System.EventHandler(this.m_chkBleeding_CheckedChanged);
			// 
			// m_chkSuppuration
			// 
			this.m_chkSuppuration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_chkSuppuration.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_chkSuppuration.Location = new System.Drawing.Point(237, 24);
			this.m_chkSuppuration.Name = "m_chkSuppuration";
			this.m_chkSuppuration.Size = new System.Drawing.Size(86, 17);
			this.m_chkSuppuration.TabIndex = 2;
			this.m_chkSuppuration.Text = "&Suppuration";
			this.m_chkSuppuration.CheckedChanged += new System.EventHandler(this.m_chkSuppuration_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.groupBox1.Controls.Add(this.m_chkMGJ);
			this.groupBox1.Controls.Add(this.m_cboGraphicChartDisplayOptionsFor);
			this.groupBox1.Controls.Add(this.m_lblGraphicChartDisplayOptionsFor);
			this.groupBox1.Controls.Add(this.m_chkBleeding);
			this.groupBox1.Controls.Add(this.m_chkFurcation);
			this.groupBox1.Controls.Add(this.m_chkSuppuration);
			this.groupBox1.Controls.Add(this.m_chkMobility);
			this.groupBox1.Location = new System.Drawing.Point(44, 534);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(705, 45);
			this.groupBox1.TabIndex = 13;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Display Options:";
			// 
			// m_chkMGJ
			// 
			this.m_chkMGJ.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_chkMGJ.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_chkMGJ.Location = new System.Drawing.Point(8, 24);
			this.m_chkMGJ.Name = "m_chkMGJ";
			this.m_chkMGJ.Size = new System.Drawing.Size(142, 17);
			this.m_chkMGJ.TabIndex = 0;
			this.m_chkMGJ.Text = "Mucogingival &Junction";
			this.m_chkMGJ.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.groupBox2.Controls.Add(this.DateBox5);
			this.groupBox2.Controls.Add(this.DateBox4);
			this.groupBox2.Controls.Add(this.DateBox3);
			this.groupBox2.Controls.Add(this.DateBox2);
			this.groupBox2.Controls.Add(this.DateBox1);
			this.groupBox2.Controls.Add(this.SelectExams);
			this.groupBox2.Controls.Add(this.ThirdExamSample);
			this.groupBox2.Controls.Add(this.FirstExamSample);
			this.groupBox2.Controls.Add(this.m_lblFifthExam);
			this.groupBox2.Controls.Add(this.m_lblFourthExam);
			this.groupBox2.Controls.Add(this.m_lblThirdExam);
			this.groupBox2.Controls.Add(this.m_lblSecondExam);
			this.groupBox2.Controls.Add(this.m_lblFirstExam);
			this.groupBox2.Controls.Add(this.m_cboCompare);
			this.groupBox2.Controls.Add(this.SecondExamSample);
			this.groupBox2.Controls.Add(this.FourthExamSample);
			this.groupBox2.Controls.Add(this.FifthExamSample);
			this.groupBox2.Location = new System.Drawing.Point(44, 487);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(705, 49);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "&Compare/View";
			// 
			// DateBox5
			// 
			this.DateBox5.Location = new System.Drawing.Point(620, 23);
			this.DateBox5.Name = "DateBox5";
			this.DateBox5.ReadOnly = true;
			this.DateBox5.Size = new System.Drawing.Size(76, 20);
			this.DateBox5.TabIndex = 34;
			this.DateBox5.TabStop = false;
			// 
			// DateBox4
			// 
			this.DateBox4.Location = new System.Drawing.Point(538, 23);
			this.DateBox4.Name = "DateBox4";
			this.DateBox4.ReadOnly = true;
			this.DateBox4.Size = new System.Drawing.Size(76, 20);
			this.DateBox4.TabIndex = 33;
			this.DateBox4.TabStop = false;
			// 
			// DateBox3
			// 
			this.DateBox3.Location = new System.Drawing.Point(456, 23);
			this.DateBox3.Name = "DateBox3";
			this.DateBox3.ReadOnly = true;
			this.DateBox3.Size = new System.Drawing.Size(76, 20);
			this.DateBox3.TabIndex = 32;
			this.DateBox3.TabStop = false;
			// 
			// DateBox2
			// 
			this.DateBox2.Location = new System.Drawing.Point(374, 23);
			this.DateBox2.Name = "DateBox2";
			this.DateBox2.ReadOnly = true;
			this.DateBox2.Size = new System.Drawing.Size(76, 20);
			this.DateBox2.TabIndex = 31;
			this.DateBox2.TabStop = false;
			// 
			// DateBox1
			// 
			this.DateBox1.Location = new System.Drawing.Point(292, 23);
			this.DateBox1.Name = "DateBox1";
			this.DateBox1.ReadOnly = true;
			this.DateBox1.Size = new System.Drawing.Size(76, 20);
			this.DateBox1.TabIndex = 30;
			this.DateBox1.TabStop = false;
			// 
			// SelectExams
			// 
			this.SelectExams.Location = new System.Drawing.Point(216, 24);
			this.SelectExams.Name = "SelectExams";
			this.SelectExams.Size = new System.Drawing.Size(66, 19);
			this.SelectExams.TabIndex = 29;
			this.SelectExams.Text = "Exams";
			this.SelectExams.Click += new System.EventHandler(this.SelectExams_Click);
			// 
			// ThirdExamSample
			// 
			this.ThirdExamSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ThirdExamSample.Location = new System.Drawing.Point(514, 9);
			this.ThirdExamSample.Name = "ThirdExamSample";
			this.ThirdExamSample.Size = new System.Drawing.Size(17, 12);
			this.ThirdExamSample.TabIndex = 26;
			// 
			// FirstExamSample
			// 
			this.FirstExamSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.FirstExamSample.Location = new System.Drawing.Point(351, 9);
			this.FirstExamSample.Name = "FirstExamSample";
			this.FirstExamSample.Size = new System.Drawing.Size(17, 12);
			this.FirstExamSample.TabIndex = 25;
			// 
			// m_lblFifthExam
			// 
			this.m_lblFifthExam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_lblFifthExam.AutoSize = true;
			this.m_lblFifthExam.Location = new System.Drawing.Point(619, 7);
			this.m_lblFifthExam.Name = "m_lblFifthExam";
			this.m_lblFifthExam.Size = new System.Drawing.Size(45, 13);
			this.m_lblFifthExam.TabIndex = 23;
			this.m_lblFifthExam.Text = "Exam 5:";
			this.m_lblFifthExam.Visible = false;
			// 
			// m_lblFourthExam
			// 
			this.m_lblFourthExam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_lblFourthExam.AutoSize = true;
			this.m_lblFourthExam.Location = new System.Drawing.Point(537, 7);
			this.m_lblFourthExam.Name = "m_lblFourthExam";
			this.m_lblFourthExam.Size = new System.Drawing.Size(45, 13);
			this.m_lblFourthExam.TabIndex = 21;
			this.m_lblFourthExam.Text = "Exam 4:";
			this.m_lblFourthExam.Visible = false;
			// 
			// m_lblThirdExam
			// 
			this.m_lblThirdExam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_lblThirdExam.AutoSize = true;
			this.m_lblThirdExam.Location = new System.Drawing.Point(455, 7);
			this.m_lblThirdExam.Name = "m_lblThirdExam";
			this.m_lblThirdExam.Size = new System.Drawing.Size(45, 13);
			this.m_lblThirdExam.TabIndex = 19;
			this.m_lblThirdExam.Text = "Exam 3:";
			this.m_lblThirdExam.Visible = false;
			// 
			// m_lblSecondExam
			// 
			this.m_lblSecondExam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_lblSecondExam.AutoSize = true;
			this.m_lblSecondExam.Location = new System.Drawing.Point(373, 7);
			this.m_lblSecondExam.Name = "m_lblSecondExam";
			this.m_lblSecondExam.Size = new System.Drawing.Size(45, 13);
			this.m_lblSecondExam.TabIndex = 17;
			this.m_lblSecondExam.Text = "Exam 2:";
			// 
			// m_lblFirstExam
			// 
			this.m_lblFirstExam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_lblFirstExam.AutoSize = true;
			this.m_lblFirstExam.Location = new System.Drawing.Point(291, 7);
			this.m_lblFirstExam.Name = "m_lblFirstExam";
			this.m_lblFirstExam.Size = new System.Drawing.Size(45, 13);
			this.m_lblFirstExam.TabIndex = 15;
			this.m_lblFirstExam.Text = "Exam 1:";
			// 
			// m_cboCompare
			// 
			this.m_cboCompare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_cboCompare.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			valueListItem1.DataValue = "Probing Depths - Data";
			valueListItem2.DataValue = "Gingival Margin - Data";
			valueListItem3.DataValue = "Gingival Margin - Graphic";
			valueListItem4.DataValue = "Clinical Attachment Level - Data";
			valueListItem5.DataValue = "Clinical Attachment Level - Graphic";
			valueListItem6.DataValue = "Mobility - Data";
			valueListItem7.DataValue = "Furcation - Data";
			this.m_cboCompare.Items.AddRange(new Infragistics.Win.ValueListItem[] {
				valueListItem1,
				valueListItem2,
				valueListItem3,
				valueListItem4,
				valueListItem5,
				valueListItem6,
				valueListItem7});
			this.m_cboCompare.Location = new System.Drawing.Point(7, 24);
			this.m_cboCompare.Name = "m_cboCompare";
			this.m_cboCompare.Size = new System.Drawing.Size(203, 21);
			this.m_cboCompare.TabIndex = 14;
			this.m_cboCompare.AfterCloseUp += new System.EventHandler(this.m_cboCompare_AfterCloseUp);
			this.m_cboCompare.ValueChanged += new System.EventHandler(this.m_cboCompare_ValueChanged);
			this.m_cboCompare.AfterDropDown += new System.EventHandler(this.m_cboCompare_AfterDropDown);
			// 
			// SecondExamSample
			// 
			this.SecondExamSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.SecondExamSample.Location = new System.Drawing.Point(433, 9);
			this.SecondExamSample.Name = "SecondExamSample";
			this.SecondExamSample.Size = new System.Drawing.Size(17, 12);
			this.SecondExamSample.TabIndex = 27;
			// 
			// FourthExamSample
			// 
			this.FourthExamSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.FourthExamSample.Location = new System.Drawing.Point(596, 9);
			this.FourthExamSample.Name = "FourthExamSample";
			this.FourthExamSample.Size = new System.Drawing.Size(17, 12);
			this.FourthExamSample.TabIndex = 26;
			// 
			// FifthExamSample
			// 
			this.FifthExamSample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.FifthExamSample.Location = new System.Drawing.Point(678, 9);
			this.FifthExamSample.Name = "FifthExamSample";
			this.FifthExamSample.Size = new System.Drawing.Size(17, 12);
			this.FifthExamSample.TabIndex = 28;
			// 
			// ShowHideBtn
			// 
			this.ShowHideBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ShowHideBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.ShowHideBtn.Location = new System.Drawing.Point(535, 596);
			this.ShowHideBtn.Name = "ShowHideBtn";
			this.ShowHideBtn.Size = new System.Drawing.Size(85, 23);
			this.ShowHideBtn.TabIndex = 21;
			this.ShowHideBtn.Text = "Hide &Options";
			this.ShowHideBtn.Click += new System.EventHandler(this.ShowHideBtn_Click);
			// 
			// comparisonGraph2
			// 
			this.comparisonGraph2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comparisonGraph2.BackColor = System.Drawing.Color.Black;
			this.comparisonGraph2.ExamComparisonView = null;
			this.comparisonGraph2.GraphData = null;
			this.comparisonGraph2.Location = new System.Drawing.Point(1, 1);
			this.comparisonGraph2.Name = "comparisonGraph2";
			this.comparisonGraph2.Size = new System.Drawing.Size(790, 477);
			this.comparisonGraph2.TabIndex = 20;
			// 
			// comparisonGrid1
			// 
			this.comparisonGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.comparisonGrid1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.comparisonGrid1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.comparisonGrid1.GridData = null;
			this.comparisonGrid1.Location = new System.Drawing.Point(1, 1);
			this.comparisonGrid1.Name = "comparisonGrid1";
			this.comparisonGrid1.Size = new System.Drawing.Size(792, 477);
			this.comparisonGrid1.TabIndex = 19;
			// 
			// ExamComparisonView
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(792, 625);
			this.Controls.Add(this.ShowHideBtn);
			this.Controls.Add(this.comparisonGraph2);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.comparisonGrid1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.m_btnShowHide);
			this.Controls.Add(this.m_btnPrint);
			this.Controls.Add(this.m_btnClose);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "ExamComparisonView";
			this.Text = "Exam Comparison";
			this.Deactivate += new System.EventHandler(this.ExamComparisonView_Deactivate);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExamComparisonView_FormClosed);
			this.Closed += new System.EventHandler(this.ExamComparisonView_Closed);
			this.Resize += new System.EventHandler(this.ExamComparisonView_Resize);
			this.Activated += new System.EventHandler(this.ExamComparisonView_Activated);
			this.Load += new System.EventHandler(this.ExamComparisonView_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_cboGraphicChartDisplayOptionsFor)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_cboCompare)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion  // "CSRE generated code"
		
		#region IExamComparisonView Members
		/// <summary>
		/// Exposes the dates list field; nothing else in this class reads or writes it.
		/// </summary>
		public ArrayList Dates
		{
			get { return dates; }
			set { dates = value; }
		}		
		#endregion  // IExamComparisonView Members

		#region IViewID Members
		/// <summary>
		/// Fixed key identifying this view.
		/// </summary>
		public string LookupKey
		{
			get { return "PerioEC"; }
		}
		#endregion  // IViewID Members
		#region IExamComparisonView Members
		public Rallato.Perio.Common.IExamComparisonData ExamComparisonData
		{
			get { return _examComparisonData; }
			set { _examComparisonData = value; }
		}
		#endregion
		
		#region IRenderDate member
		/// <summary>
		/// Maps a slot number to a date counted from the end of ExamDates: slot n reads entry Count
		/// minus n, matching the order LoadExamDates uses for the date boxes. With dates A, B, C,
		/// slot 1 is C, slot 2 is B and slot 3 is A. Slots 1 and 2 index without a count check, so
		/// they need at least one and two entries. Slots 3 to 5 are checked, and a missing slot or
		/// an index outside 1 to 5 returns the default DateTime.
		/// </summary>
		public DateTime GetDate(int index)
		{
			System.DateTime tDate = new System.DateTime();
			switch (index)
			{
				case 1:
					tDate = DateTime.Parse((string)ExamComparisonData.ExamDates[ExamComparisonData.ExamDates.Count-1]);
					break;

				case 2:
					tDate = DateTime.Parse((string)ExamComparisonData.ExamDates[ExamComparisonData.ExamDates.Count-2]);
					break;

				case 3:
					if (ExamComparisonData.ExamDates.Count > 2)
					{
						tDate = DateTime.Parse((string)ExamComparisonData.ExamDates[ExamComparisonData.ExamDates.Count - 3]);
					}
					break;

				case 4:
					if (ExamComparisonData.ExamDates.Count > 3)
					{
						tDate = DateTime.Parse((string)ExamComparisonData.ExamDates[ExamComparisonData.ExamDates.Count - 4]);
					}
					break;

				case 5:
					if (ExamComparisonData.ExamDates.Count > 4)
					{
						tDate = DateTime.Parse((string)ExamComparisonData.ExamDates[ExamComparisonData.ExamDates.Count - 5]);
					}
					break;
			}
			return tDate;
		}
		#endregion

		#region event handlers
		/// <summary>
		/// Recolours the exam sample panels from the new preferences and repaints the form with all
		/// its child controls.
		/// </summary>
		private void VisualPreferencesProvider_VisualPreferenceChanged(object sender)
		{
			FillExamples();
			this.Invalidate(true);
		}
		/// <summary>
		/// Handles the data's Update event. UpdateData refreshes the title bar and date combo; only
		/// the visible one of grid and graph is repainted, as the hidden one is repainted when it
		/// is shown.
		/// </summary>
		private void ExamComparisonData_Update()
		{
			// Grid and Graph items are observers.
			UpdateData();

			// redraw
			if (comparisonGraph2.Visible)
			{
				comparisonGraph2.Refresh();
			}
			if (comparisonGrid1.Visible)
			{
				comparisonGrid1.Refresh();
			}
		}


		/// <summary>
		/// Any tooth change is treated like a general update; the tooth position itself is not
		/// used.
		/// </summary>
		private void ExamComparisonData_ToothChanged(byte ToothPosition)
		{
			ExamComparisonData_Update();
		}


		/// <summary>
		/// Closes the window when the data signals that it is time to close, removing the event
		/// subscriptions first.
		/// </summary>
		private void PatientChangedSoClose()
		{
			ExamComparisonWindowClose();
		}
		/// <summary>
		/// The Load event handler.
		/// </summary>
		private void ExamComparisonView_Load(object sender, System.EventArgs e)
		{
			// Applies saved customization (form position and size, Compare index) once the form
			// loads; ApplyResourceSetting does the work.
			UpdateData();
			Customization.Apply("", this);
		}

		private void UpdateData()
		{
			// The data builds the title from this prefix.
			this.Text = ExamComparisonData.TitleBarText("Exam Comparison - ");
			LoadDisplayOptionDatesComboBox();
		}

		/// <summary>
		/// The Activated event handler.
		/// </summary>
		private void ExamComparisonView_Activated(object sender, System.EventArgs e)
		{
			_navigator.Activate();
		}

		/// <summary>
		/// The Deactivate event handler.
		/// </summary>
		private void ExamComparisonView_Deactivate(object sender, System.EventArgs e)
		{
			_navigator.Deactivate();
		}
		#endregion
		#region IView Members
		/// <summary>
		/// Gets the view handle (if available) of the subject view.
		/// </summary>
		public IntPtr getViewHandle()
		{
			// Reading Handle on a disposed control would throw, so a disposed view reports
			// IntPtr.Zero.
			if (IsDisposed)
				return IntPtr.Zero;
			return Handle;
		}
		#endregion

		#region ExamComparison Public methods
		/// <summary>
		/// Fires when a request is received to close.
		/// </summary>
		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			ExamComparisonWindowClose();
		}

		/// <summary>
		/// Unsubscribes from the data events before closing, so a closed view no longer reacts to
		/// updates. The Closed handler removes the same handlers again; removing a handler that is
		/// already gone leaves the event unchanged.
		/// </summary>
		private void ExamComparisonWindowClose()
		{
			ExamComparisonData.Update -= new Rallato.Perio.Common.SomethingChanged(ExamComparisonData_Update);
			ExamComparisonData.ToothChanged -= new Rallato.Perio.Common.ToothChangedHandler(ExamComparisonData_ToothChanged);
			ExamComparisonData.TimeToClose -= new Rallato.Perio.Common.SomethingChanged(PatientChangedSoClose);
			Close();
		}
		/// <summary>
		/// Lets callers close the view through the same path as the Close button.
		/// </summary>
		public void DoClose()
		{
			m_btnClose_Click(this, null);
		}
		/// <summary>
		/// Fires when the show/hide button has been requested.
		/// </summary>
		private void m_btnShowHide_Click(object sender, System.EventArgs e)
		{
			// Opens the preferences dialog modally, then repaints both views whether or not
			// anything changed; changes made in the dialog reach the sample colours through the
			// VisualPreferenceChanged event.
			VisualPreferencesDialog dlg = new VisualPreferencesDialog(VisualPreferenceData,m_EntrySettingsData);
			dlg.ShowDialog();

			comparisonGrid1.Refresh();
			comparisonGraph2.Refresh();
		}



		/// <summary>
		/// Routes the Show/Hide Options button through the navigator instead of toggling directly.
		/// </summary>
		private void ShowHideBtn_Click(object sender, System.EventArgs e)
		{
			_navigator.BtnShowOptions(sender, e);
		}
		/// <summary>
		/// Fires when the show/hide button has been requested.
		/// </summary>
		public bool BtnShowOptions(object sender, System.EventArgs e)
		{
			// Each call inverts the current state and stores the new state in the shared display
			// options.
			m_bDisplayOptions = !m_bDisplayOptions;
			ExamComparisonData.ECVisualDisplayOptions.SetDisplayOption(DisplayOptions.VDO_DISP_OPTIONS_HIDE_DISPLAY_OPTIONS, m_bDisplayOptions);

			groupBox1.Enabled = m_bDisplayOptions;
			groupBox1.Visible = m_bDisplayOptions;
			groupBox2.Enabled = m_bDisplayOptions;
			groupBox2.Visible = m_bDisplayOptions;

			if (m_bDisplayOptions)
			{
				ShowHideBtn.Text = "Hide &Options";
			}
			else
			{
				ShowHideBtn.Text = "Show &Options";
			}

			// Re-runs the resize logic so the grid and graph grow into, or give back, the space
			// the group boxes use.
			ExamComparisonView_Resize(sender, e);

			Refresh();
			return m_bDisplayOptions;
		}
		/// <summary>
		/// Fires when the selected item in the Compare Selection combo box has been changed.
		/// </summary>
		private void m_cboCompare_ValueChanged(object sender, System.EventArgs e)
		{
			// The case strings must match the value list entries built in InitializeComponent
			// exactly; a text matching none of them leaves the view unchanged. Data views show the
			// grid with the chosen measure and disable the display option checkboxes; graphic
			// views show the graph and enable them.
			switch(m_cboCompare.Text)
			{
				case "Probing Depths - Data":	
					comparisonGrid1.measure = Measure.PROBING_DEPTH;
					EnableDisplayOptions(false);
					comparisonGrid1.Visible = true;
					comparisonGraph2.Visible = false;
					comparisonGrid1.Invalidate();
					bVoiceOptions = false;
					break;

				case "Gingival Margin - Data":
					comparisonGrid1.measure = Measure.GINGIVAL_MARGIN;
					EnableDisplayOptions(false);
					comparisonGrid1.Visible = true;
					comparisonGraph2.Visible = false;
					comparisonGrid1.Invalidate();
					bVoiceOptions = false;
					break;

				case "Gingival Margin - Graphic":
					if (comparisonGraph2 != null)
					{
						if (comparisonGraph2.m_teeth2dControlForExamComparison != null)
						{
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowGingivalMargin = true;
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowClinicalAttachmentLevel = false;

							comparisonGraph2.m_teeth2dControlForExamComparison.ShowData1 = true;
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowData2 = true;
							// Exams 1 and 2 are always drawn; exams 3 to 5 only when that many
							// dates exist. With four dates, ShowData3 and ShowData4 are true and
							// ShowData5 is false.
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowData3 = ExamComparisonData.ExamDates.Count > 2;
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowData4 = ExamComparisonData.ExamDates.Count > 3;
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowData5 = ExamComparisonData.ExamDates.Count > 4;

							// Copies the current checkbox states because they may have changed
							// while a data view was shown.
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowMucogingivalJunction = m_chkMGJ.Checked;
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowBleeding = m_chkBleeding.Checked;
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowSuppuration = m_chkSuppuration.Checked;
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowMobility = m_chkMobility.Checked;
							comparisonGraph2.m_teeth2dControlForExamComparison.ShowFurcation = m_chkFurcation.Checked;
					
							// The grid measure is also set, although the grid is hidden while this
							// view is shown.
							comparisonGrid1.measure = Measure.GINGIVAL_MARGIN;
							EnableDisplayOptions(true);
							comparisonGrid1.Visible = false;
							comparisonGraph2.Visible = true;
							comparisonGraph2.m_teeth2dControlForExamComparison.Invalidate();
							bVoiceOptions = true;
						}
					}
					break;
				
				case "Clinical Attachment Level - Data":
					comparisonGrid1.measure = Measure.CLINICAL_ATTACHMENT_LEVEL;
					EnableDisplayOptions(false);
					comparisonGrid1.Visible = true;
					comparisonGraph2.Visible = false;
					comparisonGrid1.Invalidate();
					bVoiceOptions = false;
					break;

				case "Clinical Attachment Level - Graphic":
					// Same setup as the Gingival Margin graphic case, but the graphic draws
					// clinical attachment level instead of gingival margin.
					comparisonGrid1.measure = Measure.CLINICAL_ATTACHMENT_LEVEL;
					EnableDisplayOptions(true);
					comparisonGraph2.m_teeth2dControlForExamComparison.ShowGingivalMargin = false;
					comparisonGraph2.m_teeth2dControlForExamComparison.ShowClinicalAttachmentLevel = true;

					comparisonGraph2.m_teeth2dControlForExamComparison.ShowData1 = true;
					comparisonGraph2.m_teeth2dControlForExamComparison.ShowData2 = true;
					comparisonGraph2.m_teeth2dControlForExamComparison.ShowData3 = ExamComparisonData.ExamDates.Count > 2;
					comparisonGraph2.m_teeth2dControlForExamComparison.ShowData4 = ExamComparisonData.ExamDates.Count > 3;
					comparisonGraph2.m_teeth2dControlForExamComparison.ShowData5 = ExamComparisonData.ExamDates.Count > 4;

					comparisonGraph2.m_teeth2dControlForExamComparison.ShowMucogingivalJunction = m_chkMGJ.Checked;
					comparisonGraph2.m_teeth2dControlForExamComparison.ShowBleeding = m_chkBleeding.Checked;
					comparisonGraph2.m_teeth2dControlForExamComparison.ShowSuppuration = m_chkSuppuration.Checked;
					comparisonGraph2.m_teeth2dControlForExamComparison.ShowMobility = m_chkMobility.Checked;
					comparisonGraph2.m_teeth2dControlForExamComparison.ShowFurcation = m_chkFurcation.Checked;
					
					comparisonGrid1.Visible = false;
					comparisonGraph2.Visible = true;
					comparisonGraph2.m_teeth2dControlForExamComparison.Invalidate();
					bVoiceOptions = true;
					break;
				
				case "Mobility - Data":
					comparisonGrid1.measure = Measure.MOBILITY;
					EnableDisplayOptions(false);
					comparisonGrid1.Visible = true;
					comparisonGraph2.Visible = false;
					comparisonGrid1.Invalidate();
					bVoiceOptions = false;
					break;

				case "Furcation - Data":
					comparisonGrid1.measure = Measure.FURCATION;
					EnableDisplayOptions(false);
					comparisonGrid1.Visible = true;
					comparisonGraph2.Visible = false;
					comparisonGrid1.Invalidate();
					bVoiceOptions = false;
					break;
			}
		}
		/// <summary>
		/// Reports whether a graphic view is active, as set by the Compare handler.
		/// </summary>
		public bool VoiceOptions()
		{
			 return bVoiceOptions;
		}
		
		/// <summary>
		/// Turns on or off the display option checkboxes and the date selector together; the group
		/// box itself stays enabled.
		/// </summary>
		private void EnableDisplayOptions(bool view)
		{
			m_chkMGJ.Enabled = view;
			m_chkBleeding.Enabled = view;
			m_chkFurcation.Enabled = view;
			m_chkSuppuration.Enabled = view;
			m_chkMobility.Enabled = view;
			m_lblGraphicChartDisplayOptionsFor.Enabled = view;
			m_cboGraphicChartDisplayOptionsFor.Enabled = view;
		}

		/// <summary>
		/// Rebuilds the date combo from ExamDates while keeping the earlier selection. The old text
		/// is saved before clearing, then searched for again; Math.Max clamps a not-found result to
		/// the first item. With no dates the combo is left empty and unselected.
		/// </summary>
		private void LoadDisplayOptionDatesComboBox()
		{
			string strCurrentDateValue = "";
			if (m_cboGraphicChartDisplayOptionsFor.SelectedItem != null)
				strCurrentDateValue = m_cboGraphicChartDisplayOptionsFor.SelectedItem.ToString();

			m_cboGraphicChartDisplayOptionsFor.Items.Clear();
			foreach (string entry in this.ExamComparisonData.ExamDates)
				m_cboGraphicChartDisplayOptionsFor.Items.Add(entry);

			
			int iItemIndex = m_cboGraphicChartDisplayOptionsFor.FindStringExact( strCurrentDateValue );
            
            if (m_cboGraphicChartDisplayOptionsFor.Items.Count >= 1)
				 m_cboGraphicChartDisplayOptionsFor.SelectedIndex = Math.Max( iItemIndex, 0 );
		}
		/// <summary>
		/// Fills the date boxes and grid dates from the end of ExamDates backwards: the last entry
		/// goes to box 1. With dates A, B, C, the loop gives box 1 C, box 2 B and box 3 A. Only the
		/// last five entries get a box; earlier ones fall to the default case. Every entry must
		/// parse as a date.
		/// </summary>
		private void LoadExamDates()
		{
			ArrayList tempDates = ExamComparisonData.ExamDates;
			// The grid gets the full count, even if it is above five.
			this.comparisonGrid1.numOfComparisonDates = tempDates.Count;
			for (int i = 1;i<=tempDates.Count;i++)
			{
				switch (tempDates.Count-i)
				{
					case 0:
						DateBox1.Text = (string)tempDates[i-1];
						comparisonGrid1.date1 = DateTime.Parse((string)tempDates[i-1]);
						break;

					case 1:
						DateBox2.Text = (string)tempDates[i-1];
						comparisonGrid1.date2 = DateTime.Parse((string)tempDates[i-1]);
						break;

					case 2:
						DateBox3.Text = (string)tempDates[i-1];
						comparisonGrid1.date3 = DateTime.Parse((string)tempDates[i-1]);
						break;

					case 3:
						DateBox4.Text = (string)tempDates[i-1];
						comparisonGrid1.date4 = DateTime.Parse((string)tempDates[i-1]);
						break;

					case 4:
						DateBox5.Text = (string)tempDates[i-1];
						comparisonGrid1.date5 = DateTime.Parse((string)tempDates[i-1]);
						break;

					default:
						break;
				}
			}
			// The combo and the visibility of the exam 3 to 5 controls must be redone after each
			// date change.
			LoadDisplayOptionDatesComboBox();
			ShowControls();
		}

		/// <summary>
		/// Shows and hides display option controls. No more than 5 examinations can be compared at once.
		/// </summary>
		private void ShowControls()
		{
			// Shows everything first and then hides by count, so the result depends only on the
			// current count and not on what an earlier call hid. The controls for exams 1 and 2
			// are never hidden here.
			m_lblFifthExam.Visible = true;
			FifthExamSample.Visible = true;
			m_lblFourthExam.Visible = true;
			FourthExamSample.Visible = true;
			m_lblThirdExam.Visible = true;
			ThirdExamSample.Visible = true;
			DateBox5.Visible = true;
			DateBox4.Visible = true;
			DateBox3.Visible = true;

			// Each threshold hides one slot: with three dates, slots 4 and 5 are hidden; with two
			// or fewer, slots 3 to 5 are hidden.
			if (ExamComparisonData.ExamDates.Count<5)
			{
				m_lblFifthExam.Visible = false;
				FifthExamSample.Visible = false;
				DateBox5.Visible = false;
			}
			
			if (ExamComparisonData.ExamDates.Count<4)
			{
				m_lblFourthExam.Visible = false;
				FourthExamSample.Visible = false;
				DateBox4.Visible = false;
			}

			if (ExamComparisonData.ExamDates.Count<3)
			{
				m_lblThirdExam.Visible = false;
				ThirdExamSample.Visible = false;
				DateBox3.Visible = false;
			}
		}
		#endregion

		#region DisplayOptions
		/// <summary>
		/// Handles the Mucogingival Junction checkbox: stores the state in the shared display
		/// options, passes it to the graphic control if present, and repaints the graph with its
		/// children.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			ExamComparisonData.ECVisualDisplayOptions.SetDisplayOption(DisplayOptions.VDO_DISP_OPTION_MGJ, m_chkMGJ.Checked);
			if (comparisonGraph2.m_teeth2dControlForExamComparison != null)
			{
				comparisonGraph2.m_teeth2dControlForExamComparison.ShowMucogingivalJunction = m_chkMGJ.Checked;
			}
			comparisonGraph2.Invalidate(true);
		}
		/// <summary>
		/// Toggles the checkbox and calls its handler directly; setting Checked also raises
		/// CheckedChanged, so the handler runs twice with the same value. Returns the new state.
		/// </summary>
		public bool DoMucogingival()
		{
			m_chkMGJ.Checked = !m_chkMGJ.Checked;
			checkBox1_CheckedChanged( this, null );
			return m_chkMGJ.Checked ;
		}

		/// <summary>
		/// Same pattern as the Mucogingival Junction handler, for bleeding.
		/// </summary>
		private void m_chkBleeding_CheckedChanged(object sender, System.EventArgs e)
		{
			ExamComparisonData.ECVisualDisplayOptions.SetDisplayOption(DisplayOptions.VDO_DISP_OPTION_BLEEDING, m_chkBleeding.Checked);
			if (comparisonGraph2.m_teeth2dControlForExamComparison != null)
			{
				comparisonGraph2.m_teeth2dControlForExamComparison.ShowBleeding = m_chkBleeding.Checked;
			}
			comparisonGraph2.Invalidate( true );
		}
		/// <summary>
		/// Toggles bleeding display and returns the new state.
		/// </summary>
		public bool DoBleeding()
		{
			m_chkBleeding.Checked = !m_chkBleeding.Checked;
			m_chkBleeding_CheckedChanged( this, null );
			return m_chkBleeding.Checked;
		}
		/// <summary>
		/// Same pattern for suppuration.
		/// </summary>
		private void m_chkSuppuration_CheckedChanged(object sender, System.EventArgs e)
		{
			ExamComparisonData.ECVisualDisplayOptions.SetDisplayOption(DisplayOptions.VDO_DISP_OPTION_SUPPURATION, m_chkSuppuration.Checked);
			if (comparisonGraph2.m_teeth2dControlForExamComparison != null)
			{
				comparisonGraph2.m_teeth2dControlForExamComparison.ShowSuppuration = m_chkSuppuration.Checked;
			}
			comparisonGraph2.Invalidate( true );
		}
		/// <summary>
		/// Toggles suppuration display and returns the new state.
		/// </summary>
		public bool DoSuppuration()
		{
			m_chkSuppuration.Checked = !m_chkSuppuration.Checked;
			m_chkSuppuration_CheckedChanged( this, null );
			return m_chkSuppuration.Checked;
		}
		/// <summary>
		/// Same pattern for mobility.
		/// </summary>
		private void m_chkMobility_CheckedChanged(object sender, System.EventArgs e)
		{
			ExamComparisonData.ECVisualDisplayOptions.SetDisplayOption(DisplayOptions.VDO_DISP_OPTION_MOBILITY, m_chkMobility.Checked);
			if (comparisonGraph2.m_teeth2dControlForExamComparison != null)
			{
				comparisonGraph2.m_teeth2dControlForExamComparison.ShowMobility = m_chkMobility.Checked;
			}
			comparisonGraph2.Invalidate( true );
		}
		/// <summary>
		/// Toggles mobility display and returns the new state.
		/// </summary>
		public bool DoMobility()
		{
			m_chkMobility.Checked = !m_chkMobility.Checked;
			m_chkMobility_CheckedChanged( this, null );
			return m_chkMobility.Checked;
		}

		/// <summary>
		/// Same pattern for furcation.
		/// </summary>
		private void m_chkFurcation_CheckedChanged(object sender, System.EventArgs e)
		{
			ExamComparisonData.ECVisualDisplayOptions.SetDisplayOption(DisplayOptions.VDO_DISP_OPTION_FURCATION, m_chkFurcation.Checked);
			if (comparisonGraph2.m_teeth2dControlForExamComparison != null)
			{
				comparisonGraph2.m_teeth2dControlForExamComparison.ShowFurcation = m_chkFurcation.Checked;
			}
			comparisonGraph2.Invalidate( true );
		}
		/// <summary>
		/// Toggles furcation display and returns the new state.
		/// </summary>
		public bool DoFurcation()
		{
			m_chkFurcation.Checked = !m_chkFurcation.Checked;
			m_chkFurcation_CheckedChanged( this, null );
			return m_chkFurcation.Checked;
		}
		/// <summary>
		/// Passes the chosen index to the graphic control and, when an item is selected, the parsed
		/// date; the mouth filter is then set from that date. With no selection the index is stored
		/// as given and the filter is set from the control's earlier display date.
		/// </summary>
		private void m_cboGraphicChartDisplayOptionsFor_ValueChanged(object sender, System.EventArgs e)
		{
			if ( comparisonGraph2 != null && comparisonGraph2.m_teeth2dControlForExamComparison != null )
			{
				comparisonGraph2.m_teeth2dControlForExamComparison.DisplayOptionDateIndex = m_cboGraphicChartDisplayOptionsFor.SelectedIndex; 
				if ( comparisonGraph2.m_teeth2dControlForExamComparison.DisplayOptionDateIndex != -1)
				{
					// The combo holds the strings from ExamDates, so the selected text parses the
					// same way the date boxes do.
					comparisonGraph2.m_teeth2dControlForExamComparison.DisplayDate = DateTime.Parse(m_cboGraphicChartDisplayOptionsFor.SelectedItem.ToString());
				}
				comparisonGraph2.SetMouthFilter(comparisonGraph2.m_teeth2dControlForExamComparison.DisplayDate);
				
				comparisonGraph2.m_teeth2dControlForExamComparison.Refresh();
			}
		}
		#endregion

		#region Save_as_New_Exam_Default_Button
		/// <summary>
		/// Copies the current checkbox states and Compare index into the data's default fields.
		/// </summary>
		private void m_btnSaveAsDefault_Click(object sender, System.EventArgs e)
		{
			ExamComparisonData.ShowMGJ = m_chkMGJ.Checked;
			ExamComparisonData.ShowBleeding = m_chkBleeding.Checked;
			ExamComparisonData.ShowSuppuration = m_chkSuppuration.Checked;
			ExamComparisonData.ShowMobility = m_chkMobility.Checked;
			ExamComparisonData.ShowFurcation = m_chkFurcation.Checked;
			ExamComparisonData.CompareSelection = m_cboCompare.SelectedIndex;
		}
		/// <summary>
		/// Lets callers run the save-as-default step directly.
		/// </summary>
		public void DoSaveAsDefault()
		{
			m_btnSaveAsDefault_Click( this, null );
		}
		#endregion

		#region printing
		/// <summary>
		/// Renders the visible kind of view to a bitmap: a fixed 2170 by 1311 size for the grid and
		/// 1870 by 1311 for the graph. The form is hidden during the capture and shown again in
		/// finally, even if cloning throws. Returns null when the graphic control is missing or the
		/// Compare text matches no case.
		/// </summary>
		private Bitmap CreatePNG()
		{
			Bitmap png = null;
			if (comparisonGraph2.m_teeth2dControlForExamComparison != null)
			{
				this.Visible = false;
				try {
					switch(m_cboCompare.Text)
					{
						case "Probing Depths - Data":
						case "Gingival Margin - Data":
						case "Clinical Attachment Level - Data":	
						case "Mobility - Data":		
						case "Furcation - Data":				
							png = comparisonGrid1.CloneCurrentView( true, 2170,1311 );
							break;
						case "Gingival Margin - Graphic":
						case "Clinical Attachment Level - Graphic":
							png = comparisonGraph2.CloneCurrentView( true, 1870,1311 );
							break;
					}
				}
				finally {
					this.Visible = true;
				}
			}
			return png;
		}
		/// <summary>
		/// Optionally shows the print options dialog, and any result other than OK ends without
		/// printing. It then builds the print data with the captured bitmap, the report type for
		/// data or graphic views, and the dates, and runs the ExamComparison report.
		/// </summary>
		private void m_btnPrint_Click(object sender, System.EventArgs e)
		{
			if ( ((IPrintPerioOptionsDetails)m_PrintData.PrintOptionData).DisplayPrintOptions )
			{
				PrintOptionsDialog printPopoptionsdialog = 
					new PrintOptionsDialog( m_PrintData.PrintOptionData, ExamComparisonData.VoiceProvider );
				DialogResult dr = printPopoptionsdialog.ShowDialog();
				if( dr != DialogResult.OK )
				{   /*Return the Print command without a print.*/
					return; 
				}
			}

			IPrintExamComparisonData data = new PrintExamComparisonData();
			data.InjectPrintFacade( m_PrintData ); 

			data.ExamGraphic = CreatePNG();
			switch(m_cboCompare.Text)
			{
				case "Probing Depths - Data":
				case "Gingival Margin - Data":
				case "Clinical Attachment Level - Data":
				case "Mobility - Data":
				case "Furcation - Data":
					// Data views register the report before setting the report type; graphic views
					// set the type first.
					data.AddReport("Perio Exam Comparison", data.ExamGraphic, true, EPerioViewFlavor.PerioViewExamComparison);
				
					data.ExamComparisonReportType = PerioReportType.PerioReportExamData;
					break;
				case "Gingival Margin - Graphic":
				case "Clinical Attachment Level - Graphic":
					data.ExamComparisonReportType = PerioReportType.PerioReportExamGraphic;
					data.AddReport("Perio Exam Comparison", data.ExamGraphic, true, EPerioViewFlavor.PerioViewExamComparison);
					break;
			}
			// Reverses ExamDates into the array so element 0 is the last entry, the same order as
			// date box 1 and GetDate slot 1. With A, B, C the array is C, B, A.
			int length = ExamComparisonData.ExamDates.Count;
			string[] array = new string[length];
			for (int i = 0; i < length; i++)
			{
				string itemValue = "";
				itemValue = (string) this.ExamComparisonData.ExamDates[length - 1 - i];
				array[i] = itemValue;
			}

			data.ExamDates = array;
			ReportGenerator reportGenerator = new ReportGenerator();

			reportGenerator.RunReport( "ExamComparison", "", data);
		}

		/// <summary>
		/// Lets callers print through the same path as the Print button, including the optional
		/// dialog.
		/// </summary>
		public void DoPrint()
		{
			m_btnPrint_Click( this, null );
		}
		#endregion

		/// <summary>
		/// Must be called before the form is activated, since Activated calls the navigator.
		/// </summary>
		public void InjectNavigator(ExamComparisonNavigator navigator)
		{
			_navigator = navigator;
		}

		/// <summary>
		/// Stretches the grid and graph to the client width from the top left corner. Leaves 150
		/// pixels below when options are shown and 30 when hidden; at a client height of 625 that
		/// gives 475 or 595.
		/// </summary>
		private void ExamComparisonView_Resize(object sender, System.EventArgs e)
		{
			comparisonGraph2.Left = 0;
			comparisonGraph2.Top = 0;
			comparisonGraph2.Width = this.ClientSize.Width;
			comparisonGrid1.Left = 0;
			comparisonGrid1.Top = 0;
			comparisonGrid1.Width = this.ClientSize.Width;

			if (m_bDisplayOptions)
			{
				comparisonGraph2.Height = this.ClientSize.Height - 150;
				comparisonGrid1.Height = this.ClientSize.Height - 150;
			}
			else
			{
				comparisonGraph2.Height = this.ClientSize.Height - 30;
				comparisonGrid1.Height = this.ClientSize.Height - 30;
			}

			comparisonGraph2.Invalidate();
			comparisonGrid1.Invalidate();
		}


		/// <summary>
		/// Saves form position and size under "size" and the Compare index under "Compare";
		/// ApplyResourceSetting reads the same keys back.
		/// </summary>
		public object GetSaveSetting(CustomizationInfo CustInfo)
		{
			CustomizerCollection col = new CustomizerCollection();
			col.AddFormPosAndSize("size", this);
			col.AddItem("Compare", m_cboCompare.SelectedIndex);
			return col;
		}


		/// <summary>
		/// Settings are always saved.
		/// </summary>
		public bool SkipSave(CustomizationInfo CustInfo)
		{
			return false;
		}


		/// <summary>
		/// The saved object must be the collection GetSaveSetting returned. The Compare entry is
		/// cast to int and, when present, selects the saved view.
		/// </summary>
		public void ApplyResourceSetting(CustomizationInfo CustInfo, object savedSettings)
		{
			CustomizerCollection col = (CustomizerCollection)savedSettings;

			col.ApplyFormPosAndSize("size", this);
			object obj = col.GetItem("Compare");
			if (obj != null)
			{
				m_cboCompare.SelectedIndex = (int) obj;
			}
		}


		/// <summary>
		/// Saves customization when the window closes, then removes the data event subscriptions;
		/// this also covers closes that skip ExamComparisonWindowClose.
		/// </summary>
		private void ExamComparisonView_Closed(object sender, System.EventArgs e)
		{
			Customization.Save("", this);
			ExamComparisonData.Update -= new Rallato.Perio.Common.SomethingChanged(ExamComparisonData_Update);
			ExamComparisonData.ToothChanged -= new Rallato.Perio.Common.ToothChangedHandler(ExamComparisonData_ToothChanged);
			ExamComparisonData.TimeToClose -= new Rallato.Perio.Common.SomethingChanged(PatientChangedSoClose);
		}


		/// <summary>
		/// Must be called before printing, since the Print handler reads the facade without a
		/// check.
		/// </summary>
		public void InjectPrintFacade(Rallato.Perio.Common.IPrintFacade printData)
		{
			m_PrintData = printData;
		}


		/// <summary>
		/// Lets callers open exam selection the same way as the Exams button.
		/// </summary>
		public void BtnSelectExams()
		{
			SelectExams_Click(this, null);
		}


		/// <summary>
		/// Opens the selection dialog preset with the dates now shown. Slots 1 and 2 are always
		/// filled; slots 3 to 5 are filled only when that many dates exist, and the rest stay null.
		/// On OK the new dates replace ExamDates, the graph's exam flags follow the new count, and
		/// the boxes, combo and title are rebuilt. Both views are invalidated whatever the result.
		/// </summary>
		private void SelectExams_Click(object sender, System.EventArgs e)
		{
			OpenExamData odata = new OpenExamData(ExamComparisonData.Patient);
			ExamComparisonSelectionDialog d = new ExamComparisonSelectionDialog(odata, ExamComparisonData.VoiceProvider);
			string[] choosenExamDates = new string[5];
			choosenExamDates[0] = this.DateBox1.Text;
			choosenExamDates[1] = this.DateBox2.Text;
			if (ExamComparisonData.ExamDates.Count ==5)
			{
				choosenExamDates[2] = this.DateBox3.Text;
				choosenExamDates[3] = this.DateBox4.Text;
				choosenExamDates[4] = this.DateBox5.Text;
			}
			else if (ExamComparisonData.ExamDates.Count ==4)
			{
				choosenExamDates[2] = this.DateBox3.Text;
				choosenExamDates[3] = this.DateBox4.Text;
			}
			else if (ExamComparisonData.ExamDates.Count ==3)
			{
				choosenExamDates[2] = this.DateBox3.Text;
			}

			d.View.InjectSelectedExamDates(choosenExamDates);
			DialogResult dr = d.ShowDialog();
			if(dr==DialogResult.OK)
			{
				ExamComparisonData.ExamDates = d.Data.SelectedExamDates;
				comparisonGraph2.m_teeth2dControlForExamComparison.ShowData3 = ExamComparisonData.ExamDates.Count>2;
				comparisonGraph2.m_teeth2dControlForExamComparison.ShowData4 = ExamComparisonData.ExamDates.Count>3;
				comparisonGraph2.m_teeth2dControlForExamComparison.ShowData5 = ExamComparisonData.ExamDates.Count>4;
				LoadExamDates();

				UpdateData();
			}
			comparisonGrid1.Invalidate();
			comparisonGraph2.Invalidate();

		}
		#region Show_Drop_Lists
		/// <summary>
		/// Tells the navigator the Compare list is open.
		/// </summary>
		private void m_cboCompare_AfterDropDown(object sender, System.EventArgs e)
		{
			_navigator.EnterCompareMode();
		}


		/// <summary>
		/// Tells the navigator a drop list has closed; the date combo handler below does the same.
		/// </summary>
		private void m_cboCompare_AfterCloseUp(object sender, System.EventArgs e)
		{
			_navigator.DropListCloseUp();
		}


		/// <summary>
		/// Tells the navigator the display date list is open.
		/// </summary>
		private void m_cboGraphicChartDisplayOptionsFor_AfterDropDown(object sender, System.EventArgs e)
		{
			_navigator.EnterDisplayOptionsForMode();
		}


		private void m_cboGraphicChartDisplayOptionsFor_AfterCloseUp(object sender, System.EventArgs e)
		{
			_navigator.DropListCloseUp();
		}

		/// <summary>
		/// Focuses and opens the list chosen by the key; any other key does nothing.
		/// </summary>
		public void DoDropListDropDown(ActiveCtrlKey key)
		{
			UltraComboEditor list=null;
			switch (key)
			{
				case ActiveCtrlKey.Compare : list = m_cboCompare;
					break;
				
				case ActiveCtrlKey.Display : list = m_cboGraphicChartDisplayOptionsFor;
					break;
			}

			if (list!=null)
			{
				list.Focus();
				list.DroppedDown=true;
			}
		}

		/// <summary>
		/// Acts only when a combo has focus; the navigator is told before the list closes.
		/// </summary>
		public void DoDropListCloseUp()
		{
			if (ActiveControl is UltraComboEditor)
			{
				UltraComboEditor list = (ActiveControl as UltraComboEditor);
                	_navigator.DropListCloseUp();
                list.DroppedDown=false;
			}
		}

		/// <summary>
		/// Moves the selection by the given amount and clamps it to the list. With seven items and
		/// index 6, a movement of +1 stays at 6; with nothing selected (-1), +1 selects item 0.
		/// Closing and reopening redraws the open list at the new selection. Returns false when no
		/// combo has focus or the list is empty.
		/// </summary>
		public bool DoDropListMove(int movement)
		{
			if (ActiveControl is UltraComboEditor)
			{
				UltraComboEditor list = (ActiveControl as UltraComboEditor);
				int count=list.Items.Count;
				if (count==0)
					return false;

				int tempIndex= list.SelectedIndex;
				int newIndex = tempIndex+movement;
				if (newIndex<0)
					newIndex=0;
				
				if (newIndex>=count)
					newIndex= count-1;
				
				list.SelectedIndex = newIndex;

				list.CloseUp();
				list.DropDown();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Selects the first item of the focused combo and reopens it; does nothing for an empty
		/// list.
		/// </summary>
		public void DoDropListTop()
		{
			if (ActiveControl is UltraComboEditor)
			{
				UltraComboEditor list = (ActiveControl as UltraComboEditor);
				if (list.Items.Count>0)
				{
					list.SelectedIndex=0;
					list.CloseUp();
					list.DropDown();
				}
			}
		}

		/// <summary>
		/// Selects the last item of the focused combo and reopens it; does nothing for an empty
		/// list.
		/// </summary>
		public void DoDropListBottom()
		{
			if (ActiveControl is UltraComboEditor)
			{
				UltraComboEditor list = (ActiveControl as UltraComboEditor);
				int count=list.Items.Count-1;
				if (count>=0)
				{
					list.SelectedIndex=count;
					list.CloseUp();
					list.DropDown();
				}
			}
		}
		#endregion Show_Drop_Lists

		/// <summary>
		/// Colours the five sample panels with the exam comparison colours from the preferences;
		/// the provider must not be null.
		/// </summary>
		private void FillExamples()
		{
			FirstExamSample.BackColor  = VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.EC_FirstColor;
			SecondExamSample.BackColor = VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.EC_SecondColor;
			ThirdExamSample.BackColor  = VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.EC_ThirdColor;
			FourthExamSample.BackColor = VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.EC_FourthColor;
			FifthExamSample.BackColor  = VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.EC_FifthColor;
		}

		/// <summary>
		/// Copies the data's saved Show flags and Compare selection into the controls and registers
		/// this view with the grid and graph.
		/// </summary>
		private void UpdateFromData()
		{
			m_chkMGJ.Checked = ExamComparisonData.ShowMGJ;
			m_chkBleeding.Checked = ExamComparisonData.ShowBleeding;
			m_chkSuppuration.Checked = ExamComparisonData.ShowSuppuration;
			m_chkMobility.Checked = ExamComparisonData.ShowMobility;
			m_chkFurcation.Checked = ExamComparisonData.ShowFurcation;
			m_cboCompare.SelectedIndex = ExamComparisonData.CompareSelection;

			comparisonGrid1.SetParentView(this);
			comparisonGraph2.InjectParentView(this);
		}

		/// <summary>
		/// Tells the main module that one exam comparison window fewer is open.
		/// </summary>
		private void ExamComparisonView_FormClosed(object sender, FormClosedEventArgs e)
		{
			Rallato.Perio.Main.ExtraWindowCount.OnDecrementECWindowCount();
		}
	}
}
