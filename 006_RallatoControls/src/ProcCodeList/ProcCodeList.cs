namespace Rallato.Controls.ProcCodeList
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Rallato.PORep;
    using Rallato.PORep.Misc;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinExplorerBar;
    using Infragistics.Win.UltraWinToolbars;

    /// <summary>
    /// Lists the procedure codes by category and lets the user select and post them.
    /// </summary>
    public class ProcCodeList : UserControl
    {
        /// <summary>
        /// The constant text strings for the "More..." and "Less..." items found at the bottom of each category
        /// of procedure codes.
        /// </summary>
        private const string MoreCodesKeyString = "MoreCodesItem";
        private const string LessCodesKeyString = "LessCodesItem";

        /// <summary>
        /// Event handling delegate stuff for the ProcessProcedures event:
        ///     The following is the event that will be sent to the ProcCodeList_Fill_Panel container and it's
        /// path of parentage when the Post button is clicked.
        /// </summary>
        public event ProcButtons.ProcessProcedures ProcessProceduresEvent;

        #region controls
        private UltraToolbarsManager ProcCodesToolbarsManager;
        private Panel ProcCodeList_Fill_Panel;
        private IContainer components;

        private System.Windows.Forms.ImageList CodesSelectImageList;
        private System.Windows.Forms.ImageList ToolbarImageList;
        private UltraToolbarsDockArea _ProcCodeList_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _ProcCodeList_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _ProcCodeList_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _ProcCodeList_Toolbars_Dock_Area_Bottom;
        private UltraExplorerBar ProcCodesExplorerBar;
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        public ProcCodeList()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // do the filter thing here for the proc code group
            this.ProcCodesExplorerBar.DrawFilter = new ExplorerBarItemDrawFilter();
            // install the comparer
            this.ProcCodesExplorerBar.GroupSettings.ItemSortComparer = new ItemComparer();

        }

        #region dispose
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProcCodeList));
			Infragistics.Win.UltraWinToolbars.UltraToolbar ProcCodes_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ProcCodesToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool ExpandAll_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAllButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool CollapseAll_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAllButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool Post_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("PostButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool Deselect_Tool = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeselectAllButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool ExpandAll_Tool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ExpandAllButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool CollapseAll_Tool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("CollapseAllButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool Post_Tool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PostButton");
			Infragistics.Win.UltraWinToolbars.ButtonTool Deselect_Tool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeselectAllButton");
			this.ProcCodesToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.ToolbarImageList = new System.Windows.Forms.ImageList(this.components);
			this.ProcCodeList_Fill_Panel = new System.Windows.Forms.Panel();
			this.ProcCodesExplorerBar = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
			this.CodesSelectImageList = new System.Windows.Forms.ImageList(this.components);
			this._ProcCodeList_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ProcCodeList_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ProcCodeList_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ProcCodeList_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.ProcCodesToolbarsManager)).BeginInit();
			this.ProcCodeList_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ProcCodesExplorerBar)).BeginInit();
			this.SuspendLayout();
			// 
			// ProcCodesToolbarsManager
			// 
			this.ProcCodesToolbarsManager.DesignerFlags = 1;
			this.ProcCodesToolbarsManager.DockWithinContainer = this;
			this.ProcCodesToolbarsManager.ImageListSmall = this.ToolbarImageList;
			this.ProcCodesToolbarsManager.ImageSizeSmall = new System.Drawing.Size(22, 22);
			this.ProcCodesToolbarsManager.LockToolbars = true;
			this.ProcCodesToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.ProcCodesToolbarsManager.ShowFullMenusDelay = 500;
			this.ProcCodesToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
			ProcCodes_Toolbar.DockedColumn = 0;
			ProcCodes_Toolbar.DockedRow = 0;
			ProcCodes_Toolbar.IsMainMenuBar = true;
			ProcCodes_Toolbar.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ProcCodes_Toolbar.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ProcCodes_Toolbar.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ProcCodes_Toolbar.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ProcCodes_Toolbar.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
			ProcCodes_Toolbar.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ProcCodes_Toolbar.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ProcCodes_Toolbar.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Edges;
			ProcCodes_Toolbar.ShowInToolbarList = false;
			ProcCodes_Toolbar.Text = "ProcCodesToolbar";
			Post_Tool.InstanceProps.IsFirstInGroup = true;
			ProcCodes_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																								  ExpandAll_Tool,
																								  CollapseAll_Tool,
																								  Post_Tool,
																								  Deselect_Tool});
			this.ProcCodesToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
																													 ProcCodes_Toolbar});
			appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
			ExpandAll_Tool1.SharedProps.AppearancesLarge.Appearance = appearance1;
			appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
			ExpandAll_Tool1.SharedProps.AppearancesSmall.Appearance = appearance2;
			ExpandAll_Tool1.SharedProps.Caption = "Expand All";
			appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
			CollapseAll_Tool1.SharedProps.AppearancesLarge.Appearance = appearance3;
			appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
			CollapseAll_Tool1.SharedProps.AppearancesSmall.Appearance = appearance4;
			CollapseAll_Tool1.SharedProps.Caption = "Collapse All";
			appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
			Post_Tool1.SharedProps.AppearancesLarge.Appearance = appearance5;
			appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
			Post_Tool1.SharedProps.AppearancesSmall.Appearance = appearance6;
			Post_Tool1.SharedProps.Caption = "Post";
			appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
			Deselect_Tool1.SharedProps.AppearancesLarge.Appearance = appearance7;
			appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
			Deselect_Tool1.SharedProps.AppearancesSmall.Appearance = appearance8;
			Deselect_Tool1.SharedProps.Caption = "Clear Selected Procedures";
			this.ProcCodesToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
																											 ExpandAll_Tool1,
																											 CollapseAll_Tool1,
																											 Post_Tool1,
																											 Deselect_Tool1});
			this.ProcCodesToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ProcCodesToolbarsManager_ToolClick);
			// 
			// ToolbarImageList
			// 
			this.ToolbarImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.ToolbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ToolbarImageList.ImageStream")));
			this.ToolbarImageList.TransparentColor = System.Drawing.Color.Black;
			// 
			// ProcCodeList_Fill_Panel
			// 
			this.ProcCodeList_Fill_Panel.Controls.Add(this.ProcCodesExplorerBar);
			this.ProcCodeList_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.ProcCodeList_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ProcCodeList_Fill_Panel.Location = new System.Drawing.Point(0, 31);
			this.ProcCodeList_Fill_Panel.Name = "ProcCodeList_Fill_Panel";
			this.ProcCodeList_Fill_Panel.Size = new System.Drawing.Size(191, 547);
			this.ProcCodeList_Fill_Panel.TabIndex = 0;
			// 
			// ProcCodesExplorerBar
			// 
			this.ProcCodesExplorerBar.AnimationSpeed = Infragistics.Win.UltraWinExplorerBar.AnimationSpeed.Medium;
			this.ProcCodesExplorerBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ProcCodesExplorerBar.GroupSettings.AllowDrag = Infragistics.Win.DefaultableBoolean.False;
			this.ProcCodesExplorerBar.GroupSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
			this.ProcCodesExplorerBar.GroupSettings.AllowItemDrop = Infragistics.Win.DefaultableBoolean.False;
			this.ProcCodesExplorerBar.GroupSettings.ItemSort = Infragistics.Win.UltraWinExplorerBar.ItemSortType.Comparer ;
			this.ProcCodesExplorerBar.ImageListSmall = this.CodesSelectImageList;
			this.ProcCodesExplorerBar.ImageSizeLarge = new System.Drawing.Size(0, 0);
			this.ProcCodesExplorerBar.ImageSizeSmall = new System.Drawing.Size(8, 8);
			this.ProcCodesExplorerBar.ItemSettings.AllowDragCopy = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.None;
			this.ProcCodesExplorerBar.ItemSettings.AllowDragMove = Infragistics.Win.UltraWinExplorerBar.ItemDragStyle.None;
			this.ProcCodesExplorerBar.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
			appearance9.Image = 0;
			this.ProcCodesExplorerBar.ItemSettings.AppearancesSmall.Appearance = appearance9;
			this.ProcCodesExplorerBar.ItemSettings.ReserveImageSpace = Infragistics.Win.DefaultableBoolean.True;
			this.ProcCodesExplorerBar.ItemSettings.Style = Infragistics.Win.UltraWinExplorerBar.ItemStyle.Button;
			this.ProcCodesExplorerBar.Location = new System.Drawing.Point(0, 0);
			this.ProcCodesExplorerBar.Name = "ProcCodesExplorerBar";
			this.ProcCodesExplorerBar.NavigationAllowGroupReorder = false;
			this.ProcCodesExplorerBar.ShowDefaultContextMenu = false;
			this.ProcCodesExplorerBar.Size = new System.Drawing.Size(191, 547);
			this.ProcCodesExplorerBar.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.Toolbox;
			this.ProcCodesExplorerBar.TabIndex = 1;
			this.ProcCodesExplorerBar.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.ProcCodesExplorerBar_ItemClick);
			// 
			// CodesSelectImageList
			// 
			this.CodesSelectImageList.ImageSize = new System.Drawing.Size(8, 8);
			this.CodesSelectImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("CodesSelectImageList.ImageStream")));
			this.CodesSelectImageList.TransparentColor = System.Drawing.Color.Red;
			// 
			// _ProcCodeList_Toolbars_Dock_Area_Left
			// 
			this._ProcCodeList_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ProcCodeList_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
			this._ProcCodeList_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ProcCodeList_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ProcCodeList_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
			this._ProcCodeList_Toolbars_Dock_Area_Left.Name = "_ProcCodeList_Toolbars_Dock_Area_Left";
			this._ProcCodeList_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 547);
			this._ProcCodeList_Toolbars_Dock_Area_Left.ToolbarsManager = this.ProcCodesToolbarsManager;
			// 
			// _ProcCodeList_Toolbars_Dock_Area_Right
			// 
			this._ProcCodeList_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ProcCodeList_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
			this._ProcCodeList_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ProcCodeList_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ProcCodeList_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(191, 31);
			this._ProcCodeList_Toolbars_Dock_Area_Right.Name = "_ProcCodeList_Toolbars_Dock_Area_Right";
			this._ProcCodeList_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 547);
			this._ProcCodeList_Toolbars_Dock_Area_Right.ToolbarsManager = this.ProcCodesToolbarsManager;
			// 
			// _ProcCodeList_Toolbars_Dock_Area_Top
			// 
			this._ProcCodeList_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ProcCodeList_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
			this._ProcCodeList_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ProcCodeList_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ProcCodeList_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ProcCodeList_Toolbars_Dock_Area_Top.Name = "_ProcCodeList_Toolbars_Dock_Area_Top";
			this._ProcCodeList_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(191, 31);
			this._ProcCodeList_Toolbars_Dock_Area_Top.ToolbarsManager = this.ProcCodesToolbarsManager;
			// 
			// _ProcCodeList_Toolbars_Dock_Area_Bottom
			// 
			this._ProcCodeList_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ProcCodeList_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
			this._ProcCodeList_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ProcCodeList_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ProcCodeList_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 578);
			this._ProcCodeList_Toolbars_Dock_Area_Bottom.Name = "_ProcCodeList_Toolbars_Dock_Area_Bottom";
			this._ProcCodeList_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(191, 0);
			this._ProcCodeList_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ProcCodesToolbarsManager;
			// 
			// ProcCodeList
			// 
			this.Controls.Add(this.ProcCodeList_Fill_Panel);
			this.Controls.Add(this._ProcCodeList_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ProcCodeList_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ProcCodeList_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._ProcCodeList_Toolbars_Dock_Area_Bottom);
			this.Name = "ProcCodeList";
			this.Size = new System.Drawing.Size(191, 578);
			this.Load += new System.EventHandler(this.ProcCodeList_Load);
			((System.ComponentModel.ISupportInitialize)(this.ProcCodesToolbarsManager)).EndInit();
			this.ProcCodeList_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ProcCodesExplorerBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        #region ProcCodesExplorerBar_ItemClick
        /// <summary>
        /// happens whenever an item in the explorer bar is clicked.  checks the item in and out (light bulb on/off) and updates the toolbar
        /// if anything is selected, the deselect all is turned on and the post button is turned on.
        /// </summary>
        private void ProcCodesExplorerBar_ItemClick(object sender, ItemEventArgs e)
        {	
            // More and Less items are handled first and return, so clicking them never changes the
            // selection. A procedure whose ADA code equalled either key string would be handled as
            // a More/Less item here.
            switch (e.Item.Key)
            {
                    // user wants to see more items within this explorer bar group
                case MoreCodesKeyString:
                {
                    ProcGroupData groupData = (ProcGroupData)e.Item.Group.Tag;
                    if ( groupData != null )
                    {
                        groupData.ShowDontShowInChartItems();
                        e.Item.Visible = false;
                        // Only category groups have More/Less items, so this key lookup always
                        // finds the Less item.
                        e.Item.Group.Items[LessCodesKeyString].Visible = true;
                        return;
                    }
                    break;
                }
                
                // user wants to see less items within this explorer bar group
                case LessCodesKeyString:
                {
                    ProcGroupData groupData = (ProcGroupData)e.Item.Group.Tag;
                    if ( groupData != null )
                    {
                        groupData.HideDontShowInChartItems();
                        e.Item.Visible = false;
                        e.Item.Group.Items[MoreCodesKeyString].Visible = true;
                        return;
                    }
                    break;
                }
            }

            // A group whose Tag is not set ends up here after the break above, and nothing
            // happens.
            ProcGroupData explorerGroupData = (ProcGroupData)e.Item.Group.Tag;
            if ( explorerGroupData != null )
            {
                // do the toggle thing
                if ( explorerGroupData.ToggleItemSelectedState( e.Item ) )
                {
                    // Running total across all groups. It must stay equal to the sum of the
                    // per-group selected counts, because it alone decides whether Post and Clear
                    // are enabled.
                    this.m_TotalSelectedCount++;
                }
                else 
                {
                    this.m_TotalSelectedCount--;
                }

                if ( this.m_TotalSelectedCount == 0 )
                {
                    this.ProcCodesToolbarsManager.Tools["DeselectAllButton"].SharedProps.Enabled = false;
                    this.ProcCodesToolbarsManager.Tools["PostButton"].SharedProps.Enabled = false;
                }
                else
                {
                    this.ProcCodesToolbarsManager.Tools["DeselectAllButton"].SharedProps.Enabled = true;
                    this.ProcCodesToolbarsManager.Tools["PostButton"].SharedProps.Enabled = true;
                }
                // The header shows the group's selected count, e.g. three picks give "Crowns [3]",
                // and no count when none are picked.
                e.Item.Group.Text = explorerGroupData.GetGroupText();
            }
        }
        #endregion

        #region LoadProcedureCodes
        /// <summary>
        /// Loads the procedure codes into the ProcCodesExplorerBar
        /// </summary>
        private void LoadProcCodeList()
        {
            // With mnemonics on, a single '&' in item text would underline the next character and
            // make it a keyboard shortcut, hence the doubling of ampersands further down.
            this.ProcCodesExplorerBar.ItemSettings.UseMnemonics = DefaultableBoolean.True;
            this.ProcCodesToolbarsManager.Tools["DeselectAllButton"].SharedProps.Enabled = false;
            this.ProcCodesToolbarsManager.Tools["PostButton"].SharedProps.Enabled = false;
            
            // Clearing first keeps a second load from adding every group again.
            this.ProcCodesExplorerBar.Groups.Clear();
            ProcGroupData procGroupData;
            UltraExplorerBarGroup group;

            // code categories
            foreach (ProcCodeCatRecord procCodeCat in Rallato.POAssist.RallatoSysCache.CodeCategories.AllProcedureCategories)
            {
                group = this.ProcCodesExplorerBar.Groups.Add(procCodeCat.DefId.ToString(), procCodeCat.Description);
                procGroupData = new ProcGroupData(group.Text);
                group.Tag = procGroupData;
            }


            int categoryIndex;
            UltraExplorerBarItem item;
            string Description;

            // add a group to the explorer bar for all procedure codes that are chart entered.
            string strMultiCodeName = Rallato.Strings.StringMgr.RallatoGetString(Rallato.Strings.StringMgr.Module.PathBook, "MultiCodesCategoryText");
            // "998" and "999" are compared as literal keys below, both when filling the groups and
            // when deciding which groups get More/Less items.
            group = this.ProcCodesExplorerBar.Groups.Add("999", strMultiCodeName);
            procGroupData = new ProcGroupData(group.Text);
            group.Tag = procGroupData;

            // add a group to the explorer bar for all diagnostic codes
            if (Rallato.POAssist.RallatoSysCache.Practice.BusinessRegion == Rallato.POAssist.EBusinessRuleRegion.USA)
            {
                string strDiagName = Rallato.Strings.StringMgr.RallatoGetString(Rallato.Strings.StringMgr.Module.PathBook, "DiagnosticCodesCategoryText");
                group = this.ProcCodesExplorerBar.Groups.Add("998", strDiagName);
                procGroupData = new ProcGroupData(group.Text);
                group.Tag = procGroupData;
            }

            // put the procedure codes in their groups
            // where the category is what it should be and their diagnosis code is 0.
            // or the category is cooresponding with the diagnosis code group
            foreach (ProcedureCodeRecord procedur in Rallato.POAssist.RallatoSysCache.ProcedureCodes.AllSortedByADA)
            {
                if (procedur.DiagnosisCode == 0)
                {
                    // Matches the group keys built from DefId above, so Category must hold a
                    // category DefId. A category with no group gives -1 and the code is skipped.
                    categoryIndex = this.ProcCodesExplorerBar.Groups.IndexOf(procedur.Category.ToString());
                }
                else
                {
                    // Any nonzero diagnosis code goes to the "998" group. Outside the USA region
                    // that group is never added, so IndexOf returns -1 and the code is left out of
                    // the list.
                    categoryIndex = this.ProcCodesExplorerBar.Groups.IndexOf("998");
                }

                if (categoryIndex != -1)
                {
                    group = this.ProcCodesExplorerBar.Groups[categoryIndex];
                    procGroupData = (ProcGroupData)group.Tag;
                    // The item key is the ADA code. Selection lookups in ProcGroupData use it, and
                    // the Post button sends it to the host.
                    item = new UltraExplorerBarItem(procedur.ADACode);
                    item.ToolTipText = procedur.ADACode + "  " + procedur.Description;
                    Description = procedur.Description;

                    // IMPORTANT NOTE 
                    // The following code scans the description for ampersands and will double up the ampersands if found, since
                    // the ampersand in the text means the symbol that is under it will be underlined.  According to the Infragistics
                    // folks, the items with the ampersand + character will auto-click based on the keyboard shortcut.  Since we don't
                    // want that, we need to double up the ampersands
                  
                    Description = Description.Replace("&", "&&");

                    // The single tab is what ExplorerBarItemDrawFilter splits on to draw the code
                    // and description as two columns. A description that itself holds a tab gives
                    // more than two parts, and that item gets the default drawing.
                    item.Text = procedur.ADACode + "" + "\t" + Description;

                    // a little container management for the toggle thing... you don't want it any other way!
                    ProcCodeData procCodeData = new ProcCodeData();
                    procCodeData.m_Checked = false;

                    // set it up with its count place holder
                    item.Tag = procCodeData;

                    // some initial visibility
                    if ((group.Key == "999") || (group.Key == "998"))
                    {
                        item.Visible = true;
                    }
                    else
                    {
                        // In category groups, codes with ChartShow 0 start hidden until More is
                        // clicked; the two special groups show every code they hold.
                        item.Visible = procedur.ChartShow != 0;
                    }
                    // light bulb off
                    item.Settings.AppearancesSmall.Appearance.Image = 0;

                    // the "do not show in chart" list
                    // don't show in the chart group if chartshow is 0.
                    if (procedur.ChartShow == 0)
                    {
                        // Collected here so that More and Less can show or hide these items as a
                        // set. This happens before the "999" filter below, but that group never
                        // gets More/Less items.
                        procGroupData.AddToDontShowInChart(item);
                    }
                    // only multi-code enabled procedures go into the multi-code group
                    if (group.Key != "999" || procedur.MultiCodeEnabled)
                    {
                        group.Items.Add(item);
                    }
                }
            }
            // now, finally, because I want the more thing to be at the bottom
            // add a more item to each group
            foreach (UltraExplorerBarGroup oneGroup in this.ProcCodesExplorerBar.Groups)
            {
                // Every group starts collapsed.
                oneGroup.Expanded = false;
                // don't add a "more" item to this group.  This is a special group.
                if (oneGroup.Key != "999" && oneGroup.Key != "998")
                {
                    // but do add a "more item" to any other group.
                    UltraExplorerBarItem more = oneGroup.Items.Add(MoreCodesKeyString, StringManager.GetString("MoreCodesItemText"));
                    more.Settings.Style = ItemStyle.Button;

                    // Less starts hidden, so exactly one of More/Less shows at a time; ItemClick
                    // swaps them. Both are added after the codes, and ItemComparer also keeps them
                    // sorted last.
                    UltraExplorerBarItem less = oneGroup.Items.Add(LessCodesKeyString, StringManager.GetString("LessCodesItemText"));
                    less.Visible = false;
                    less.Settings.Style = ItemStyle.Button;
                }
            }
        }
        #endregion

		#region class ExplorerBarItemDrawFilter
		/// <summary>
		/// This class serves to filter the drawing of the UltraExplorerItems
		/// because the Infragistics controls cannot do it correctly for 
		/// our purposes.
		/// </summary>
		public class ExplorerBarItemDrawFilter : IUIElementDrawFilter
		{
			#region GetPhasesToFilter
			/// <summary>
			/// The exact type comparison means only ItemTextAreaUIElement itself is filtered, not a
			/// type derived from it. Every other element draws normally.
			/// </summary>
			public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
			{
				// is it an item text area?
				if( drawParams.Element.GetType() == typeof(ItemTextAreaUIElement) )
				{
					return DrawPhase.BeforeDrawElement;
				}
				else
				{
					return DrawPhase.None;
				}
			}
			#endregion 
			#region DrawElement
			public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
			{
				if( drawParams.Element.GetType() == typeof(ItemTextAreaUIElement) )
				{
					ItemTextAreaUIElement actualElement = ((ItemTextAreaUIElement)drawParams.Element);
                    string text = actualElement.Item.Text;
					string textCopy = text;

					string[] SplitString = textCopy.Split('\t');

					// let the default drawing happen unless the text is a code and a description
					if( SplitString.Length != 2 )
					{
						// More/Less items, and any text without exactly one tab, fall back to the
						// control's own drawing.
						return false;
					}
							
					// first figure out the right indentation
					SizeF indentation;
					// The code column is as wide as this fixed sample text in the current font, so
					// codes up to that width line up and descriptions start in one column.
					indentation = drawParams.Graphics.MeasureString( "D00000  ", drawParams.Font);
					float leftIndentation = indentation.Width;

					RectangleF DisplayItemTextRectangle;
					DisplayItemTextRectangle = (RectangleF)drawParams.Element.RectInsideBorders;
					
					AppearanceData appData = new AppearanceData();
					AppearancePropFlags requestFlags = AppearancePropFlags.ForeColor;
					actualElement.Item.ResolveAppearance( ref appData, ref requestFlags );
					SolidBrush forecolorBrush = new SolidBrush(appData.ForeColor);

					// undo the doubled ampersands of the description
					string	sTemp = SplitString[1];
					// DrawString has no mnemonic handling, so a doubled '&' would be drawn twice.
					sTemp = sTemp.Replace("&&", "&");

					// test if the first part of the split string is too long for the indention
					if (drawParams.Graphics.MeasureString(SplitString[0], drawParams.Font).Width > leftIndentation)
					{
						// if so, just show it in one big long string
						textCopy = SplitString[0] + "  " + sTemp;
						drawParams.Graphics.DrawString(textCopy, drawParams.Font, forecolorBrush, DisplayItemTextRectangle.Location);
					}
					else
					{	
						// and really draw the first part of the string
						RectangleF CodeRectangle = new RectangleF(DisplayItemTextRectangle.Left,DisplayItemTextRectangle.Y,leftIndentation,DisplayItemTextRectangle.Height);
						drawParams.Graphics.DrawString(SplitString[0], drawParams.Font, forecolorBrush, CodeRectangle.Location);

						// and this is the description
						CodeRectangle.X += leftIndentation + 1;
						CodeRectangle.Width = DisplayItemTextRectangle.Width - (leftIndentation+1);
						drawParams.Graphics.DrawString(sTemp, drawParams.Font, forecolorBrush, CodeRectangle.Location);
					}
					return true;  // don't "draw other" or "draw self" at all
				}
				else
				{
					return false;
				}
			}
			#endregion
		}
		#endregion
		#region class ItemComparer
		/// <summary>
		/// Both arguments must be UltraExplorerBarItem. More/Less items sort after every code. When
		/// both are More/Less the result is 1 either way, but only one of them is visible at a
		/// time. Other items compare case-insensitively on the full text, which starts with the
		/// code, so they sort by code first.
		/// </summary>
		public class ItemComparer : System.Collections.IComparer
		{
            // this is the comparer for ItemSortType.Comparer mode
            public int Compare(object obj1, object obj2)
            {
                UltraExplorerBarItem item1 = obj1 as UltraExplorerBarItem;
                UltraExplorerBarItem item2 = obj2 as UltraExplorerBarItem;

				// special cases for "more" and "less" items
				if ((item1.Key == MoreCodesKeyString) || (item1.Key == LessCodesKeyString))
				{
					return 1;
				}
				if ((item2.Key == MoreCodesKeyString) || (item2.Key == LessCodesKeyString))
				{
					return -1;
				}

				// otherwise, sort by the regular sort routine.
				return String.Compare(item1.Text, item2.Text, true);
			}

        }

		#endregion

		#region private class ProcCodeData
		/// <summary>
        /// holds the checked state of an item
		/// </summary>
		private class ProcCodeData
		{
			// data
			public bool m_Checked;
		}
		#endregion

        #region class RallatoUltraExplorerBarItemCollection
        /// <summary>
        /// basically a hashed collection of explorer bar items that you can make enumerators for.
        /// </summary>
        public class RallatoUltraExplorerBarItemCollection : System.Collections.Specialized.NameObjectCollectionBase
		{
			public RallatoUltraExplorerBarItemCollection()
			{}

			#region class RallatoUltraExplorerBarItemCollectionEnumerator
			/// <summary>
			/// foreach accepts this type because it has MoveNext and Current. Changes to the
			/// collection while looping are not detected; the index just moves past them.
			/// </summary>
			public class RallatoUltraExplorerBarItemCollectionEnumerator
			{
				private int m_nIndex;
				private RallatoUltraExplorerBarItemCollection m_collection;
				public RallatoUltraExplorerBarItemCollectionEnumerator(RallatoUltraExplorerBarItemCollection coll)
				{
					m_collection = coll;
					m_nIndex = -1;
				}

				public bool MoveNext() {
					m_nIndex++;
					return ( m_nIndex < m_collection.Count);
				}

				public UltraExplorerBarItem Current {
					get 
					{
						return (UltraExplorerBarItem)m_collection[m_nIndex];
					}
				}
			}
			#endregion

			#region Indexer properties

			public UltraExplorerBarItem this[string key]
			{
				// BaseGet returns null for a key that is absent. ToggleItemSelectedState relies on
				// this to tell a new selection from a repeat click. NameObjectCollectionBase
				// compares keys without regard to case by default.
				get { return (UltraExplorerBarItem)this.BaseGet(key); }
				set { this.BaseSet(key, value); }
			}

			public UltraExplorerBarItem this[int index]
			{
				get { return (UltraExplorerBarItem)this.BaseGet(index); }
				set { this.BaseSet(index, value); }
			}

			public bool HasKeys
			{
				get {return base.BaseHasKeys();}
			}

			public void Add(UltraExplorerBarItem value)
			{
				// BaseAdd accepts a key that is already present and stores a second entry under
				// it.
				this.BaseAdd(value.Key, value);
			}

			public void Remove(string key)
			{
				this.BaseRemove(key);
			}

			public void Remove(int index)
			{
				this.BaseRemoveAt(index);
			}

			public void Clear()
			{
				this.BaseClear();
			}

			#endregion

			public RallatoUltraExplorerBarItemCollectionEnumerator GetEnumerator()
			{
				return new RallatoUltraExplorerBarItemCollectionEnumerator(this);
			}
		}
		#endregion

		#region private class ProcGroupData
		/// <summary>
        /// a class created to ascribe data to the whole procgroup thing
		/// </summary>
		private class ProcGroupData
		{
			/// <summary>
			/// keeps track of the items that are selected in this category
			/// </summary>
			private RallatoUltraExplorerBarItemCollection m_Selected;
			private RallatoUltraExplorerBarItemCollection m_DontShowInChart;
			private string m_GroupText;


			public ProcGroupData( string GroupText )
			{
				m_GroupText = GroupText;
				m_Selected = new RallatoUltraExplorerBarItemCollection();
				m_DontShowInChart = new RallatoUltraExplorerBarItemCollection();
			}


			
			#region ToggleItemSelectedState, SelectedItems
			/// <summary>
			/// the items that are selected in this group
			/// </summary>
			internal RallatoUltraExplorerBarItemCollection SelectedItems
			{
				get
				{ 
					return this.m_Selected;
				}
			}

			/// <summary>
			/// toggles the item to light bulb on or off and sets up the m_Selected collection
			/// </summary>
			/// <param name="item">Item whose state needs toggling</param>
			/// <returns>true if the item was checked.  false if the item is n longer checked.</returns>
			internal bool ToggleItemSelectedState( UltraExplorerBarItem item )
			{
				((ProcCodeData)item.Tag).m_Checked = !(((ProcCodeData)item.Tag).m_Checked);

                // quick check to see if it is in the collection already or not
				// find by the key only because we shouldn't be using any other info from the item (other than the checked state) because
				// explorer items are just there for clicking.
                UltraExplorerBarItem foo = this.m_Selected[item.Key];

                // Membership in m_Selected, not m_Checked, decides the return value and the image.
                if (foo == null)
                {
                    this.m_Selected.Add(item);
					item.Settings.AppearancesSmall.Appearance.Image = 1; // light bulb on
                    return true;
                }
                else
                {
                    this.m_Selected.Remove(item.Key);
					item.Settings.AppearancesSmall.Appearance.Image = 0; // light bulb off
                    return false;
                }
			}
            #endregion

			/// <summary>
			/// clears out the m_Selected collection and sets all items' m_Checked flag to false
			/// </summary>
			internal void DeSelectAll()
			{
				foreach( UltraExplorerBarItem item in this.m_Selected )
				{
					item.Settings.AppearancesSmall.Appearance.Image = 0; // light bulb off
					((ProcCodeData)item.Tag).m_Checked = false;
				}
				// Cleared only after the loop, since removing entries while enumerating would
				// shift the index and skip items.
				this.m_Selected.Clear();
			}

			/// <summary>
			/// gets count of selected items in this group
			/// </summary>
			/// <returns>number of items selected in this group.  0 = none.</returns>
			public int GetSelectedCount()
			{
				return this.m_Selected.Count;
			}

			/// <summary>
			/// gets item's group text with the selected items.  Example: "Category [3]" if 3 selected.
			/// </summary>
			internal string GetGroupText()
			{
                if (this.m_Selected.Count == 0)
                {
                    return m_GroupText;
                }
                else
                {
                    return m_GroupText + " [" + this.m_Selected.Count.ToString() + "]";
                }
			}

			/// <summary>
			/// adds an item to the dontShowInChart collection
			/// </summary>
			/// <param name="item">item to add</param>
			internal void AddToDontShowInChart(UltraExplorerBarItem item)
			{
				this.m_DontShowInChart.Add(item);
			}

			/// <summary>
			/// this is the less button behavior
			/// </summary>
			internal void HideDontShowInChartItems()
			{
				foreach(UltraExplorerBarItem item in this.m_DontShowInChart)
				{
					item.Visible = false;
				}
			}

			/// <summary>
			/// this is the more button behavior
			/// </summary>
			internal void ShowDontShowInChartItems()
			{
				foreach(UltraExplorerBarItem item in this.m_DontShowInChart)
				{
					item.Visible = true;
				}
			}
		}
		#endregion

		#region ProcCodesToolbarsManager_ToolClick
        /// <summary>
        /// calls the expand all, collapse all, post, or deselec all logic depending on the button pressed
        /// </summary>
        private void ProcCodesToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch(e.Tool.Key)
            {
                case "ExpandAllButton":    // expand all
                {
                    foreach (UltraExplorerBarGroup tempGroup in this.ProcCodesExplorerBar.Groups)
                    {
                        tempGroup.Expanded = true;
                    }
                    break;
                }
                case "CollapseAllButton":   // collapse all
                {
                    foreach (UltraExplorerBarGroup tempGroup in this.ProcCodesExplorerBar.Groups)
                    {
                        tempGroup.Expanded = false;
                    }
                    break;
                }
                case "PostButton":          // post
                {
                    // let's call the event and send h(is|er) a list of all the records
                    if (this.ProcessProceduresEvent != null)
                    {
                        // make an aggregate of all the procedures selected
                        ArrayList allitemstoreturn = new ArrayList();
                        // Codes go out in group order, and within a group in the order they were
                        // picked, since the collection keeps insertion order.
                        foreach (UltraExplorerBarGroup tempGroup in this.ProcCodesExplorerBar.Groups)
                        {
                            // Every group added in LoadProcCodeList carries a ProcGroupData tag;
                            // this cast depends on that.
                            ProcGroupData groupData = (ProcGroupData)tempGroup.Tag;
                            foreach (UltraExplorerBarItem item in groupData.SelectedItems)
                            {
                                allitemstoreturn.Add(item.Key);
                            }
                        }
                        ProcessProceduresEvent(sender, (string[])allitemstoreturn.ToArray(typeof(string)));
                    }

                    // The selection is cleared after Post even when no handler is subscribed.
                    DeselectAll();
                    break;
				}
                case "DeselectAllButton":   // deselcet all
                {
                    DeselectAll();
                    break;
				}
			}
		}

		#endregion

		#region DeselectAll
		/// <summary>
		/// deselects the items of every group and disables the post and deselect buttons
		/// </summary>
		public void DeselectAll()
		{
			foreach (UltraExplorerBarGroup tempGroup in this.ProcCodesExplorerBar.Groups )
			{
				ProcGroupData groupData = (ProcGroupData)tempGroup.Tag;
				groupData.DeSelectAll();
				tempGroup.Text = groupData.GetGroupText();
			}
			// Brings the running count back in line with the now empty groups, so the next click
			// counts from zero.
			this.m_TotalSelectedCount = 0;
			this.ProcCodesToolbarsManager.Tools["DeselectAllButton"].SharedProps.Enabled = false;
			this.ProcCodesToolbarsManager.Tools["PostButton"].SharedProps.Enabled = false;
		}
		#endregion

		#region ProcCodeList_Load, procedure codes count, selected count, 
		/// <summary>
		/// does the loading of the procedures
		/// </summary>
		private void ProcCodeList_Load(object sender, EventArgs e)
		{
			// at design time, make sure the thing doesn't get all crazy
			if(!this.DesignMode)
			{
				// Skipped in the designer so that the system cache is not read at design time.
				LoadProcCodeList();		//This will be called to populate all of the associated 
										//controls with the associated data
			}
		}

		/// <summary>
		/// gets the number of selected procedure codes over all groups
		/// </summary>
		public int ProcedureCodesCount
		{
			get
			{
				int count = 0;
				foreach (UltraExplorerBarGroup tempGroup in this.ProcCodesExplorerBar.Groups )
				{
					ProcGroupData groupData = (ProcGroupData)tempGroup.Tag;
					count += groupData.GetSelectedCount();
				}
				return count;
			}
		}
		#endregion

        /// <summary>
        /// Updated only by ItemClick and DeselectAll. ProcedureCodesCount recounts from the groups
        /// instead of reading this.
        /// </summary>
        private int m_TotalSelectedCount;

    }
}
