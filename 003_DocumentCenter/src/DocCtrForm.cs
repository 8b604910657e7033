/*
 * Drives a document-center window built around one shared DocumentFilter. A patient or provider to
 * show can come from Setup, from command-line switches, or from the arguments of a second launched
 * instance, and each path writes it into that filter. The form reacts to the filter's change event
 * by updating the window title, the toolbar and the status bar. Selection events from the tree
 * control refresh the preview viewer, the note box and the Sign Document button. Progress events
 * from DCDocument show and hide a progress label and bar. Filter edits made here sit between
 * SuspendEvents and ResumeEvents calls on the filter.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Runtime.InteropServices;

using Infragistics.Win.UltraWinToolbars;

using Rallato.Controls;
using Rallato.Customizer;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Rallato.Shared.Nondb;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils;
using Rallato.Document.CommonUtils.Controls;
using Rallato.Document.CommonUtils.Import;
using Rallato.Shared.Legacy;
using Pelnero.SingleInstance.InstanceEnforcer;
using Pelnero.SingleInstance;

namespace DocumentCenter
{
    public partial class DocCtrForm : RallatoForm, ICustomizable
    {
        #region Member Variables

        private const string MAIN_HELP_FILE = "DocCenter.chm";
        /// <summary>
        /// Switch for a patient id, matched without regard to case and only against the start of an
        /// argument. The id may follow in the same argument, as in /ID42, or in the next one, as in
        /// /ID 42.
        /// </summary>
        private const string PATID_CMD_LINE_ARG_SWITCH = "/ID";
        /// <summary>
        /// Switch for a provider id, matched the same way as the patient switch, either as
        /// /PROV:abc or as /PROV: abc.
        /// </summary>
        private const string PROVID_CMD_LINE_ARG_SWITCH = "/PROV:";

        private const string FORMSIZEANDPOS_KEY = "FS&P";
        private const string COLLAPSEPREVIEW_KEY = "CollapsePreview";
        private const string ULTRATOOLBARTM_KEY = "UTBM";
        private const string NOTEHEIGHT_KEY = "NTH";
        private const string SHOWPAGEPREVIEW_KEY = "SPPK";
        private const string FORMSTATE_KEY = "FSTATE";
        private const string SHOWEMPTYENTITIES = "SWIT";

        ImageDeviceAcquisitionManager m_wiaList = new ImageDeviceAcquisitionManager();

        /// <summary>
        /// Turns acquired image files into an attachment and keeps LastImportedAttachment, which
        /// the image-acquired handler selects in the tree after a successful import.
        /// </summary>
        DocumentImporter m_documentImporter = new DocumentImporter();

        /// <summary>
        /// Entity type last put into the filter. It starts as provider, Setup sets it to patient
        /// and a provider from the command line sets it to provider.
        /// </summary>
        EAttachmentEntityType m_elastType = EAttachmentEntityType.AttachToProvider;
        /// <summary>
        /// The one filter this form works through. The constructor hands it to the tree control and
        /// gives its Manager to the viewer, so the tree, the viewer and the importer all use the
        /// same DocumentManager.
        /// </summary>
        DocumentFilter m_filter = new DocumentFilter(new DocumentManager(), EAttachmentEntityType.AttachToPatient);

        private bool m_SkipCloseVerify;

        RallatoImageList m_ImagesSmall = new RallatoImageList();
        RallatoImageList m_ImagesLarge = new RallatoImageList();

        /// <summary>
        /// Current By option for the toolbar. A provider taken from the command line sets it to
        /// provider.
        /// </summary>
        EAttachmentEntityType m_ByOption = EAttachmentEntityType.AttachToPatient;

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocCtrForm_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocCtrForm_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocCtrForm_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _DocCtrForm_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraStatusBar1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private Rallato.Document.Viewer.DocumentViewControl documentViewControl1;
        private Rallato.Document.CommonUtils.Controls.DocumentTreeControl documentTreeControl1;
        private System.Windows.Forms.RichTextBox documentNoteBox;
        private System.Windows.Forms.ProgressBar documentIOprogressBar;
        private System.Windows.Forms.Label docIOProgressLabel;

        #region Pinvoke calls for clipboard management
        // Clipboard management

        [DllImport("user32.dll")]
        static extern IntPtr GetLastActivePopup(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();

        /// <summary>
        /// SetClipboardViewer adds a window to the clipboard viewer chain and returns the next
        /// window in that chain, which is what m_ClipboardViewerNext is declared to hold.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SetClipboardViewer(IntPtr hWnd);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        IntPtr m_ClipboardViewerNext;
        #endregion

        #endregion

        #region Members

        /// <summary>
        /// True only when the filter is a patient filter in current-entity mode. A provider filter
        /// in current-entity mode, or a patient filter in any other mode, gives false.
        /// </summary>
        public bool SinglePatientSelected
        {
            get
            {
                if (m_filter.FilterType == EAttachmentEntityType.AttachToPatient &&
                    m_filter.Mode == EFilterMode.ModeCurrentEntity)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        #region Constructors

        public DocCtrForm()
        {
            // Must run first, because every later line uses controls that it creates.
            InitializeComponent();

            ResourceManager resmanSmall = new ResourceManager("DocumentCenter.ToggleImagesSmall", Assembly.GetExecutingAssembly());
            m_ImagesSmall.Load(resmanSmall, Color.Silver);

            ResourceManager resmanLarge = new ResourceManager("DocumentCenter.ToggleImagesLarge", Assembly.GetExecutingAssembly());
            m_ImagesLarge.Load(resmanLarge, Color.Silver);

            // Any change to the filter now reaches OnFilterChanged, which updates the title, the
            // toolbar and the status bar.
            m_filter.InfoChangedEvent += new InfoChanged(OnFilterChanged);

            // The event is static, so this form gets progress reports from page-file work on any
            // DCDocument, not only the one being previewed.
            DCDocument.PageFileUpdateEvent +=new DCDocument.PageFileUpdateEventHandler(DCDocument_PageFileUpdateEvent);
            
            documentTreeControl1.DocumentFilter = m_filter;
            // The filter is given to the tree before its selection and refresh events are hooked,
            // so those handlers always work against m_filter.
            documentTreeControl1.SelectionChangedEvent += new EventHandler(OnSelectionChanged);
            documentTreeControl1.SelectedAttachmentRefreshedEvent += new EventHandler(documentTreeControl1_SelectedItemRefreshedEvent);

            // When another copy of the program starts, its arguments come to this running instance
            // through Enforcer_NextInstanceStarted.
            Enforcer.NextInstanceStarted += new NextInstanceStartedEventHandler(Enforcer_NextInstanceStarted);

            documentViewControl1.Manager = m_filter.Manager;
        }

        #endregion

        /// <summary>
        /// Every call updates the label text. The first call after the controls are hidden shows
        /// them, and a call with 100 hides them again. For example, the calls 0, 40 and 100 show
        /// the bar empty, move it to 40, then hide it. percentDone must lie within the bar's
        /// Minimum and Maximum, or setting Value throws.
        /// </summary>
        void DCDocument_PageFileUpdateEvent(string operationDescription, int percentDone)
        {
            docIOProgressLabel.Text = operationDescription;
            if (!docIOProgressLabel.Visible)
            {
                docIOProgressLabel.Visible = true;
                documentIOprogressBar.Visible = true;
                // Repaints the label at once, so the text shows while the page-file work is still
                // running.
                docIOProgressLabel.Refresh();
            }

            documentIOprogressBar.Value = percentDone;
            

            if (percentDone == 100)
            {
                docIOProgressLabel.Visible = false;
                documentIOprogressBar.Visible = false;
            }
        }

        public void Setup( Patient patient)
        {
            // A null or invalid patient switches the form to the provider view and returns, so the
            // code below only runs for a valid patient.
            if (patient == null || !patient.IsValid)
            {
                ClickByEntity(false, EAttachmentEntityType.AttachToProvider, "By Provider");
                return;
            }

            if (patient != null && patient.IsValid)
            {
                // Mode and DefaultEntity are both set while events are suspended, so
                // OnFilterChanged does not run between the two assignments.
                m_filter.SuspendEvents();
                try
                {
                    bool selectedDefaultPatient = false;

                    m_filter.Mode = EFilterMode.ModeCurrentEntity;
                    if (patient != null && patient.IsValid)
                    {
                        m_filter.DefaultEntity = patient;
                        selectedDefaultPatient = true;

                        // Shows any alert for this patient for the documents area, using the
                        // form's handle as the owner.
                        LegacyFuncs.PopupPatientAlert(this.Handle, (m_filter.DefaultEntity as Patient).PatientId, EPatientAlertDisplayAreas.Documents);
                    }

                    // The handler is removed while Checked is set in code, so the toolbar state
                    // changes without running ToolbarManager_ToolClick. It is attached again right
                    // after.
                    ultraToolbarsManager1.ToolClick -= new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolbarManager_ToolClick);
                    if (selectedDefaultPatient)
                        ((StateButtonTool)ultraToolbarsManager1.Tools["By Patient..."]).Checked = true;
                    else
                        ((StateButtonTool)ultraToolbarsManager1.Tools["By Provider"]).Checked = true;
                    ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(ToolbarManager_ToolClick);
                }
                catch (Exception e)
                { Console.WriteLine("An error occurred attempting change patient : " + e.Message); }
                // Placed after the try block, so filter events resume even when an exception was
                // caught and logged.
                m_filter.ResumeEvents();
            }

            else
            {
                MessageBox.Show("Patient not found!", "Pelnero Document Center", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ClickByEntity(true, EAttachmentEntityType.AttachToPatient, "By Patient...");
            }

            // Runs after the filter has been set, so SetPatientRelatedMenuIcons reads the new
            // default patient.
            m_elastType = EAttachmentEntityType.AttachToPatient;
            SetPatientRelatedMenuIcons(m_filter.DefaultEntity as Patient);
        }

        /// <summary>
        /// Finds the form's last active popup and walks up its parent chain looking for a modal
        /// form. The new instance's arguments are applied, with no forced fallback, and the form is
        /// brought to the front only if no modal form is found. A launch while a dialog is open is
        /// ignored, as is a popup handle that is not a .NET control.
        /// </summary>
        private void Enforcer_NextInstanceStarted(NextInstanceStartedEventArgs e)
        {
            IntPtr lastActiveWindow = GetLastActivePopup(this.Handle);
            if (lastActiveWindow != IntPtr.Zero)
            {
                Control control = Control.FromHandle(lastActiveWindow);
                if (control != null)
                {
                    bool foundModalForm = false;
                    while (control != null)
                    {
                        Form form = control as Form;
                        if (form != null && form.Modal)
                        {
                            foundModalForm = true;
                            break;
                        }
                        control = control.Parent;
                    }
                    if (!foundModalForm)
                    {
                        SelectStartupEntity(e.args, false);
                        base.BringToFront();
                    }
                }
            }
        }

        /// <summary>
        /// Scans the arguments from last to first and stops at the first one starting with either
        /// switch. For example, with args {"/ID", "42"}, index 1 does not match, index 0 equals the
        /// switch, so args[1] gives Patient(42). The result is null when there is no switch, the id
        /// is 0 or empty, the entity is not valid, or parsing throws; the exception is caught and
        /// logged to the console.
        /// </summary>
        private IDocumentAttachmentEntity GetEntityFromCommandLine(string[] args)
        {
            IDocumentAttachmentEntity entity = null;

            int length = args.Length;
            while (length-- > 0)
            {
                string s = args[length].Trim();
                if (String.Compare(PATID_CMD_LINE_ARG_SWITCH, 0, s, 0, PATID_CMD_LINE_ARG_SWITCH.Length, true) == 0)
                {
                    try
                    {
                        int patientId;
                        // When the argument is only the switch, the id comes from the next
                        // argument. Otherwise it is the rest of the same argument.
                        if (s.Length == PATID_CMD_LINE_ARG_SWITCH.Length && length + 1 <= args.Length)
                            patientId = Convert.ToInt32(args[length + 1]);
                        else
                            patientId = Convert.ToInt32(s.Substring(PATID_CMD_LINE_ARG_SWITCH.Length));

                        if (patientId != 0)
                        {
                            entity = new Patient(patientId);
                            if (entity != null && !((Patient)entity).IsValid)
                                entity = null;
                        }
                    }
                    catch
                    {
                        Console.WriteLine("Unable to parse command line");
                    }

                    // The scan ends at the first matching switch even when parsing failed, so
                    // earlier switches are never tried.
                    break;
                }
                else if (String.Compare(PROVID_CMD_LINE_ARG_SWITCH, 0, s, 0, PROVID_CMD_LINE_ARG_SWITCH.Length, true) == 0)
                {
                    try
                    {
                        String id;
                        if (s.Length == PROVID_CMD_LINE_ARG_SWITCH.Length && length + 1 <= args.Length)
                            id = args[length + 1];
                        else
                            id = s.Substring(PROVID_CMD_LINE_ARG_SWITCH.Length);

                        if (id.Length > 0)
                        {
                            // The id is uppercased before the lookup, so /PROV:abc finds the user
                            // with id ABC.
                            entity = RallatoSysCache.Users.FindById(id.ToUpper());
                            if (entity != null && !((Provider)entity).IsValid)
                                entity = null;
                        }
                    }
                    catch
                    {
                        Console.WriteLine("Unable to parse command line");
                    }

                    break;
                }
            }

            return entity;
        }

        /// <summary>
        /// A patient goes through Setup and a provider sets up the provider view directly. When no
        /// entity is found, the provider view is opened only if forceEntityCreation is true. A
        /// second instance passes false, so a bad argument leaves the current view as it is.
        /// </summary>
        private void SelectStartupEntity(string[] args, bool forceEntityCreation)
        {
            IDocumentAttachmentEntity entity = GetEntityFromCommandLine(args);
            if (entity is Patient)
            {
                Setup((Patient)entity);
            }
            else if (entity is Provider)
            {
                m_filter.SuspendEvents();
                try
                {
                    EnableFamily(false);
                    KeepChecked("By Provider");
                    m_ByOption = EAttachmentEntityType.AttachToProvider;

                    m_elastType = EAttachmentEntityType.AttachToProvider;
                    m_filter.DefaultEntity = entity;

                    ((StateButtonTool)ultraToolbarsManager1.Tools["View Single Unit"]).Checked = true;

                    // The list tool is enabled only when the tree shows at least one node after
                    // the provider has been set.
                    bool enable = (documentTreeControl1.NodeCount > 0);
                    ((Infragistics.Win.UltraWinToolbars.ButtonTool)ultraToolbarsManager1.Tools["Document Center List..."]).SharedProps.Enabled = enable;

                    // Set here as well as in OnFilterChanged, because events are suspended at this
                    // point and that handler may not have run.
                    this.Text = "Pelnero Document Center - " + m_filter.FilterDescription;

                    ultraStatusBar1.Text = GetStatusString();
                }
                catch (Exception e)
                { Console.WriteLine("Error selecting a startup entity " + e.Message); }
                // Outside the try, so events resume after a caught failure too.
                m_filter.ResumeEvents();
            }
            else
            {
                if (forceEntityCreation)
                    ClickByEntity(false, EAttachmentEntityType.AttachToProvider, "By Provider");
            }
        }

        private void wiaImportControl1_ImagesAcquiredEvent(List<String> acquiredImages)
        {
            // Imports the images for the filter's current default entity.
            EImportDocumentResult result = m_documentImporter.FormImageFileList(m_filter.Manager, m_filter.DefaultEntity, acquiredImages, false);

            if (result == EImportDocumentResult.Success)
            {
                // On success the new attachment is selected, which triggers OnSelectionChanged and
                // loads it into the preview.
                documentTreeControl1.SelectAttachment(m_documentImporter.LastImportedAttachment);
            }
            else if (result != EImportDocumentResult.UnknownImportResult)
            {
                MessageBox.Show("Error creating attachment", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void OnFilterChanged(System.Object changedObject, POAEventArgs e)
        {
            // Events stay suspended while the title, the toolbar and the status bar are rebuilt
            // from the filter.
            m_filter.SuspendEvents();

            this.Text = "Pelnero Document Center - " + m_filter.FilterDescription;

            EnableToolbarItems();
            ultraStatusBar1.Text = GetStatusString();
            
            EAttachmentEntityType entityType = m_filter.FilterType;

            m_filter.ResumeEvents();
        }

        /// <summary>
        /// The first selected attachment drives the signature state. The signature icons, the edit
        /// menu and the Sign button apply only when exactly one attachment is selected, and the
        /// output buttons are enabled for one or more. For example, with three selected, the edit
        /// menu is off, the Sign button reads Sign Document and is disabled, and output stays
        /// enabled.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            List<DCDocumentAttachment> selectedAttachments = documentTreeControl1.SelectedDocumentAttachments;
            DCDocumentAttachment selectedAttachment = null;
            if (selectedAttachments.Count > 0)
                selectedAttachment = selectedAttachments[0];
            
            ((StateButtonTool)ultraToolbarsManager1.Tools["Modify Image"]).Checked = false;

            // Runs before the signature and menu updates so that the viewer shows the new
            // selection first.
            HookupDocumentToPreviewPanel(selectedAttachments);

            if (selectedAttachments.Count == 1)
            {
                ResetSignatureIcons(selectedAttachment);
                EnableEditMenu(true);
            }
            else
            {
                ResetSignatureIcons(null);
                EnableEditMenu(false);
            }
            // One attachment sets the caption and enabled state from its own signing rules. Any
            // other count resets the caption and disables the button.
            if (selectedAttachments.Count == 1)
                UpdateSignatureState(selectedAttachment);
            else
            {
                ((Infragistics.Win.UltraWinToolbars.ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Caption = "&Sign Document...";

                if (selectedAttachments.Count == 1)
                    ((Infragistics.Win.UltraWinToolbars.ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled = selectedAttachment.CanBeSigned;
                else
                    ((Infragistics.Win.UltraWinToolbars.ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled = false;
            }

            EnableModify();
            EnableOutputButtons(selectedAttachments.Count > 0);
        }

        /// <summary>
        /// Shows View Signatures when the attachment is signed, cannot be signed, or its entity's
        /// AttachmentKey compares greater than the root entity's key (CompareTo returning 1). In
        /// that case the button is enabled only if the document is locked. Otherwise the button
        /// reads Sign Document and its enabled state follows CanBeSigned. The &amp; in each caption
        /// marks the menu access key.
        /// </summary>
        private void UpdateSignatureState(DCDocumentAttachment selectedAttachment)
        {            
            IDocumentAttachmentEntity rootEntity = documentTreeControl1.GetRootEntityFromAttachment(selectedAttachment);

            if (selectedAttachment.IsSigned ||
                !selectedAttachment.CanBeSigned ||
                selectedAttachment.Entity.AttachmentKey.CompareTo(rootEntity.AttachmentKey) == 1)
            {
                ((Infragistics.Win.UltraWinToolbars.ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Caption = "View &Signatures...";
                ((Infragistics.Win.UltraWinToolbars.ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled  = selectedAttachment.Document.IsLocked;
            }
            else
            {
                ((Infragistics.Win.UltraWinToolbars.ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Caption = "&Sign Document...";

                if (selectedAttachment.CanBeSigned)
                    ((Infragistics.Win.UltraWinToolbars.ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled = true;
                else
                    ((Infragistics.Win.UltraWinToolbars.ButtonTool)ultraToolbarsManager1.Tools["Sign Document..."]).SharedProps.Enabled = false;
            }
        }

        /// <summary>
        /// Reloads the preview and, when exactly one attachment is selected, its signature icons
        /// and Sign button. It does not touch the edit menu or the output buttons, because a
        /// refresh keeps the same selection.
        /// </summary>
        private void documentTreeControl1_SelectedItemRefreshedEvent(object sender, EventArgs e)
        {
            List<DCDocumentAttachment> selectedAttachments = documentTreeControl1.SelectedDocumentAttachments;

            HookupDocumentToPreviewPanel(selectedAttachments);

            if (selectedAttachments.Count == 1)
            {
                ResetSignatureIcons(selectedAttachments[0]);
                UpdateSignatureState(selectedAttachments[0]);
            }

            EnableModify();
        }

        /// <summary>
        /// Loads the viewer only when the preview panel is expanded and exactly one attachment is
        /// selected; in every other case the viewer and note box are cleared. Each load wraps the
        /// attachment in a new DocumentWithUIWrapper. The note pane is collapsed when the note is
        /// empty, so a note "" collapses it and "Call back" shows it.
        /// </summary>
        private void HookupDocumentToPreviewPanel(List<DCDocumentAttachment> selectedAttachments)
        {
            if (!splitContainer1.Panel2Collapsed && selectedAttachments.Count == 1)
            {
                DCDocumentAttachment selectedAttachment = selectedAttachments[0];

                documentViewControl1.Document = new DocumentWithUIWrapper(selectedAttachment);
                documentNoteBox.Text = selectedAttachment.Document.Note;

                splitContainer2.Panel2Collapsed = (documentNoteBox.Text.Length == 0);
            }
            else
            {
                documentViewControl1.Document = null;
                documentNoteBox.Text = "";
                splitContainer2.Panel2Collapsed = true;
            }
        }
    }
}
