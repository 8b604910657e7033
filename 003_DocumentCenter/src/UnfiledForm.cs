/*
 * Shows one window of unfiled documents, with a tree on the left and a preview of the selected
 * document on the right. Launch keeps a single instance in a static field, and CloseWindow clears
 * it when the form closes. Every toolbar click goes through one switch on tool key strings, which
 * handles import, merge, delete, refresh and toggling the preview. Imports from file, clipboard or
 * a scanning device end by selecting the new attachment in the tree. Changes to the tree selection
 * set the preview document and decide which toolbar buttons are enabled. The ICustomizable members
 * store size, position and the preview toggle; they are applied on Load and saved on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Customizer;
using Rallato.Shared.Nondb;
using Rallato.Shared.Legacy;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.Viewer;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace DocumentCenter
{
    public class UnfiledForm : Form, ICustomizable
    {
        /// <summary>
        /// Keys inside the CustomizerCollection; GetSaveSetting and ApplyResourceSetting must use
        /// the same strings or saved values will not be found.
        /// </summary>
        private const string CUST_SIZEANDPOS = "S&P";
        private const string CUST_SHOWPREVPANEL = "ShwPnl";

        private DocumentManager m_manager;
        private ImageDeviceAcquisitionManager m_acquistionManager = new ImageDeviceAcquisitionManager();
        private DocumentImporter m_documentImporter = new DocumentImporter();
        /// <summary>
        /// The one open instance; non-null means Showing is true. Launch sets it before Show, and
        /// CloseWindow sets it back to null.
        /// </summary>
        private static UnfiledForm m_Me;

        private IContainer components;
        private UltraToolbarsManager ultraToolbarsManager1;
        private Panel UnfiledForm_Fill_Panel;
        private UltraToolbarsDockArea _UnfiledForm_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _UnfiledForm_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _UnfiledForm_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _UnfiledForm_Toolbars_Dock_Area_Bottom;
        private SplitContainer splitContainer1;
        private UnfiledDocumentTree unfiledDocumentTree1;
        private DocumentViewControl documentViewControl1;

        /// <summary>
        /// The manager is given to the tree after InitializeComponent, because the designer code
        /// sets the tree's Manager to null.
        /// </summary>
        public UnfiledForm(DocumentManager manager)
        {
            m_manager = manager;

            InitializeComponent();

            unfiledDocumentTree1.Manager = m_manager;
            unfiledDocumentTree1.SelectionChangedEvent += new EventHandler(unfiledDocumentTree1_SelectionChangedEvent);

            // Must run after InitializeComponent, since it looks up the "Acquire From Device" tool
            // by key.
            this.PopulateWiaMenu();
        }

        public static bool Showing
        {
            get { return m_Me != null; }
        }
        private void PopulateWiaMenu()
        {
            // The menu gets the device entries, and each batch of acquired images is routed to
            // wiaImportControl1_ImagesAcquiredEvent.
            this.m_acquistionManager.AddAcquireDevicesToMenu((this.ultraToolbarsManager1.Tools["Acquire From Device"] as PopupMenuTool));
            this.m_acquistionManager.ImagesAcquiredEvent += new ImagesAcquiredHandler(wiaImportControl1_ImagesAcquiredEvent);
        }

        private void wiaImportControl1_ImagesAcquiredEvent(List<string> acquiredImages)
        {
            // Acquired image paths become an attachment. Only Success selects it; every other
            // result, failures included, is ignored here without a message, unlike
            // HandleImportResult.
            if (this.m_documentImporter.FormImageFileList(m_manager, null, acquiredImages, false) == EImportDocumentResult.Success)
            {
                // select the attachment just attached
                unfiledDocumentTree1.SelectSingleAttachment(this.m_documentImporter.LastImportedAttachment);
            }
        }

        /// <summary>
        /// A second call creates no new window: the manager argument is ignored, and the open one
        /// is restored if minimized and brought to front.
        /// </summary>
        public static void Launch(DocumentManager manager)
        {
            if (m_Me == null)
            {
                m_Me = new UnfiledForm(manager);
                m_Me.Show();
            }
            else
            {
                if (m_Me.WindowState == FormWindowState.Minimized)
                {
                    m_Me.WindowState = FormWindowState.Normal;
                }
                m_Me.BringToFront();
            }
        }

        /// <summary>
        /// The preview shows a document only when exactly one attachment is selected. For example,
        /// with three selected the preview is cleared, Document Information is disabled and Delete
        /// is enabled.
        /// </summary>
        void unfiledDocumentTree1_SelectionChangedEvent(object sender, EventArgs e)
        {

            List<DCDocumentAttachment> attachments = unfiledDocumentTree1.SelectedAttachments;
            if (attachments.Count == 1)
            {
                documentViewControl1.Document = attachments[0].Document;
            }
            else
            {
                documentViewControl1.Document = null;
            }

            // Whether Combine is allowed comes from the tree, not from the count here.
            ultraToolbarsManager1.Tools["Combine Documents"].SharedProps.Enabled = unfiledDocumentTree1.CanSelectedDocumentBeCombined;
            ultraToolbarsManager1.Tools["Document Information"].SharedProps.Enabled = attachments.Count == 1;
            ultraToolbarsManager1.Tools["Delete"].SharedProps.Enabled = attachments.Count > 0;
        }

        /// <summary>
        /// Cancel is silent; any result other than Success or Cancel shows the generic error box.
        /// </summary>
        private void HandleImportResult(EImportDocumentResult eidr)
        {
            if (eidr == EImportDocumentResult.Success)
            {
                // select the attachment just attached
                unfiledDocumentTree1.SelectSingleAttachment(this.m_documentImporter.LastImportedAttachment);
            }
            else if (eidr != EImportDocumentResult.Cancel)
            {
                MessageBox.Show("Error creating attachment", "Example Office Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cases match on tool keys set in InitializeComponent, so renaming a tool there breaks the
        /// matching case.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {

            switch (e.Tool.Key)
            {
                case "From File":
                    HandleImportResult(this.m_documentImporter.FromFile(m_manager));
                    break;

                case "From Clipboard":
                    HandleImportResult(this.m_documentImporter.FromClipboard(m_manager));
                    break;

                case "Document Information":
                    // The count is checked again because the menu state may not match the
                    // selection.
                    if (unfiledDocumentTree1.SelectedAttachments.Count == 1)
                    {
                        DocumentInfoForm.LaunchForUnfiled(unfiledDocumentTree1.SelectedAttachments[0].Document, m_manager);
                    }
                    break;

                case "Combine Documents":
                    // Take the first doc and then pass the rest of the
                    // documents as a list
                    List<DCDocument> docList = unfiledDocumentTree1.SelectedDocuments;
                    // For example, with A, B and C selected, A is removed from the list and
                    // A.MergeDocuments([B, C]) is called.
                    if (docList.Count > 0)
                    {
                        DCDocument firstDoc = docList[0];
                        docList.Remove(firstDoc);
                        DBOpResult result = firstDoc.MergeDocuments(docList);
                        if (result.Result != EDBResult.Success)
                        {
                            MessageBox.Show("Unable to merge documents", "Example Office Suite", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    break;

                case "Delete":
                    // The prompt depends on the count. With nothing selected neither branch runs,
                    // so no prompt appears and nothing is deleted.
                    if (
                        (unfiledDocumentTree1.SelectedAttachments.Count == 1
                        && MessageBox.Show("DELETE document?", "Example Office Suite", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        ||

                        (unfiledDocumentTree1.SelectedAttachments.Count > 1
                        && MessageBox.Show("Delete ALL selected documents?", "Example Office Suite", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                        )
                    {

                        // Manager events are held back during the loop. Because every Exception is
                        // caught, ResumeEvents is still reached after a failure.
                        m_manager.SuspendEvents();
                        try
                        {
                            foreach (DCDocumentAttachment attachment in unfiledDocumentTree1.SelectedAttachments)
                            {
                                // A document is deleted only after its attachment deletes
                                // successfully. If the attachment delete fails, both remain; the
                                // result of the document delete is not checked.
                                if (attachment.DbDelete().Result == EDBResult.Success)
                                {
                                    if (attachment.Document != null)
                                    {
                                        attachment.Document.DbDelete();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception ends the loop: attachments not yet processed stay, and
                            // the error goes only to the console.
                            Console.WriteLine("Error deleting unfiled documents: " + ex.Message);
                        }
                        m_manager.ResumeEvents();

                    }
                    break;

                case "Refresh":
                    m_manager.Refresh();
                    break;

                case "Show Preview":
                    // The preview pane's collapsed state is set directly to the button's checked
                    // state.
                    splitContainer1.Panel2Collapsed = (e.Tool as StateButtonTool).Checked;
                    break;

            }

        }

        /// <summary>
        /// Launch sets m_Me before calling Show, so saved settings are applied when the form is
        /// opened through Launch.
        /// </summary>
        private void UnfiledForm_Load(object sender, EventArgs e)
        {
            if (m_Me != null)
            {
                Customization.Apply(Password.GetLoggedUserId(), m_Me);
            }
        }

        /// <summary>
        /// Settings are saved before the tree cleans up its members.
        /// </summary>
        private void UnfiledForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            CloseWindow();
            unfiledDocumentTree1.CleanupMembers();
        }

        /// <summary>
        /// After the first call m_Me is null, so settings are saved at most once per instance. This
        /// method does not close the form itself.
        /// </summary>
        public static void CloseWindow()
        {
            if (m_Me != null)
            {
                Customization.Save(Password.GetLoggedUserId(), m_Me);
                m_Me = null;
            }
        }

        #region ICustomizable Members

        /// <summary>
        /// Stores the form bounds and the preview button state under the two keys above.
        /// </summary>
        public object GetSaveSetting(CustomizationInfo CustInfo)
        {
            CustomizerCollection col = new CustomizerCollection();

            col.AddFormPosAndSize(CUST_SIZEANDPOS, this);
            col.AddItem(CUST_SHOWPREVPANEL, (this.ultraToolbarsManager1.Tools["Show Preview"] as StateButtonTool).Checked);

            return col;
        }

        public string LookupKey
        {
            // Identifies this form's entry in the customization store.
            get { return "DCUFF"; }
        }

        /// <summary>
        /// Settings are saved on every close.
        /// </summary>
        public bool SkipSave(CustomizationInfo CustInfo)
        {
            return false;
        }

        /// <summary>
        /// Bounds are applied unconditionally. The preview state is set only when it was stored,
        /// and is cast to bool.
        /// </summary>
        public void ApplyResourceSetting(CustomizationInfo CustInfo, object savedSettings)
        {
            CustomizerCollection col = (CustomizerCollection)savedSettings;

            col.ApplyFormPosAndSize(CUST_SIZEANDPOS, this);

            object savedObj = col.GetItem(CUST_SHOWPREVPANEL);
            if (savedObj != null)
            {
                (this.ultraToolbarsManager1.Tools["Show Preview"] as StateButtonTool).Checked
                    = (bool)savedObj;
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer container, which owns ultraToolbarsManager1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the toolbar with two sets of tool objects: toolbar instances that set grouping,
        /// and manager-level tools with captions and images, linked by the same key strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            UltraToolbar ultraToolbar1 = new UltraToolbar("UltraToolbar1");
            PopupMenuTool popupMenuTool1 = new PopupMenuTool("Acquire From Device");
            ButtonTool buttonTool1 = new ButtonTool("From File");
            ButtonTool buttonTool2 = new ButtonTool("From Clipboard");
            ButtonTool buttonTool3 = new ButtonTool("Document Information");
            ButtonTool buttonTool4 = new ButtonTool("Combine Documents");
            ButtonTool buttonTool5 = new ButtonTool("Delete");
            StateButtonTool stateButtonTool1 = new StateButtonTool("Show Preview", "");
            ButtonTool buttonTool6 = new ButtonTool("Refresh");
            ButtonTool buttonTool7 = new ButtonTool("From File");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool8 = new ButtonTool("From Clipboard");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool9 = new ButtonTool("Document Information");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool10 = new ButtonTool("Combine Documents");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool11 = new ButtonTool("Delete");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            ButtonTool buttonTool12 = new ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            StateButtonTool stateButtonTool2 = new StateButtonTool("Show Preview", "");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            PopupMenuTool popupMenuTool2 = new PopupMenuTool("Acquire From Device");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnfiledForm));
            this.ultraToolbarsManager1 = new UltraToolbarsManager(this.components);
            this.UnfiledForm_Fill_Panel = new Panel();
            this.splitContainer1 = new SplitContainer();
            this.unfiledDocumentTree1 = new UnfiledDocumentTree();
            this.documentViewControl1 = new DocumentViewControl();
            this._UnfiledForm_Toolbars_Dock_Area_Left = new UltraToolbarsDockArea();
            this._UnfiledForm_Toolbars_Dock_Area_Right = new UltraToolbarsDockArea();
            this._UnfiledForm_Toolbars_Dock_Area_Top = new UltraToolbarsDockArea();
            this._UnfiledForm_Toolbars_Dock_Area_Bottom = new UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.UnfiledForm_Fill_Panel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.Office2007UICompatibility = false;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.Style = ToolbarStyle.Office2003;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.Text = "UltraToolbar1";
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            buttonTool5.InstanceProps.IsFirstInGroup = true;
            stateButtonTool1.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.Tools.AddRange(new ToolBase[] {
            popupMenuTool1,
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            stateButtonTool1,
            buttonTool6});
            this.ultraToolbarsManager1.Toolbars.AddRange(new UltraToolbar[] {
            ultraToolbar1});
            this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockBottom = DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockLeft = DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockRight = DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockTop = DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowFloating = DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowHiding = DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.FillEntireRow = DefaultableBoolean.True;
            this.ultraToolbarsManager1.ToolbarSettings.GrabHandleStyle = GrabHandleStyle.NoGlyph;
            appearance1.Image = global::DocumentCenter.Properties.Resources.importFile;
            buttonTool7.SharedProps.AppearancesSmall.Appearance = appearance1;
            buttonTool7.SharedProps.Caption = "From File";
            appearance2.Image = global::DocumentCenter.Properties.Resources.pasteStandard;
            buttonTool8.SharedProps.AppearancesSmall.Appearance = appearance2;
            buttonTool8.SharedProps.Caption = "From Clipboard";
            appearance3.Image = global::DocumentCenter.Properties.Resources.pasteStandard;
            buttonTool9.SharedProps.AppearancesLarge.Appearance = appearance3;
            appearance4.Image = global::DocumentCenter.Properties.Resources.docInfo;
            buttonTool9.SharedProps.AppearancesSmall.Appearance = appearance4;
            buttonTool9.SharedProps.Caption = "Document Information";
            appearance5.Image = global::DocumentCenter.Properties.Resources.pageOrder;
            buttonTool10.SharedProps.AppearancesSmall.Appearance = appearance5;
            buttonTool10.SharedProps.Caption = "Combine Documents";
            appearance6.Image = global::DocumentCenter.Properties.Resources.delete;
            buttonTool11.SharedProps.AppearancesSmall.Appearance = appearance6;
            buttonTool11.SharedProps.Caption = "Delete";
            appearance7.Image = global::DocumentCenter.Properties.Resources.refresh;
            buttonTool12.SharedProps.AppearancesSmall.Appearance = appearance7;
            buttonTool12.SharedProps.Caption = "Refresh";
            appearance8.Image = global::DocumentCenter.Properties.Resources.preview;
            stateButtonTool2.SharedProps.AppearancesSmall.Appearance = appearance8;
            stateButtonTool2.SharedProps.Caption = "Show Preview";
            popupMenuTool2.DropDownArrowStyle = DropDownArrowStyle.Segmented;
            popupMenuTool2.Settings.ToolDisplayStyle = ToolDisplayStyle.ImageAndText;
            appearance9.Image = global::DocumentCenter.Properties.Resources.aquire;
            popupMenuTool2.SharedProps.AppearancesLarge.Appearance = appearance9;
            appearance10.Image = global::DocumentCenter.Properties.Resources.aquire;
            popupMenuTool2.SharedProps.AppearancesSmall.Appearance = appearance10;
            popupMenuTool2.SharedProps.Caption = "Acquire From Device";
            this.ultraToolbarsManager1.Tools.AddRange(new ToolBase[] {
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            stateButtonTool2,
            popupMenuTool2});
            this.ultraToolbarsManager1.ToolClick += new ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // UnfiledForm_Fill_Panel
            // 
            this.UnfiledForm_Fill_Panel.Controls.Add(this.splitContainer1);
            this.UnfiledForm_Fill_Panel.Cursor = Cursors.Default;
            this.UnfiledForm_Fill_Panel.Dock = DockStyle.Fill;
            this.UnfiledForm_Fill_Panel.Location = new System.Drawing.Point(0, 26);
            this.UnfiledForm_Fill_Panel.Name = "UnfiledForm_Fill_Panel";
            this.UnfiledForm_Fill_Panel.Size = new System.Drawing.Size(402, 331);
            this.UnfiledForm_Fill_Panel.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.unfiledDocumentTree1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.documentViewControl1);
            this.splitContainer1.Size = new System.Drawing.Size(402, 331);
            this.splitContainer1.SplitterDistance = 162;
            this.splitContainer1.TabIndex = 0;
            // 
            // unfiledDocumentTree1
            // 
            this.unfiledDocumentTree1.Dock = DockStyle.Fill;
            this.unfiledDocumentTree1.Location = new System.Drawing.Point(0, 0);
            this.unfiledDocumentTree1.Manager = null;
            this.unfiledDocumentTree1.Name = "unfiledDocumentTree1";
            this.unfiledDocumentTree1.Size = new System.Drawing.Size(162, 331);
            this.unfiledDocumentTree1.TabIndex = 0;
            // 
            // documentViewControl1
            // 
            this.documentViewControl1.Dock = DockStyle.Fill;
            this.documentViewControl1.Document = null;
            this.documentViewControl1.EditModeEnabled = false;
            this.documentViewControl1.Location = new System.Drawing.Point(0, 0);
            this.documentViewControl1.Name = "documentViewControl1";
            this.documentViewControl1.ShowPagesBar = true;
            this.documentViewControl1.Size = new System.Drawing.Size(236, 331);
            this.documentViewControl1.TabIndex = 0;
            this.documentViewControl1.ZoomPercent = 100;
            this.documentViewControl1.ZoomState = Rallato.Common.ReportViewControl.EZoomOptions.ZoomPercent;
            // 
            // _UnfiledForm_Toolbars_Dock_Area_Left
            // 
            this._UnfiledForm_Toolbars_Dock_Area_Left.AccessibleRole = AccessibleRole.Grouping;
            this._UnfiledForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
            this._UnfiledForm_Toolbars_Dock_Area_Left.DockedPosition = DockedPosition.Left;
            this._UnfiledForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UnfiledForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 26);
            this._UnfiledForm_Toolbars_Dock_Area_Left.Name = "_UnfiledForm_Toolbars_Dock_Area_Left";
            this._UnfiledForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 331);
            this._UnfiledForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _UnfiledForm_Toolbars_Dock_Area_Right
            // 
            this._UnfiledForm_Toolbars_Dock_Area_Right.AccessibleRole = AccessibleRole.Grouping;
            this._UnfiledForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
            this._UnfiledForm_Toolbars_Dock_Area_Right.DockedPosition = DockedPosition.Right;
            this._UnfiledForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UnfiledForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(402, 26);
            this._UnfiledForm_Toolbars_Dock_Area_Right.Name = "_UnfiledForm_Toolbars_Dock_Area_Right";
            this._UnfiledForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 331);
            this._UnfiledForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _UnfiledForm_Toolbars_Dock_Area_Top
            // 
            this._UnfiledForm_Toolbars_Dock_Area_Top.AccessibleRole = AccessibleRole.Grouping;
            this._UnfiledForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
            this._UnfiledForm_Toolbars_Dock_Area_Top.DockedPosition = DockedPosition.Top;
            this._UnfiledForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UnfiledForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._UnfiledForm_Toolbars_Dock_Area_Top.Name = "_UnfiledForm_Toolbars_Dock_Area_Top";
            this._UnfiledForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(402, 26);
            this._UnfiledForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _UnfiledForm_Toolbars_Dock_Area_Bottom
            // 
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.AccessibleRole = AccessibleRole.Grouping;
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(158, 190, 245);
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.DockedPosition = DockedPosition.Bottom;
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 357);
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.Name = "_UnfiledForm_Toolbars_Dock_Area_Bottom";
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(402, 0);
            this._UnfiledForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // UnfiledForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(402, 357);
            this.Controls.Add(this.UnfiledForm_Fill_Panel);
            this.Controls.Add(this._UnfiledForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._UnfiledForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._UnfiledForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._UnfiledForm_Toolbars_Dock_Area_Bottom);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "UnfiledForm";
            this.Text = "Document Center Unfiled Documents";
            this.FormClosed += new FormClosedEventHandler(this.UnfiledForm_FormClosed);
            this.Load += new EventHandler(this.UnfiledForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.UnfiledForm_Fill_Panel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
