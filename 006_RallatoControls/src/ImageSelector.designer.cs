namespace Rallato.Controls
{
	partial class ImageSelector
	{
		#region Component Designer generated code

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.Misc.UltraDropDownButton m_ParentButton;
		private System.Windows.Forms.Panel ImageSelector_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImageSelector_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImageSelector_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImageSelector_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImageSelector_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ImagesToolbarsManager;
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar1");
			this.ImagesToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.ImageSelector_Fill_Panel = new System.Windows.Forms.Panel();
			this._ImageSelector_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ImageSelector_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ImageSelector_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._ImageSelector_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.ImagesToolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// ImagesToolbarsManager
			// 
			appearance1.BackColor = System.Drawing.Color.White;
			this.ImagesToolbarsManager.Appearance = appearance1;
			this.ImagesToolbarsManager.DesignerFlags = 0;
			this.ImagesToolbarsManager.DockWithinContainer = this;
			this.ImagesToolbarsManager.ImageSizeSmall = new System.Drawing.Size(22, 22);
            this.ImagesToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
			this.ImagesToolbarsManager.ShowFullMenusDelay = 500;
			ultraToolbar4.DockedColumn = 0;
			ultraToolbar4.DockedRow = 0;
			ultraToolbar4.IsMainMenuBar = true;
			ultraToolbar4.Settings.ToolSpacing = 2;
			ultraToolbar4.Text = "MainToolbar";
			this.ImagesToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar4});
			this.ImagesToolbarsManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this.ImagesToolbarsManager.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			this.ImagesToolbarsManager.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			this.ImagesToolbarsManager.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			this.ImagesToolbarsManager.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
			this.ImagesToolbarsManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			this.ImagesToolbarsManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			this.ImagesToolbarsManager.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Edge;
			this.ImagesToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ImagesToolbarsManager_ToolClick);
			// 
			// ImageSelector_Fill_Panel
			// 
			this.ImageSelector_Fill_Panel.BackColor = System.Drawing.Color.White;
			this.ImageSelector_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.ImageSelector_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ImageSelector_Fill_Panel.Location = new System.Drawing.Point(0, 18);
			this.ImageSelector_Fill_Panel.Name = "ImageSelector_Fill_Panel";
			this.ImageSelector_Fill_Panel.Size = new System.Drawing.Size(476, 294);
			this.ImageSelector_Fill_Panel.TabIndex = 0;
			// 
			// _ImageSelector_Toolbars_Dock_Area_Left
			// 
			this._ImageSelector_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ImageSelector_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._ImageSelector_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._ImageSelector_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ImageSelector_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 18);
			this._ImageSelector_Toolbars_Dock_Area_Left.Name = "_ImageSelector_Toolbars_Dock_Area_Left";
			this._ImageSelector_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 294);
			this._ImageSelector_Toolbars_Dock_Area_Left.ToolbarsManager = this.ImagesToolbarsManager;
			// 
			// _ImageSelector_Toolbars_Dock_Area_Right
			// 
			this._ImageSelector_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ImageSelector_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._ImageSelector_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._ImageSelector_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ImageSelector_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(476, 18);
			this._ImageSelector_Toolbars_Dock_Area_Right.Name = "_ImageSelector_Toolbars_Dock_Area_Right";
			this._ImageSelector_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 294);
			this._ImageSelector_Toolbars_Dock_Area_Right.ToolbarsManager = this.ImagesToolbarsManager;
			// 
			// _ImageSelector_Toolbars_Dock_Area_Top
			// 
			this._ImageSelector_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ImageSelector_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._ImageSelector_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._ImageSelector_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ImageSelector_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._ImageSelector_Toolbars_Dock_Area_Top.Name = "_ImageSelector_Toolbars_Dock_Area_Top";
			this._ImageSelector_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(476, 18);
			this._ImageSelector_Toolbars_Dock_Area_Top.ToolbarsManager = this.ImagesToolbarsManager;
			// 
			// _ImageSelector_Toolbars_Dock_Area_Bottom
			// 
			this._ImageSelector_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._ImageSelector_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._ImageSelector_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._ImageSelector_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._ImageSelector_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 312);
			this._ImageSelector_Toolbars_Dock_Area_Bottom.Name = "_ImageSelector_Toolbars_Dock_Area_Bottom";
			this._ImageSelector_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(476, 0);
			this._ImageSelector_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ImagesToolbarsManager;
			// 
			// ImageSelector
			// 
			this.Controls.Add(this.ImageSelector_Fill_Panel);
			this.Controls.Add(this._ImageSelector_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._ImageSelector_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._ImageSelector_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._ImageSelector_Toolbars_Dock_Area_Bottom);
			this.Name = "ImageSelector";
			this.Size = new System.Drawing.Size(476, 312);
			((System.ComponentModel.ISupportInitialize)(this.ImagesToolbarsManager)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
