/*
 * A modal dialog that adds or edits one procedure button's settings: the code it uses (procedure
 * or diagnostic), its tooltip source, and its face (an image or the code text in a chosen font).
 * The constructor keeps the parent setup dialog and the ProcButtonInfo, and clamps the image
 * index. Load builds the drop-down code trees and the image selector, then copies the info into
 * the controls. OK checks the typed code against the procedure code cache and the parent's
 * ToolExists, then writes the choices into that same ProcButtonInfo. New or edited images go into
 * the parent's ImageList, and m_ImageIndex records which entry this button uses.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using Rallato.Strings;
using Rallato.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;

namespace Rallato.Controls.ProcButtons
{
	/// <summary>
	/// Summary description for AddEditProcBtn.
	/// </summary>
	public class AddEditProcBtn : System.Windows.Forms.Form
	{
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private System.Windows.Forms.RadioButton UseProcDescRadioBtn;
		private System.Windows.Forms.RadioButton UseCustomTextRadioBtn;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor CustomTextEditBox;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
		private System.Windows.Forms.RadioButton ProcRadioButton;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor ProcEditBox;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor DiagEditBox;
		private Infragistics.Win.Misc.UltraGroupBox SelectButtonImageGroupBox;
		private Infragistics.Win.Misc.UltraButton OKButton;
		private System.Windows.Forms.RadioButton DiagRadioButton;
		private Infragistics.Win.Misc.UltraButton CancelBtn;
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ImageSelectButtonToolbarsManager;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraFontNameEditor FontNameCombo;
		
		private System.Windows.Forms.RadioButton ImageFaceRadioButton;
		private System.Windows.Forms.RadioButton UseCodeRadioButton;
	
		/// <summary>
		/// The button being edited. Only OKButton_Click writes to it, so cancelling leaves the
		/// object unchanged.
		/// </summary>
		private ProcButtonInfo m_EditButtonInfo;
		/// <summary>
		/// -1 means no usable image; any other value is an index into m_ParentDlg.ImageList.
		/// </summary>
		private int m_ImageIndex;	// used to hold the index of the image that the button is using
		/// <summary>
		/// Created in Load rather than the constructor; it fills the "ChooseImage" popup and raises
		/// ImageSelected when the user picks an image.
		/// </summary>
		private ImageSelector m_ImageSelector;

		/// <summary>
		/// Provides the shared ImageList and the ToolExists duplicate check that OK relies on.
		/// </summary>
		private ProcButtonsSetup m_ParentDlg;
		private Infragistics.Win.Misc.UltraDropDownButton ImageSelectButton;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AddEditProcBtn_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AddEditProcBtn_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AddEditProcBtn_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AddEditProcBtn_Toolbars_Dock_Area_Bottom;


		// constructor - public, takes an existing ProcButtonInfo and edits it
		public AddEditProcBtn(ProcButtonsSetup PBSetupDialog, ProcButtonInfo EditBtnInfo)
		{
			InitializeComponent();

			m_ParentDlg = PBSetupDialog;
			// A null argument means a new button, so a default ProcButtonInfo is edited instead.
			if (EditBtnInfo == null)
			{
				m_EditButtonInfo = new ProcButtonInfo();
			}
			else
			{
				m_EditButtonInfo = EditBtnInfo;
			}

			m_ImageIndex = m_EditButtonInfo.ImageIndex;
			// Any stored index outside the list, e.g. 12 when the list holds 10 images, becomes
			// -1, so Load shows no image and disables Edit Image.
			if (m_ImageIndex < 0 || m_ImageIndex >= m_ParentDlg.ImageList.Count)
				m_ImageIndex = -1;

            if ( Rallato.POAssist.RallatoSysCache.Practice.BusinessRegion!= Rallato.POAssist.EBusinessRuleRegion.USCanada )
            {
                // if we're not in the U.S../Canada, then diagnostic codes are not allowed
                this.DiagEditBox.Visible = false;
                this.DiagRadioButton.Visible = false;
            }
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns the toolbars manager, which was constructed with this container.
			if (disposing && components != null)
			{
				this.components.Dispose();
			}
			
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinEditors.DropDownEditorButton dropDownEditorButton1 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton("SelectProcButton");
            Infragistics.Win.UltraWinEditors.DropDownEditorButton dropDownEditorButton3 = new Infragistics.Win.UltraWinEditors.DropDownEditorButton("SelectDiagButton");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance("ImageSelectButton");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ImagePopupMenuTool");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Image...");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditImageMenuItem");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool1 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("ChooseImage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditImageMenuItem");
            Infragistics.Win.UltraWinToolbars.PopupControlContainerTool popupControlContainerTool2 = new Infragistics.Win.UltraWinToolbars.PopupControlContainerTool("ChooseImage");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Image...");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.CustomTextEditBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.UseProcDescRadioBtn = new System.Windows.Forms.RadioButton();
            this.UseCustomTextRadioBtn = new System.Windows.Forms.RadioButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ProcEditBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ProcRadioButton = new System.Windows.Forms.RadioButton();
            this.DiagEditBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.DiagRadioButton = new System.Windows.Forms.RadioButton();
            this.SelectButtonImageGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
            this.ImageSelectButton = new Infragistics.Win.Misc.UltraDropDownButton();
            this.ImageSelectButtonToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.ImageFaceRadioButton = new System.Windows.Forms.RadioButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.FontNameCombo = new Infragistics.Win.UltraWinEditors.UltraFontNameEditor();
            this.UseCodeRadioButton = new System.Windows.Forms.RadioButton();
            this.OKButton = new Infragistics.Win.Misc.UltraButton();
            this.CancelBtn = new Infragistics.Win.Misc.UltraButton();
            this._AddEditProcBtn_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AddEditProcBtn_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AddEditProcBtn_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AddEditProcBtn_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CustomTextEditBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProcEditBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DiagEditBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectButtonImageGroupBox)).BeginInit();
            this.SelectButtonImageGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageSelectButtonToolbarsManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FontNameCombo)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.CustomTextEditBox);
            this.ultraGroupBox1.Controls.Add(this.UseProcDescRadioBtn);
            this.ultraGroupBox1.Controls.Add(this.UseCustomTextRadioBtn);
            this.ultraGroupBox1.Location = new System.Drawing.Point(168, 8);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(208, 128);
            this.ultraGroupBox1.TabIndex = 1;
            this.ultraGroupBox1.Text = "Select Tooltip Text";
            // 
            // CustomTextEditBox
            // 
            this.CustomTextEditBox.Enabled = false;
            this.CustomTextEditBox.Location = new System.Drawing.Point(24, 88);
            this.CustomTextEditBox.MaxLength = 30;
            this.CustomTextEditBox.Name = "CustomTextEditBox";
            this.CustomTextEditBox.Size = new System.Drawing.Size(176, 21);
            this.CustomTextEditBox.TabIndex = 2;
            // 
            // UseProcDescRadioBtn
            // 
            this.UseProcDescRadioBtn.Checked = true;
            this.UseProcDescRadioBtn.Location = new System.Drawing.Point(8, 24);
            this.UseProcDescRadioBtn.Name = "UseProcDescRadioBtn";
            this.UseProcDescRadioBtn.Size = new System.Drawing.Size(160, 24);
            this.UseProcDescRadioBtn.TabIndex = 0;
            this.UseProcDescRadioBtn.TabStop = true;
            this.UseProcDescRadioBtn.Text = "Use Procedure Description";
            this.UseProcDescRadioBtn.CheckedChanged += new System.EventHandler(this.UseProcDescRadioBtn_CheckedChanged);
            // 
            // UseCustomTextRadioBtn
            // 
            this.UseCustomTextRadioBtn.Location = new System.Drawing.Point(8, 64);
            this.UseCustomTextRadioBtn.Name = "UseCustomTextRadioBtn";
            this.UseCustomTextRadioBtn.Size = new System.Drawing.Size(152, 24);
            this.UseCustomTextRadioBtn.TabIndex = 1;
            this.UseCustomTextRadioBtn.Text = "Use Custom Text";
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.ProcEditBox);
            this.ultraGroupBox2.Controls.Add(this.ProcRadioButton);
            this.ultraGroupBox2.Controls.Add(this.DiagEditBox);
            this.ultraGroupBox2.Controls.Add(this.DiagRadioButton);
            this.ultraGroupBox2.Location = new System.Drawing.Point(8, 8);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(152, 128);
            this.ultraGroupBox2.TabIndex = 0;
            this.ultraGroupBox2.Text = "Select Code";
            // 
            // ProcEditBox
            // 
            dropDownEditorButton1.Key = "SelectProcButton";
            this.ProcEditBox.ButtonsRight.Add(dropDownEditorButton1);
            this.ProcEditBox.Location = new System.Drawing.Point(24, 40);
            this.ProcEditBox.Name = "ProcEditBox";
            this.ProcEditBox.Size = new System.Drawing.Size(100, 21);
            this.ProcEditBox.TabIndex = 2;
            this.ProcEditBox.AfterEditorButtonCloseUp += new Infragistics.Win.UltraWinEditors.EditorButtonEventHandler(this.ProcEditBox_AfterEditorButtonCloseUp);
            this.ProcEditBox.BeforeEditorButtonDropDown += new Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventHandler(this.EditBox_BeforeEditorButtonDropDown);
            // 
            // ProcRadioButton
            // 
            this.ProcRadioButton.Checked = true;
            this.ProcRadioButton.Location = new System.Drawing.Point(8, 16);
            this.ProcRadioButton.Name = "ProcRadioButton";
            this.ProcRadioButton.Size = new System.Drawing.Size(104, 24);
            this.ProcRadioButton.TabIndex = 0;
            this.ProcRadioButton.TabStop = true;
            this.ProcRadioButton.Text = "Procedure:";
            this.ProcRadioButton.CheckedChanged += new System.EventHandler(this.ProcRadioButton_CheckedChanged);
            // 
            // DiagEditBox
            // 
            dropDownEditorButton3.Key = "SelectDiagButton";
            this.DiagEditBox.ButtonsRight.Add(dropDownEditorButton3);
            this.DiagEditBox.Enabled = false;
            this.DiagEditBox.Location = new System.Drawing.Point(24, 88);
            this.DiagEditBox.Name = "DiagEditBox";
            this.DiagEditBox.Size = new System.Drawing.Size(100, 21);
            this.DiagEditBox.TabIndex = 3;
            this.DiagEditBox.BeforeEditorButtonDropDown += new Infragistics.Win.UltraWinEditors.BeforeEditorButtonDropDownEventHandler(this.EditBox_BeforeEditorButtonDropDown);
            // 
            // DiagRadioButton
            // 
            this.DiagRadioButton.Location = new System.Drawing.Point(8, 64);
            this.DiagRadioButton.Name = "DiagRadioButton";
            this.DiagRadioButton.Size = new System.Drawing.Size(128, 24);
            this.DiagRadioButton.TabIndex = 1;
            this.DiagRadioButton.Text = "Dental Diagnostic:";
            this.DiagRadioButton.CheckedChanged += new System.EventHandler(this.DiagRadioButton_CheckedChanged);
            // 
            // SelectButtonImageGroupBox
            // 
            this.SelectButtonImageGroupBox.Controls.Add(this.ImageSelectButton);
            this.SelectButtonImageGroupBox.Controls.Add(this.ImageFaceRadioButton);
            this.SelectButtonImageGroupBox.Controls.Add(this.ultraLabel1);
            this.SelectButtonImageGroupBox.Controls.Add(this.FontNameCombo);
            this.SelectButtonImageGroupBox.Controls.Add(this.UseCodeRadioButton);
            this.SelectButtonImageGroupBox.Location = new System.Drawing.Point(8, 144);
            this.SelectButtonImageGroupBox.Name = "SelectButtonImageGroupBox";
            this.SelectButtonImageGroupBox.Size = new System.Drawing.Size(368, 96);
            this.SelectButtonImageGroupBox.TabIndex = 2;
            this.SelectButtonImageGroupBox.Text = "Select Button Face";
            // 
            // ImageSelectButton
            // 
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.ImageSelectButton.Appearance = appearance1;
            this.ImageSelectButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.ImageSelectButton.ImageSize = new System.Drawing.Size(26, 26);
            this.ImageSelectButton.Location = new System.Drawing.Point(40, 48);
            this.ImageSelectButton.Name = "ImageSelectButton";
            this.ImageSelectButton.PopupItemKey = "ImagePopupMenuTool";
            this.ImageSelectButton.PopupItemProvider = this.ImageSelectButtonToolbarsManager;
            this.ImageSelectButton.Size = new System.Drawing.Size(56, 40);
            this.ImageSelectButton.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
            this.ImageSelectButton.TabIndex = 1;
            this.ImageSelectButton.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // ImageSelectButtonToolbarsManager
            // 
            this.ImageSelectButtonToolbarsManager.DesignerFlags = 1;
            this.ImageSelectButtonToolbarsManager.DockWithinContainer = this;
            this.ImageSelectButtonToolbarsManager.ShowFullMenusDelay = 500;
            popupMenuTool1.SharedProps.Caption = "ImagePopupMenuTool";
            popupMenuTool1.SharedProps.CustomizerCaption = "ImageSelectButton Popup Menu";
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool3,
            popupControlContainerTool1});
            buttonTool7.SharedProps.Caption = "Edit Image...";
            popupControlContainerTool2.SharedProps.Caption = "Choose Image";
            buttonTool8.SharedProps.Caption = "New Image...";
            this.ImageSelectButtonToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool7,
            popupControlContainerTool2,
            buttonTool8});
            this.ImageSelectButtonToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ImageSelectButtonToolbarsManager_ToolClick);
            // 
            // ImageFaceRadioButton
            // 
            this.ImageFaceRadioButton.Checked = true;
            this.ImageFaceRadioButton.Location = new System.Drawing.Point(16, 22);
            this.ImageFaceRadioButton.Name = "ImageFaceRadioButton";
            this.ImageFaceRadioButton.Size = new System.Drawing.Size(104, 16);
            this.ImageFaceRadioButton.TabIndex = 0;
            this.ImageFaceRadioButton.TabStop = true;
            this.ImageFaceRadioButton.Text = "Use Image";
            this.ImageFaceRadioButton.CheckedChanged += new System.EventHandler(this.ImageFaceRadioButton_CheckedChanged);
            // 
            // ultraLabel1
            // 
            appearance12.TextHAlignAsString = "Right";
            this.ultraLabel1.Appearance = appearance12;
            this.ultraLabel1.Location = new System.Drawing.Point(168, 43);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(32, 16);
            this.ultraLabel1.TabIndex = 3;
            this.ultraLabel1.Text = "Font:";
            // 
            // FontNameCombo
            // 
            this.FontNameCombo.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.FontNameCombo.Location = new System.Drawing.Point(200, 40);
            this.FontNameCombo.Name = "FontNameCombo";
            this.FontNameCombo.Size = new System.Drawing.Size(160, 21);
            this.FontNameCombo.TabIndex = 4;
            // 
            // UseCodeRadioButton
            // 
            this.UseCodeRadioButton.Location = new System.Drawing.Point(160, 22);
            this.UseCodeRadioButton.Name = "UseCodeRadioButton";
            this.UseCodeRadioButton.Size = new System.Drawing.Size(104, 16);
            this.UseCodeRadioButton.TabIndex = 2;
            this.UseCodeRadioButton.Text = "Use Code Text";
            // 
            // OKButton
            // 
            this.OKButton.Location = new System.Drawing.Point(208, 248);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 3;
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(296, 248);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 4;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // _AddEditProcBtn_Toolbars_Dock_Area_Left
            // 
            this._AddEditProcBtn_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AddEditProcBtn_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._AddEditProcBtn_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._AddEditProcBtn_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AddEditProcBtn_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 0);
            this._AddEditProcBtn_Toolbars_Dock_Area_Left.Name = "_AddEditProcBtn_Toolbars_Dock_Area_Left";
            this._AddEditProcBtn_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 280);
            this._AddEditProcBtn_Toolbars_Dock_Area_Left.ToolbarsManager = this.ImageSelectButtonToolbarsManager;
            // 
            // _AddEditProcBtn_Toolbars_Dock_Area_Right
            // 
            this._AddEditProcBtn_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AddEditProcBtn_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._AddEditProcBtn_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._AddEditProcBtn_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AddEditProcBtn_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(386, 0);
            this._AddEditProcBtn_Toolbars_Dock_Area_Right.Name = "_AddEditProcBtn_Toolbars_Dock_Area_Right";
            this._AddEditProcBtn_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 280);
            this._AddEditProcBtn_Toolbars_Dock_Area_Right.ToolbarsManager = this.ImageSelectButtonToolbarsManager;
            // 
            // _AddEditProcBtn_Toolbars_Dock_Area_Top
            // 
            this._AddEditProcBtn_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AddEditProcBtn_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._AddEditProcBtn_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._AddEditProcBtn_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AddEditProcBtn_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._AddEditProcBtn_Toolbars_Dock_Area_Top.Name = "_AddEditProcBtn_Toolbars_Dock_Area_Top";
            this._AddEditProcBtn_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(386, 0);
            this._AddEditProcBtn_Toolbars_Dock_Area_Top.ToolbarsManager = this.ImageSelectButtonToolbarsManager;
            // 
            // _AddEditProcBtn_Toolbars_Dock_Area_Bottom
            // 
            this._AddEditProcBtn_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AddEditProcBtn_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._AddEditProcBtn_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._AddEditProcBtn_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AddEditProcBtn_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 280);
            this._AddEditProcBtn_Toolbars_Dock_Area_Bottom.Name = "_AddEditProcBtn_Toolbars_Dock_Area_Bottom";
            this._AddEditProcBtn_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(386, 0);
            this._AddEditProcBtn_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ImageSelectButtonToolbarsManager;
            // 
            // AddEditProcBtn
            // 
            this.AcceptButton = this.OKButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.CancelBtn;
            this.ClientSize = new System.Drawing.Size(386, 280);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.SelectButtonImageGroupBox);
            this.Controls.Add(this.ultraGroupBox2);
            this.Controls.Add(this.ultraGroupBox1);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this._AddEditProcBtn_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._AddEditProcBtn_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._AddEditProcBtn_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._AddEditProcBtn_Toolbars_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddEditProcBtn";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Procedure Button Setup";
            this.Load += new System.EventHandler(this.AddEditProcBtn_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CustomTextEditBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            this.ultraGroupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProcEditBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DiagEditBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SelectButtonImageGroupBox)).EndInit();
            this.SelectButtonImageGroupBox.ResumeLayout(false);
            this.SelectButtonImageGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageSelectButtonToolbarsManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FontNameCombo)).EndInit();
            this.ResumeLayout(false);

		}
		
		/// <summary>
		/// ProcRadioButton and DiagRadioButton share a group box and are exclusive, so checking one
		/// unchecks the other and each handler enables only its own edit box.
		/// </summary>
		private void ProcRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ProcEditBox.Enabled = ProcRadioButton.Checked;
		}

		private void DiagRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			DiagEditBox.Enabled = DiagRadioButton.Checked;
		}
		
		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		
		/// <summary>
		/// Validates first and returns early, leaving the dialog open, on any error; only a valid
		/// code reaches the writes into m_EditButtonInfo.
		/// </summary>
		private void OKButton_Click(object sender, System.EventArgs e)
		{
			// first set up all the common properties
			ProcButtonType BtnType;
			UltraTextEditor SelEditBox;
			
			// The checked radio button picks both the button type and the edit box whose text is
			// validated and stored.
			if (ProcRadioButton.Checked)
			{
				BtnType = ProcButtonType.ProcedureButtonType;
				SelEditBox = ProcEditBox;
			}
			else
			{
				BtnType = ProcButtonType.DiagnosticButtonType;
				SelEditBox = DiagEditBox;
			}
		
			// Check to see that a procedure code has been entered and that it's valid
			string TrimmedStr = SelEditBox.Text.Trim();
			// Diagnostic codes are also looked up through LookUpByADACode.
			Rallato.PORep.ProcedureCodeRecord LookUpRecord = null;
			// Empty or all-whitespace text skips the lookup, so LookUpRecord stays null and takes
			// the invalid-code path.
			if (TrimmedStr.Length > 0)
				LookUpRecord = Rallato.POAssist.RallatoSysCache.ProcedureCodes.LookUpByADACode(TrimmedStr);
			if (LookUpRecord == null)
			{
				string errStr = StringMgr.RallatoGetString(StringMgr.Module.Controls, "InvalidProcCode");
				string capStr = StringMgr.RallatoGetString(StringMgr.Module.Controls, "ErrorMessageBoxTitle");
				MessageBox.Show(this, errStr, capStr);
				SelEditBox.Focus();
				return;
			}

			// Now check to see if a button with that procedure code has already been added.
			// ONLY check to see if the tool already exists if it's different from the tool currently
			//	being edited; otherwise the currently edited tool matches itself
			if (m_EditButtonInfo.Code != LookUpRecord.ADACode)
			{
				// The comparison uses the record's ADACode, while the stored Code below is the
				// trimmed typed text.
				if (m_ParentDlg.ToolExists(LookUpRecord.ADACode))
				{
					string errStr = StringMgr.RallatoGetString(StringMgr.Module.Controls, "ProcCodeAlreadyExists");
					string capStr = StringMgr.RallatoGetString(StringMgr.Module.Controls, "ErrorMessageBoxTitle");
					MessageBox.Show(this, errStr, capStr);
					SelEditBox.Focus();
					return;
				}
			}

			m_EditButtonInfo.ButtonType = BtnType;
			m_EditButtonInfo.Code = TrimmedStr;

			// then figure out the tool tip stuff
			if (UseProcDescRadioBtn.Checked)
			{
				m_EditButtonInfo.TooltipType = ProcButtonTooltipType.ProcedureDescriptionTTType;
				// The description is copied into CustomToolTip here too, so the stored tooltip
				// matches the code as of OK.
				m_EditButtonInfo.CustomToolTip = LookUpRecord.Description;
			}
			else
			{
				m_EditButtonInfo.TooltipType = ProcButtonTooltipType.CustomTTType;
				m_EditButtonInfo.CustomToolTip = CustomTextEditBox.Text;
			}

			// then the face
			if (ImageFaceRadioButton.Checked)
			{
				m_EditButtonInfo.FaceType = ProcButtonFaceType.ImageButtonFaceType;
				// Only the setting for the chosen face is written; for an image face FontName
				// keeps its old value, and for a text face ImageIndex does. The index may be -1 if
				// no image was chosen.
				m_EditButtonInfo.ImageIndex = m_ImageIndex;
			}
			else
			{
				m_EditButtonInfo.FaceType = ProcButtonFaceType.TextButtonFaceType;
				m_EditButtonInfo.FontName = FontNameCombo.Text;
			}

			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Builds the controls that can only be made at run time, then fills every control from
		/// m_EditButtonInfo.
		/// </summary>
		private void AddEditProcBtn_Load(object sender, System.EventArgs e)
		{
			// set up the image selector object
			m_ImageSelector = new ImageSelector(ImageSelectButton, m_ParentDlg.ImageList);
			// Adding the selector to the form's Controls ties its disposal to the form before it
			// is handed to the popup tool.
			Controls.Add(m_ImageSelector);
			// "ChooseImage" is the popup container tool shown in the image menu; its control is
			// the selector grid.
			ImageSelectButtonToolbarsManager.Tools["ChooseImage"].Control = m_ImageSelector;
			m_ImageSelector.ImageSelected += new EventHandler(m_ImageSelector_ImageSelected);

			// set up the procedure code tree thing
			RallatoProcCodeTree ProcTree = new RallatoProcCodeTree(RallatoProcCodeTreeType.ProcedurePlusMultiCode);
			// This size is the size of the tree's drop-down under the edit box.
			ProcTree.Size = new System.Drawing.Size(275, 225);
			Controls.Add(ProcTree);
			DropDownEditorButton EditorButton = ProcEditBox.ButtonsRight["SelectProcButton"] as DropDownEditorButton;
			EditorButton.Control = ProcTree;
			EditorButton.RightAlignDropDown = DefaultableBoolean.False;
		
			// set up the diagnostic code tree thing
			RallatoProcCodeTree DiagTree = new RallatoProcCodeTree(RallatoProcCodeTreeType.DiagnosticTree);
			DiagTree.Size = new System.Drawing.Size(275, 225);
			Controls.Add(DiagTree);
			EditorButton = DiagEditBox.ButtonsRight["SelectDiagButton"] as DropDownEditorButton;
			EditorButton.Control = DiagTree;
			EditorButton.RightAlignDropDown = DefaultableBoolean.False;
			
			// set the button to whatever it originally was 
			if (m_EditButtonInfo != null)
			{
				if (m_EditButtonInfo.ButtonType == ProcButtonType.ProcedureButtonType)
				{
					ProcRadioButton.Checked = true;
					ProcEditBox.Enabled = true;
					DiagEditBox.Enabled = false;

					ProcEditBox.Text = m_EditButtonInfo.Code;
				}
				else
				{
					DiagRadioButton.Checked = true;
					ProcEditBox.Enabled = false;
					DiagEditBox.Enabled = true;
					DiagEditBox.Text = m_EditButtonInfo.Code;
				}

				if (m_EditButtonInfo.TooltipType == ProcButtonTooltipType.ProcedureDescriptionTTType)
				{
					UseProcDescRadioBtn.Checked = true;
					CustomTextEditBox.Enabled = false;

					// look up the procedure description and put the text into the custom text edit control
					if (m_EditButtonInfo.Code.Length > 0)
					{
						Rallato.PORep.ProcedureCodeRecord ProcRecord = Rallato.POAssist.RallatoSysCache.ProcedureCodes.LookUpByADACode(m_EditButtonInfo.Code);
						if (ProcRecord != null)
						{
							CustomTextEditBox.Text = ProcRecord.Description;
						}
						else
						{
							CustomTextEditBox.Text = "";
						}					
					}
				}
				else
				{
					UseCustomTextRadioBtn.Checked = true;
					CustomTextEditBox.Enabled = true;
					CustomTextEditBox.Text = m_EditButtonInfo.CustomToolTip;
				}

				// For a text face the stored image is still shown on the button, so switching to
				// "Use Image" shows it.
				if (m_ImageIndex != -1)
					ImageSelectButton.Appearance.Image = m_ParentDlg.ImageList[m_ImageIndex];
				FontNameCombo.Text = m_EditButtonInfo.FontName;

				if (m_EditButtonInfo.FaceType == ProcButtonFaceType.ImageButtonFaceType)
				{
					ImageFaceRadioButton.Checked = true;
					if (m_ImageIndex == -1)	// it's a custom image that doesn't exist
						ImageSelectButtonToolbarsManager.Tools["EditImageMenuItem"].SharedProps.Enabled = false;
					FontNameCombo.Enabled = false;
				}
				else
				{
					// Checking this radio unchecks ImageFaceRadioButton, whose handler also
					// enables FontNameCombo.
					UseCodeRadioButton.Checked = true;
					ImageSelectButton.Enabled = false;
				}
			}
		}

		private void UseProcDescRadioBtn_CheckedChanged(object sender, System.EventArgs e)
		{
			CustomTextEditBox.Enabled = !UseProcDescRadioBtn.Checked;
		}

		private void ImageFaceRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ImageSelectButton.Enabled = ImageFaceRadioButton.Checked;
			FontNameCombo.Enabled = !ImageFaceRadioButton.Checked;
		}

		/// <summary>
		/// Handles the two menu buttons; choosing from the "ChooseImage" popup is handled by
		/// m_ImageSelector_ImageSelected.
		/// </summary>
		private void ImageSelectButtonToolbarsManager_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case "New Image...":
				case "EditImageMenuItem":
					CustomizeDialogImageEditor ImageEditor;
					// "New Image..." always starts a blank image at the list's image size, as does
					// Edit when no image is set.
					if (m_ImageIndex == -1 || e.Tool.Key == "New Image...")
					{
						// if we don't have any images, then we pass in just the size for the new image
						ImageEditor = new CustomizeDialogImageEditor(m_ParentDlg.ImageList.ImageSize);
					}
					else
					{
						// if we have an existing image, then we pass it in
						ImageEditor = new CustomizeDialogImageEditor(m_ParentDlg.ImageList[m_ImageIndex]);
					}
					// Limits edits to the list's image size so the result fits the ImageList.
					ImageEditor.MaximumImageSize = m_ParentDlg.ImageList.ImageSize;
					ImageEditor.ToolbarStyle = ToolbarStyle.OfficeXP;
					ImageEditor.ShowDialog(this);
					// If the editor closes without changes, nothing is saved and the button face
					// stays as it is.
					if (ImageEditor.IsModified)
					{
						// if there was an image created, ask about whether or not to use it
						if (e.Tool.Key == "New Image...")
						{
							DialogResult dResult = MessageBox.Show(this, StringManager.GetString("SaveNewImage"), StringManager.GetString("ErrorMessageBoxTitle"), MessageBoxButtons.YesNo);
							if (dResult == DialogResult.Yes)
							{
								// if we have to add the image, do that
								m_ImageIndex = m_ParentDlg.ImageList.Add(ImageEditor.Image as Bitmap, false);
								m_ImageSelector.ImageAdded(m_ImageIndex);
							}
						}
						else
						{
							// An edited system image is never overwritten; if the user agrees, the
							// edited copy is appended as a new image.
							if (m_ParentDlg.ImageList.IsImageSystem(m_ImageIndex))
							{
								// we're editing a system image, so ask if they want to add/save it
								DialogResult dResult = MessageBox.Show(this, StringManager.GetString("EditedSystemImageText"), StringManager.GetString("ErrorMessageBoxTitle"), MessageBoxButtons.YesNo);
								if (dResult == DialogResult.Yes)
								{
									m_ImageIndex = m_ParentDlg.ImageList.Add(ImageEditor.Image as Bitmap, false);
									m_ImageSelector.ImageAdded(m_ImageIndex);
								}
							}
							else
							{
								// if we're just editing their icon, then ask if they want to
								// modify it
								DialogResult dResult = MessageBox.Show(this, StringManager.GetString("SaveEditedImageText"), StringManager.GetString("ErrorMessageBoxTitle"), MessageBoxButtons.YesNo);
								if (dResult == DialogResult.Yes)
								{
									// A user image is replaced in place at the same index, and the
									// selector's grid is updated to match.
									m_ParentDlg.ImageList[m_ImageIndex] = (Bitmap)ImageEditor.Image;
									m_ImageSelector.ChangeImage(m_ImageIndex, m_ParentDlg.ImageList[m_ImageIndex]);
								}
							}
						}
						
						// and now show the new/changed image if we have one
						if (m_ImageIndex != -1)
						{
							ImageSelectButton.Appearance.Image = m_ParentDlg.ImageList[m_ImageIndex];
							ImageSelectButtonToolbarsManager.Tools["EditImageMenuItem"].SharedProps.Enabled = true;
						}
					}
					break;
			}

		}
		
		private void m_ImageSelector_ImageSelected(object sender, EventArgs e)
		{
			// SelectedIndex -1 means nothing was picked; the current image stays, but both popups
			// are still closed.
			if (m_ImageSelector.SelectedIndex != -1)
			{
				m_ImageIndex = m_ImageSelector.SelectedIndex;
				ImageSelectButtonToolbarsManager.Tools["EditImageMenuItem"].SharedProps.Enabled = true;
			}
			
			(ImageSelectButtonToolbarsManager.Tools["ChooseImage"] as PopupControlContainerTool).ClosePopup();
			ImageSelectButton.CloseUp();
		}

		/// <summary>
		/// Shared by the procedure and diagnostic edit boxes. The tree is collapsed and the typed
		/// code selected, so the drop-down opens at the current text.
		/// </summary>
		private void EditBox_BeforeEditorButtonDropDown(object sender, BeforeEditorButtonDropDownEventArgs e)
		{
			RallatoProcCodeTree ProcTree = ((DropDownEditorButton)e.Button).Control as RallatoProcCodeTree;
			if (ProcTree != null)
			{
				ProcTree.CollapseAll();
				ProcTree.SelectCode(e.Button.Editor.CurrentEditText);
			}
		}

		/// <summary>
		/// Wired only to ProcEditBox, so picking a diagnostic code does not refresh the custom
		/// tooltip text.
		/// </summary>
		private void ProcEditBox_AfterEditorButtonCloseUp(object sender, Infragistics.Win.UltraWinEditors.EditorButtonEventArgs e)
		{
			// set up the custom text to match the procedure description,
			// even if they use custom text, we want to set the control text here
			// just in case they switch back to 'Procedure Description'

			// if they haven't selected anything, return
			if (e.Button.Editor.CurrentEditText.Length <= 0)
				return;
			
			// look up the procedurecode record and set the text if it exists
			Rallato.PORep.ProcedureCodeRecord LookUpRecord = Rallato.POAssist.RallatoSysCache.ProcedureCodes.LookUpByADACode(e.Button.Editor.CurrentEditText);
			if (LookUpRecord != null)
			{
				CustomTextEditBox.Text = LookUpRecord.Description;
			}
			else
			{
				CustomTextEditBox.Text = "";
			}
		}
	}
}
