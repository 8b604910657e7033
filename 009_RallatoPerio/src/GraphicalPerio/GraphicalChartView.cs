using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Rallato.Perio.Engine2D;
using Rallato.Perio.Common;
using Rallato.Customizer;
using Rallato.Controls;
using Rallato.Perio.PerioClasses;
using Rallato.Perio.GraphicalPerio;
using Rallato.POAssist.Progress.Mouth;
using Rallato.Perio.Main;

namespace Rallato.Perio.GraphicalPerio
{
	/// <summary>
	/// Helper window for displaying teeth2DPerioTeeth
	/// </summary>
    public class GraphicalChartView : Form, IGraphicalPerioView, IPerioChartForm, ICustomizable
    {
        #region Instance Variables
        /// <summary>
        /// The designer makes the File, View and Options menus invisible; PrintBtn reuses the Print
        /// item's handler and the option checkboxes reuse the Options items' handlers.
        /// </summary>
        private MenuItem FileMI;
        private MenuItem ExitMI;
        /// <summary>
        /// Kept so CreateGraphicFromBitmap can hand the same images to its off-screen control;
        /// InjectImages stores them even when the on-screen control is missing.
        /// </summary>
        private PerioToothImages m_Images;
        /// <summary>
        /// The on-screen teeth control, created once in CreateTeethControl and docked in ClientPnl;
        /// Dispose sets it to null, which is why most handlers test it before use.
        /// </summary>
        private Rallato2DPerioTeethControl m_teeth2dControl;
        /// <summary>
        /// Source of the name parts that ClientChanged joins into the window title.
        /// </summary>
        private ITitleBarData m_Client;
        /// <summary>
        /// Holds nine view items bound to F1 through F9, each calling ZoomToQuadrant.
        /// </summary>
        private MenuItem ViewMI;
        private MenuItem UpperLeftMI;
        private MenuItem UpperRightMI;
        private MenuItem LowerLeftMI;
        private MenuItem LowerRightMI;
        private MenuItem FullMouthMI;
        /// <summary>
        /// Its eight Show items start checked, and their Checked state is the value the toggle
        /// handlers flip and then copy into the matching checkbox.
        /// </summary>
        private MenuItem OptionsMI;
        private MenuItem LeftMouthMI;
        private MenuItem RightMouthMI;
        private MenuItem UpperArchMI;
        private MenuItem ShowBleedingMI;
        private MenuItem ShowSuppurationMI;
        private MenuItem ShowFurcationMI;
        private MenuItem ShowMobilityMI;
        private MenuItem ShowGingivalMarginMI;
        private MenuItem ShowClinicalAttachmentLevelMI;
        private MenuItem ShowMucogingivalJunctionMI;
        private MenuItem ShowProbeDepthMI;
        private MenuItem LowerArchMI;
        /// <summary>
        /// Private delegate raised after every zoom; InitView subscribes ViewChanged to it so the
        /// strips repaint their plus and minus icons for the new view.
        /// </summary>
        private GUIViewChangedEventHandler OnViewChanged;
        private MenuItem PrintMI;
        private MenuItem CreateCombinedMI;
        /// <summary>
        /// Contains the four zoom strips and ClientPnl, which ImagePnl_Resize lays out whenever
        /// this panel changes size.
        /// </summary>
        private Panel ImagePnl;
        /// <summary>
        /// Host for the teeth control, inset inside the four strips.
        /// </summary>
        private Panel ClientPnl;
        private Panel TopPnl;
        private Panel BottomPnl;
        /// <summary>
        /// Options and legend area; shown only while m_bDisplayOptions is true.
        /// </summary>
        private Panel OptionsPnl;
        private Panel ButtonPnl;
        private Button PerioColorsBtn;
        private Button PrintBtn;
        private Button CloseBtn;
        private GroupBox DisplayOptionsGB;
        /// <summary>
        /// Its text switches between Hide and Show in DoHideChange.
        /// </summary>
        private Button ShowHideBtn;
        private MenuItem CreateGraphicFromBitmapMI;

        /// <summary>
        /// Panel used for the four zoom strips so their gradient drawing can repaint on every view
        /// change without flicker.
        /// </summary>
        public class DoubleBufferPanel : Panel
        {
            public DoubleBufferPanel()
            {
                // UserPaint together with AllPaintingInWmPaint sends all drawing, background
                // included, through the Paint handlers instead of a separate erase step.
                SetStyle(ControlStyles.UserPaint, true);
                SetStyle(ControlStyles.AllPaintingInWmPaint, true);
                // Draws into an off-screen buffer and copies it to the screen in one step.
                SetStyle(ControlStyles.DoubleBuffer, true);
                // Applies the style bits just set to the control.
                UpdateStyles();
            }
        }

        private Panel RightPnl;
        private Panel LeftPnl;
        private MainMenu PerioChartMM;
        /// <summary>
        /// Zero-sized button placed on the form; its click forwards to ShowHideBtn_Click.
        /// </summary>
        private Button OpenCloseBtn;
        private Panel OptionsSubPnl;
        private CheckBox ProbingDepthCB;
        private CheckBox FurcationCB;
        private CheckBox MobilityCB;
        private CheckBox MucogingivalJunctionCB;
        private CheckBox ClinicalAttachmentLevelCB;
        private CheckBox GingivalMarginCB;
        private CheckBox SuppurationCB;
        private CheckBox BleedingCB;
        /// <summary>
        /// The only option checkbox wired to CheckedChanged instead of Click, so its handler also
        /// runs when code assigns Checked, as InjectGraphicalPerioData does.
        /// </summary>
        private CheckBox ShowDataCB;
        /// <summary>
        /// True while the options panel is shown; PerioForm_Resize reads it to size ImagePnl, and
        /// it is stored as the ShowLegend display option.
        /// </summary>
        private bool m_bDisplayOptions = true;
        /// <summary>
        /// Backing field of VPProvider; may stay null, in which case GCPref returns null and
        /// painting uses fallback colors.
        /// </summary>
        private IVisualPreferencesProvider m_prefProvider = null;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Must be injected before printing, because PrintMI_Click reads its option data, chart
        /// data and preferences.
        /// </summary>
        private IPrintFacade m_PrintData = null;
        /// <summary>
        /// Passed to the visual preferences dialog opened by PerioColorsBtn.
        /// </summary>
        private IEntrySettingsData m_EntrySettingsData = null;
        /// <summary>
        /// Static, so every instance of this window shares one count; PerioForm_Load raises it and
        /// GraphicalChartView_Closed lowers it.
        /// </summary>
        private static int _windowsOpenCount;
        /// <summary>
        /// Used by ShowPerio, DoHideChange and the Activated and Deactivate handlers, which cast it
        /// to IActivate and IDeactivate, so the injected object must implement both.
        /// </summary>
        private IGraphicalChartNavigator _navigator = null;
        /// <summary>
        /// Read-only access to the shared count of open windows.
        /// </summary>
        public static int WindowsOpenCount
        {
            get { return _windowsOpenCount; }
        }

        #endregion

        #region Constructor
		/// <summary>
		/// Construct the window
		/// </summary>
		/// <param name="settings">perio chart settings</param>
		/// <param name="dataView">whether the data view is shown</param>
        public GraphicalChartView(IAppSettings settings, bool dataView)
        {
            // Must run first because InitView and CreateTeethControl place the teeth control into
            // ClientPnl, which the designer code creates.
            InitializeComponent();

            InitView(dataView, settings);
        }

        /// <summary>
        /// Order matters: the view-change hook is in place before the teeth control exists, so the
        /// first zoom after construction already refreshes the strips.
        /// </summary>
        private void InitView(bool dataView, IAppSettings settings)
        {
            InjectAppSettings(settings);
            OnViewChanged += new GUIViewChangedEventHandler(ViewChanged);
            CreateTeethControl(dataView); //Create the teeth control and initialize it
        }
        /// <summary>
        /// Stored only for the visual preferences dialog opened from PerioColorsBtn_Click.
        /// </summary>
        public void InjectEntrySettingsData(IEntrySettingsData esData)
        {
            m_EntrySettingsData = esData;
        }
        /// <summary>
        /// Refresh repaints at once rather than only invalidating, so the strips and image panel
        /// show the new zoom state before the handler returns.
        /// </summary>
        public void ViewChanged()
        {
            TopPnl.Refresh();
            BottomPnl.Refresh();
            LeftPnl.Refresh();
            RightPnl.Refresh();
            ImagePnl.Refresh();
        }
        #endregion

        #region Destructors
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
        {
            // The teeth control is disposed and cleared before base disposal, so any later event
            // sees null and skips its work.
            if(m_teeth2dControl!=null)
            {
                m_teeth2dControl.Dispose();
                m_teeth2dControl=null;
            }

            base.Dispose( disposing );
        }
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphicalChartView));
            this.PerioChartMM = new System.Windows.Forms.MainMenu(this.components);
            this.FileMI = new System.Windows.Forms.MenuItem();
            this.ExitMI = new System.Windows.Forms.MenuItem();
            this.PrintMI = new System.Windows.Forms.MenuItem();
            this.CreateCombinedMI = new System.Windows.Forms.MenuItem();
            this.CreateGraphicFromBitmapMI = new System.Windows.Forms.MenuItem();
            this.ViewMI = new System.Windows.Forms.MenuItem();
            this.UpperLeftMI = new System.Windows.Forms.MenuItem();
            this.UpperRightMI = new System.Windows.Forms.MenuItem();
            this.LowerLeftMI = new System.Windows.Forms.MenuItem();
            this.LowerRightMI = new System.Windows.Forms.MenuItem();
            this.FullMouthMI = new System.Windows.Forms.MenuItem();
            this.LeftMouthMI = new System.Windows.Forms.MenuItem();
            this.RightMouthMI = new System.Windows.Forms.MenuItem();
            this.UpperArchMI = new System.Windows.Forms.MenuItem();
            this.LowerArchMI = new System.Windows.Forms.MenuItem();
            this.OptionsMI = new System.Windows.Forms.MenuItem();
            this.ShowBleedingMI = new System.Windows.Forms.MenuItem();
            this.ShowSuppurationMI = new System.Windows.Forms.MenuItem();
            this.ShowFurcationMI = new System.Windows.Forms.MenuItem();
            this.ShowMobilityMI = new System.Windows.Forms.MenuItem();
            this.ShowGingivalMarginMI = new System.Windows.Forms.MenuItem();
            this.ShowClinicalAttachmentLevelMI = new System.Windows.Forms.MenuItem();
            this.ShowMucogingivalJunctionMI = new System.Windows.Forms.MenuItem();
            this.ShowProbeDepthMI = new System.Windows.Forms.MenuItem();
            this.ImagePnl = new System.Windows.Forms.Panel();
            this.LeftPnl = new GraphicalChartView.DoubleBufferPanel();
            this.RightPnl = new GraphicalChartView.DoubleBufferPanel();
            this.BottomPnl = new GraphicalChartView.DoubleBufferPanel();
            this.TopPnl = new GraphicalChartView.DoubleBufferPanel();
            this.ClientPnl = new System.Windows.Forms.Panel();
            this.OptionsPnl = new System.Windows.Forms.Panel();
            this.DisplayOptionsGB = new System.Windows.Forms.GroupBox();
            this.OptionsSubPnl = new System.Windows.Forms.Panel();
            this.ProbingDepthCB = new System.Windows.Forms.CheckBox();
            this.FurcationCB = new System.Windows.Forms.CheckBox();
            this.MobilityCB = new System.Windows.Forms.CheckBox();
            this.MucogingivalJunctionCB = new System.Windows.Forms.CheckBox();
            this.ClinicalAttachmentLevelCB = new System.Windows.Forms.CheckBox();
            this.GingivalMarginCB = new System.Windows.Forms.CheckBox();
            this.SuppurationCB = new System.Windows.Forms.CheckBox();
            this.BleedingCB = new System.Windows.Forms.CheckBox();
            this.ShowDataCB = new System.Windows.Forms.CheckBox();
            this.ButtonPnl = new System.Windows.Forms.Panel();
            this.ShowHideBtn = new System.Windows.Forms.Button();
            this.CloseBtn = new System.Windows.Forms.Button();
            this.PrintBtn = new System.Windows.Forms.Button();
            this.PerioColorsBtn = new System.Windows.Forms.Button();
            this.OpenCloseBtn = new System.Windows.Forms.Button();
            this.ImagePnl.SuspendLayout();
            this.OptionsPnl.SuspendLayout();
            this.DisplayOptionsGB.SuspendLayout();
            this.OptionsSubPnl.SuspendLayout();
            this.ButtonPnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // PerioChartMM
            // 
            this.PerioChartMM.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.FileMI,
            this.ViewMI,
            this.OptionsMI});
            // 
            // FileMI
            // 
            this.FileMI.Index = 0;
            this.FileMI.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ExitMI,
            this.PrintMI,
            this.CreateCombinedMI,
            this.CreateGraphicFromBitmapMI});
            this.FileMI.Text = "&File";
            this.FileMI.Visible = false;
            // 
            // ExitMI
            // 
            this.ExitMI.Index = 0;
            this.ExitMI.Text = "E&xit";
            this.ExitMI.Click += new System.EventHandler(this.ExitMI_Click);
            // 
            // PrintMI
            // 
            this.PrintMI.Index = 1;
            this.PrintMI.Text = "Print";
            this.PrintMI.Click += new System.EventHandler(this.PrintMI_Click);
            // 
            // CreateCombinedMI
            // 
            this.CreateCombinedMI.Index = 2;
            this.CreateCombinedMI.Text = "Create Graphic From Current View";
            this.CreateCombinedMI.Click += new System.EventHandler(this.CreateCombinedMI_Click);
            // 
            // CreateGraphicFromBitmapMI
            // 
            this.CreateGraphicFromBitmapMI.Index = 3;
            this.CreateGraphicFromBitmapMI.Text = "Create Graphic From Bitmap";
            this.CreateGraphicFromBitmapMI.Click += new System.EventHandler(this.CreateGraphicFromBitmapMI_Click);
            // 
            // ViewMI
            // 
            this.ViewMI.Index = 1;
            this.ViewMI.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.UpperLeftMI,
            this.UpperRightMI,
            this.LowerLeftMI,
            this.LowerRightMI,
            this.FullMouthMI,
            this.LeftMouthMI,
            this.RightMouthMI,
            this.UpperArchMI,
            this.LowerArchMI});
            this.ViewMI.Text = "View";
            this.ViewMI.Visible = false;
            // 
            // UpperLeftMI
            // 
            this.UpperLeftMI.Index = 0;
            this.UpperLeftMI.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.UpperLeftMI.Text = "Upper Left";
            this.UpperLeftMI.Click += new System.EventHandler(this.UpperLeftMI_Click);
            // 
            // UpperRightMI
            // 
            this.UpperRightMI.Index = 1;
            this.UpperRightMI.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.UpperRightMI.Text = "Upper Right";
            this.UpperRightMI.Click += new System.EventHandler(this.UpperRightMI_Click);
            // 
            // LowerLeftMI
            // 
            this.LowerLeftMI.Index = 2;
            this.LowerLeftMI.Shortcut = System.Windows.Forms.Shortcut.F3;
            this.LowerLeftMI.Text = "Lower Left";
            this.LowerLeftMI.Click += new System.EventHandler(this.LowerLeftMI_Click);
            // 
            // LowerRightMI
            // 
            this.LowerRightMI.Index = 3;
            this.LowerRightMI.Shortcut = System.Windows.Forms.Shortcut.F4;
            this.LowerRightMI.Text = "Lower Right";
            this.LowerRightMI.Click += new System.EventHandler(this.LowerRightMI_Click);
            // 
            // FullMouthMI
            // 
            this.FullMouthMI.Index = 4;
            this.FullMouthMI.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.FullMouthMI.Text = "Full Mouth";
            this.FullMouthMI.Click += new System.EventHandler(this.FullMouthMI_Click);
            // 
            // LeftMouthMI
            // 
            this.LeftMouthMI.Index = 5;
            this.LeftMouthMI.Shortcut = System.Windows.Forms.Shortcut.F6;
            this.LeftMouthMI.Text = "Left Mouth";
            this.LeftMouthMI.Click += new System.EventHandler(this.LeftMouthMI_Click);
            // 
            // RightMouthMI
            // 
            this.RightMouthMI.Index = 6;
            this.RightMouthMI.Shortcut = System.Windows.Forms.Shortcut.F7;
            this.RightMouthMI.Text = "Right Mouth";
            this.RightMouthMI.Click += new System.EventHandler(this.RightMouthMI_Click);
            // 
            // UpperArchMI
            // 
            this.UpperArchMI.Index = 7;
            this.UpperArchMI.Shortcut = System.Windows.Forms.Shortcut.F8;
            this.UpperArchMI.Text = "Upper Arch";
            this.UpperArchMI.Click += new System.EventHandler(this.UpperArchMI_Click);
            // 
            // LowerArchMI
            // 
            this.LowerArchMI.Index = 8;
            this.LowerArchMI.Shortcut = System.Windows.Forms.Shortcut.F9;
            this.LowerArchMI.Text = "Lower Arch";
            this.LowerArchMI.Click += new System.EventHandler(this.LowerArchMI_Click);
            // 
            // OptionsMI
            // 
            this.OptionsMI.Index = 2;
            this.OptionsMI.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ShowBleedingMI,
            this.ShowSuppurationMI,
            this.ShowFurcationMI,
            this.ShowMobilityMI,
            this.ShowGingivalMarginMI,
            this.ShowClinicalAttachmentLevelMI,
            this.ShowMucogingivalJunctionMI,
            this.ShowProbeDepthMI});
            this.OptionsMI.Text = "Options";
            this.OptionsMI.Visible = false;
            // 
            // ShowBleedingMI
            // 
            this.ShowBleedingMI.Checked = true;
            this.ShowBleedingMI.Index = 0;
            this.ShowBleedingMI.Text = "Show Bleeding";
            this.ShowBleedingMI.Click += new System.EventHandler(this.ShowBleedingMI_Click);
            // 
            // ShowSuppurationMI
            // 
            this.ShowSuppurationMI.Checked = true;
            this.ShowSuppurationMI.Index = 1;
            this.ShowSuppurationMI.Text = "Show Suppuration";
            this.ShowSuppurationMI.Click += new System.EventHandler(this.ShowSuppurationMI_Click);
            // 
            // ShowFurcationMI
            // 
            this.ShowFurcationMI.Checked = true;
            this.ShowFurcationMI.Index = 2;
            this.ShowFurcationMI.Text = "Show Furcation";
            this.ShowFurcationMI.Click += new System.EventHandler(this.ShowFurcationMI_Click);
            // 
            // ShowMobilityMI
            // 
            this.ShowMobilityMI.Checked = true;
            this.ShowMobilityMI.Index = 3;
            this.ShowMobilityMI.Text = "Show Mobility";
            this.ShowMobilityMI.Click += new System.EventHandler(this.ShowMobilityMI_Click);
            // 
            // ShowGingivalMarginMI
            // 
            this.ShowGingivalMarginMI.Checked = true;
            this.ShowGingivalMarginMI.Index = 4;
            this.ShowGingivalMarginMI.Text = "Show Gingival Margin";
            this.ShowGingivalMarginMI.Click += new System.EventHandler(this.ShowGingivalMarginMI_Click);
            // 
            // ShowClinicalAttachmentLevelMI
            // 
            this.ShowClinicalAttachmentLevelMI.Checked = true;
            this.ShowClinicalAttachmentLevelMI.Index = 5;
            this.ShowClinicalAttachmentLevelMI.Text = "Show Clinical Attachment Level";
            this.ShowClinicalAttachmentLevelMI.Click += new System.EventHandler(this.ShowClinicalAttachmentLevelMI_Click);
            // 
            // ShowMucogingivalJunctionMI
            // 
            this.ShowMucogingivalJunctionMI.Checked = true;
            this.ShowMucogingivalJunctionMI.Index = 6;
            this.ShowMucogingivalJunctionMI.Text = "Show Mucogingival Junction";
            this.ShowMucogingivalJunctionMI.Click += new System.EventHandler(this.ShowMucogingivalJunctionMI_Click);
            // 
            // ShowProbeDepthMI
            // 
            this.ShowProbeDepthMI.Checked = true;
            this.ShowProbeDepthMI.Index = 7;
            this.ShowProbeDepthMI.Text = "Show Probe Depth";
            this.ShowProbeDepthMI.Click += new System.EventHandler(this.ShowProbeDepthMI_Click);
            // 
            // ImagePnl
            // 
            this.ImagePnl.Controls.Add(this.LeftPnl);
            this.ImagePnl.Controls.Add(this.RightPnl);
            this.ImagePnl.Controls.Add(this.BottomPnl);
            this.ImagePnl.Controls.Add(this.TopPnl);
            this.ImagePnl.Controls.Add(this.ClientPnl);
            this.ImagePnl.Location = new System.Drawing.Point(8, 8);
            this.ImagePnl.Name = "ImagePnl";
            this.ImagePnl.Size = new System.Drawing.Size(808, 304);
            this.ImagePnl.TabIndex = 5;
            this.ImagePnl.Resize += new System.EventHandler(this.ImagePnl_Resize);
            // 
            // LeftPnl
            // 
            this.LeftPnl.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.LeftPnl.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.LeftPnl.Location = new System.Drawing.Point(24, -96);
            this.LeftPnl.Name = "LeftPnl";
            this.LeftPnl.Size = new System.Drawing.Size(16, 488);
            this.LeftPnl.TabIndex = 11;
            this.LeftPnl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LeftPnl_MouseDown);
            this.LeftPnl.Paint += new System.Windows.Forms.PaintEventHandler(this.LeftPnl_Paint);
            // 
            // RightPnl
            // 
            this.RightPnl.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.RightPnl.BackColor = System.Drawing.SystemColors.ScrollBar;
            this.RightPnl.Location = new System.Drawing.Point(752, -48);
            this.RightPnl.Name = "RightPnl";
            this.RightPnl.Size = new System.Drawing.Size(16, 488);
            this.RightPnl.TabIndex = 10;
            this.RightPnl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RightPnl_MouseDown);
            this.RightPnl.Paint += new System.Windows.Forms.PaintEventHandler(this.RightPnl_Paint);
            // 
            // BottomPnl
            // 
            this.BottomPnl.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.BottomPnl.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.BottomPnl.Location = new System.Drawing.Point(0, 200);
            this.BottomPnl.Name = "BottomPnl";
            this.BottomPnl.Size = new System.Drawing.Size(832, 16);
            this.BottomPnl.TabIndex = 7;
            this.BottomPnl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BottomPnl_MouseDown);
            this.BottomPnl.Paint += new System.Windows.Forms.PaintEventHandler(this.BottomPnl_Paint);
            // 
            // TopPnl
            // 
            this.TopPnl.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.TopPnl.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.TopPnl.Location = new System.Drawing.Point(-20, 8);
            this.TopPnl.Name = "TopPnl";
            this.TopPnl.Size = new System.Drawing.Size(832, 16);
            this.TopPnl.TabIndex = 6;
            this.TopPnl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TopPnl_MouseDown);
            this.TopPnl.Paint += new System.Windows.Forms.PaintEventHandler(this.TopPnl_Paint);
            // 
            // ClientPnl
            // 
            this.ClientPnl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ClientPnl.Location = new System.Drawing.Point(252, 72);
            this.ClientPnl.Name = "ClientPnl";
            this.ClientPnl.Size = new System.Drawing.Size(304, 160);
            this.ClientPnl.TabIndex = 5;
            // 
            // OptionsPnl
            // 
            this.OptionsPnl.BackColor = System.Drawing.SystemColors.Control;
            this.OptionsPnl.Controls.Add(this.DisplayOptionsGB);
            this.OptionsPnl.Location = new System.Drawing.Point(16, 304);
            this.OptionsPnl.Name = "OptionsPnl";
            this.OptionsPnl.Size = new System.Drawing.Size(800, 125);
            this.OptionsPnl.TabIndex = 6;
            this.OptionsPnl.Resize += new System.EventHandler(this.OptionsPnl_Resize);
            // 
            // DisplayOptionsGB
            // 
            this.DisplayOptionsGB.Controls.Add(this.OptionsSubPnl);
            this.DisplayOptionsGB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.DisplayOptionsGB.Location = new System.Drawing.Point(0, 0);
            this.DisplayOptionsGB.Name = "DisplayOptionsGB";
            this.DisplayOptionsGB.Size = new System.Drawing.Size(784, 120);
            this.DisplayOptionsGB.TabIndex = 0;
            this.DisplayOptionsGB.TabStop = false;
            this.DisplayOptionsGB.Text = "Display Options";
            this.DisplayOptionsGB.Resize += new System.EventHandler(this.DisplayOptionsGB_Resize);
            // 
            // OptionsSubPnl
            // 
            this.OptionsSubPnl.Controls.Add(this.ProbingDepthCB);
            this.OptionsSubPnl.Controls.Add(this.FurcationCB);
            this.OptionsSubPnl.Controls.Add(this.MobilityCB);
            this.OptionsSubPnl.Controls.Add(this.MucogingivalJunctionCB);
            this.OptionsSubPnl.Controls.Add(this.ClinicalAttachmentLevelCB);
            this.OptionsSubPnl.Controls.Add(this.GingivalMarginCB);
            this.OptionsSubPnl.Controls.Add(this.SuppurationCB);
            this.OptionsSubPnl.Controls.Add(this.BleedingCB);
            this.OptionsSubPnl.Controls.Add(this.ShowDataCB);
            this.OptionsSubPnl.Location = new System.Drawing.Point(8, 16);
            this.OptionsSubPnl.Name = "OptionsSubPnl";
            this.OptionsSubPnl.Size = new System.Drawing.Size(760, 100);
            this.OptionsSubPnl.TabIndex = 0;
            this.OptionsSubPnl.Resize += new System.EventHandler(this.OptionsSubPnl_Resize);
            this.OptionsSubPnl.Paint += new System.Windows.Forms.PaintEventHandler(this.OptionsSubPnl_Paint);
            // 
            // ProbingDepthCB
            // 
            this.ProbingDepthCB.Checked = true;
            this.ProbingDepthCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ProbingDepthCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ProbingDepthCB.Location = new System.Drawing.Point(481, 70);
            this.ProbingDepthCB.Name = "ProbingDepthCB";
            this.ProbingDepthCB.Size = new System.Drawing.Size(100, 24);
            this.ProbingDepthCB.TabIndex = 17;
            this.ProbingDepthCB.Text = "P&robing Depth";
            this.ProbingDepthCB.Click += new System.EventHandler(this.ProbingDepthCB_Click);
            // 
            // FurcationCB
            // 
            this.FurcationCB.Checked = true;
            this.FurcationCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FurcationCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.FurcationCB.Location = new System.Drawing.Point(481, 35);
            this.FurcationCB.Name = "FurcationCB";
            this.FurcationCB.Size = new System.Drawing.Size(100, 24);
            this.FurcationCB.TabIndex = 16;
            this.FurcationCB.Text = "&Furcation";
            this.FurcationCB.Click += new System.EventHandler(this.FurcationCB_Click);
            // 
            // MobilityCB
            // 
            this.MobilityCB.Checked = true;
            this.MobilityCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MobilityCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.MobilityCB.Location = new System.Drawing.Point(481, 5);
            this.MobilityCB.Name = "MobilityCB";
            this.MobilityCB.Size = new System.Drawing.Size(100, 24);
            this.MobilityCB.TabIndex = 15;
            this.MobilityCB.Text = "&Mobility";
            this.MobilityCB.Click += new System.EventHandler(this.MobilityCB_Click);
            // 
            // MucogingivalJunctionCB
            // 
            this.MucogingivalJunctionCB.Checked = true;
            this.MucogingivalJunctionCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MucogingivalJunctionCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.MucogingivalJunctionCB.Location = new System.Drawing.Point(321, 65);
            this.MucogingivalJunctionCB.Name = "MucogingivalJunctionCB";
            this.MucogingivalJunctionCB.Size = new System.Drawing.Size(150, 24);
            this.MucogingivalJunctionCB.TabIndex = 14;
            this.MucogingivalJunctionCB.Text = "Mucogingival &Junction";
            this.MucogingivalJunctionCB.Click += new System.EventHandler(this.MucogingivalJunctionCB_Click);
            // 
            // ClinicalAttachmentLevelCB
            // 
            this.ClinicalAttachmentLevelCB.Checked = true;
            this.ClinicalAttachmentLevelCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ClinicalAttachmentLevelCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ClinicalAttachmentLevelCB.Location = new System.Drawing.Point(321, 35);
            this.ClinicalAttachmentLevelCB.Name = "ClinicalAttachmentLevelCB";
            this.ClinicalAttachmentLevelCB.Size = new System.Drawing.Size(150, 24);
            this.ClinicalAttachmentLevelCB.TabIndex = 13;
            this.ClinicalAttachmentLevelCB.Text = "&Clinical Attachment Level";
            this.ClinicalAttachmentLevelCB.Click += new System.EventHandler(this.ClinicalAttachmentLevelCB_Click);
            // 
            // GingivalMarginCB
            // 
            this.GingivalMarginCB.Checked = true;
            this.GingivalMarginCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GingivalMarginCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.GingivalMarginCB.Location = new System.Drawing.Point(321, 5);
            this.GingivalMarginCB.Name = "GingivalMarginCB";
            this.GingivalMarginCB.Size = new System.Drawing.Size(150, 24);
            this.GingivalMarginCB.TabIndex = 12;
            this.GingivalMarginCB.Text = "&Gingival Margin";
            this.GingivalMarginCB.Click += new System.EventHandler(this.GingivalMarginCB_Click);
            // 
            // SuppurationCB
            // 
            this.SuppurationCB.Checked = true;
            this.SuppurationCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.SuppurationCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.SuppurationCB.Location = new System.Drawing.Point(10, 65);
            this.SuppurationCB.Name = "SuppurationCB";
            this.SuppurationCB.Size = new System.Drawing.Size(85, 24);
            this.SuppurationCB.TabIndex = 11;
            this.SuppurationCB.Text = "&Suppuration";
            this.SuppurationCB.Click += new System.EventHandler(this.SuppurationCB_Click);
            // 
            // BleedingCB
            // 
            this.BleedingCB.Checked = true;
            this.BleedingCB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BleedingCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.BleedingCB.Location = new System.Drawing.Point(10, 35);
            this.BleedingCB.Name = "BleedingCB";
            this.BleedingCB.Size = new System.Drawing.Size(85, 24);
            this.BleedingCB.TabIndex = 10;
            this.BleedingCB.Text = "&Bleeding";
            this.BleedingCB.Click += new System.EventHandler(this.BleedingCB_Click);
            // 
            // ShowDataCB
            // 
            this.ShowDataCB.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ShowDataCB.Location = new System.Drawing.Point(10, 5);
            this.ShowDataCB.Name = "ShowDataCB";
            this.ShowDataCB.Size = new System.Drawing.Size(85, 24);
            this.ShowDataCB.TabIndex = 9;
            this.ShowDataCB.Text = "S&how Data";
            this.ShowDataCB.CheckedChanged += new System.EventHandler(this.ShowDataCB_CheckedChanged);
            // 
            // ButtonPnl
            // 
            this.ButtonPnl.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonPnl.Controls.Add(this.ShowHideBtn);
            this.ButtonPnl.Controls.Add(this.CloseBtn);
            this.ButtonPnl.Controls.Add(this.PrintBtn);
            this.ButtonPnl.Controls.Add(this.PerioColorsBtn);
            this.ButtonPnl.Location = new System.Drawing.Point(16, 456);
            this.ButtonPnl.Name = "ButtonPnl";
            this.ButtonPnl.Size = new System.Drawing.Size(800, 56);
            this.ButtonPnl.TabIndex = 7;
            this.ButtonPnl.Resize += new System.EventHandler(this.ButtonPnl_Resize);
            // 
            // ShowHideBtn
            // 
            this.ShowHideBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ShowHideBtn.Location = new System.Drawing.Point(312, 8);
            this.ShowHideBtn.Name = "ShowHideBtn";
            this.ShowHideBtn.Size = new System.Drawing.Size(85, 23);
            this.ShowHideBtn.TabIndex = 3;
            this.ShowHideBtn.Text = "Hide &Options";
            this.ShowHideBtn.Click += new System.EventHandler(this.ShowHideBtn_Click);
            // 
            // CloseBtn
            // 
            this.CloseBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.CloseBtn.ImageIndex = 0;
            this.CloseBtn.Location = new System.Drawing.Point(216, 8);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(75, 22);
            this.CloseBtn.TabIndex = 2;
            this.CloseBtn.Text = "Close";
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // PrintBtn
            // 
            this.PrintBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PrintBtn.Location = new System.Drawing.Point(112, 8);
            this.PrintBtn.Name = "PrintBtn";
            this.PrintBtn.Size = new System.Drawing.Size(75, 22);
            this.PrintBtn.TabIndex = 1;
            this.PrintBtn.Text = "&Print";
            this.PrintBtn.Click += new System.EventHandler(this.PrintBtn_Click);
            // 
            // PerioColorsBtn
            // 
            this.PerioColorsBtn.BackColor = System.Drawing.SystemColors.Control;
            this.PerioColorsBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.PerioColorsBtn.Location = new System.Drawing.Point(10, 10);
            this.PerioColorsBtn.Name = "PerioColorsBtn";
            this.PerioColorsBtn.Size = new System.Drawing.Size(75, 22);
            this.PerioColorsBtn.TabIndex = 0;
            this.PerioColorsBtn.Text = "Perio &Display";
            this.PerioColorsBtn.UseVisualStyleBackColor = false;
            this.PerioColorsBtn.Click += new System.EventHandler(this.PerioColorsBtn_Click);
            // 
            // OpenCloseBtn
            // 
            this.OpenCloseBtn.Location = new System.Drawing.Point(0, 0);
            this.OpenCloseBtn.Name = "OpenCloseBtn";
            this.OpenCloseBtn.Size = new System.Drawing.Size(0, 0);
            this.OpenCloseBtn.TabIndex = 4;
            this.OpenCloseBtn.Text = "DisplayOption";
            this.OpenCloseBtn.Click += new System.EventHandler(this.OpenCloseBtn_Click);
            // 
            // GraphicalChartView
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(864, 573);
            this.Controls.Add(this.ButtonPnl);
            this.Controls.Add(this.OptionsPnl);
            this.Controls.Add(this.ImagePnl);
            this.Controls.Add(this.OpenCloseBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.PerioChartMM;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "GraphicalChartView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pelnero Perio Graphic Chart";
            this.Deactivate += new System.EventHandler(this.PerioForm_Deactivate);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GraphicalChartView_FormClosed);
            this.Closed += new System.EventHandler(this.GraphicalChartView_Closed);
            this.Resize += new System.EventHandler(this.PerioForm_Resize);
            this.Activated += new System.EventHandler(this.PerioForm_Activated);
            this.Load += new System.EventHandler(this.PerioForm_Load);
            this.ImagePnl.ResumeLayout(false);
            this.OptionsPnl.ResumeLayout(false);
            this.DisplayOptionsGB.ResumeLayout(false);
            this.OptionsSubPnl.ResumeLayout(false);
            this.ButtonPnl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        /// <summary>
        /// Handle the Exit Menu click.  This closes the perio chart, but does not exit the pelnero program or perio program
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void ExitMI_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Set up the teeth control
        /// </summary>
        private void CreateTeethControl(bool dataView)
        {
            // Creates the control only once; a second call keeps the existing control and ignores
            // the dataView argument.
            if(m_teeth2dControl==null)
            {
                // The form itself is passed in here, while the off-screen controls in
                // CreateGraphicFromBitmap get null instead.
                m_teeth2dControl = new Rallato2DPerioTeethControl(dataView, this);
                m_teeth2dControl.Parent = ClientPnl;
                // Fill docking lets the control follow ClientPnl whenever ImagePnl_Resize resizes
                // it.
                m_teeth2dControl.Dock = System.Windows.Forms.DockStyle.Fill;
                m_teeth2dControl.Show();
            }
        }

		#region IGraphicalPerioView Members
		/// <summary>
		/// Zoom to a mouth quadrant
		/// </summary>
		/// <param name="quadrant">mouth quadrant to zoom to</param>
        public void ZoomToQuadrant(MouthQuadrant quadrant)
        {
            // Without a teeth control nothing changes and OnViewChanged is not raised.
            if(m_teeth2dControl!=null)
            {
                EPerioViewFlavor view;
                
                // Maps each quadrant or arch one to one onto the view enum; for example
                // MouthQuadrant.LeftArch becomes EPerioViewFlavor.LeftArch.
                switch (quadrant)
                {
                    case MouthQuadrant.UpperLeft:
                        view = EPerioViewFlavor.UpperLeft;
                        break;
                    case MouthQuadrant.UpperRight:
                        view = EPerioViewFlavor.UpperRight;
                        break;
                    case MouthQuadrant.LowerLeft:
                        view = EPerioViewFlavor.LowerLeft;
                        break;
                    case MouthQuadrant.LowerRight:
                        view = EPerioViewFlavor.LowerRight;
                        break;
                    case MouthQuadrant.UpperArch:
                        view = EPerioViewFlavor.UpperArch;
                        break;
                    case MouthQuadrant.LowerArch:
                        view = EPerioViewFlavor.LowerArch;
                        break;
                    case MouthQuadrant.LeftArch:
                        view = EPerioViewFlavor.LeftArch;
                        break;
                    case MouthQuadrant.RightArch:
                        view = EPerioViewFlavor.RightArch;
                        break;
                    // MouthQuadrant.FullMouth and any value not listed above end here and give the
                    // full mouth view.
                    default:   
                        view = EPerioViewFlavor.FullMouth;
                        break;
                }
                
                // The control redraws its teeth for the new view; the strips follow through the
                // event raised next.
                m_teeth2dControl.PerioView = view;
                
                // OnViewChanged holds ViewChanged from InitView, so the strips repaint with their
                // plus and minus icons matching the new view.
                if(OnViewChanged != null)
                {
                    this.OnViewChanged();
                }
            }
        }

		/// <summary>
		/// Zoom to full mouth view
		/// </summary>
        public void ZoomToFull()
        {
            // Same effect as ZoomToQuadrant with MouthQuadrant.FullMouth, including the strip
            // refresh.
            if(m_teeth2dControl!=null)
            {	
                EPerioViewFlavor view = EPerioViewFlavor.FullMouth;
                
                m_teeth2dControl.PerioView =view;
                if(OnViewChanged != null)
                {
                    this.OnViewChanged();
                }
            }
        }

        #endregion

        #region IPerioChartForm Members
		/// <summary>
		/// Refresh the perio teeth control
		/// </summary>
        public void RefreshPerio()
        {
            // Repaints only the teeth control, not the surrounding strips or the legend.
            if(m_teeth2dControl != null)
            {
                m_teeth2dControl.Refresh();
            }
        }

		/// <summary>
		/// Make the perio view visible
		/// </summary>
        public void ShowPerio()
        {
            // Showing without a navigator throws at once, before the form becomes visible.
            if(_navigator == null)
            {
                throw new Exception("null navigator");
            }
            InjectNavigator(_navigator);
            this.Enabled =true;
            this.Visible = true;
            Show();
        }
        
		/// <summary>
		/// Show a message box over the perio view
		/// </summary>
		/// <param name="message">message text to display</param>
		/// <returns></returns>
        public DialogResult ShowMessage(string message)
        {
            // Yes/No box with a fixed caption; returns DialogResult.Yes or DialogResult.No to the
            // caller.
            DialogResult result = RallatoMessageBox.Show(message, "CONFIRM IMAGE",  System.Windows.Forms.MessageBoxButtons.YesNo);
            return result;
        }
        /// <summary>
        /// Called by data when pertinent data changes
        /// </summary>
        private void DataBeingPresentedChanged()
        {
            // Subscribed to the data's DataChanged event in InjectGraphicalPerioData, so every
            // data change repaints the teeth.
            RefreshPerio();
        }

		/// <summary>
		/// Inject tooth images dependency
		/// </summary>
		/// <param name="images"></param>
        public void InjectImages(PerioToothImages images)
        {
            // The control gets the images now, and the field keeps them for later off-screen
            // rendering.
            if(m_teeth2dControl != null)
            {
                m_teeth2dControl.InjectImages(images);
            }
            m_Images = images;
        }

		/// <summary>
		/// Inject print data dependency
		/// </summary>
		/// <param name="printData"></param>
        public void InjectPrintFacade(IPrintFacade printData)
        {
            // Read by PrintMI_Click for print options, chart data and display preferences.
            m_PrintData = printData;
        }

		/// <summary>
		/// Inject perio data
		/// </summary>
		/// <param name="data"></param>
        public void InjectGraphicalPerioData(IGraphicalPerioData data)
        {
            // InjectVisualPreferencesProvider calls into the teeth control directly, so this
            // relies on the control created by the constructor.
            InjectVisualPreferencesProvider(data.VPProvider);
            if(m_teeth2dControl != null)
            {
                m_teeth2dControl.GraphicalPerioData = data;
                // Tooth properties are updated from the exam's mouth state before that same state
                // is set as the mouth filter; the cast throws InvalidCastException if the state
                // does not implement IChartMouthFilter.
                m_teeth2dControl.UpdateTeethProperties(data.Exam.MouthState); //Update all the teeth
                m_teeth2dControl.Mouth = (IChartMouthFilter)data.Exam.MouthState;
                // DataChanged repaints the teeth, and TimeToClose closes this window when the data
                // signals it.
                data.DataChanged += new SomethingChanged (DataBeingPresentedChanged);
                data.TimeToClose += new SomethingChanged (PatientChangedSoClose);

                // Assigning Checked does not raise Click, so the toggle handlers do not run here;
                // ShowDataCB raises CheckedChanged, which runs ShowDataCB_CheckedChanged and
                // writes the same value back to the stored options.
                this.BleedingCB.Checked = data.GCVisualDisplayOptions.GetDisplayOption(DisplayOptions.Bleeding);
                this.SuppurationCB.Checked = data.GCVisualDisplayOptions.GetDisplayOption(DisplayOptions.Suppuration);
                this.GingivalMarginCB.Checked = data.GCVisualDisplayOptions.GetDisplayOption(DisplayOptions.GingivalMargin);
                this.ClinicalAttachmentLevelCB.Checked = data.GCVisualDisplayOptions.GetDisplayOption(DisplayOptions.ClinicalAttachmentLevel);
                this.MucogingivalJunctionCB.Checked = data.GCVisualDisplayOptions.GetDisplayOption(DisplayOptions.MucogingivalJunction);
                this.MobilityCB.Checked = data.GCVisualDisplayOptions.GetDisplayOption(DisplayOptions.Mobility);
                this.FurcationCB.Checked = data.GCVisualDisplayOptions.GetDisplayOption(DisplayOptions.Furcation);
                this.ProbingDepthCB.Checked = data.GCVisualDisplayOptions.GetDisplayOption(DisplayOptions.ProbingDepth);
                this.ShowDataCB.Checked = data.GCVisualDisplayOptions.GetDisplayOption(DisplayOptions.ShowData);
                // Restores whether the options panel was shown last time.
                this.m_bDisplayOptions = data.GCVisualDisplayOptions.GetDisplayOption(DisplayOptions.ShowLegend);
				
				// Applies the restored panel visibility and activates the navigator, so the
				// navigator must already be injected.
				DoHideChange();

                // Menu items are brought in line with the checkboxes, because the toggle handlers
                // flip the menu item and copy its state to the checkbox.
                this.ShowBleedingMI.Checked = this.BleedingCB.Checked;
                this.ShowSuppurationMI.Checked = this.SuppurationCB.Checked;
                this.ShowGingivalMarginMI.Checked = this.GingivalMarginCB.Checked;
                this.ShowClinicalAttachmentLevelMI.Checked = this.ClinicalAttachmentLevelCB.Checked;
                this.ShowMucogingivalJunctionMI.Checked = this.MucogingivalJunctionCB.Checked;
                this.ShowMobilityMI.Checked = this.MobilityCB.Checked;
                this.ShowFurcationMI.Checked = this.FurcationCB.Checked;
                this.ShowProbeDepthMI.Checked = this.ProbingDepthCB.Checked;

                // The control gets the same flags, so the first paint matches the stored options.
                m_teeth2dControl.DataView = this.ShowDataCB.Checked;
                m_teeth2dControl.ShowBleeding = this.BleedingCB.Checked;
                m_teeth2dControl.ShowSuppuration = this.SuppurationCB.Checked;
                m_teeth2dControl.ShowGingivalMargin = this.GingivalMarginCB.Checked;
                m_teeth2dControl.ShowClinicalAttachmentLevel = this.ClinicalAttachmentLevelCB.Checked;
                m_teeth2dControl.ShowMucogingivalJunction = this.MucogingivalJunctionCB.Checked;
                m_teeth2dControl.ShowMobility = this.MobilityCB.Checked;
                m_teeth2dControl.ShowFurcation = this.FurcationCB.Checked;
                m_teeth2dControl.ShowProbeDepth = this.ProbingDepthCB.Checked; 
                m_teeth2dControl.Refresh();
            }
            // Runs even without a teeth control; a later ClientChanged call replaces this title.
            this.Text = data.TitleBarText;
        }
       
		/// <summary>
		/// Inject Application Settings
		/// </summary>
		/// <param name="settings"></param>
        public void InjectAppSettings(IAppSettings settings)
        {
        }
		
		/// <summary>
		/// Inject visual preferences provider
		/// </summary>
		/// <param name="vpp"></param>
        public void InjectVisualPreferencesProvider(IVisualPreferencesProvider vpp)
        {
            // The control receives the provider before this form switches its own subscription.
            m_teeth2dControl.InjectVisualPreferencesProvider(vpp); 


            // Delegate removal matches on target and method, so this new delegate instance removes
            // the handler added for the previous provider and only one provider notifies this
            // form.
            if( VPProvider!=null )
            {
                VPProvider.VisualPreferenceChanged -= new VisualPreferenceChangedEventHandler( VisualPreferencesProvider_VisualPreferenceChanged );
            }

            this.VPProvider = vpp;

            // A null provider is accepted; GCPref then returns null and every paint handler falls
            // back to fixed colors.
            if( vpp!=null )
            {
                vpp.VisualPreferenceChanged += new VisualPreferenceChangedEventHandler( VisualPreferencesProvider_VisualPreferenceChanged );
            }
        }
       
		/// <summary>
		/// Client changed callback
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="newVal"></param>
        private void ClientChanged(Object sender, Object newVal)
        {
            
            // With last name L, first name F, empty middle name, preferred name P and requests R,
            // the text after the dash becomes "L, F (P)  [R]", with two spaces because the
            // preferred part ends in a space.
            string newTxt = @"Pelnero Perio Graphic Chart - ";
            if(m_Client!=null)
            {
                // A part equal to the empty string is skipped together with its separator.
                if(m_Client.GetLastName() != "")
                {
                    newTxt += m_Client.GetLastName() + @", ";
                }
                if(m_Client.GetFirstName()!= "")
                {
                    newTxt += m_Client.GetFirstName() + @" ";
                }
                if(m_Client.GetMiddleName() != "")
                {
                    newTxt += m_Client.GetMiddleName() + @" ";
                }
                
                if(m_Client.GetPreferredName() != "")
                {
                    newTxt += @"(" + m_Client.GetPreferredName() + @") ";
                }
                
                // Only null is tested here, so empty requests still add " []".
                if(m_Client.GetRequests()!= null)
                {
                    newTxt += " [" + m_Client.GetRequests() + "]"; 
                }

                // The title changes only when client data exists; otherwise the text set elsewhere
                // stays.
                Text = newTxt;
                Refresh();
            }
        }

		/// <summary>
		/// Inject clientdata in to the client
		/// </summary>
		/// <param name="client"></param>
        public void InjectClientData(ITitleBarData client)
        {
            // The title is built once right away and again on every clientChanged event.
            m_Client = client;
            m_Client.clientChanged += new GUIClientChangedEventHandler(ClientChanged);
            ClientChanged(this, m_Client);
        }

        #endregion

        #region GUIChangedResponse

        /// <summary>
        /// UpperLeft mouth selected
        /// </summary>
        private void UpperLeftMI_Click(object sender, System.EventArgs e)
        {
            this.ZoomToQuadrant(MouthQuadrant.UpperLeft);
        }

        /// <summary>
        /// UpperRight mouth selected
        /// </summary>
        private void UpperRightMI_Click(object sender, System.EventArgs e)
        {
            this.ZoomToQuadrant(MouthQuadrant.UpperRight);
        }

        /// <summary>
        /// LowerLeft mouth selected
        /// </summary>
        private void LowerLeftMI_Click(object sender, System.EventArgs e)
        {
            this.ZoomToQuadrant(MouthQuadrant.LowerLeft);
        }

        /// <summary>
        /// LowerRight mouth selected
        /// </summary>
        private void LowerRightMI_Click(object sender, System.EventArgs e)
        {
            this.ZoomToQuadrant(MouthQuadrant.LowerRight);
        }

        /// <summary>
        /// FullMouth selected
        /// </summary>
        private void FullMouthMI_Click(object sender, System.EventArgs e)
        {
            // FullMouth reaches the full view through the default branch of ZoomToQuadrant.
            this.ZoomToQuadrant(MouthQuadrant.FullMouth);
        }

        /// <summary>
        /// LeftMouth selected
        /// </summary>
        private void LeftMouthMI_Click(object sender, System.EventArgs e)
        {
            // The Left Mouth item maps to the left arch.
            this.ZoomToQuadrant(MouthQuadrant.LeftArch);
        }

        /// <summary>
        /// RightMouth selected
        /// </summary>
        private void RightMouthMI_Click(object sender, System.EventArgs e)
        {
            // The Right Mouth item maps to the right arch.
            this.ZoomToQuadrant(MouthQuadrant.RightArch);
        }

        /// <summary>
        /// Upper selected
        /// </summary>
        private void UpperArchMI_Click(object sender, System.EventArgs e)
        {
            this.ZoomToQuadrant(MouthQuadrant.UpperArch);
        }

        /// <summary>
        /// Lower selected
        /// </summary>
        private void LowerArchMI_Click(object sender, System.EventArgs e)
        {
            this.ZoomToQuadrant(MouthQuadrant.LowerArch);
        }

		/// <summary>
		/// Close the window
		/// </summary>
        public void CloseWindow()
        {
            // Same as the Exit item: only this window closes.
            this.Close();
        }

        /// <summary>
        /// Handle show bleeding menu item
        /// </summary>
        private void ShowBleedingMI_Click(object sender, System.EventArgs e)
        {
            // Every toggle handler follows one sequence: flip the menu item, copy its state to the
            // checkbox, set the control flag, store it in the data's display options, then
            // repaint. Without a teeth control nothing happens.
            if(this.m_teeth2dControl != null)
            {
                // The menu item is the source of truth. When a user click has already flipped the
                // checkbox from true to false, the menu item goes from true to false and the
                // checkbox is set to false again, so both stay in step.
                this.ShowBleedingMI.Checked = !this.ShowBleedingMI.Checked;
                this.BleedingCB.Checked = ShowBleedingMI.Checked;
                m_teeth2dControl.ShowBleeding = ShowBleedingMI.Checked;
                // Storing the value in the data's display options lets InjectGraphicalPerioData
                // restore it later; this needs the control's GraphicalPerioData to be set.
                this.m_teeth2dControl.GraphicalPerioData.GCVisualDisplayOptions.SetDisplayOption(DisplayOptions.Bleeding, ShowBleedingMI.Checked);
                m_teeth2dControl.Refresh();
            }
        }
        /// <summary>
        /// Handle show suppuration menu item
        /// </summary>
        private void ShowSuppurationMI_Click(object sender, System.EventArgs e)
        {
            // Same sequence as ShowBleedingMI_Click, applied to suppuration.
            if(this.m_teeth2dControl != null)
            {
                this.ShowSuppurationMI.Checked = !this.ShowSuppurationMI.Checked;
                this.SuppurationCB.Checked = ShowSuppurationMI.Checked;
                m_teeth2dControl.ShowSuppuration = ShowSuppurationMI.Checked;
                this.m_teeth2dControl.GraphicalPerioData.GCVisualDisplayOptions.SetDisplayOption(DisplayOptions.Suppuration, ShowSuppurationMI.Checked);
                m_teeth2dControl.Refresh();
            }
        }

        /// <summary>
        /// Handle show furcation menu item
        /// </summary>
        private void ShowFurcationMI_Click(object sender, System.EventArgs e)
        {
            // Same sequence as ShowBleedingMI_Click, applied to furcation.
            if(this.m_teeth2dControl != null)
            {
                this.ShowFurcationMI.Checked = !this.ShowFurcationMI.Checked;
                this.FurcationCB.Checked = ShowFurcationMI.Checked;
                m_teeth2dControl.ShowFurcation = ShowFurcationMI.Checked;
                this.m_teeth2dControl.GraphicalPerioData.GCVisualDisplayOptions.SetDisplayOption(DisplayOptions.Furcation, ShowFurcationMI.Checked);
                m_teeth2dControl.Refresh();
            }
        }
        /// <summary>
        /// Handle show mobility menu item
        /// </summary>
        private void ShowMobilityMI_Click(object sender, System.EventArgs e)
        {
            // Same sequence as ShowBleedingMI_Click, applied to mobility.
            if(this.m_teeth2dControl != null)
            {
                this.ShowMobilityMI.Checked = !this.ShowMobilityMI.Checked;
                this.MobilityCB.Checked = ShowMobilityMI.Checked;
                m_teeth2dControl.ShowMobility = ShowMobilityMI.Checked;
                this.m_teeth2dControl.GraphicalPerioData.GCVisualDisplayOptions.SetDisplayOption(DisplayOptions.Mobility, ShowMobilityMI.Checked);
                m_teeth2dControl.Refresh();
            }
        }
        /// <summary>
        /// Handle show gingival margin menu item
        /// </summary>
        private void ShowGingivalMarginMI_Click(object sender, System.EventArgs e)
        {
            // Same sequence as ShowBleedingMI_Click, applied to gingival margin.
            if(this.m_teeth2dControl != null)
            {
                this.ShowGingivalMarginMI.Checked = !this.ShowGingivalMarginMI.Checked;
                this.GingivalMarginCB.Checked = ShowGingivalMarginMI.Checked;
                m_teeth2dControl.ShowGingivalMargin = ShowGingivalMarginMI.Checked;
                this.m_teeth2dControl.GraphicalPerioData.GCVisualDisplayOptions.SetDisplayOption(DisplayOptions.GingivalMargin, ShowGingivalMarginMI.Checked);
                m_teeth2dControl.Refresh();
            }
        }

        /// <summary>
        /// Handle show Cal menu item
        /// </summary>
        private void ShowClinicalAttachmentLevelMI_Click(object sender, System.EventArgs e)
        {
            // Same sequence as ShowBleedingMI_Click, applied to clinical attachment level.
            if(this.m_teeth2dControl != null)
            {
                this.ShowClinicalAttachmentLevelMI.Checked = !this.ShowClinicalAttachmentLevelMI.Checked;
                this.ClinicalAttachmentLevelCB.Checked = ShowClinicalAttachmentLevelMI.Checked;
                m_teeth2dControl.ShowClinicalAttachmentLevel = ShowClinicalAttachmentLevelMI.Checked;
                this.m_teeth2dControl.GraphicalPerioData.GCVisualDisplayOptions.SetDisplayOption(DisplayOptions.ClinicalAttachmentLevel, ShowClinicalAttachmentLevelMI.Checked);
                m_teeth2dControl.Refresh();
            }
        }
        /// <summary>
        /// Handle show MGJ menu item
        /// </summary>
        private void ShowMucogingivalJunctionMI_Click(object sender, System.EventArgs e)
        {
            // Same sequence as ShowBleedingMI_Click, applied to mucogingival junction.
            if(this.m_teeth2dControl != null)
            {
                this.ShowMucogingivalJunctionMI.Checked = !this.ShowMucogingivalJunctionMI.Checked;
                this.MucogingivalJunctionCB.Checked = ShowMucogingivalJunctionMI.Checked;
                m_teeth2dControl.ShowMucogingivalJunction = ShowMucogingivalJunctionMI.Checked;
                this.m_teeth2dControl.GraphicalPerioData.GCVisualDisplayOptions.SetDisplayOption(DisplayOptions.MucogingivalJunction, ShowMucogingivalJunctionMI.Checked);
                m_teeth2dControl.Refresh();
            }
        }

        /// <summary>
        /// Handle show probe depth menu item
        /// </summary>
        private void ShowProbeDepthMI_Click(object sender, System.EventArgs e)
        {
            // Same sequence as ShowBleedingMI_Click, applied to probing depth.
            if(this.m_teeth2dControl != null)
            {
                this.ShowProbeDepthMI.Checked = !this.ShowProbeDepthMI.Checked;
                this.ProbingDepthCB.Checked = ShowProbeDepthMI.Checked;
                m_teeth2dControl.ShowProbeDepth = ShowProbeDepthMI.Checked;
                this.m_teeth2dControl.GraphicalPerioData.GCVisualDisplayOptions.SetDisplayOption(DisplayOptions.ProbingDepth, ShowProbeDepthMI.Checked);
                m_teeth2dControl.Refresh();
            }
        }

        #endregion
        /// <summary>
        /// Stacks three bands top to bottom. With the designer client size of 864 by 573 and
        /// options shown, ImagePnl is 864 by 413, OptionsPnl sits at 413 with height 120, and
        /// ButtonPnl sits at 533 with height 40.
        /// </summary>
        private void PerioForm_Resize(object sender, System.EventArgs e)
        {
            ImagePnl.Left = 0;
            ImagePnl.Top = 0;
            ImagePnl.Width = ClientSize.Width;
            if(this.m_bDisplayOptions)
            {
                // 160 is the 120-pixel options band plus the 40-pixel button band.
                ImagePnl.Height = ClientSize.Height - 160;
                OptionsPnl.Left = 0;
                OptionsPnl.Top = ClientSize.Height - 160;
                OptionsPnl.Height = 120;
                OptionsPnl.Width = ClientSize.Width;
            }
            else
            {
                // OptionsPnl keeps its old bounds but is hidden by DoHideChange, so the image
                // panel takes over its 120 pixels.
                ImagePnl.Height = ClientSize.Height - 40;
            }
            // The button band is always the bottom 40 pixels, whether or not options are shown.
            ButtonPnl.Left = 0;
            ButtonPnl.Top = ClientSize.Height - 40;
            ButtonPnl.Height = 40;
            ButtonPnl.Width = ClientSize.Width;
        }

        private void ImagePnl_Resize(object sender, System.EventArgs e)
        {
            // For an ImagePnl of 864 by 413, TopPnl spans 0..864 by 32, BottomPnl starts at 381,
            // each side strip is 19 wide and 374 tall starting at 19, and ClientPnl is 826 by 349
            // at (19, 32).
            TopPnl.Left = 0;
            TopPnl.Top = 0;
            TopPnl.Width = ImagePnl.Width;
            TopPnl.Height = 32;
            // Each strip is repainted immediately, because its line lengths and icon positions
            // depend on its new width or height.
            TopPnl.Refresh();

            BottomPnl.Left = 0;
            BottomPnl.Top = ImagePnl.Height - 32;
            BottomPnl.Width = ImagePnl.Width;
            BottomPnl.Height = 32;
            BottomPnl.Refresh();
            
            // Side strips start at 19 and end 20 pixels above the bottom, so they overlap the
            // 32-pixel top and bottom strips by 13 and 12 pixels.
            LeftPnl.Left = 0;
            LeftPnl.Top = 19;
            LeftPnl.Width = 19;
            LeftPnl.Height = ImagePnl.Height - 39;
            LeftPnl.Refresh();

            RightPnl.Left = ImagePnl.Width - 19;
            RightPnl.Top = 19;
            RightPnl.Width = 19;
            RightPnl.Height = ImagePnl.Height - 39;
            RightPnl.Refresh();

            // ClientPnl fills what the strips leave free: 19 pixels on each side and 32 at top and
            // bottom.
            ClientPnl.Left = 19;
            ClientPnl.Top = 32;
            ClientPnl.Width = ImagePnl.Width - 38;
            ClientPnl.Height = ImagePnl.Height - 64;
        }

        private void OptionsPnl_Resize(object sender, System.EventArgs e)
        {
            // Leaves a 2-pixel margin left and right and 1 pixel at top and bottom inside
            // OptionsPnl.
            DisplayOptionsGB.Left = 2;
            DisplayOptionsGB.Top = 1;
            DisplayOptionsGB.Width = OptionsPnl.Width - 4;
            DisplayOptionsGB.Height = OptionsPnl.Height - 2;
        }

        private void ButtonPnl_Resize(object sender, System.EventArgs e)
        {
            // With a button band 864 wide, ShowHideBtn lands at 599, PrintBtn at 694 and CloseBtn
            // at 779, so the 75-wide Close button ends 10 pixels from the edge.
            PerioColorsBtn.Left = 10;
            PerioColorsBtn.Top = 10;

            ShowHideBtn.Left = ButtonPnl.Width - 265;
            ShowHideBtn.Top = 10;

            PrintBtn.Left = ButtonPnl.Width - 170;
            PrintBtn.Top = 10;

            CloseBtn.Left = ButtonPnl.Width - 85;
            CloseBtn.Top = 10;
        }

        /// <summary>
        /// Splits a strip into quarters: -1 for the first quarter, 1 for the last, 0 between. For
        /// strip 800, positions up to 200 give -1, positions from 600 give 1, and 201 to 599 give
        /// 0; both boundaries are inclusive and use integer division.
        /// </summary>
        private int MouseLocation(int strip, int location)
        {
            if (location <= strip / 4)
                return -1;
            if (location >= strip * 3 / 4)
                return 1;
            return 0;
        }

        /// <summary>
        /// From left to right the top strip selects UpperRight, UpperArch and UpperLeft, matching
        /// the icon order drawn by TopPnl_Paint.
        /// </summary>
        private void TopPnl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_teeth2dControl != null)
            {
                EPerioViewFlavor flavor = m_teeth2dControl.PerioView;
                switch (MouseLocation(TopPnl.Width, e.X))
                {
                    case 1:
                        // Clicking the region already shown returns to the full mouth, which is
                        // why the paint handler draws a minus icon there.
                        if (flavor == EPerioViewFlavor.UpperLeft)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.UpperLeft);
                        }
                        break;
                    case 0:
                        if (flavor == EPerioViewFlavor.UpperArch)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.UpperArch);
                        }
                        break;
                    case -1:
                        if (flavor == EPerioViewFlavor.UpperRight)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.UpperRight);
                        }
                        break;
                }
                TopPnl.Refresh();
            }
        }
        /// <summary>
        /// From top to bottom the left strip selects UpperRight, RightArch and LowerRight, each
        /// toggling back to the full mouth when already shown.
        /// </summary>
        private void LeftPnl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_teeth2dControl != null)
            {
                EPerioViewFlavor flavor = m_teeth2dControl.PerioView;
                switch (MouseLocation(LeftPnl.Height, e.Y))
                {
                    case 1:
                        if (flavor == EPerioViewFlavor.LowerRight)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.LowerRight);
                        }
                        break;
                    case 0:
                        if (flavor == EPerioViewFlavor.RightArch)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.RightArch);
                        }
                        break;
                    case -1:
                        if (flavor == EPerioViewFlavor.UpperRight)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.UpperRight);
                        }
                        break;
                }
                LeftPnl.Refresh();
            }
        }
        /// <summary>
        /// From top to bottom the right strip selects UpperLeft, LeftArch and LowerLeft, each
        /// toggling back to the full mouth when already shown.
        /// </summary>
        private void RightPnl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_teeth2dControl != null)
            {
                EPerioViewFlavor flavor = m_teeth2dControl.PerioView;
                switch (MouseLocation(RightPnl.Height, e.Y))
                {
                    case 1:
                        if (flavor == EPerioViewFlavor.LowerLeft)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.LowerLeft);
                        }
                        break;
                    case 0:
                        if (flavor == EPerioViewFlavor.LeftArch)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.LeftArch);
                        }
                        break;
                    case -1:
                        if (flavor == EPerioViewFlavor.UpperLeft)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.UpperLeft);
                        }
                        break;
                }
            }
            RightPnl.Refresh();
        }
        /// <summary>
        /// From left to right the bottom strip selects LowerRight, LowerArch and LowerLeft, each
        /// toggling back to the full mouth when already shown.
        /// </summary>
        private void BottomPnl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_teeth2dControl != null)
            {
                EPerioViewFlavor flavor = m_teeth2dControl.PerioView;
                switch (MouseLocation(BottomPnl.Width, e.X))
                {
                    case 1:
                        if (flavor == EPerioViewFlavor.LowerLeft)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.LowerLeft);
                        }
                        break;
                    case 0:
                        if (flavor == EPerioViewFlavor.LowerArch)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.LowerArch);
                        }
                        break;
                    case -1:
                        if (flavor == EPerioViewFlavor.LowerRight)
                        {
                            ZoomToQuadrant(MouthQuadrant.FullMouth);
                        }
                        else
                        {
                            ZoomToQuadrant(MouthQuadrant.LowerRight);
                        }
                        break;
                }
                BottomPnl.Refresh();
            }
        }

        /// <summary>
        /// Draws the "zoom out" icon, a square outline with one horizontal bar, used when the
        /// strip's region is the current view.
        /// </summary>
        private void DrawMinus(Graphics winGraphic, int xPos, int yPos, int xSize, int ySize)
        {
            Pen pen;
            if (GCPref != null)
            {
                pen = new Pen(GCPref.GC_ZoomingColor, 2);
            }
            else
            {
                pen = new Pen(Color.White, 2);
            }

            try
            {
                winGraphic.DrawRectangle(pen, xPos, yPos, xSize, ySize);

                // The bar is drawn twice as thick as the outline, which sets the minus icon apart
                // from the plus icon.
                pen.Width = 4;

                // For a 14 by 14 icon at (4, 4), halfY is 11 and the bar runs from x 7 to x 15.
                int halfY = yPos + (ySize >> 1);
                winGraphic.DrawLine(pen, xPos + 3, halfY, xPos + (xSize - 3), halfY);
            }
            finally
            {
                pen.Dispose();
            }
        }
        /// <summary>
        /// Draws the "zoom in" icon with 2-pixel strokes: the outline, a horizontal bar and a
        /// vertical bar meeting at the center.
        /// </summary>
        private void DrawPlus(Graphics winGraphic, int xPos, int yPos, int xSize, int ySize)
        {
            Pen pen;
            if (GCPref != null)
            {
                pen = new Pen(GCPref.GC_ZoomingColor, 2);
            }
            else
            {
                pen = new Pen(Color.White, 2);
            }
            try
            {

                winGraphic.DrawRectangle(pen, xPos, yPos, xSize, ySize);

                int halfY = yPos + (ySize >> 1);
                winGraphic.DrawLine(pen, xPos + 3, halfY, xPos + (xSize - 3), halfY);

                // For a 14 by 14 icon at (4, 4), halfX is 11 and the vertical bar runs from y 7 to
                // y 15.
                int halfX = xPos + (xSize >> 1); 
                winGraphic.DrawLine(pen, halfX, yPos + 3, halfX, yPos + (ySize - 3));
            }
            finally
            {
                pen.Dispose();
            }
        }

        /// <summary>
        /// Fills the top strip and draws three plus or minus icons at left, center and right,
        /// joined by thin lines that fade from the zoom color into the background. It also draws
        /// the upper-jaw label. Without a teeth control it paints nothing beyond the panel's own
        /// background.
        /// </summary>
        private void TopPnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Color lineColor = Color.White;
            if (GCPref != null)
            {
                lineColor = GCPref.GC_ZoomingColor;
            }
            if (m_teeth2dControl != null)
            {
                EPerioViewFlavor flavor = m_teeth2dControl.PerioView;
                Color background;
                // Lower views use the end color, all others the start color, each with a fixed
                // fallback when there are no preferences.
                switch (flavor)
                {
                    case EPerioViewFlavor.LowerArch:
                    case EPerioViewFlavor.LowerRight:
                    case EPerioViewFlavor.LowerLeft:
                        background = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                        break;
                    default:
                        background = GCPref != null ? GCPref.BackgroundStartColor : Color.FromArgb(38, 59, 135);
                        break;
                }
                // One-pixel pen in the background color, used to stamp the first pixel of each
                // segment that fades in from the background.
                Pen linePen = new Pen(background, 1);

                try
                {
                    SolidBrush brush = new SolidBrush(background);
                    try
                    {
                        e.Graphics.FillRectangle(brush, TopPnl.ClientRectangle);
                    }
                    finally
                    {
                        brush.Dispose();
                    }
                    
                    // Each line segment is a fifth of the strip width; for width 864 that gives
                    // 172, so the first segment covers x 19 to 191 at y 10.
                    int close = (int)((TopPnl.Right - TopPnl.Left) * 0.2);
                    Rectangle rect = new Rectangle(19, 10, close, 1);
                    LinearGradientBrush gradBrush;
                    gradBrush = new LinearGradientBrush(rect, lineColor, background, LinearGradientMode.Horizontal);
                    try
                    {
                        e.Graphics.FillRectangle(gradBrush, rect);
                    }
                    finally
                    {
                        gradBrush.Dispose();
                    }
                    // The left icon stands for UpperRight, matching the left quarter in
                    // TopPnl_MouseDown.
                    if (flavor == EPerioViewFlavor.UpperRight)
                    {
                        DrawMinus(e.Graphics, 4, 4, 14, 14);
                    }
                    else
                    {
                        DrawPlus(e.Graphics, 4, 4, 14, 14);
                    }
                    int closeLeft;
                    // Centers the 14-pixel icon: for width 864, closeLeft is 425 and the segment
                    // before it covers x 253 to 425.
                    closeLeft = ((TopPnl.Right - TopPnl.Left) >> 1) - 7;
                    rect = new Rectangle(closeLeft - close, 10, close, 1);
                    gradBrush = new LinearGradientBrush(rect, background, lineColor, LinearGradientMode.Horizontal);
                    try
                    {
                        e.Graphics.FillRectangle(gradBrush, rect);
                        // Overwrites the segment's first pixel with the background color, so the
                        // line starts in plain background.
                        e.Graphics.DrawLine(linePen, closeLeft - close, 10, closeLeft - close + 1, 10);
                    }
                    finally
                    {
                        gradBrush.Dispose();
                    }

                    if (flavor == EPerioViewFlavor.UpperArch)
                    {
                        DrawMinus(e.Graphics, closeLeft, 4, 14, 14);
                    }
                    else
                    {
                        DrawPlus(e.Graphics, closeLeft, 4, 14, 14);
                    }
                    // Skips the 14-pixel icon plus one pixel, so the next segment starts at 440
                    // when closeLeft was 425.
                    closeLeft += 15;

                    rect.X = closeLeft;
                    gradBrush = new LinearGradientBrush(rect, lineColor, background, LinearGradientMode.Horizontal);
                    try
                    {
                        e.Graphics.FillRectangle(gradBrush, rect);
                    }
                    finally
                    {
                        gradBrush.Dispose();
                    }
                    // Ends the last segment 18 pixels from the right edge, where the right icon
                    // goes; for width 864 it spans 674 to 846.
                    closeLeft = TopPnl.Right - (18 + close);
                    rect.X = closeLeft;
                    gradBrush = new LinearGradientBrush(rect, background, lineColor, LinearGradientMode.Horizontal);
                    try
                    {
                        e.Graphics.FillRectangle(gradBrush, rect);
                        e.Graphics.DrawLine(linePen, closeLeft, 10, closeLeft + 1, 10);
                    }
                    finally
                    {
                        gradBrush.Dispose();
                    }
                    if (flavor == EPerioViewFlavor.UpperLeft)
                    {
                        DrawMinus(e.Graphics, TopPnl.Right - 18, 4, 14, 14);
                    }
                    else
                    {
                        DrawPlus(e.Graphics, TopPnl.Right - 18, 4, 14, 14);
                    }

                    Font font = new Font("Arial", 8, FontStyle.Bold);
                    try
                    {
                        StringFormat format = new StringFormat();
                        try
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Near;

                            SolidBrush sb = new SolidBrush(GCPref != null ? GCPref.ToothNumbersColor : Color.FromArgb(75, 174, 235));
                            try
                            {
                                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                                // The label is hidden for the three lower views; LowerRight falls
                                // into the default branch and is excluded by the extra test.
                                switch (flavor)
                                {
                                    case EPerioViewFlavor.LowerLeft:
                                    case EPerioViewFlavor.LowerArch:
                                        break;
                                    default:
                                        if (flavor != EPerioViewFlavor.LowerRight)
                                        {
                                            // Left is 0 after ImagePnl_Resize, so this is the
                                            // strip's horizontal center.
                                            e.Graphics.DrawString("MAXILLARY", font, sb, (TopPnl.Width - TopPnl.Left) / 2, 19, format);
                                        }
                                        break;
                                }
                            }
                            finally
                            {
                                sb.Dispose();
                            }
                        }
                        finally
                        {
                            format.Dispose();
                        }
                    }
                    finally
                    {
                        font.Dispose();
                    }
                }
                finally
                {
                    linePen.Dispose();
                }
            }
        }

        /// <summary>
        /// Paints the right strip's gradient both on screen and into an off-screen bitmap of the
        /// same size. Graphics from a paint event cannot be read back, so the bitmap is used for
        /// GetPixel sampling; each line segment can then fade exactly into the gradient color at
        /// its end.
        /// </summary>
        private void RightPnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Color lineColor = GCPref != null ? GCPref.GC_ZoomingColor : Color.White;
            Bitmap bitMap = new Bitmap(RightPnl.Width, RightPnl.Height);
            try
            {
                Graphics g = Graphics.FromImage(bitMap);
                try
                {
                    if (m_teeth2dControl != null)
                    {
                        EPerioViewFlavor flavor = m_teeth2dControl.PerioView;
                        Color background1;
                        Color background2;
                        bool full;
                        // Full-mouth and side-arch views use a start-to-end-to-start gradient over
                        // two halves. Other known views use one gradient over the whole strip, and
                        // any other value gets a flat end color.
                        switch (flavor)
                        {
                            case EPerioViewFlavor.FullMouth:
                            case EPerioViewFlavor.RightArch:
                            case EPerioViewFlavor.LeftArch:
                                background1 = GCPref != null ? GCPref.BackgroundStartColor : Color.FromArgb(38, 59, 135);
                                background2 = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                                full = true;
                                break;
                            case EPerioViewFlavor.LowerLeft:
                            case EPerioViewFlavor.LowerRight:
                            case EPerioViewFlavor.LowerArch:
                                background1 = GCPref != null ? GCPref.BackgroundStartColor : Color.FromArgb(11, 23, 64);
                                background2 = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(38, 59, 135);
                                full = false;
                                break;
                            case EPerioViewFlavor.UpperLeft:
                            case EPerioViewFlavor.UpperRight:
                            case EPerioViewFlavor.UpperArch:
                                background1 = GCPref != null ? GCPref.BackgroundStartColor : Color.FromArgb(38, 59, 135);
                                background2 = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                                full = false;
                                break;
                            default:
                                background1 = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                                background2 = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                                full = false;
                                break;
                        }
                        // For height 374, the upper half covers rows 0 to 187 and the lower half
                        // starts at 186 with height 189, so the two overlap by two rows at the
                        // seam.
                        if (full)
                        {
                            Rectangle halfRect = RightPnl.ClientRectangle;
                            halfRect = new Rectangle(halfRect.X, RightPnl.ClientRectangle.Y, RightPnl.Width, (RightPnl.Height / 2) + 1);
                            LinearGradientBrush gradientBrush = new LinearGradientBrush(halfRect, background1, background2, LinearGradientMode.Vertical);
                            try
                            {
                                e.Graphics.FillRectangle(gradientBrush, halfRect);
                                // Drawing into the mirror bitmap too keeps the colors later
                                // sampled with GetPixel equal to those on screen.
                                g.FillRectangle(gradientBrush, halfRect);
                            }
                            finally
                            {
                                gradientBrush.Dispose();
                            }
                            halfRect.Y = (RightPnl.Height / 2) - 1;
                            halfRect.Height = RightPnl.Height - halfRect.Top + 1;

                            gradientBrush = new LinearGradientBrush(halfRect, background2, background1, LinearGradientMode.Vertical);
                            try
                            {
                                e.Graphics.FillRectangle(gradientBrush, halfRect);
                                g.FillRectangle(gradientBrush, halfRect);
                            }
                            finally
                            {
                                gradientBrush.Dispose();
                            }
                        }
                        else
                        {
                            LinearGradientBrush gradientBrush = new LinearGradientBrush(RightPnl.ClientRectangle, background1, background2, LinearGradientMode.Vertical);
                            try
                            {
                                e.Graphics.FillRectangle(gradientBrush, RightPnl.ClientRectangle);
                                g.FillRectangle(gradientBrush, RightPnl.ClientRectangle);
                            }
                            finally
                            {
                                gradientBrush.Dispose();
                            }
                        }
                        
                        // Segments are a fifth of the strip height: 74 for height 374. The first
                        // runs from row 0 to 74 in column 7 and fades into the color sampled at
                        // (7, 74).
                        int close = (int)((RightPnl.Bottom - RightPnl.Top) * 0.2);
                        Color closeColor = bitMap.GetPixel(7, close);
                        Rectangle rect = new Rectangle(7, 0, 1, close);
                        LinearGradientBrush gradBrush = new LinearGradientBrush(rect, lineColor, closeColor, LinearGradientMode.Vertical);
                        try
                        {
                            e.Graphics.FillRectangle(gradBrush, rect);
                        }
                        finally
                        {
                            gradBrush.Dispose();
                        }
                        
                        // Centers the 14-pixel icon: for height 374, closeUp is 180 and the
                        // segment above it spans rows 106 to 180.
                        int closeUp = ((RightPnl.Bottom - RightPnl.Top) / 2) - 7;
                        rect = new Rectangle(7, closeUp - close, 1, close);
                        closeColor = bitMap.GetPixel(7, closeUp - close);

                        gradBrush = new LinearGradientBrush(rect, closeColor, lineColor, LinearGradientMode.Vertical); ;
                        try
                        {
                            e.Graphics.FillRectangle(gradBrush, rect);
                        }
                        finally
                        {
                            gradBrush.Dispose();
                        }
                        
                        Pen linePen = new Pen(closeColor, 1);
                        try
                        {
                            // Stamps the first pixel of the segment with the sampled background,
                            // as the top strip does.
                            e.Graphics.DrawLine(linePen, 7, closeUp - close, 7, closeUp + 1 - close);
                        }
                        finally
                        {
                            linePen.Dispose();
                        }
                        
                        // The middle icon stands for LeftArch, matching the middle zone in
                        // RightPnl_MouseDown.
                        if (flavor == EPerioViewFlavor.LeftArch)
                        {
                            DrawMinus(e.Graphics, 1, closeUp, 14, 14);
                        }
                        else
                        {
                            DrawPlus(e.Graphics, 1, closeUp, 14, 14);
                        }

                        // Skips the icon and one pixel, so for height 374 the next segment spans
                        // 195 to 269 and fades toward the color at (7, 269).
                        closeUp += 15;

                        rect.Y = closeUp;
                        closeColor = bitMap.GetPixel(7, closeUp + close);

                        gradBrush = new LinearGradientBrush(rect, lineColor, closeColor, LinearGradientMode.Vertical);
                        try
                        {
                            e.Graphics.FillRectangle(gradBrush, rect);
                        }
                        finally
                        {
                            gradBrush.Dispose();
                        }
                        // Bottom is measured in ImagePnl coordinates (top 19 plus height), so with
                        // height 374 this segment starts at row 319 rather than 300.
                        rect.Y = RightPnl.Bottom - close;
                        closeColor = bitMap.GetPixel(7, RightPnl.Bottom - close);
                        gradBrush = new LinearGradientBrush(rect, closeColor, lineColor, LinearGradientMode.Vertical);
                        try
                        {
                            e.Graphics.FillRectangle(gradBrush, rect);
                        }
                        finally
                        {
                            gradBrush.Dispose();
                        }
                        linePen = new Pen(closeColor, 1);
                        try
                        {
                            e.Graphics.DrawLine(linePen, 7, RightPnl.Bottom - close, 7, RightPnl.Bottom + 1 - close);
                        }
                        finally
                        {
                            linePen.Dispose();
                        }
                    }
                }
                finally
                {
                    g.Dispose();
                }
            }
            finally
            {
                bitMap.Dispose();
            }
        }
        /// <summary>
        /// Same drawing as RightPnl_Paint, but the line runs in column 10 and the middle icon sits
        /// at x 4 and stands for RightArch.
        /// </summary>
        private void LeftPnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Color lineColor = GCPref != null ? GCPref.GC_ZoomingColor : Color.White;
            Bitmap bitMap = new Bitmap(LeftPnl.Width, LeftPnl.Height);
            try
            {
                Graphics g = Graphics.FromImage(bitMap);
                try
                {
                    if (m_teeth2dControl != null)
                    {
                        EPerioViewFlavor flavor = m_teeth2dControl.PerioView;
                        Color background1;
                        Color background2;
                        bool full; 
                        switch (flavor)
                        {
                            case EPerioViewFlavor.FullMouth:
                            case EPerioViewFlavor.RightArch:
                            case EPerioViewFlavor.LeftArch:
                                background1 = GCPref != null ? GCPref.BackgroundStartColor : Color.FromArgb(38, 59, 135);
                                background2 = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                                full = true;
                                break;
                            case EPerioViewFlavor.LowerLeft:
                            case EPerioViewFlavor.LowerRight:
                            case EPerioViewFlavor.LowerArch:
                                // For lower views the left strip runs from the end color to the
                                // start color.
                                background1 = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                                background2 = GCPref != null ? GCPref.BackgroundStartColor : Color.FromArgb(38, 59, 135);
                                full = false;
                                break;
                            case EPerioViewFlavor.UpperLeft:
                            case EPerioViewFlavor.UpperRight:
                            case EPerioViewFlavor.UpperArch:
                                background1 = GCPref != null ? GCPref.BackgroundStartColor : Color.FromArgb(38, 59, 135);
                                background2 = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                                full = false;
                                break;
                            default:
                                background1 = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                                background2 = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                                full = false;
                                break;
                        }
                        if (full)
                        {
                            Rectangle halfRect = LeftPnl.ClientRectangle;
                            halfRect = new Rectangle(halfRect.X, LeftPnl.ClientRectangle.Y, LeftPnl.Width, (LeftPnl.Height / 2) + 1);
                            LinearGradientBrush gradientBrush = new LinearGradientBrush(halfRect, background1, background2, LinearGradientMode.Vertical);
                            try
                            {
                                e.Graphics.FillRectangle(gradientBrush, halfRect);
                                g.FillRectangle(gradientBrush, halfRect);
                            }
                            finally
                            {
                                gradientBrush.Dispose();
                            }

                            halfRect.Y = (LeftPnl.Height / 2) - 1;
                            halfRect.Height = LeftPnl.Height - halfRect.Top + 1;
                            
                            gradientBrush = new LinearGradientBrush(halfRect, background2, background1, LinearGradientMode.Vertical);
                            try
                            {
                                e.Graphics.FillRectangle(gradientBrush, halfRect);
                                g.FillRectangle(gradientBrush, halfRect);
                            }
                            finally
                            {
                                gradientBrush.Dispose();
                            }
                        }
                        else
                        {                            
                            LinearGradientBrush gradientBrush = new LinearGradientBrush(LeftPnl.ClientRectangle, background1, background2, LinearGradientMode.Vertical);
                            try
                            {
                                e.Graphics.FillRectangle(gradientBrush, LeftPnl.ClientRectangle);
                                g.FillRectangle(gradientBrush, LeftPnl.ClientRectangle);
                            }
                            finally
                            {
                                gradientBrush.Dispose();
                            }
                        }

                        // Segment length and positions follow the same fifth-of-height rule as the
                        // right strip.
                        int close = (int)((LeftPnl.Bottom - LeftPnl.Top) * 0.2);
                        Color closeColor = bitMap.GetPixel(10, close);
                        Rectangle rect = new Rectangle(10, 0, 1, close);
                        LinearGradientBrush gradBrush = new LinearGradientBrush(rect, lineColor, closeColor, LinearGradientMode.Vertical);
                        try
                        {
                            e.Graphics.FillRectangle(gradBrush, rect);
                        }
                        finally
                        {
                            gradBrush.Dispose();
                        }

                        int closeUp = ((LeftPnl.Bottom - LeftPnl.Top) / 2) - 7;
                        rect = new Rectangle(10, closeUp - close, 1, close);
                        closeColor = bitMap.GetPixel(10, closeUp - close);

                        gradBrush = new LinearGradientBrush(rect, closeColor, lineColor, LinearGradientMode.Vertical); ;
                        try
                        {
                            e.Graphics.FillRectangle(gradBrush, rect);
                        }
                        finally
                        {
                            gradBrush.Dispose();
                        }
                        
                        Pen linePen = new Pen(closeColor, 1);
                        try
                        {
                            e.Graphics.DrawLine(linePen, 10, closeUp - close, 10, closeUp + 1 - close);
                        }
                        finally
                        {
                            linePen.Dispose();
                        }
                        
                        // Minus when the right arch is shown, matching the middle zone in
                        // LeftPnl_MouseDown.
                        if (flavor == EPerioViewFlavor.RightArch)
                        {
                            DrawMinus(e.Graphics, 4, closeUp, 14, 14);
                        }
                        else
                        {
                            DrawPlus(e.Graphics, 4, closeUp, 14, 14);
                        }

                        closeUp += 15;
                        
                        rect.Y = closeUp;
                        closeColor = bitMap.GetPixel(10, closeUp + close);

                        gradBrush = new LinearGradientBrush(rect, lineColor, closeColor, LinearGradientMode.Vertical);
                        try
                        {
                            e.Graphics.FillRectangle(gradBrush, rect);
                        }
                        finally
                        {
                            gradBrush.Dispose();
                        }
                             
                        rect.Y = LeftPnl.Bottom - close;
                        closeColor = bitMap.GetPixel(10, LeftPnl.Bottom - close);

                        gradBrush = new LinearGradientBrush(rect, closeColor, lineColor, LinearGradientMode.Vertical);
                        try
                        {
                            e.Graphics.FillRectangle(gradBrush, rect);
                        }
                        finally
                        {
                            gradBrush.Dispose();
                        }
                        linePen = new Pen(closeColor, 1);
                        try
                        {
                            e.Graphics.DrawLine(linePen, 10, LeftPnl.Bottom - close, 10, LeftPnl.Bottom + 1 - close);
                        }
                        finally
                        {
                            linePen.Dispose();
                        }
                    }
                }
                finally
                {
                    g.Dispose();
                }
            }
            finally
            {
                bitMap.Dispose();
            }
        }
        /// <summary>
        /// Mirrors TopPnl_Paint for the bottom strip: lines at y 20, icons at y 13 and the
        /// lower-jaw label at the top edge.
        /// </summary>
        private void BottomPnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Color lineColor = GCPref != null ? GCPref.GC_ZoomingColor : Color.White;
            if (m_teeth2dControl != null)
            {
                EPerioViewFlavor flavor = m_teeth2dControl.PerioView;
                Color background;
                switch (flavor)
                {
                    case EPerioViewFlavor.UpperLeft:
                    case EPerioViewFlavor.UpperRight:
                    case EPerioViewFlavor.UpperArch:
                        // Upper views use the end color, all others the start color.
                        background = GCPref != null ? GCPref.BackgroundEndColor : Color.FromArgb(11, 23, 64);
                        break;
                    default:
                        background = GCPref != null ? GCPref.BackgroundStartColor : Color.FromArgb(38, 59, 135);
                        break;
                }
                Pen linePen = new Pen(background);
                try
                {
                    SolidBrush brush = new SolidBrush(background);
                    try
                    {
                        e.Graphics.FillRectangle(brush, BottomPnl.ClientRectangle);
                    }
                    finally
                    {
                        brush.Dispose();
                    }

                    // The left icon stands for LowerRight, matching the left quarter in
                    // BottomPnl_MouseDown.
                    if (flavor == EPerioViewFlavor.LowerRight)
                    {
                        DrawMinus(e.Graphics, 4, 13, 14, 14);
                    }
                    else
                    {
                        DrawPlus(e.Graphics, 4, 13, 14, 14);
                    }

                    int close = (int)((BottomPnl.Right - BottomPnl.Left) * 0.2);
                    Rectangle rect = new Rectangle(19, 20, close, 1);
                    LinearGradientBrush gradBrush;
                    gradBrush = new LinearGradientBrush(rect, lineColor, background, LinearGradientMode.Horizontal);
                    try
                    {
                        e.Graphics.FillRectangle(gradBrush, rect);
                    }
                    finally
                    {
                        gradBrush.Dispose();
                    }
                    int closeLeft;
                    closeLeft = ((BottomPnl.Right - BottomPnl.Left) / 2) - 7;
                    rect = new Rectangle(closeLeft - close, 20, close, 1);
                    gradBrush = new LinearGradientBrush(rect, background, lineColor, LinearGradientMode.Horizontal);
                    try
                    {
                        e.Graphics.FillRectangle(gradBrush, rect);
                        e.Graphics.DrawLine(linePen, closeLeft - close, 20, closeLeft + 1 - close, 20);
                    }
                    finally
                    {
                        gradBrush.Dispose();
                    }
                    // Here the segment after the center icon starts 14 pixels past closeLeft, one
                    // pixel earlier than on the top strip.
                    closeLeft += 14;
                    rect.X = closeLeft;
                    gradBrush = new LinearGradientBrush(rect, lineColor, background, LinearGradientMode.Horizontal);
                    try
                    {
                        e.Graphics.FillRectangle(gradBrush, rect);
                    }
                    finally
                    {
                        gradBrush.Dispose();
                    }
                    // closeLeft is recomputed because it was moved past the icon for the segment
                    // just drawn.
                    closeLeft = ((BottomPnl.Right - BottomPnl.Left) / 2) - 7;

                    if (flavor == EPerioViewFlavor.LowerArch)
                    {
                        DrawMinus(e.Graphics, closeLeft, 13, 14, 14);
                    }
                    else
                    {
                        DrawPlus(e.Graphics, closeLeft, 13, 14, 14);
                    }

                    // For width 864 the last segment spans 674 to 846, followed by the LowerLeft
                    // icon at 846.
                    closeLeft = BottomPnl.Right - (18 + close);
                    rect.X = closeLeft;
                    gradBrush = new LinearGradientBrush(rect, background, lineColor, LinearGradientMode.Horizontal);
                    try
                    {
                        e.Graphics.FillRectangle(gradBrush, rect);
                        e.Graphics.DrawLine(linePen, closeLeft, 20, closeLeft + 1, 20);
                    }
                    finally
                    {
                        gradBrush.Dispose();
                    }
                    if (flavor == EPerioViewFlavor.LowerLeft)
                    {
                        DrawMinus(e.Graphics, BottomPnl.Right - 18, 13, 14, 14);
                    }
                    else
                    {
                        DrawPlus(e.Graphics, BottomPnl.Right - 18, 13, 14, 14);
                    }

                    Font font = new Font("Arial", 8, FontStyle.Bold);
                    try
                    {
                        StringFormat format = new StringFormat();
                        try
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Near;

                            SolidBrush sb = new SolidBrush(GCPref != null ? GCPref.ToothNumbersColor : Color.FromArgb(75, 174, 235));
                            try
                            {
                                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                                // The label is hidden for the three upper views; UpperRight is
                                // excluded by the extra test in the default branch.
                                switch (flavor)
                                {
                                    case EPerioViewFlavor.UpperLeft:
                                    case EPerioViewFlavor.UpperArch:
                                        break;
                                    default:
                                        if (flavor != EPerioViewFlavor.UpperRight)
                                        {
                                            // A y of -1 places the label at the very top edge,
                                            // above the lines at y 20.
                                            e.Graphics.DrawString("MANDIBULAR", font, sb, (BottomPnl.Width - BottomPnl.Left) / 2, -1, format);
                                        }
                                        break;
                                }
                            }
                            finally
                            {
                                sb.Dispose();
                            }
                        }
                        finally
                        {
                            format.Dispose();
                        }
                    }
                    finally
                    {
                        font.Dispose();
                    }
                }
                finally
                {
                    linePen.Dispose();
                }
            }
        }
        /// <summary>
        /// Builds one report from a freshly rendered bitmap of the current view and runs it; needs
        /// m_PrintData and the teeth control to be present.
        /// </summary>
        private void PrintMI_Click(object sender, System.EventArgs e)
        {
            Rallato.Common.Reports.Perio.IPerioExams examPrintData = new Rallato.Perio.Facades.perioExamData();
            examPrintData.InjectPrintFacade(m_PrintData);

            // When the print options ask for it, a dialog comes first, and anything but OK stops
            // printing with no report.
            if (m_PrintData.PrintOptionData.DisplayPrintOptions)
            {
                PrintOptions.PrintOptionsDialog printOptions = new global::Rallato.Perio.PrintOptions.PrintOptionsDialog(m_PrintData.PrintOptionData, null);
                DialogResult result = printOptions.ShowDialog();

                if (result != DialogResult.OK)
                {
                    return;
                }
            }

            Bitmap printImage;
            string reportType = "Perio Graphic Chart";
            // The report name depends on whether the control currently shows the data grid.
            if(m_teeth2dControl.DataView)
            {
                reportType = "Perio Data and Graphic Chart";
            }
            // Renders with the print facade's data and display options rather than the on-screen
            // checkbox states, but keeps the current zoom.
            printImage = CreateGraphicFromBitmap(
                m_teeth2dControl.DataView, 
                m_PrintData.GraphicalPerioData, 
                m_PrintData.Preferences.GCDisplayOption, 
                m_teeth2dControl.m_PerioView);

            examPrintData.AddReport(reportType, printImage, true, m_teeth2dControl.m_PerioView);

            Rallato.ReportEngine.ReportGenerator reportGenerator = new Rallato.ReportEngine.ReportGenerator();
            reportGenerator.RunReport("PerioExamReports", "", examPrintData);
        }
        /// <summary>
        /// Saves the current on-screen view to a PNG whose name depends on DataView; paths are
        /// relative to the process working directory.
        /// </summary>
        private void CreateCombinedMI_Click(object sender, System.EventArgs e)
        {
            if (m_teeth2dControl != null)
            {
                int tempWidth = this.Width;
                int tempHeight = this.Height;

                // The window is hidden while the control clones its view at the form's size.
                this.Visible = false;

                try
                {
                    if (m_teeth2dControl.DataView)
                    {
                        m_teeth2dControl.CloneCurrentView(".\\Print\\Data\\Images\\combined.png", true, this.Width, this.Height);
                    }
                    else
                    {
                        m_teeth2dControl.CloneCurrentView(".\\Print\\Data\\Images\\graphic.png", true, this.Width, this.Height);
                    }
                }
                finally
                {
                    // Size and visibility are restored in finally, so the window comes back even
                    // when cloning throws.
                    this.Width = tempWidth;
                    this.Height = tempHeight;

                    this.Visible = true;
                }
            }
        }

        /// <summary>
        /// Any exception thrown by the dialog is caught and discarded, so the chart window stays
        /// open; preference changes reach this form through the provider's VisualPreferenceChanged
        /// event.
        /// </summary>
        private void PerioColorsBtn_Click(object sender, System.EventArgs e)
        {
            VisualPreferencesNS.VisualPreferencesDialog dialog = new global::Rallato.Perio.VisualPreferencesNS.VisualPreferencesDialog(VPProvider, m_EntrySettingsData);
            try
            {
                dialog.ShowDialog();
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Same as the File menu's Print item.
        /// </summary>
        private void PrintBtn_Click(object sender, System.EventArgs e)
        {
            this.PrintMI_Click(sender, e);
        }

        private void CloseBtn_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Switches the control between graphic-only and data-plus-graphic display.
        /// </summary>
        private void ShowDataCB_CheckedChanged(object sender, System.EventArgs e)
        {
            if (m_teeth2dControl != null)
            {
                // The view is read before DataView changes and assigned again afterwards, so the
                // zoom stays the same across the switch.
                EPerioViewFlavor tempEP = m_teeth2dControl.PerioView;
                m_teeth2dControl.DataView = ShowDataCB.Checked;
                this.m_teeth2dControl.PerioView = tempEP;
                // Persists the flag and tells the control its data changed so it redraws.
                this.m_teeth2dControl.GraphicalPerioData.GCVisualDisplayOptions.SetDisplayOption(DisplayOptions.ShowData, ShowDataCB.Checked);
                this.m_teeth2dControl.CallDataChanged();
            }
        }

        /// <summary>
        /// A CheckBox flips its own Checked before raising Click; the menu handler then flips its
        /// item and copies the result back, which leaves both equal.
        /// </summary>
        private void BleedingCB_Click(object sender, System.EventArgs e)
        {
            this.ShowBleedingMI_Click(sender, e);
        }

        private void SuppurationCB_Click(object sender, System.EventArgs e)
        {
            this.ShowSuppurationMI_Click(sender, e);
        }

        private void GingivalMarginCB_Click(object sender, System.EventArgs e)
        {
            this.ShowGingivalMarginMI_Click(sender, e);
        }

        private void ClinicalAttachmentLevelCB_Click(object sender, System.EventArgs e)
        {
            this.ShowClinicalAttachmentLevelMI_Click(sender, e);
        }

        private void MucogingivalJunctionCB_Click(object sender, System.EventArgs e)
        {
            this.ShowMucogingivalJunctionMI_Click(sender, e);
        }

        private void MobilityCB_Click(object sender, System.EventArgs e)
        {
            this.ShowMobilityMI_Click(sender, e);
        }

        private void FurcationCB_Click(object sender, System.EventArgs e)
        {
            this.ShowFurcationMI_Click(sender, e);
        }

        private void ProbingDepthCB_Click(object sender, System.EventArgs e)
        {
            this.ShowProbeDepthMI_Click(sender, e);
        }

        /// <summary>
        /// Insets the sub-panel 14 pixels from the top to clear the group box caption and 3 pixels
        /// on each side.
        /// </summary>
        private void DisplayOptionsGB_Resize(object sender, System.EventArgs e)
        {
            OptionsSubPnl.Top = 14;
            OptionsSubPnl.Left = 3;
            OptionsSubPnl.Width = DisplayOptionsGB.Width - 6;
            OptionsSubPnl.Height = DisplayOptionsGB.Height - 17;
        }

        /// <summary>
        /// Toggles the options panel, stores the choice as the ShowLegend option and lays the form
        /// out again.
        /// </summary>
        private void ShowHideBtn_Click(object sender, System.EventArgs e)
        {
            this.m_bDisplayOptions = !this.m_bDisplayOptions;
			this.DoHideChange();

            m_teeth2dControl.GraphicalPerioData.GCVisualDisplayOptions.SetDisplayOption(DisplayOptions.ShowLegend, m_bDisplayOptions);
            // Re-running the form layout gives ImagePnl the 120 pixels freed by a hidden panel, or
            // takes them back.
            PerioForm_Resize(sender, e);
            this.Refresh();
        }
		/// <summary>
		/// Enables and shows or hides OptionsPnl together, sets the matching button text with the O
		/// mnemonic and activates the navigator, so a navigator must already be injected.
		/// </summary>
		private void DoHideChange()
		{
			OptionsPnl.Enabled = m_bDisplayOptions;
			OptionsPnl.Visible = m_bDisplayOptions;
			if (m_bDisplayOptions)
			{
				ShowHideBtn.Text = "Hide &Options";
			}
			else
			{
				ShowHideBtn.Text = "Show &Options";
			}
			((IActivate)_navigator).Activate();
		}
        /// <summary>
        /// Renders into a 1870 by 1311 bitmap with a temporary off-screen control, with the
        /// background gradient switched off during the render, and saves a PNG relative to the
        /// working directory.
        /// </summary>
        private void CreateGraphicFromBitmapMI_Click(object sender, System.EventArgs e)
        {
            if (m_teeth2dControl != null)
            {
                Rallato2DPerioTeethControl ctrl = new Rallato2DPerioTeethControl(m_teeth2dControl.DataView, this);
                try
                {
                    ctrl.GraphicalPerioData = m_teeth2dControl.GraphicalPerioData;
                    Bitmap bitMap = new Bitmap(1870, 1311);
                    try
                    {
                        // The previous gradient setting is kept so it can be put back after the
                        // render; it defaults to true without a provider.
                        bool grad = true;
                        if( VPProvider!=null )
                        {
                            grad = VPProvider.VisualPreferences.GradientOnBackground;
                        }
                        VPProvider.VisualPreferences.GradientOnBackground = false;
                        ctrl.PaintToBitmap(bitMap);
                        
                        // Only the resolution metadata changes to 300 DPI; the pixel size stays
                        // 1870 by 1311.
                        bitMap.SetResolution(300.0f, 300.0f);
                        if (ctrl.DataView)
                        {
                            bitMap.Save(".\\PrintControl\\Data\\Images\\combined.png", System.Drawing.Imaging.ImageFormat.Png);
                        }
                        else
                        {
                            bitMap.Save(".\\PrintControl\\Data\\Images\\graphic.png", System.Drawing.Imaging.ImageFormat.Png);
                        }
                        VPProvider.VisualPreferences.GradientOnBackground = grad;
                    }
                    finally
                    {
                        bitMap.Dispose();
                    }
                }
                finally
                {
                    ctrl.Dispose();
                }
            }
        }
        /// <summary>
        /// Returns a new 1870 by 1311 bitmap at 300 DPI of the given view and options; the caller
        /// owns and must dispose it. Tooth properties and mouth filter come from the on-screen
        /// control's exam, while the data assigned later comes from a_GraphicalPerioData.
        /// </summary>
        public Bitmap CreateGraphicFromBitmap(bool a_DataView, IGraphicalPerioData a_GraphicalPerioData, IVisualDisplayOptions visualOptions, EPerioViewFlavor perioView)
        {
            // A null owner is passed, unlike the on-screen control created with this form.
            Rallato2DPerioTeethControl ctrl = new Rallato2DPerioTeethControl(a_DataView, null);
            ctrl.UpdateTeethProperties(this.m_teeth2dControl.GraphicalPerioData.Exam.MouthState);
            ctrl.Mouth = (IChartMouthFilter)this.m_teeth2dControl.GraphicalPerioData.Exam.MouthState;
            ctrl.PerioView = perioView;
            ctrl.InjectVisualPreferencesProvider(VPProvider);

            // The images kept in m_Images are used, so InjectImages must have run for teeth images
            // to appear.
            ctrl.InjectImages(m_Images);
            Bitmap bitMap;
            try
            {
               ctrl.GraphicalPerioData = a_GraphicalPerioData;
                ctrl.ShowBleeding = visualOptions.GetDisplayOption(DisplayOptions.Bleeding);
                ctrl.ShowSuppuration = visualOptions.GetDisplayOption(DisplayOptions.Suppuration);
                ctrl.ShowGingivalMargin = visualOptions.GetDisplayOption(DisplayOptions.GingivalMargin);
                ctrl.ShowClinicalAttachmentLevel = visualOptions.GetDisplayOption(DisplayOptions.ClinicalAttachmentLevel);
                ctrl.ShowMucogingivalJunction = visualOptions.GetDisplayOption(DisplayOptions.MucogingivalJunction);
                ctrl.ShowFurcation = visualOptions.GetDisplayOption(DisplayOptions.Furcation);
                ctrl.ShowMobility = visualOptions.GetDisplayOption(DisplayOptions.Mobility);
                ctrl.ShowProbeDepth = visualOptions.GetDisplayOption(DisplayOptions.ProbingDepth);

                bitMap = new Bitmap(1870, 1311);
                ctrl.PaintToBitmap(bitMap);
                bitMap.SetResolution(300.0f, 300.0f);
            }
            finally
            {
                // Only the temporary control is disposed here; the bitmap survives for the caller.
                ctrl.Dispose();
            }
            return bitMap;
        }

        /// <summary>
        /// Hidden zero-size button; a click does exactly what ShowHideBtn does.
        /// </summary>
        private void OpenCloseBtn_Click(object sender, System.EventArgs e)
        {
            this.ShowHideBtn_Click(sender, e);
        }

        /// <summary>
        /// Puts the second column at 25 percent and the third at 62 percent of the width; for width
        /// 854 these are 213 and 529 after truncation.
        /// </summary>
        private void OptionsSubPnl_Resize(object sender, System.EventArgs e)
        {
            int col2 = (int)(OptionsSubPnl.Width * .25);
            int col3 = (int)(OptionsSubPnl.Width * .62);

            this.GingivalMarginCB.Left = col2;
            this.ClinicalAttachmentLevelCB.Left = col2;
            this.MucogingivalJunctionCB.Left = col2;

            this.MobilityCB.Left = col3;
            this.FurcationCB.Left = col3;
            this.ProbingDepthCB.Left = col3;
        }

        /// <summary>
        /// Draws sample marks beside the option checkboxes so the legend matches the chart: blood
        /// and suppuration images, three colored lines, mobility and furcation images for grades 1
        /// to 4, and a probing-depth block.
        /// </summary>
        private void OptionsSubPnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            int col2 = (int)(OptionsSubPnl.Width * .25);
            int col3 = (int)(OptionsSubPnl.Width * .62);

            if (m_teeth2dControl != null)
            {
                Pen gingivalPen = new Pen(Color.FromArgb(255, 70, 70), 3);
                Pen muygPen = new Pen(Color.FromArgb(255, 219, 37), 3);
                Pen redPen = new Pen(Color.FromArgb(255, 0, 0), 1);
                Pen pdPen = new Pen(Color.FromArgb(75, 174, 235), 3);
                SolidBrush pdBrush = new SolidBrush(Color.FromArgb(0, 255, 0));
                SolidBrush redBrush = new SolidBrush(Color.FromArgb(255, 0, 0));
                // With preferences present, the fixed-color pens and brushes are replaced by the
                // preference colors.
                if (GCPref != null)
                {
                    gingivalPen = new Pen(GCPref.GC_GMColor, 3);
                    muygPen = new Pen(GCPref.GC_CALColor, 3);
                    pdPen = new Pen(GCPref.GC_MGJColor, 3);
                    pdBrush = new SolidBrush(GCPref.GC_PDColor);
                    redBrush = new SolidBrush(GCPref.GC_RedFlagColor);
                    redPen = new Pen(GCPref.GC_RedFlagColor, 1);
                }

                Image image;
                // Lines start 155 pixels right of the second column; for col2 213 they run from
                // 368 to 413.
                int start = col2 + 155;
                image = m_teeth2dControl.BloodBitmap;
                // Images are drawn at half size, next to the Bleeding and Suppuration rows.
                e.Graphics.DrawImage(image, 100, 40, image.Width / 2, image.Height / 2);

                image = m_teeth2dControl.SuppurationBitmap;
                e.Graphics.DrawImage(image, 100, 70, image.Width / 2, image.Height / 2);

                try
                {
                    // The three lines sit at y 17, 47 and 77, beside the second-column checkboxes
                    // at 5, 35 and 65.
                    e.Graphics.DrawLine(gingivalPen, start, 17, start + 45, 17);
                }
                finally
                {
                    gingivalPen.Dispose();
                }
                try
                {
                    e.Graphics.DrawLine(muygPen, start, 47, start + 45, 47);
                }
                finally
                {
                    muygPen.Dispose();
                }
                try
                {
                    e.Graphics.DrawLine(pdPen, start, 77, start + 45, 77);
                }
                finally
                {
                    pdPen.Dispose();
                }

                Font font = new Font("Arial", 11, FontStyle.Bold);
                try
                {
                    StringFormat format = new StringFormat();
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;

                    // Grade samples start 105 pixels right of the third column and step 30 pixels;
                    // for col3 529 they are at 634, 664, 694 and 724.
                    int left = col3 + 105;
                    string[] umbers = new string[4] { "F1", "F2", "F3", "F4" };
                    for (int i = 1; i <= 4; i++)
                    {
                        // Each pass draws grade i, from 1 to 4: a half-size mobility image at row
                        // 9, a full-size furcation image at row 30 and its label at row 60.
                        image = m_teeth2dControl.GetBitmapForMobility(i);
                        e.Graphics.DrawImage(image, left + 2, 9, image.Width / 2, image.Height / 2);
                        image = m_teeth2dControl.GetBitmapForFurcation(i);
                        e.Graphics.DrawImage(image, left, 30, image.Width, image.Height);
                        e.Graphics.DrawString(umbers[i - 1], font, Brushes.Black, left, 60, format);

                        left += 30;
                    }
                }
                finally 
                {
                    font.Dispose();
                }

                try
                {
                    // A 10 by 16 probing-depth block at y 82 with an 8-pixel red-flag block
                    // directly above it at y 74.
                    e.Graphics.FillRectangle(pdBrush, col3 + 105, 82, 10, 16);
                    e.Graphics.FillRectangle(redBrush, col3 + 105, 74, 10, 8);
                }
                finally
                {
                    redPen.Dispose();
                    pdBrush.Dispose();
                    redBrush.Dispose();
                }
            }
        }

        /// <summary>
        /// Copies the checkbox states and the legend flag into the caller's options object,
        /// overwriting all ten entries it sets.
        /// </summary>
        public void GetCurrentDisplayOptions(IVisualDisplayOptions displayOptions)
        {
            displayOptions.SetDisplayOption(DisplayOptions.Bleeding, BleedingCB.Checked);
            displayOptions.SetDisplayOption(DisplayOptions.Suppuration, SuppurationCB.Checked);
            displayOptions.SetDisplayOption(DisplayOptions.GingivalMargin, GingivalMarginCB.Checked);
            displayOptions.SetDisplayOption(DisplayOptions.ClinicalAttachmentLevel, ClinicalAttachmentLevelCB.Checked);
            displayOptions.SetDisplayOption(DisplayOptions.MucogingivalJunction, MucogingivalJunctionCB.Checked);
            displayOptions.SetDisplayOption(DisplayOptions.Mobility, MobilityCB.Checked);
            displayOptions.SetDisplayOption(DisplayOptions.Furcation, FurcationCB.Checked);
            displayOptions.SetDisplayOption(DisplayOptions.ProbingDepth, ProbingDepthCB.Checked);
            displayOptions.SetDisplayOption(DisplayOptions.ShowData, ShowDataCB.Checked);
            displayOptions.SetDisplayOption(DisplayOptions.ShowLegend, m_bDisplayOptions);
        }
        #region properties
        /// <summary>
        /// Private wrapper around m_prefProvider; InjectVisualPreferencesProvider is the only
        /// setter in use and also manages the event subscription.
        /// </summary>
        private IVisualPreferencesProvider    VPProvider
        {
            get{
                return m_prefProvider;
            }
            set{
                m_prefProvider = value;
            }
        }
        /// <summary>
        /// Returns null when there is no teeth control.
        /// </summary>
        public IGraphicalPerioData PassGraphicalPerioData
        {
            get
            {
                if (m_teeth2dControl != null)
                {
                    return m_teeth2dControl.GraphicalPerioData;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// False when there is no teeth control.
        /// </summary>
        public bool PassDataView
        {
            get
            {
                return m_teeth2dControl != null && m_teeth2dControl.DataView;
            }
        }
        /// <summary>
        /// Each Show property passes straight through to the teeth control; without one it reads
        /// false and ignores writes, and unlike the toggle handlers it neither stores the option
        /// nor updates the checkboxes.
        /// </summary>
        public bool ShowGingivalMargin
        {
            get
            {
                return m_teeth2dControl != null && m_teeth2dControl.ShowGingivalMargin;
            }
            set
            {
                if (m_teeth2dControl != null)
                {
                    m_teeth2dControl.ShowGingivalMargin = value;
                }
            }
        }
        public bool ShowClinicalAttachmentLevel
        {
            get
            {
                return m_teeth2dControl != null && m_teeth2dControl.ShowClinicalAttachmentLevel;
            }
            set
            {
                if (m_teeth2dControl != null)
                {
                    m_teeth2dControl.ShowClinicalAttachmentLevel = value;
                }
            }
        }
        public bool ShowMucogingivalJunction
        {
            get
            {
                return m_teeth2dControl != null && m_teeth2dControl.ShowMucogingivalJunction;
            }
            set
            {
                if (m_teeth2dControl != null)
                {
                    m_teeth2dControl.ShowMucogingivalJunction = value;
                }
            }
        }
        public bool ShowBleeding
        {
            get
            {
                return m_teeth2dControl != null && m_teeth2dControl.ShowBleeding;
            }
            set
            {
                if (m_teeth2dControl != null)
                {
                    m_teeth2dControl.ShowBleeding = value;
                }
            }
        }
        public bool ShowSuppuration
        {
            get
            {
                return m_teeth2dControl != null && m_teeth2dControl.ShowSuppuration;
            }
            set
            {
                if (m_teeth2dControl != null)
                {
                    m_teeth2dControl.ShowSuppuration = value;
                }
            }
        }
        public bool ShowFurcation
        {
            get
            {
                return m_teeth2dControl != null && m_teeth2dControl.ShowFurcation;
            }
            set
            {
                if (m_teeth2dControl != null)
                {
                    m_teeth2dControl.ShowFurcation = value;
                }
            }
        }
        public bool ShowMobility
        {
            get
            {
                return m_teeth2dControl != null && m_teeth2dControl.ShowMobility;
            }
            set
            {
                if (m_teeth2dControl != null)
                {
                    m_teeth2dControl.ShowMobility = value;
                }
            }
        }
        public bool ShowProbeDepth
        {
            get
            {
                return m_teeth2dControl != null && m_teeth2dControl.ShowProbeDepth;
            }
            set
            {
                if (m_teeth2dControl != null)
                {
                    m_teeth2dControl.ShowProbeDepth = value;
                }
            }
        }

        /// <summary>
        /// Required before ShowPerio, data injection, toggling the options panel and window
        /// activation.
        /// </summary>
        public void InjectNavigator(IGraphicalChartNavigator navigator)
        {
            _navigator = navigator;
        }
        #endregion

        /// <summary>
        /// Counts the window as open, forces the initial layout and applies saved position and
        /// size.
        /// </summary>
        private void PerioForm_Load(object sender, EventArgs e)
        {
            _windowsOpenCount++;
            // Windows lays the window out when it adds the menu bar; Mono, whose bar holds no shown item, does not.
            PerioForm_Resize(this, EventArgs.Empty);
            // Customization calls back into ApplyResourceSetting with the saved collection.
            Customization.Apply("", this);
        }

        /// <summary>
        /// Each activation is forwarded to the navigator through IActivate.
        /// </summary>
        private void PerioForm_Activated(object sender, EventArgs e)
        {
            ((IActivate)_navigator).Activate();
        }

        /// <summary>
        /// Each deactivation is forwarded to the navigator through IDeactivate.
        /// </summary>
        private void PerioForm_Deactivate(object sender, EventArgs e)
        {
            ((IDeactivate)_navigator).Deactivate();
        }

        #region IGraphicalPerioView Members
        /// <summary>
        /// Returns IntPtr.Zero once the form is disposed instead of touching Handle on a disposed
        /// form.
        /// </summary>
        public IntPtr getViewHandle()
        {
            if (this.IsDisposed)
            {
                return IntPtr.Zero;
            }
            return this.Handle;
        }
        /// <summary>
        /// Reports whether the options panel is currently shown.
        /// </summary>
        public bool IsOptionsVisable()
        {
            return m_bDisplayOptions;
        }

        /// <summary>
        /// Toggles ShowDataCB from code and returns the new state.
        /// </summary>
        public bool ChkBoxShowData()
        {
            ShowDataCB.Checked = !ShowDataCB.Checked;
            ShowDataCB_CheckedChanged(this, null);

            return ShowDataCB.Checked;
        }
        /// <summary>
        /// Each ChkBox method runs the matching menu toggle with null event arguments and returns
        /// the menu item's new state, so code and user clicks take the same path.
        /// </summary>
        public bool ChkBoxBleeding()
        {
            this.ShowBleedingMI_Click(this, null);
            return ShowBleedingMI.Checked;
        }
        public bool ChkBoxSuppuration()
        {
            this.ShowSuppurationMI_Click(this, null);
            return ShowSuppurationMI.Checked;
        }
        public bool ChkBoxGingivalMargin()
        {
            this.ShowGingivalMarginMI_Click(this, null);
            return ShowGingivalMarginMI.Checked;
        }
        public bool ChkBoxClinicalAttachmentLevel()
        {
            this.ShowClinicalAttachmentLevelMI_Click(this, null);
            return ShowClinicalAttachmentLevelMI.Checked;
        }
        public bool ChkBoxMucogingivalJunction()
        {
            this.ShowMucogingivalJunctionMI_Click(this, null);
            return ShowMucogingivalJunctionMI.Checked;
        }
        public bool ChkBoxMobility()
        {
            this.ShowMobilityMI_Click(this, null);
            return ShowMobilityMI.Checked;
        }
        public bool ChkBoxFurcation()
        {
            this.ShowFurcationMI_Click(this, null);
            return ShowFurcationMI.Checked;
        }
        public bool ChkBoxProbingDepth()
        {
            this.ShowProbeDepthMI_Click(this, null);
            return ShowProbeDepthMI.Checked;
        }
        /// <summary>
        /// Toggles the options panel from code and returns true when it is now shown.
        /// </summary>
        public bool BtnShowLegend()
        {
            this.ShowHideBtn_Click(this, null);
            return m_bDisplayOptions;
        }
        /// <summary>
        /// Prints through the same path as the Print button, including the optional options dialog.
        /// </summary>
        public void BtnPrint()
        {
            this.PrintMI_Click(this, null);
        }

         #endregion
        #region ICustomizable Members

        /// <summary>
        /// Settings are always saved when the window closes.
        /// </summary>
        public bool SkipSave(CustomizationInfo CustInfo)
        {
            return false;
        }

        /// <summary>
        /// The saved object is expected to be the CustomizerCollection built by GetSaveSetting,
        /// with the form bounds stored under "size".
        /// </summary>
        public void ApplyResourceSetting(CustomizationInfo CustInfo, object savedSettings)
        {
            CustomizerCollection cc = (CustomizerCollection)savedSettings;
            cc.ApplyFormPosAndSize("size", this);
        }

        /// <summary>
        /// Stores only the form's position and size under "size".
        /// </summary>
        public object GetSaveSetting(CustomizationInfo CustInfo)
        {
            CustomizerCollection cc = new CustomizerCollection();
            cc.AddFormPosAndSize("size", this);
            return cc;
        }

        #endregion

        /// <summary>
        /// Lowers the shared open-window count and saves position and size.
        /// </summary>
        private void GraphicalChartView_Closed(object sender, EventArgs e)
        {
            _windowsOpenCount--;
            Customization.Save("", this);
        }

        /// <summary>
        /// A constant key, so every instance of this window uses the same value.
        /// </summary>
        public string LookupKey       // Implemented for ICustomizable
        {
		    get { return "PerioGC"; }
        }

        /// <summary>
        /// Invalidating with children repaints the strips and legend with the new colors.
        /// </summary>
        private void VisualPreferencesProvider_VisualPreferenceChanged( object sender )
        {
            this.Invalidate( true );
        }
        /// <summary>
        /// Null when there is no provider or it has no preferences; every paint handler checks for
        /// null and falls back to fixed colors.
        /// </summary>
        private IGraphicalChartPreferences GCPref
        {
            get
            {
                if (VPProvider != null && this.VPProvider.VisualPreferences != null)
                {
                    return VPProvider.VisualPreferences.GraphicalChartPrefs;
                }
                return null;
            }
        }

        /// <summary>
        /// Also notifies the shared window counter kept outside this class.
        /// </summary>
        private void GraphicalChartView_FormClosed(object sender, FormClosedEventArgs e)
        {
            ExtraWindowCount.OnDecrementGCWindowCount();
        }
        /// <summary>
        /// Called through the data's TimeToClose event subscribed in InjectGraphicalPerioData.
        /// </summary>
        private void PatientChangedSoClose()
        {
            GraphicChartWindowClose();
        }
        private void GraphicChartWindowClose()
        {
            if (m_teeth2dControl != null)
            {
                // Unsubscribes before closing, so the data no longer calls back into this closed
                // window.
                m_teeth2dControl.GraphicalPerioData.TimeToClose -= new SomethingChanged(this.PatientChangedSoClose);
            }
            this.Close();
        }
	}
}
