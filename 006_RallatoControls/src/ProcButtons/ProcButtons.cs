/*
 * Shows a single locked toolbar of procedure buttons and raises ProcessProceduresEvent with a
 * button's caption when one is clicked. When the control loads outside design mode it fills the
 * toolbar from a built-in list of codes. LoadButtons makes each ProcButtonInfo into two tools. One
 * is a manager-level tool built from the RallatoSysCache procedure record. The other is a toolbar
 * instance that ProcButtonInfo.Apply styles, using the shared image list. Through ICustomizable,
 * GetSaveSetting packs user images, the button infos and the system image count into a
 * CustomizerCollection. ApplyResourceSetting reads them back and shifts user image indexes if the
 * system image count has changed since the save.
 */
namespace Rallato.Controls.ProcButtons
{
  #region Using Directives
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Drawing;
  using System.IO;
  using System.Runtime.Serialization.Formatters.Binary;
  using System.Windows.Forms;
  using Pelnero.Tracing;
  using Rallato.Controls;
  using Rallato.Customizer;
  using Rallato.POAssist;
  using Infragistics.Win.UltraWinToolbars;
  #endregion

  #region Type Directives
  using Infragistics.Win;
  #endregion

  /// <summary>
  /// A user control that implements ICustomizable, so its buttons and user images are saved and
  /// restored through CustomizerCollection keys.
  /// </summary>
  public class ProcButtons : System.Windows.Forms.UserControl, ICustomizable
  {
    private System.Windows.Forms.Panel ProcButtons_Fill_Panel;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ProcBtnsToolbarsManager;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea
      _ProcButtons_Toolbars_Dock_Area_Left;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea
      _ProcButtons_Toolbars_Dock_Area_Right;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea
      _ProcButtons_Toolbars_Dock_Area_Top;
    private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea
      _ProcButtons_Toolbars_Dock_Area_Bottom;
    /// <summary>
    /// Holds the resource images and any user images, and is passed to every ProcButtonInfo.Apply
    /// call. Its SystemImageCount is written with saved settings so that image indexes can be
    /// reconciled on restore.
    /// </summary>
    private RallatoImageList m_Images = new RallatoImageList();

    public event ProcessProcedures ProcessProceduresEvent;

    private System.ComponentModel.IContainer components;
    /// <summary>
    /// These strings are the keys used in CustomizerCollection. Changing one means settings saved
    /// under the old key are no longer found by GetItem.
    /// </summary>
    private string m_customizeLookupKey = "ProcButtons_1.1";
    private string m_customizeUserImagesKey = "ProcButtonsImages_1.1";
    private string m_customizeBtnsInfoKey = "ProcButtonsInfo_1.1";
    private string m_customizeSystemImageCountKey = "PBSysImgCnt_1.1";

    public ProcButtons()
    {
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      InitializeComponent();

      // Gives the fill panel the right dock area's colour, so the space around the docked toolbar
      // matches it.
      this.ProcButtons_Fill_Panel.BackColor =
        _ProcButtons_Toolbars_Dock_Area_Right.BackColor;

      // Images come from the PBImages resource in this assembly.
      System.Resources.ResourceManager resman = new
        System.Resources.ResourceManager("Rallato.Controls.PBImages",
        System.Reflection.Assembly.GetExecutingAssembly());
      this.m_Images.Load(resman, Color.Silver);
      // Must run after InitializeComponent, which sets the small image size to 26 by 26.
      m_Images.ImageSize = ProcBtnsToolbarsManager.ImageSizeSmall;
      // Removes the designer placeholder "ButtonTool1", so the only tools are the ones LoadButtons
      // adds later.
      ProcBtnsToolbarsManager.Tools.Clear();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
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
      components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      UltraToolbar ultraToolbar1 = new UltraToolbar("ProcButtons");
      ButtonTool buttonTool1 = new ButtonTool("ButtonTool1");
      ProcBtnsToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(components);
      ProcButtons_Fill_Panel = new System.Windows.Forms.Panel();
      _ProcButtons_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      _ProcButtons_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      _ProcButtons_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      _ProcButtons_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      ((System.ComponentModel.ISupportInitialize)(ProcBtnsToolbarsManager)).BeginInit();
      this.SuspendLayout();
      // 
      // ProcBtnsToolbarsManager
      // 
      appearance1.FontData.Name = "Arial";
      appearance1.FontData.SizeInPoints = 6F;
      this.ProcBtnsToolbarsManager.Appearance = appearance1;
      this.ProcBtnsToolbarsManager.DesignerFlags = 1;
      this.ProcBtnsToolbarsManager.DockWithinContainer = this;
      this.ProcBtnsToolbarsManager.ImageSizeSmall = new System.Drawing.Size(26, 26);
      this.ProcBtnsToolbarsManager.LockToolbars = true;
      this.ProcBtnsToolbarsManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
      this.ProcBtnsToolbarsManager.ShowFullMenusDelay = 500;
      this.ProcBtnsToolbarsManager.ShowQuickCustomizeButton = false;
      this.ProcBtnsToolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
      ultraToolbar1.DockedColumn = 0;
      ultraToolbar1.DockedRow = 0;
      ultraToolbar1.IsMainMenuBar = true;
      ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
      ultraToolbar1.Settings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.None;
      ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
      ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Hidden;
      ultraToolbar1.ShowInToolbarList = false;
      ultraToolbar1.Text = "ProcButtons";
      this.ProcBtnsToolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
      buttonTool1.SharedProps.Caption = "ButtonTool1";
      this.ProcBtnsToolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1});
      this.ProcBtnsToolbarsManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ProcBtnsToolbarsManager_ToolClick);
      // 
      // ProcButtons_Fill_Panel
      // 
      this.ProcButtons_Fill_Panel.AutoScroll = true;
      this.ProcButtons_Fill_Panel.AutoScrollMargin = new System.Drawing.Size(5, 5);
      this.ProcButtons_Fill_Panel.AutoScrollMinSize = new System.Drawing.Size(1, 1);
      this.ProcButtons_Fill_Panel.BackColor = System.Drawing.SystemColors.InactiveCaption;
      this.ProcButtons_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
      this.ProcButtons_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.ProcButtons_Fill_Panel.Location = new System.Drawing.Point(0, 19);
      this.ProcButtons_Fill_Panel.Name = "ProcButtons_Fill_Panel";
      this.ProcButtons_Fill_Panel.Size = new System.Drawing.Size(246, 314);
      this.ProcButtons_Fill_Panel.TabIndex = 0;
      // 
      // _ProcButtons_Toolbars_Dock_Area_Left
      // 
      this._ProcButtons_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._ProcButtons_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
      this._ProcButtons_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this._ProcButtons_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._ProcButtons_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 19);
      this._ProcButtons_Toolbars_Dock_Area_Left.Name = "_ProcButtons_Toolbars_Dock_Area_Left";
      this._ProcButtons_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 314);
      this._ProcButtons_Toolbars_Dock_Area_Left.ToolbarsManager = this.ProcBtnsToolbarsManager;
      // 
      // _ProcButtons_Toolbars_Dock_Area_Right
      // 
      this._ProcButtons_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._ProcButtons_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
      this._ProcButtons_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this._ProcButtons_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._ProcButtons_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(246, 19);
      this._ProcButtons_Toolbars_Dock_Area_Right.Name = "_ProcButtons_Toolbars_Dock_Area_Right";
      this._ProcButtons_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 314);
      this._ProcButtons_Toolbars_Dock_Area_Right.ToolbarsManager = this.ProcBtnsToolbarsManager;
      // 
      // _ProcButtons_Toolbars_Dock_Area_Top
      // 
      this._ProcButtons_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._ProcButtons_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
      this._ProcButtons_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this._ProcButtons_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._ProcButtons_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._ProcButtons_Toolbars_Dock_Area_Top.Name = "_ProcButtons_Toolbars_Dock_Area_Top";
      this._ProcButtons_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(246, 19);
      this._ProcButtons_Toolbars_Dock_Area_Top.ToolbarsManager = this.ProcBtnsToolbarsManager;
      // 
      // _ProcButtons_Toolbars_Dock_Area_Bottom
      // 
      this._ProcButtons_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._ProcButtons_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(158)))), ((int)(((byte)(190)))), ((int)(((byte)(245)))));
      this._ProcButtons_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this._ProcButtons_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._ProcButtons_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 333);
      this._ProcButtons_Toolbars_Dock_Area_Bottom.Name = "_ProcButtons_Toolbars_Dock_Area_Bottom";
      this._ProcButtons_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(246, 0);
      this._ProcButtons_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ProcBtnsToolbarsManager;
      // 
      // ProcButtons
      // 
      this.AutoScroll = true;
      this.AutoScrollMargin = new System.Drawing.Size(5, 5);
      this.AutoScrollMinSize = new System.Drawing.Size(1, 1);
      this.Controls.Add(this.ProcButtons_Fill_Panel);
      this.Controls.Add(this._ProcButtons_Toolbars_Dock_Area_Left);
      this.Controls.Add(this._ProcButtons_Toolbars_Dock_Area_Right);
      this.Controls.Add(this._ProcButtons_Toolbars_Dock_Area_Top);
      this.Controls.Add(this._ProcButtons_Toolbars_Dock_Area_Bottom);
      this.Name = "ProcButtons";
      this.Size = new System.Drawing.Size(246, 333);
      this.Load += new System.EventHandler(this.ProcButtons_Load);
      ((System.ComponentModel.ISupportInitialize)(this.ProcBtnsToolbarsManager)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    public RallatoImageList ImageList
    {
      get
      {
        return m_Images;
      }
    }

    public UltraToolbarsManager ToolbarManager
    {
      get
      {
        return ProcBtnsToolbarsManager;
      }
    }

    /// <summary>
    /// Adds a manager-level tool keyed and captioned by the code. A code not found in the procedure
    /// cache adds nothing, and LoadButtons then skips it. A record with DiagnosisCode 0 is tagged
    /// as a procedure button; any other value tags it as diagnostic.
    /// </summary>
    internal void AddProcTool(string ADAcode)
    {
      PORep.ProcedureCodeRecord pRec =
        RallatoSysCache.ProcedureCodes.LookUpByADACode(ADAcode);
      if (pRec != null)
      {
        ButtonTool bt = new ButtonTool(ADAcode);
        bt.SharedProps.Caption = pRec.ADACode;
        bt.SharedProps.ToolTipText = pRec.Description;
        if (pRec.DiagnosisCode == 0)
          bt.SharedProps.Tag = ProcButtonType.ProcedureButtonType;
        else
          bt.SharedProps.Tag = ProcButtonType.DiagnosticButtonType;

        this.ProcBtnsToolbarsManager.Tools.Add(bt);
      }
    }

    /// <summary>
    /// Rebuilds the toolbar from BtnsInfo in list order. Codes unknown to the cache are dropped. A
    /// code that appears twice is placed once, because the second pass sees it already on the
    /// toolbar. A timer wraps the work for tracing.
    /// </summary>
    public void LoadButtons(ArrayList BtnsInfo)
    {
      RallatoTracer.StartTimer("ProcButton Load");
      UltraToolbar tb = this.ProcBtnsToolbarsManager.Toolbars[0];
      ArrayList BtnsToLoad = new ArrayList();
      // Clearing first means the root tools reflect only this call's list.
      this.ProcBtnsToolbarsManager.Tools.Clear();
      foreach (ProcButtonInfo pbInfo in BtnsInfo)
      {
        if (!this.ProcBtnsToolbarsManager.Tools.Exists(pbInfo.Code))
        {
          this.AddProcTool(pbInfo.Code);
        }
        // The toolbar check runs against toolbar 0's current tools. Instances collected in
        // BtnsToLoad are not on it yet, so this check only skips codes that were already on the
        // toolbar.
        if (this.ProcBtnsToolbarsManager.Tools.Exists(pbInfo.Code) &&
          !this.ProcBtnsToolbarsManager.Toolbars[0].Tools.Exists(pbInfo.Code))
        {
          ButtonTool newBtn = new ButtonTool(pbInfo.Code);
          pbInfo.Apply(
            ((ButtonTool)this.ProcBtnsToolbarsManager.Tools[pbInfo.Code]),
            newBtn, this.m_Images);
          BtnsToLoad.Add(newBtn);
        }
      }
      // The instances are added in one AddRange call, in the order they were collected.
      tb.Tools.AddRange((ToolBase[])BtnsToLoad.ToArray(typeof(ToolBase)));
      RallatoTracer.StopTimer("Time in load of buttons in ProcButton control");
    }

    /// <summary>
    /// Builds the built-in button set shown when the control first loads, listed in display order.
    /// Entries whose code is not in the procedure cache simply do not appear.
    /// </summary>
    public void LoadDefaultButtons()
    {
      ArrayList pbInfoArray = new ArrayList();
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D2140", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 41, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "xx3sA", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 40, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D2330", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 55, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D7140", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 56, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D0120", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 5, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D0140", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 6, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D2750", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 35, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D0150", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 7, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D0160", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 8, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D3310", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 43, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D0210", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 10, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D0220", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 11, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D1351", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 16, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D0274", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 13, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D0272", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 12, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D1110", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 14, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D1201", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 15, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D9110", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 9, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "15110", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 94, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D5110", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 28, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D5120", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 42, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "15009", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 86, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D6240", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 46, "Arial"));
      pbInfoArray.Add(new ProcButtonInfo(ProcButtonType.ProcedureButtonType,
        "D6750", ProcButtonTooltipType.ProcedureDescriptionTTType, "",
        ProcButtonFaceType.ImageButtonFaceType, 49, "Arial"));
      this.LoadButtons(pbInfoArray);
    }

    /// <summary>
    /// Opens the setup dialog modally with this control as owner, and returns once the dialog is
    /// closed.
    /// </summary>
    public void Setup()
    {
      ProcButtonsSetup setupDlg = new ProcButtonsSetup(this);
      setupDlg.ShowDialog(this);
    }

    /// <summary>
    /// Passes the clicked tool's caption, not its key, as the procedure code. If no handler is
    /// subscribed, the click is ignored.
    /// </summary>
    private void ProcBtnsToolbarsManager_ToolClick(object sender,
      Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
    {
      string code = e.Tool.SharedProps.Caption;
      if (ProcessProceduresEvent != null)
      {
        ProcessProceduresEvent(sender, code);
      }
    }

    #region ICustomizable Members

    /// <summary>
    /// Checks the manager's root tools, not only the tools currently placed on the toolbar.
    /// </summary>
    public bool ButtonExists(string ADACode)
    {
      return this.ToolbarManager.Tools.Exists(ADACode);
    }

    /// <summary>
    /// Never asks to skip saving, so every save calls GetSaveSetting.
    /// </summary>
    public bool SkipSave(CustomizationInfo CustInfo)
    {
      return false;
    }

    /// <summary>
    /// Acts only on user templates; any other customization type leaves the control unchanged. User
    /// images are loaded before the button infos, so the infos' image indexes point into the
    /// restored list.
    /// </summary>
    public void ApplyResourceSetting(CustomizationInfo CustInfo,
      object savedSettings)
    {
      if (CustInfo.Type == ECustomizationType.CtUserTemplate)
      {
        CustomizerCollection collection = (CustomizerCollection)savedSettings;
        MemoryStream stImages = (MemoryStream)
          collection.GetItem(m_customizeUserImagesKey);
        if (stImages != null)
        {
          m_Images.LoadUserImagesFromBinary(stImages);
        }
        // Now load buttons
        MemoryStream stBtnsInfo = (MemoryStream)
          collection.GetItem(m_customizeBtnsInfoKey);
        if (stBtnsInfo != null)
        {
          // The stream written by GetSaveSetting is left at its end after serializing, so it must
          // be rewound before it is read.
          stBtnsInfo.Seek(0, SeekOrigin.Begin);
          // Read the object
          BinaryFormatter bf = new BinaryFormatter();
          ArrayList btnInfoArray = (ArrayList) bf.Deserialize(stBtnsInfo);
          // An empty saved list leaves the current buttons in place.
          if (btnInfoArray.Count > 0)
          {
            int oldSystemImageCnt = (int)
              collection.GetItem(m_customizeSystemImageCountKey);
            // A saved count of 0 skips the adjustment. Example: if 50 system images were present
            // at save and 53 now, dxIndex is 3. A user image at index 52 moves to 55, while a
            // system image at index 10 stays at 10.
            if (oldSystemImageCnt != 0 &&
                oldSystemImageCnt != this.m_Images.SystemImageCount)
            {
              // We need to adjust buttons image indexes, as system images
              // were changed.
              int dxIndex = this.m_Images.SystemImageCount - oldSystemImageCnt;
              foreach (ProcButtonInfo pbInfo in btnInfoArray)
              {
                if (pbInfo.ImageIndex >= oldSystemImageCnt)
                  pbInfo.ImageIndex += dxIndex;
              }
            }
            this.LoadButtons(btnInfoArray);
          }
        }
      }
    }

    /// <summary>
    /// User images are stored only when SaveUserImagesToBinary returns a stream. Button infos and
    /// the system image count are stored only when the toolbar has buttons, which matches the
    /// restore path: it reads the count only after finding button infos. The code expects each
    /// toolbar button's instance Tag to hold a ProcButtonInfo.
    /// </summary>
    public object GetSaveSetting(CustomizationInfo CustInfo)
    {
      CustomizerCollection collection = new CustomizerCollection();
      MemoryStream stImages = this.m_Images.SaveUserImagesToBinary();
      if (stImages != null)
        collection.AddItem(m_customizeUserImagesKey, stImages);
      ArrayList btnInfoArray = new ArrayList();

      foreach (ToolBase btn in ToolbarManager.Toolbars[0].Tools)
        btnInfoArray.Add((ProcButtonInfo) btn.InstanceProps.Tag);
      if (btnInfoArray.Count != 0)
      {
        // The stImages variable is reused here; the image stream is already held by the
        // collection.
        stImages = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(stImages, btnInfoArray);
        collection.AddItem(m_customizeBtnsInfoKey, stImages);
        collection.AddItem(m_customizeSystemImageCountKey,
          this.m_Images.SystemImageCount);
      }
      return collection;
    }

    /// <summary>
    /// The key under which this control's customization is looked up.
    /// </summary>
    public string LookupKey
    {
      get
      {
        return this.m_customizeLookupKey;
      }
    }

    #endregion

    /// <summary>
    /// The DesignMode check keeps the designer from running the procedure-cache lookups behind
    /// LoadDefaultButtons.
    /// </summary>
    private void ProcButtons_Load(object sender, System.EventArgs e)
    {
      if (!DesignMode)
      {
        this.LoadDefaultButtons();
      }
    }
  }
}
