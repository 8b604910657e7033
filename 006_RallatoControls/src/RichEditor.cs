/*
 * A Windows Forms user control that wraps one RichTextBox in an Infragistics toolbar manager for
 * clipboard, undo/redo, font and colour commands. The constructor builds the controls, hides the
 * font tools on the first toolbar and then hooks drag/drop and ToolClick. Tool clicks are
 * dispatched by tool key to helpers that toggle bold, italic or underline through ToggleStyle.
 * Each selection change in the box pushes the selection's font and colour back into the toolbar,
 * with the tool events unhooked while it does so. Most public members pass straight through to the
 * inner RichTextBox.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;

using Rallato.Strings;

namespace Rallato.Controls
{
	/// <summary>
	/// User Control using RichTextBox to provide font controls.  Each user control instance supplies
	/// its own RichTextBox.
	/// 
	/// This control allows RtbControl to be exposed as usercontrol property and have a significantly
	/// richer API  
	/// </summary>
	public class RichEditor : System.Windows.Forms.UserControl
	{
		#region tool key strings for appearance and search tool locate
		/// <summary>
		/// These keys must match the tool keys created in InitializeComponent, because every lookup
		/// below goes through Toolbars[0].Tools[key] and casts with "as".
		/// </summary>
		private const string FONT_SIZE_KEY   = "Font Size" ;
		private const string FONT_KEY		 = "Font"		 ;
		private const string FONT_COLOR_KEY  = "Font Color"	 ;
		private const string FONT_BOLD_KEY	 = "Bold"		 ;
		private const string FONT_ITALIC_KEY = "Italic"		 ;
		private const string FONT_UNDERLINE_KEY = "Underline";
		#endregion

		#region private members
		/// <summary>
		/// The designer gives the box its first font in this family at 9.75pt, while SetDefaultFont
		/// uses the same family at 10pt.
		/// </summary>
		private const string DEFAULT_FONT	 = "Tahoma"		 ;
		/// <summary>
		/// Written together by SaveCurrentSelection and read together by RestoreSavedSelection;
		/// nothing else touches them.
		/// </summary>
		private		  int	 m_savedSelectionStart			 ;
		private		  int	 m_savedSelectionLength			 ;
		#endregion
        private RichTextBox richTextBox1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Panel RichEditor_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RichEditor_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RichEditor_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RichEditor_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RichEditor_Toolbars_Dock_Area_Bottom;
        private System.ComponentModel.IContainer components;

		#region constructor and destructor
		public RichEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // hide whole section in toolbar for font related stuff
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_KEY].SharedProps.Enabled = false ;
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_KEY].SharedProps.Visible = false ;

            ultraToolbarsManager1.Toolbars [0].Tools [FONT_SIZE_KEY].SharedProps.Enabled = false ;
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_SIZE_KEY].SharedProps.Visible = false ;
            
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_COLOR_KEY].SharedProps.Enabled = false ;
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_COLOR_KEY].SharedProps.Visible = false ;
            
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_ITALIC_KEY].SharedProps.Enabled = false ;
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_ITALIC_KEY].SharedProps.Visible = false ;
            
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_BOLD_KEY].SharedProps.Enabled = false ;
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_BOLD_KEY].SharedProps.Visible = false ;
            
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_UNDERLINE_KEY].SharedProps.Enabled = false ;
            ultraToolbarsManager1.Toolbars [0].Tools [FONT_UNDERLINE_KEY].SharedProps.Visible = false ;

            // Called after InitializeComponent because the handlers attach to richTextBox1 and
            // ultraToolbarsManager1, which only exist from then on. SelectionChanged is hooked
            // separately inside InitializeComponent.
            RegisterForToolEvents () ;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// When disposing is true, the components container is released, which includes
			// ultraToolbarsManager1 because it was constructed with that container.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region QC 7681 methods
		public void ScrollToCaret ()
		{
			this.richTextBox1.ScrollToCaret () ;
		}

		public void Select (int start, int length)
		{
			this.richTextBox1.Select (start, length) ;
		}
		#endregion

		#region private helper methods and event handlers

		/// <summary>
		/// Builds 16 sizes: the first loop adds 8, 9, 10 and 11 and leaves increment at 12. The
		/// second loop adds 12, 14 and so on up to 28, and then 36, 42 and 78 are appended.
		/// </summary>
		private void PopulateFontSizeComboBox ()
		{
			ComboBoxTool cbFontSizeTool = this.ultraToolbarsManager1.Toolbars [0].Tools [FONT_SIZE_KEY] as ComboBoxTool ;
			cbFontSizeTool.ValueList.ValueListItems.Clear () ;

			int increment = 0 ;
			for (increment = 8; increment < 12; increment++)
			{
				cbFontSizeTool.ValueList.ValueListItems.Add ((float)increment) ;
			}
			
			for (; increment <= 28; increment += 2)
			{
				cbFontSizeTool.ValueList.ValueListItems.Add ((float)increment) ;
			}
			
			cbFontSizeTool.ValueList.ValueListItems.Add (36.0f) ;
			cbFontSizeTool.ValueList.ValueListItems.Add (42.0f) ;
			cbFontSizeTool.ValueList.ValueListItems.Add (78.0f) ;
			// Index 2 is the third item, 10.0f, which matches the size SetDefaultFont uses.
			cbFontSizeTool.SelectedIndex = 2 ;
		}

		private void SetDefaultFontSelection ()
		{
			FontListTool cbFontTool = this.ultraToolbarsManager1.Toolbars [0].Tools [FONT_KEY] as FontListTool ;
			cbFontTool.Text = DEFAULT_FONT ;
		}

		private void SetDefaultFont ()
		{
			Font defaultFont = new Font (DEFAULT_FONT, 10.0f) ;
			richTextBox1.Font = defaultFont ;
		}

		/// <summary>
		/// Each call adds another copy of each handler, so it must alternate with
		/// UnregisterForToolEvents or the handlers run more than once per event.
		/// </summary>
		private void RegisterForToolEvents ()
		{
			this.richTextBox1.DragDrop += new System.Windows.Forms.DragEventHandler (this.RichEditor_DragDrop) ;
			this.richTextBox1.DragEnter += new System.Windows.Forms.DragEventHandler (this.RichEditor_DragEnter) ;
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler (this.ultraToolbarsManager1_ToolClick) ;
		}
		
		private void UnregisterForToolEvents ()
		{
			// Removal works with fresh delegate instances because delegates compare equal when
			// their target and method match.
			this.richTextBox1.DragDrop -= new System.Windows.Forms.DragEventHandler (this.RichEditor_DragDrop) ;
			this.richTextBox1.DragEnter -= new System.Windows.Forms.DragEventHandler (this.RichEditor_DragEnter) ;
			this.ultraToolbarsManager1.ToolClick -= new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler (this.ultraToolbarsManager1_ToolClick) ;
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
         this.components = new System.ComponentModel.Container();
         Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
         Infragistics.Win.UltraWinToolbars.FontListTool fontListTool1 = new Infragistics.Win.UltraWinToolbars.FontListTool("Font");
         Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Font Size");
         Infragistics.Win.UltraWinToolbars.PopupColorPickerTool popupColorPickerTool1 = new Infragistics.Win.UltraWinToolbars.PopupColorPickerTool("Font Color");
         Infragistics.Win.UltraWinToolbars.PopupColorPickerTool popupColorPickerTool2 = new Infragistics.Win.UltraWinToolbars.PopupColorPickerTool("Highlight Color");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Bold", "");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Italic", "");
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Underline", "");
         Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar2");
         Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
         Infragistics.Win.UltraWinToolbars.PopupColorPickerTool popupColorPickerTool3 = new Infragistics.Win.UltraWinToolbars.PopupColorPickerTool("Font Color");
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RichEditor));
         Infragistics.Win.UltraWinToolbars.PopupColorPickerTool popupColorPickerTool4 = new Infragistics.Win.UltraWinToolbars.PopupColorPickerTool("Highlight Color");
         Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Bold", "");
         Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Italic", "");
         Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Underline", "");
         Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
         Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
         Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
         Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
         Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
         Infragistics.Win.UltraWinToolbars.FontListTool fontListTool2 = new Infragistics.Win.UltraWinToolbars.FontListTool("Font");
         Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Font Size");
         Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
         Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Cut");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Copy");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteSelection");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Undo");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Redo");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteSelection");
         Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("SelectAll");
         this.richTextBox1 = new System.Windows.Forms.RichTextBox();
         this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
         this.RichEditor_Fill_Panel = new System.Windows.Forms.Panel();
         this._RichEditor_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._RichEditor_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._RichEditor_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         this._RichEditor_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
         ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
         this.RichEditor_Fill_Panel.SuspendLayout();
         this.SuspendLayout();
         // 
         // richTextBox1
         // 
         this.richTextBox1.AcceptsTab = true;
         this.richTextBox1.AllowDrop = true;
         this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.richTextBox1.AutoWordSelection = true;
         this.ultraToolbarsManager1.SetContextMenuUltra(this.richTextBox1, "ContextMenu");
         this.richTextBox1.DetectUrls = false;
         this.richTextBox1.Font = new System.Drawing.Font(DEFAULT_FONT, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.richTextBox1.HideSelection = false;
         this.richTextBox1.Location = new System.Drawing.Point(0, 0);
         this.richTextBox1.MaxLength = 3999;
         this.richTextBox1.Name = "richTextBox1";
         this.richTextBox1.Size = new System.Drawing.Size(374, 202);
         this.richTextBox1.TabIndex = 0;
         this.richTextBox1.Text = "";
         this.richTextBox1.SelectionChanged += new System.EventHandler(this.richTextBox1_SelectionChanged);
         // 
         // ultraToolbarsManager1
         // 
         this.ultraToolbarsManager1.DesignerFlags = 1;
         this.ultraToolbarsManager1.DockWithinContainer = this;
         this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(22, 22);
         this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
         this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
         this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2003;
         ultraToolbar1.DockedColumn = 0;
         ultraToolbar1.DockedRow = 0;
         ultraToolbar1.FloatingSize = new System.Drawing.Size(406, 22);
         ultraToolbar1.IsMainMenuBar = true;
         ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
         ultraToolbar1.Text = "UltraToolbar1";
         fontListTool1.InstanceProps.IsFirstInGroup = true;
         stateButtonTool1.InstanceProps.IsFirstInGroup = true;
         ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            fontListTool1,
            comboBoxTool1,
            popupColorPickerTool1,
            popupColorPickerTool2,
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3});
         ultraToolbar2.DockedColumn = 0;
         ultraToolbar2.DockedRow = 1;
         ultraToolbar2.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar2.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar2.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar2.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar2.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar2.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar2.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
         ultraToolbar2.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
         ultraToolbar2.Text = "UltraToolbar2";
         ultraToolbar2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1});
         ultraToolbar2.Visible = false;
         this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
         popupColorPickerTool3.SelectedColor = System.Drawing.SystemColors.ControlText;
         appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
         popupColorPickerTool3.SharedProps.AppearancesSmall.Appearance = appearance1;
         popupColorPickerTool3.SharedProps.Caption = "Font Color";
         popupColorPickerTool4.SelectedColor = System.Drawing.SystemColors.Window;
         appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
         popupColorPickerTool4.SharedProps.AppearancesSmall.Appearance = appearance2;
         popupColorPickerTool4.SharedProps.Caption = "Highlight Color";
         popupColorPickerTool4.SharedProps.Enabled = false;
         popupColorPickerTool4.SharedProps.Visible = false;
         appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
         stateButtonTool4.SharedProps.AppearancesSmall.Appearance = appearance3;
         stateButtonTool4.SharedProps.Caption = "Bold";
         appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
         stateButtonTool5.SharedProps.AppearancesSmall.Appearance = appearance4;
         stateButtonTool5.SharedProps.Caption = "Italic";
         appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
         stateButtonTool6.SharedProps.AppearancesSmall.Appearance = appearance5;
         stateButtonTool6.SharedProps.Caption = "Underline";
         appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
         buttonTool4.SharedProps.AppearancesLarge.Appearance = appearance6;
         appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
         buttonTool4.SharedProps.AppearancesSmall.Appearance = appearance7;
         buttonTool4.SharedProps.Caption = "Cu&t";
         appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
         buttonTool5.SharedProps.AppearancesLarge.Appearance = appearance8;
         appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
         buttonTool5.SharedProps.AppearancesSmall.Appearance = appearance9;
         buttonTool5.SharedProps.Caption = "&Copy";
         appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
         buttonTool6.SharedProps.AppearancesLarge.Appearance = appearance10;
         appearance11.Image = ((object)(resources.GetObject("appearance11.Image")));
         buttonTool6.SharedProps.AppearancesSmall.Appearance = appearance11;
         buttonTool6.SharedProps.Caption = "&Paste";
         fontListTool2.SharedProps.Caption = "Font";
         fontListTool2.SharedProps.Width = 80;
         comboBoxTool2.SharedProps.Caption = "Font Size";
         comboBoxTool2.SharedProps.Width = 40;
         comboBoxTool2.ValueList = valueList1;
         popupMenuTool2.SharedProps.Caption = "ContextMenu";
         buttonTool9.InstanceProps.IsFirstInGroup = true;
         buttonTool13.InstanceProps.IsFirstInGroup = true;
         popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13});
         buttonTool14.SharedProps.Caption = "&Undo";
         buttonTool15.SharedProps.Caption = "&Redo";
         buttonTool16.SharedProps.Caption = "&Delete";
         buttonTool17.SharedProps.Caption = "&Select All";
         this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupColorPickerTool3,
            popupColorPickerTool4,
            stateButtonTool4,
            stateButtonTool5,
            stateButtonTool6,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            fontListTool2,
            comboBoxTool2,
            popupMenuTool2,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            buttonTool17});
         // 
         // RichEditor_Fill_Panel
         // 
         this.RichEditor_Fill_Panel.Controls.Add(this.richTextBox1);
         this.RichEditor_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
         this.RichEditor_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
         this.RichEditor_Fill_Panel.Location = new System.Drawing.Point(0, 83);
         this.RichEditor_Fill_Panel.Name = "RichEditor_Fill_Panel";
         this.RichEditor_Fill_Panel.Size = new System.Drawing.Size(376, 205);
         this.RichEditor_Fill_Panel.TabIndex = 0;
         // 
         // _RichEditor_Toolbars_Dock_Area_Left
         // 
         this._RichEditor_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._RichEditor_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
         this._RichEditor_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
         this._RichEditor_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
         this._RichEditor_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 83);
         this._RichEditor_Toolbars_Dock_Area_Left.Name = "_RichEditor_Toolbars_Dock_Area_Left";
         this._RichEditor_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 205);
         this._RichEditor_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // _RichEditor_Toolbars_Dock_Area_Right
         // 
         this._RichEditor_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._RichEditor_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
         this._RichEditor_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
         this._RichEditor_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
         this._RichEditor_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(376, 83);
         this._RichEditor_Toolbars_Dock_Area_Right.Name = "_RichEditor_Toolbars_Dock_Area_Right";
         this._RichEditor_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 205);
         this._RichEditor_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // _RichEditor_Toolbars_Dock_Area_Top
         // 
         this._RichEditor_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._RichEditor_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
         this._RichEditor_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
         this._RichEditor_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
         this._RichEditor_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
         this._RichEditor_Toolbars_Dock_Area_Top.Name = "_RichEditor_Toolbars_Dock_Area_Top";
         this._RichEditor_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(376, 83);
         this._RichEditor_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // _RichEditor_Toolbars_Dock_Area_Bottom
         // 
         this._RichEditor_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
         this._RichEditor_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
         this._RichEditor_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
         this._RichEditor_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
         this._RichEditor_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 288);
         this._RichEditor_Toolbars_Dock_Area_Bottom.Name = "_RichEditor_Toolbars_Dock_Area_Bottom";
         this._RichEditor_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(376, 0);
         this._RichEditor_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
         // 
         // RichEditor
         // 
         this.Controls.Add(this.RichEditor_Fill_Panel);
         this.Controls.Add(this._RichEditor_Toolbars_Dock_Area_Left);
         this.Controls.Add(this._RichEditor_Toolbars_Dock_Area_Right);
         this.Controls.Add(this._RichEditor_Toolbars_Dock_Area_Top);
         this.Controls.Add(this._RichEditor_Toolbars_Dock_Area_Bottom);
         this.Name = "RichEditor";
         this.Size = new System.Drawing.Size(376, 288);
         this.Enter += new System.EventHandler(this.RichEditor_Enter);
         ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
         this.RichEditor_Fill_Panel.ResumeLayout(false);
         this.ResumeLayout(false);

		}
		#endregion

		#region public properties and methods

		/// <summary>
		/// Declared without "new" or "override", so it hides the inherited Control.Text; code that
		/// holds the control as a Control or UserControl reads the base property, not the box text.
		/// </summary>
		public string Text
		{
			get { return this.richTextBox1.Text ; }
			set { this.richTextBox1.Text = value ; }
		}

		public int SelectionStart 
		{
			get { return this.richTextBox1.SelectionStart ; }
			set { this.richTextBox1.SelectionStart = value ; }
		}

		public int SelectionLength
		{
			get { return this.richTextBox1.SelectionLength ; }
			set { this.richTextBox1.SelectionLength = value ; }
		}
		/// <summary>
		/// exposing RichTextBox's MaxLength property
		/// </summary>
		public int MaxLength
		{
			// The designer sets this limit to 3999.
			get { return this.richTextBox1.MaxLength ; }
			set { this.richTextBox1.MaxLength = value ; }
		}

		/// <summary>
		/// get richTextBox1's Rich Text format.  Remember to also always set RTF property if you
		/// want to set RichTextBox's content (if the content is richtext type of content)
		/// </summary>
		public string Rtf 
		{
			get { return this.richTextBox1.Rtf ; }
			set { this.richTextBox1.Rtf = value ; }
		}

		public void InsertTimeStamp ()
		{
			// The template is expected to hold format placeholders 0 and 1, which receive the long
			// date and the long time respectively.
			string timestamp_template = StringMgr.RallatoGetString (StringMgr.Module.Run_Client, "TimeStampDateTime") ;
			
			string insert_me = String.Format (timestamp_template, 
											   DateTime.Now.ToLongDateString(), 
											   DateTime.Now.ToLongTimeString());
			
			InsertString (insert_me) ;
		}

		public void InsertCurrentDate ()
		{
			InsertString (DateTime.Now.ToLongDateString()) ;
		}

		public void InsertCurrentTime ()
		{
			InsertString (DateTime.Now.ToLongTimeString()) ;
		}

		/// <summary>
		/// Insert any general string into this RtbControl
		/// </summary>
		/// <param name="insertMe"></param>
		public void InsertString (string insertMe)
		{
			// A null argument is ignored. Assigning SelectedText replaces the current selection,
			// or inserts at the caret when the selection is empty, so an empty string deletes the
			// selection.
			if (insertMe != null)
			{
				richTextBox1.SelectedText = insertMe ;
			}
		}

		/// <summary>
		/// Insert the given string into this RtbControl as plain text
		/// </summary>
		/// <param name="InsertMe"></param>
		public void InsertRtfString (string InsertMe)
		{
			InsertString (InsertMe) ;
		}
		
		/// <summary>
		/// Grows the selection outward from the caret until it reaches whitespace in each
		/// direction. For example, with the text "ab cd" and the caret at 1, the backward loop
		/// stops at 0 with length 1. The forward loop then reaches length 2 and stops at the space,
		/// so "ab" is selected. The character at index 0 is never tested, and a caret at the very
		/// end of the text leaves the selection as it is.
		/// </summary>
		private void SelectActiveWord()
		{
			int startPos       = this.richTextBox1.SelectionStart;
			int passThruLength = this.richTextBox1.SelectionLength;
			int selStart       = startPos;
			int selLength      = passThruLength;
			int textLength     = this.richTextBox1.TextLength;
			
			if (startPos < this.richTextBox1.Text.Length)
			{
				while (startPos > 0)
				{
					char character = this.richTextBox1.Text[startPos];
					if (Char.IsWhiteSpace (character))
					{
						break;
					}

					startPos--;
					selLength++;
				}

				selStart = startPos;

				// The clamp keeps the forward loop's index startPos+selLength inside the text.
				if (selLength > textLength - selStart)
				{
					selLength = textLength - selStart;
				}

				while (selLength < textLength - selStart)
				{
					char character = this.richTextBox1.Text[startPos+selLength];
					if (Char.IsWhiteSpace (character))
					{
						break;
					}

					selLength++;
				}

                // Detached so that the two selection assignments do not run
                // richTextBox1_SelectionChanged and its toolbar refresh. It is re-attached right
                // after.
                this.richTextBox1.SelectionChanged -= new EventHandler(richTextBox1_SelectionChanged);
				this.richTextBox1.SelectionStart  = startPos;
				this.richTextBox1.SelectionLength = selLength;
                this.richTextBox1.SelectionChanged += new EventHandler(richTextBox1_SelectionChanged);
			}
		}

		/// <summary>
		/// Requires an item to be selected in the size combo. The value is rounded with
		/// Math.Round's default to-even rule and raised to at least 8, so 10.5 becomes 10 and 6
		/// becomes 8.
		/// </summary>
		private float GetFontSize ()
		{
			ComboBoxTool comboTool = this.ultraToolbarsManager1.Toolbars [0].Tools [FONT_SIZE_KEY] as ComboBoxTool ;
			ValueListItem comboSelection = comboTool.SelectedItem as ValueListItem ;
			float value = (float)comboSelection.DataValue ;
			value = (float) System.Math.Round (value) ;
			if (value < 8)
			{
				value = 8 ;
			}
			return value ;
		}

		private void MakeMinimalSelection()
		{
			// Saved before any widening, so RestoreSavedSelection can bring back the caret or
			// range that the user actually had.
			SaveCurrentSelection();

			if(this.richTextBox1.SelectionLength == 0)
			{
				SelectActiveWord();
			}
		}

		private void SaveCurrentSelection()
		{
            m_savedSelectionStart  = richTextBox1.SelectionStart;
            m_savedSelectionLength = richTextBox1.SelectionLength;
		}

		private void RestoreSavedSelection()
		{
            richTextBox1.SelectionChanged -= new EventHandler(richTextBox1_SelectionChanged);
            richTextBox1.SelectionStart  = m_savedSelectionStart;
			richTextBox1.SelectionLength = m_savedSelectionLength;
            richTextBox1.SelectionChanged += new EventHandler(richTextBox1_SelectionChanged);
		}

		/// <summary>
		/// SelectionFont is null when the selection mixes fonts. The control's own Font is then
		/// used as the base, and the style comes from the toolbar buttons.
		/// </summary>
		public void UnderlineSelection()
		{
			Font currentFont = this.richTextBox1.SelectionFont;
			Font newFontStyle =  
				new Font(currentFont ?? this.richTextBox1.Font, ToggleStyle(FontStyle.Underline, currentFont));
			this.richTextBox1.SelectionFont = newFontStyle;
		}

		public void ItalicizeSelection()
		{
			Font currentFont = this.richTextBox1.SelectionFont;
			Font newFontStyle =  
				new Font(currentFont ?? this.richTextBox1.Font, ToggleStyle(FontStyle.Italic, currentFont));
			this.richTextBox1.SelectionFont = newFontStyle;
		}	
	
		public void BoldSelection()
		{
			Font currentFont = this.richTextBox1.SelectionFont;
			Font newFontStyle =  
				new Font(currentFont ?? this.richTextBox1.Font, ToggleStyle(FontStyle.Bold, currentFont));
			this.richTextBox1.SelectionFont = newFontStyle;
		}

		/// <summary>
		/// Returns false when the Font constructor throws, for example for a non-positive size.
		/// With the mask set to Regular and a non-null current font, ToggleStyle yields Regular, so
		/// the existing styles are not kept.
		/// </summary>
		public bool SetSelectionFont(string familyName,float fontSize)
		{
			bool retval = true;

			Font currentFont = this.richTextBox1.SelectionFont;

			try
			{
				Font newFont = new Font(familyName, fontSize, 
					ToggleStyle (FontStyle.Regular, currentFont));

				if (newFont != null)
				{
					this.richTextBox1.SelectionFont = newFont ;
					retval = true;           
				}
			}
			catch
			{
				retval = false;
			}

			return retval;
		}

		/// <summary>
		/// Keeps the family of the selection, or of the control font when the selection mixes
		/// fonts. There is no try block here, so an invalid size throws to the caller.
		/// </summary>
		public void SetSelectionFontSize(float size)
		{
			Font currentFont = this.richTextBox1.SelectionFont;
			Font newFont = new Font ((currentFont ?? this.richTextBox1.Font).FontFamily, size, 
				ToggleStyle (FontStyle.Regular, currentFont));
			this.richTextBox1.SelectionFont = newFont ;
		}

		/// <summary>
		/// Combines the checked states of the three state buttons; for example, Bold and Underline
		/// checked gives Bold | Underline.
		/// </summary>
		private FontStyle GetStyleFromToolbar()
		{
			FontStyle retVal = FontStyle.Regular;

			if (IsStateButtonChecked(FONT_BOLD_KEY)) 
			{
				retVal = retVal | FontStyle.Bold;
			}    

			if (IsStateButtonChecked(FONT_ITALIC_KEY)) 
			{
				retVal = retVal | FontStyle.Italic;
			}

			if (IsStateButtonChecked(FONT_UNDERLINE_KEY)) 
			{
				retVal = retVal | FontStyle.Underline;
			}

			return retVal;
		}

		/// <summary>
		/// With a current font, the result holds only the masked styles that current lacks, and
		/// current's other styles are not copied over. For example, mask Bold on an italic font
		/// gives Bold, while mask Bold on a bold font gives Regular.
		/// </summary>
		private FontStyle ToggleStyle(FontStyle mask, Font current)
		{
			FontStyle retVal = FontStyle.Regular;

			if (current == null)
			{
				// if there is no active selection
				// then use the toolbar settings
				retVal = GetStyleFromToolbar();
			}
			else
			{
				if ((mask & FontStyle.Italic) != 0) 
				{
					if (!current.Italic) 
					{
						retVal = retVal | FontStyle.Italic;
					}
				}

				if ((mask & FontStyle.Bold) != 0) 
				{
					if (!current.Bold) 
					{
						retVal = retVal | FontStyle.Bold;
					}
				}

				if ((mask & FontStyle.Underline) != 0) 
				{
					if (!current.Underline) 
					{
						retVal = retVal | FontStyle.Underline;
					}
				}
			}

			return retVal;
		}

		private bool IsStateButtonChecked(string key)
		{
			// The key must name a StateButtonTool on the first toolbar, otherwise the cast yields
			// null and reading Checked throws.
			StateButtonTool tool = this.ultraToolbarsManager1.Toolbars [0].Tools [key] as StateButtonTool ;
			return tool.Checked ;
		}
		#endregion

		#region Event handlers
		private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			{
				// Every command is ignored while the selection is protected, including Copy and
				// SelectAll.
				if (this.richTextBox1.SelectionProtected == false)
				{
					switch (e.Tool.Key)
					{
						case RichEditor.FONT_COLOR_KEY :
							PopupColorPickerTool colorTool = this.ultraToolbarsManager1.Toolbars [0].Tools [e.Tool.Key] as PopupColorPickerTool ;
							Color selectedNamedColor = colorTool.SelectedColor ;
							this.richTextBox1.SelectionColor = selectedNamedColor ;
							break ;
						case "Highlight Color" :
							colorTool = this.ultraToolbarsManager1.Toolbars [0].Tools [e.Tool.Key] as PopupColorPickerTool ;
							Color highlightNamedColor = colorTool.SelectedColor ;
							break ;
						case RichEditor.FONT_BOLD_KEY :
							BoldSelection () ;
							break ;
						case RichEditor.FONT_ITALIC_KEY :
							ItalicizeSelection () ;
							break ;
						case RichEditor.FONT_UNDERLINE_KEY :
							UnderlineSelection () ;
							break ;
						case "Cut":
							this.richTextBox1.Cut ();
							break;
						case "Copy":
							this.richTextBox1.Copy ();
							break;
						case "Paste":
							this.richTextBox1.Paste ();
							break;
						case "Undo":
							// Undo and Redo are guarded so that a click with an empty history does
							// nothing.
							if (this.richTextBox1.CanUndo)
							{
								this.richTextBox1.Undo ();
							}
							break;
						case "Redo":
							if (this.richTextBox1.CanRedo)
							{
								this.richTextBox1.Redo ();
							}
							break;
						case "DeleteSelection":
							// Replacing the selection with an empty string deletes it, through the
							// rule in InsertString.
							this.InsertString ("") ;
							break;
						case "SelectAll": 
							this.richTextBox1.Select (0, this.richTextBox1.Rtf.Length) ;
							break;
				}
				}
			}
		}

		private void richTextBox1_SelectionChanged(object sender, EventArgs e)
		{
			Font selectedFont = this.richTextBox1.SelectionFont ;
			Color selectedColor = this.richTextBox1.SelectionColor ;
			
			// Tool events stay unhooked until the matching RegisterForToolEvents at the end, so
			// changing tool states here cannot reach ultraToolbarsManager1_ToolClick and reformat
			// the selection.
			this.UnregisterForToolEvents () ;
			
			// Cut and Copy are enabled only for a non-empty selection, and Undo and Redo follow
			// the box's history.
			bool buttons_state_changed = this.richTextBox1.SelectionLength>0 ;

			this.ultraToolbarsManager1.Tools ["Cut"].SharedProps.Enabled = buttons_state_changed ;
			this.ultraToolbarsManager1.Tools ["Copy"].SharedProps.Enabled = buttons_state_changed ;

			this.ultraToolbarsManager1.Tools ["Undo"].SharedProps.Enabled = this.richTextBox1.CanUndo ;
			this.ultraToolbarsManager1.Tools ["Redo"].SharedProps.Enabled = this.richTextBox1.CanRedo ;
			this.ultraToolbarsManager1.Tools ["DeleteSelection"].SharedProps.Enabled = true ;

			// A null font means the selection mixes fonts; in that case the font family, size and
			// style tools keep their previous state.
			if (selectedFont != null)
			{
				FontListTool familyTool = this.ultraToolbarsManager1.Toolbars [0].Tools [RichEditor.FONT_KEY] as FontListTool;
				familyTool.Text = selectedFont.Name ;

				ComboBoxTool sizeTool = this.ultraToolbarsManager1.Toolbars [0].Tools [RichEditor.FONT_SIZE_KEY] as ComboBoxTool ;
				// Sizes are rounded for display, so a 9.75pt selection shows "10".
				float newSize = (float) System.Math.Round (selectedFont.Size) ;
				sizeTool.Text = newSize.ToString() ;

				StateButtonTool stateTool = this.ultraToolbarsManager1.Toolbars [0].Tools [RichEditor.FONT_BOLD_KEY] as StateButtonTool ;
				stateTool.Checked = selectedFont.Bold ;

				stateTool = this.ultraToolbarsManager1.Toolbars [0].Tools [RichEditor.FONT_ITALIC_KEY] as StateButtonTool ;
				stateTool.Checked = selectedFont.Italic ;

				stateTool = this.ultraToolbarsManager1.Toolbars [0].Tools [RichEditor.FONT_UNDERLINE_KEY] as StateButtonTool ;
			}

			// The colour picker is updated even when the font is mixed.
			PopupColorPickerTool colorTool2 = this.ultraToolbarsManager1.Toolbars [0].Tools [RichEditor.FONT_COLOR_KEY] as PopupColorPickerTool ;
			colorTool2.SelectedColor = selectedColor ;
			
			this.RegisterForToolEvents () ;

		}
		
		private void RichEditor_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Drops reach here only with text data, because RichEditor_DragEnter allows the Copy
			// effect only when text is present. The text is inserted at the current selection, not
			// at the drop point.
			InsertString (e.Data.GetData (DataFormats.Text).ToString()) ;
		}

		private void RichEditor_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Drag effects are set only while the box is editable and no earlier handler has
			// chosen an effect.
			if (this.richTextBox1.ReadOnly == false)
			{
				if (e.Effect == DragDropEffects.None)
				{
					if (e.Data.GetDataPresent (DataFormats.Text))
					{
						e.Effect = DragDropEffects.Copy ;
					}
					else
					{
						e.Effect = DragDropEffects.None ;
					}
				}
			}
		}
		#endregion

		#region properties and methods that mimic RichTextBox behavior
		public bool ReadOnly 
		{
			get
			{
				return this.richTextBox1.ReadOnly ;
			}
			set
			{
				// Colours and toolbar availability change only when the value actually flips,
				// while ReadOnly itself is always assigned. A read-only editor gets a greyed
				// background and a disabled toolbar manager.
				if (value != this.richTextBox1.ReadOnly)
				{
					if (value == true)
					{
						this.richTextBox1.BackColor = SystemColors.ControlLight ;
						this.ultraToolbarsManager1.Enabled = false ;
					}
					else
					{
						this.richTextBox1.BackColor = SystemColors.ControlLightLight ;
						this.ultraToolbarsManager1.Enabled = true ;
					}
				}
				this.richTextBox1.ReadOnly = value ;
			}
		}
		#endregion

		private void RichEditor_Enter(object sender, System.EventArgs e)
		{
			// Focus entering the user control is forwarded to the inner box, so keyboard input
			// lands in the editor.
			this.richTextBox1.Focus () ;
		}
	    public RichTextBox GetRtbControl()
	    {
	        // Returns the live inner box, and selection changes made through it still run
	        // richTextBox1_SelectionChanged.
	        return this.richTextBox1;
	    }
	}
}
