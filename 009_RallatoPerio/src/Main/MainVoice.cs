/*
 * Connects the perio charting window to a speech-command provider. It builds fixed vocabularies of
 * spoken phrases, each tied by name to a handler method below, and decides which single vocabulary
 * to send whenever screen state changes. SendCurOptions is the hub: it checks popup flags,
 * exam-information control flags, the current control and the navigator's mode in a fixed priority
 * order, and the first match picks the list that is sent. State changes arrive through the
 * Enter/Leave popup methods, examInfoControlStateChange, examInfoCtrlEnter, the data-entry
 * property and ReceiveCommand, all of which lead back to SendCurOptions. The handlers turn
 * recognized text into navigator, view or command calls and speak feedback, and the navigator and
 * commands objects must be injected before anything is sent.
 */
using System;
using System.Collections.Generic;
using BRIVINO.Interfaces.Voice;
using Rallato.Perio.Common;
using Rallato.Perio.DataNavigator;
using Ultra = Infragistics.Win.UltraWinExplorerBar;
using Rallato.Controls.ClinicalNotes;
using Rallato.POAssist.CNSupport;
using Rallato.PerioResources;

namespace Rallato.Perio.Main
{ 
	/// <summary>
	/// Every send passes this instance as the return location, so recognized phrases and status
	/// codes from the provider come back to it, to ReceiveCommand and to the handlers named in the
	/// command lists.
	/// </summary>
	public class MainVoice : IReceiveFromVoice, IMainVoice
    {
        #region Inject Navigator

        /// <summary>
        /// Source of the screen state that is queried while a vocabulary is chosen, and target of
        /// most data-entry handlers. GetCurOptions dereferences it on every send, so it must be
        /// injected before Activate, any Enter/Leave call or any recognized command.
        /// </summary>
        private IMainNavigator _navigator;
        /// <summary>
        /// Stores the object used by the exam, patient, provider and print handlers; those handlers
        /// call it directly, so it must be injected before their phrases can be recognized.
        /// </summary>
        public void InjectMainCommands(Main.MainCommands commands)
        {
            _commands = commands;
        }
        /// <summary>
        /// Takes the concrete MainNavigator but stores it through IMainNavigator, so only that
        /// interface's members are used below.
        /// </summary>
        public void InjectMainNavigator(DataNavigator.MainNavigator navigator)
        {
            _navigator = navigator;
        }
        #endregion

        ///
        /// <summary>
        /// MainVoice constructor.
        /// </summary>
        ///
        public MainVoice(MainView view)
          : base()
        {
            // The view is kept for window-handle comparisons, pane switching and positioning the
            // data-entry menu. The provider is created and initialized against the view before
            // VoiceDynLoad receives it, and the vocabulary is built last. Nothing is sent to the
            // provider here; the first send comes from Activate or another state change.
            _mainView = view;
            _voiceProvider =
                new Rallato.Shared.Nondb.PassthroughVoiceProvider();
            _voiceProvider.InitializeVoice("Perio", _mainView);
            //initialize the voicedynload with the main form's provider reference
            Rallato.Shared.Nondb.VoiceDynLoad.InjectVoiceProvider(_voiceProvider);

            // Builds every fixed command list and the data-entry popup menu. It must run before
            // any send, because SendCurOptions and GetCurOptions index into these lists by the
            // positions saved during this build.
            InitVoiceVocabulary();
        }

        /// <summary>
        /// Gives other code, and Voice_ClinicalNotesTemplateGenericScreens here, access to the
        /// provider's Voice object for speaking.
        /// </summary>
        public IVoiceProvider VoiceProvider
        {
            get
            {
                return _voiceProvider;
            }
        }

        /// <summary>
        /// Closes the provider created in the constructor.
        /// </summary>
        public void Close()
        {
            _voiceProvider.CloseVoice();
        }

        public void InjectTopLevel(ITopLevel top)
        {
            _mainObjects = top;
        }
        // ReSharper disable once InconsistentNaming
        private static Rallato.Shared.Nondb.PassthroughVoiceProvider _vp;

        #region Private Member Variables

        /// <summary>
        /// Created once in the constructor. All vocabulary sends, spoken feedback and dictation go
        /// through its Voice property.
        /// </summary>
        private IVoiceProvider _voiceProvider;
        private Rallato.Perio.Common.ITopLevel _mainObjects;
        private Rallato.Perio.Common.IMainCommands _commands;
        /// <summary>
        /// The main window. Its Handle decides foreground state, its Text is compared with the
        /// active window title in SendCommand, and its panes, popups and clinical notes control are
        /// driven by the handlers.
        /// </summary>
        private Rallato.Perio.Main.MainView _mainView;
        #endregion

        #region member variables used for voice recognition
        /// <summary>
        /// Each e* field holds the value CommandList.Add returned for its phrase and is later used
        /// as an indexer into that list to toggle Show. The global commands are copied first into
        /// the main, exam-information, summary and clinical-notes lists, so the indices taken from
        /// _GlobalPerioCmdLst also address the same phrases in those lists.
        /// </summary>
        private int eExitPerioChart;
        private int eSelectPatient;
        private int eViewDataEntry;
        private int eViewExamInformation;
        private int eViewSummary;
        private int eShowPerioPanel;
        private int eHidePerioPanel;
        private int eViewClinicalNotes;
        private int eViewGraphicChart;
        private int eViewExamComparison;
        private int eNewExam;
        private int eOpenExam;
        private int eDeleteExam;
        private int ePrintExam;
        private int ePrintOptions;
        private int eSelectScript;
        private int eSaveExam;
        private int eChangeExamDate;
        private int eChangeExamProvider;
        private int eSelectProvider;
        private int eGenericListClose;
        private int eGenericListSelect;
        private int eGenericListTop;
        private int eGenericListBottom;
        private int eGenericListMoveUpNumber;
        private int eGenericListMoveDownNumber;
        private int eStartDataEntry;
        private int eStopDataEntry;
        private int eDataEntryFacial;
        private int eDataEntryLingual;
        private int eDataEntryArch;
        private int eDataEntryNumbers;
        private int eDataEntrySelectNumbers;
        private int eDataEntryMoveUp;
        private int eDataEntryMoveDown;
        private int eDataEntryMoveLeft;
        private int eDataEntryMoveRight;
        private int eDataEntryPreviousTooth;
        private int eDataEntryNextTooth;
        private int eDataEntryHome;
        private int eDataEntryResumePath;
        private int eDataEntryFurcation;
        private int eDataEntryPlusNumbers;
        private int eDataEntryBoneLoss;
        private int eDataEntryPlaque;
        private int eDataEntryMobility;
        private int eDataEntryDelete;
        private int eDataEntryClear;
        private int eDataEntryBoth;
        private int eDataEntryBleeding;
        private int eDataEntryBleedingAll;
        private int eDataEntryBleedingCentral;
        private int eDataEntryBleedingCentralDistal;
        private int eDataEntryBleedingCentralMesial;
        private int eDataEntryBleedingDistal;
        private int eDataEntryBleedingDistalCentral;
        private int eDataEntryBleedingDistalMesial;
        private int eDataEntryBleedingMesial;
        private int eDataEntryBleedingMesialCentral;
        private int eDataEntryBleedingMesialDistal;
        private int eDataEntryBleedingNone;
        private int eDataEntrySuppuration;
        private int eDataEntrySuppurationAll;
        private int eDataEntrySuppurationCentral;
        private int eDataEntrySuppurationCentralDistal;
        private int eDataEntrySuppurationCentralMesial;
        private int eDataEntrySuppurationDistal;
        private int eDataEntrySuppurationDistalCentral;
        private int eDataEntrySuppurationDistalMesial;
        private int eDataEntrySuppurationMesial;
        private int eDataEntrySuppurationMesialCentral;
        private int eDataEntrySuppurationMesialDistal;
        private int eDataEntrySuppurationNone;
        private int eExamInformationExamInfoTemplates;
        private int eExamInformationPerioNotes;
        private int eExamInformationPeriodontalCaseType;
        private int eExamInformationCaseType;
        private int eExamInformationPatientStatus;
        private int eExamInformationPerioStatus;
        private int eExamInformationMiscNotes;
        private int eExamInfoMiscNotesGoDictationMode;
        private int eExamInfoMiscNotesGoEditMode;
        private int eSummaryIncludeMissingMeasurements;
        /// <summary>
        /// Popup flags, set by the Enter*Mode methods and cleared by Leave*Mode. While one is true,
        /// SendCurOptions sends only that popup's small list, checking bone loss, plaque,
        /// furcation, mobility and select script in that order.
        /// </summary>
        private bool _BoneLossPopUp = false;
        private bool _PlaquePopUp = false;
        private bool _FurcationPopUp = false;
        private bool _MobilityPopUp = false;
        private bool _SelectScriptPopUp = false;
        /// <summary>
        /// Exam-information control flags. examInfoControlStateChange clears all six and sets at
        /// most one, but examInfoCtrlEnter only sets one, so several can be true together;
        /// SendCurOptions then uses the first in its fixed order.
        /// </summary>
        private bool _NotesTemplateActive = false;
        private bool _PerioNotesActive = false;
        private bool _PerioNotesActiveSub = false;
        private bool _PeriodontalCaseTypeActive = false;
        private bool _PatientStatusActive = false;
        private bool _PerioStatusActive = false;
        private bool _MiscNotesCommandModeActive = false;
        #endregion


        /// <summary>
        /// Built once: the global list is the shared head of the main, exam-information, summary
        /// and clinical-notes lists, and the generic list supplies Close, Select, Top, Bottom and
        /// numbered moves for list-style exam controls.
        /// </summary>
        private CommandList _GlobalPerioCmdLst = new CommandList();
        private CommandList _GenericListCmdLst = new CommandList();
        private CommandList _MainDefaultCmdLst = new CommandList();
        private CommandList _DataEntryModeCmdLst = new CommandList();
        private CommandList _BoneLossCmdLst = new CommandList();
        private CommandList _PlaqueCmdLst = new CommandList();
        private CommandList _FurcationCmdLst = new CommandList();
        private CommandList _MobilityCmdLst = new CommandList();
        private CommandList _SelectScriptCmdLst = new CommandList();
        private CommandList _ExamInformationCmdLst = new CommandList();
        private CommandList _SummaryCmdLst = new CommandList();
        /// <summary>
        /// Cleared and rebuilt on every send while the clinical notes control is current.
        /// </summary>
        private CommandList _ClinicalNotesCmdLst = new CommandList();
        private CommandList _ExamInfoCommandCmdLst = new CommandList();
        /// <summary>
        /// These exam-control lists start empty, and examInfoControlStateChange replaces the one
        /// for its control with a new list each time that control's state changes. An initial empty
        /// list is sent only if examInfoCtrlEnter sets its flag before any state change has
        /// occurred.
        /// </summary>
        private CommandList _NotesTemplateCmdLst = new CommandList();
        private CommandList _PerioNotesCmdLst = new CommandList();
        private CommandList _PerioNotesSubLst = new CommandList();
        private CommandList _PeriodontalCaseTypeCmdLst = new CommandList();
        private CommandList _PatientStatusCmdLst = new CommandList();
        private CommandList _PerioStatusCmdLst = new CommandList();
        private CommandList _MiscNotesCmdLst = new CommandList();

        // Store the last vocab list, so we can support Voice States
        private CommandList Last_ArrCommandItems = null;
        /// <summary>
        /// Dialog name, context and list from the most recent active send through SendCommand. An
        /// inactive send (option 8) resends these in place of the arguments it was given.
        /// </summary>
        private string Last_DialogName = "";
        private string Last_Context = "";

        /// <summary>
        /// Fixed 256-character buffer marshalled by value for GetWindowText; SendCommand passes 256
        /// as the maximum count to match SizeConst.
        /// </summary>
        private struct STRINGBUFFER
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szText;
        }

        /// <summary>
        /// Used by IsPerioActiveApp: the perio window counts as active only when its own handle is
        /// the system foreground window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern System.IntPtr GetForegroundWindow();
        
        /// <summary>
        /// Returns the active window attached to the calling thread's message queue, or zero when
        /// there is none; SendCommand consults it only on inactive sends.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern System.IntPtr GetActiveWindow();


        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern Int32 GetWindowText(IntPtr hWnd, out STRINGBUFFER ClassName, Int32 nMaxCount);

        private void InitVoiceVocabulary()
        {
            // Ids start at 100 and rise by one per phrase. The twenty global commands take 100 to
            // 119, and the six generic list commands take 120 to 125.
            long id = 100;
            eExitPerioChart = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Exit Perio Chart"), "Voice_ExitPerioChart"));
            eSelectPatient = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Select Patient"), "Voice_SelectPatient"));
            eViewDataEntry = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "View Data Entry"), "Voice_DataEntryVocabulary"));
            eViewExamInformation = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "View Exam Information"), "Voice_ExamInformationVocabulary"));
            eViewSummary = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "View Summary"), "Voice_SummaryVocabulary"));
            eShowPerioPanel = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Show Perio Panel"), "Voice_ShowPerioPanel"));
            eHidePerioPanel = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Hide Perio Panel"), "Voice_HidePerioPanel"));
            eViewClinicalNotes = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "View Clinical Notes"), "Voice_ViewClinicalNotes"));
            eViewGraphicChart = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "View Graphic Chart"), "Voice_ViewGraphicChart"));
            eViewExamComparison = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "View Exam Comparison"), "Voice_ViewExamComparison"));
            eNewExam = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "New Exam"), "Voice_NewExam"));
            eOpenExam = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Open Exam"), "Voice_OpenExam"));
            eDeleteExam = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Delete Exam"), "Voice_DeleteExam"));
            ePrintExam = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Print Exam"), "Voice_PrintExam"));
            ePrintOptions = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Print Options"), "Voice_PrinterSetup"));
            eSelectScript = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Select Script"), "Voice_SelectScript"));
            eSaveExam = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Save Exam"), "Voice_SaveExam"));
            eChangeExamDate = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Change Exam Date"), "Voice_ChangeExamDate"));
            // Both phrases route to Voice_SelectProvider, and GetCurOptions hides both together in
            // history mode.
            eChangeExamProvider = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Change Exam Provider"), "Voice_SelectProvider", "Select Provider"));
            eSelectProvider = _GlobalPerioCmdLst.Add(new Command(new VocabItem(id++, "Select Provider"), "Voice_SelectProvider", "Select Provider"));

            eGenericListClose = _GenericListCmdLst.Add(new Command(new VocabItem(id++, "Close"), "List_Close"));
            eGenericListSelect = _GenericListCmdLst.Add(new Command(new VocabItem(id++, "Select"), "List_Select"));
            eGenericListTop = _GenericListCmdLst.Add(new Command(new VocabItem(id++, "Top"), "List_Top"));
            eGenericListBottom = _GenericListCmdLst.Add(new Command(new VocabItem(id++, "Bottom"), "List_Bottom"));
            // Two forms are given. The second marks the number as [opt], and the Move handlers
            // below default to a move of one when no number follows the words.
            eGenericListMoveUpNumber = _GenericListCmdLst.Add(new Command(new VocabItem(id++, "Move Up <1-9>", "Move Up <[opt]1-9>"), "List_MoveUpNum"));
            eGenericListMoveDownNumber = _GenericListCmdLst.Add(new Command(new VocabItem(id++, "Move Down <1-9>", "Move Down <[opt]1-9>"), "List_MoveDownNum"));

            // Copies the global commands into the main list ahead of Start Data Entry, which keeps
            // the global indices valid in that list.
            foreach (Command cmd in _GlobalPerioCmdLst)
            {
                _MainDefaultCmdLst.Add(cmd);
            }

            // Ids restart at 1100: Start Data Entry takes 1100 and the data-entry list continues
            // from 1101. Ids therefore repeat across lists; for example, 1101 is both Stop Data
            // Entry and the summary's Include Missing Measurements.
            id = 1100;
            eStartDataEntry = _MainDefaultCmdLst.Add(new Command(new VocabItem(id++, "Start Data Entry"), "Voice_StartDataEntry"));

            // The popup menu must exist before bDataEntryMode is ever set, because its setter
            // shows or hides contextMenuStrip1.
            InitalizeDataEntryPopUpMenu();

            eStopDataEntry = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Stop Data Entry"), "Voice_StopDataEntry"));
            eDataEntryFacial = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Facial"), "Voice_Facial"));
            eDataEntryLingual = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Lingual"), "Voice_Lingual"));
            eDataEntryArch = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Arch"), "Voice_Arch"));
            // Accepts one to three values, each 0 to 19, in one utterance; Voice_SpeakNumber
            // splits them on spaces and enters them in turn.
            eDataEntryNumbers = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "<0-19>", "<0-19> <[opt]0-19> <[opt]0-19>"), "Voice_SpeakNumber"));
            eDataEntrySelectNumbers = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Select <1-32>"), "Voice_SelectTooth"));
            eDataEntryMoveUp = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Move Up <1-9>", "Move Up <[opt]1-9>"), "Voice_Execute_Up_Command"));
            eDataEntryMoveDown = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Move Down <1-9>", "Move Down <[opt]1-9>"), "Voice_Execute_Down_Command"));
            eDataEntryMoveLeft = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Move Left <1-9>", "Move Left <[opt]1-9>"), "Voice_Execute_Left_Command"));
            eDataEntryMoveRight = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Move Right <1-9>", "Move Right <[opt]1-9>"), "Voice_Execute_Right_Command"));
            eDataEntryPreviousTooth = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Previous Tooth"), "Voice_NavPrevTooth"));
            eDataEntryNextTooth = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Next Tooth"), "Voice_NavNextTooth"));
            eDataEntryHome = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Home"), "Voice_Home"));
            eDataEntryResumePath = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Resume Path"), "Voice_ResumePath"));
            eDataEntryFurcation = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Furcation"), "Voice_Furcation"));
            eDataEntryPlusNumbers = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Plus <0-19>"), "Voice_PlusNumber"));
            eDataEntryBoneLoss = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bone Loss"), "Voice_BoneLoss"));
            eDataEntryPlaque = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Plaque"), "Voice_Plaque"));
            eDataEntryMobility = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Mobility"), "Voice_Mobility"));
            eDataEntryDelete = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Delete"), "Voice_Delete"));
            eDataEntryClear = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Clear"), "Voice_Clear"));
            eDataEntryBoth = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Both"), "Voice_Both"));

            // Plain Bleeding and the eleven Bleeding Options items all share Voice_Bleeding, which
            // reads the site words from the recognized text. The first argument of each option
            // item is its parent text, which groups them under one heading.
            eDataEntryBleeding = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding", "Bleeding"), "Voice_Bleeding"));
            eDataEntryBleedingAll = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding All", "Bleeding All"), "Voice_Bleeding"));
            eDataEntryBleedingCentral = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding Central", "Bleeding Central"), "Voice_Bleeding"));
            eDataEntryBleedingCentralDistal = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding Central Distal", "Bleeding Central Distal"), "Voice_Bleeding"));
            eDataEntryBleedingCentralMesial = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding Central Mesial", "Bleeding Central Mesial"), "Voice_Bleeding"));
            eDataEntryBleedingDistal = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding Distal", "Bleeding Distal"), "Voice_Bleeding"));
            eDataEntryBleedingDistalCentral = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding Distal Central", "Bleeding Distal Central"), "Voice_Bleeding"));
            eDataEntryBleedingDistalMesial = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding Distal Mesial", "Bleeding Distal Mesial"), "Voice_Bleeding"));
            eDataEntryBleedingMesial = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding Mesial", "Bleeding Mesial"), "Voice_Bleeding"));
            eDataEntryBleedingMesialCentral = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding Mesial Central", "Bleeding Mesial Central"), "Voice_Bleeding"));
            eDataEntryBleedingMesialDistal = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding Mesial Distal", "Bleeding Mesial Distal"), "Voice_Bleeding"));
            eDataEntryBleedingNone = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Bleeding Options...", "Bleeding None", "Bleeding None"), "Voice_Bleeding"));

            // Mirrors bleeding: twelve suppuration phrases and one handler, with the site words
            // taken from the text after Suppuration.
            eDataEntrySuppuration = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration", "Suppuration"), "Voice_Suppuration"));
            eDataEntrySuppurationAll = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration All", "Suppuration All"), "Voice_Suppuration"));
            eDataEntrySuppurationCentral = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration Central", "Suppuration Central"), "Voice_Suppuration"));
            eDataEntrySuppurationCentralDistal = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration Central Distal", "Suppuration Central Distal"), "Voice_Suppuration"));
            eDataEntrySuppurationCentralMesial = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration Central Mesial", "Suppuration Central Mesial"), "Voice_Suppuration"));
            eDataEntrySuppurationDistal = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration Distal", "Suppuration Distal"), "Voice_Suppuration"));
            eDataEntrySuppurationDistalCentral = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration Distal Central", "Suppuration Distal Central"), "Voice_Suppuration"));
            eDataEntrySuppurationDistalMesial = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration Distal Mesial", "Suppuration Distal Mesial"), "Voice_Suppuration"));
            eDataEntrySuppurationMesial = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration Mesial", "Suppuration Mesial"), "Voice_Suppuration"));
            eDataEntrySuppurationMesialCentral = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration Mesial Central", "Suppuration Mesial Central"), "Voice_Suppuration"));
            eDataEntrySuppurationMesialDistal = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration Mesial Distal", "Suppuration Mesial Distal"), "Voice_Suppuration"));
            eDataEntrySuppurationNone = _DataEntryModeCmdLst.Add(new Command(new VocabItem(id++, "Suppuration Options...", "Suppuration None", "Suppuration None"), "Voice_Suppuration"));

            // The exam-information list is the global commands followed by the seven control-entry
            // phrases at 2100 to 2106. Case Type is a second phrase for the same handler as
            // Periodontal Case Type.
            foreach (Command cmd in _GlobalPerioCmdLst)
            {
                _ExamInformationCmdLst.Add(cmd);
            }

            id = 2100;
            eExamInformationExamInfoTemplates = _ExamInformationCmdLst.Add(new Command(new VocabItem(id++, "Exam Information Templates"), "ExamInfo_ExamInfoTemplates"));
            eExamInformationPerioNotes = _ExamInformationCmdLst.Add(new Command(new VocabItem(id++, "Perio Notes"), "ExamInfo_PerioNotes"));
            eExamInformationPeriodontalCaseType = _ExamInformationCmdLst.Add(new Command(new VocabItem(id++, "Periodontal Case Type"), "ExamInfo_PeriodontalCaseType"));
            eExamInformationCaseType = _ExamInformationCmdLst.Add(new Command(new VocabItem(id++, "Case Type"), "ExamInfo_PeriodontalCaseType"));
            eExamInformationPatientStatus = _ExamInformationCmdLst.Add(new Command(new VocabItem(id++, "Patient Status"), "ExamInfo_PatientStatus"));
            eExamInformationPerioStatus = _ExamInformationCmdLst.Add(new Command(new VocabItem(id++, "Perio Status"), "ExamInfo_PerioStatus"));
            eExamInformationMiscNotes = _ExamInformationCmdLst.Add(new Command(new VocabItem(id++, "Miscellaneous Notes"), "ExamInfo_MiscNotes"));
            // Dictation Mode and Edit Mode (2107 and 2108) go into a separate list, which
            // examInfoControlStateChange appends only while Miscellaneous Notes is active.
            eExamInfoMiscNotesGoDictationMode = _ExamInfoCommandCmdLst.Add(new Command(new VocabItem(id++, "Dictation Mode"), "ExamInfoMiscNotes_GoDictationMode"));
            eExamInfoMiscNotesGoEditMode = _ExamInfoCommandCmdLst.Add(new Command(new VocabItem(id++, "Edit Mode"), "ExamInfoMiscNotes_GoEditMode"));

            foreach (Command cmd in _GlobalPerioCmdLst)
            {
                _SummaryCmdLst.Add(cmd);
            }
            // Uses the literal id 1101 rather than the running counter.
            eSummaryIncludeMissingMeasurements = _SummaryCmdLst.Add(new Command(new VocabItem(1101, "Include Missing Measurements"), "Voice_IncludeMissingMeasurements"));

            // Popup lists use fixed id blocks in the 1300s to 1700s. A string array gives several
            // recognition phrases for one item, so saying 2 in the bone-loss menu selects Moderate
            // just as the word does.
            _BoneLossCmdLst.Add(new Command(new VocabItem(1300, "Close"), "Voice_BoneLossClose"));
            _BoneLossCmdLst.Add(new Command(new VocabItem(1301, "None", new string[] { "None", "0" }), "Voice_BoneLossNone"));
            _BoneLossCmdLst.Add(new Command(new VocabItem(1302, "Mild", new string[] { "Mild", "1" }), "Voice_BoneLossMild"));
            _BoneLossCmdLst.Add(new Command(new VocabItem(1303, "Moderate", new string[] { "Moderate", "2" }), "Voice_BoneLossModerate"));
            _BoneLossCmdLst.Add(new Command(new VocabItem(1304, "Severe", new string[] { "Severe", "3" }), "Voice_BoneLossSevere"));

            _PlaqueCmdLst.Add(new Command(new VocabItem(1400, "Close"), "Voice_PlaqueClose"));
            _PlaqueCmdLst.Add(new Command(new VocabItem(1401, "None", new string[] { "None", "0" }), "Voice_PlaqueNone"));
            _PlaqueCmdLst.Add(new Command(new VocabItem(1402, "Light", new string[] { "Light", "1" }), "Voice_PlaqueLight"));
            _PlaqueCmdLst.Add(new Command(new VocabItem(1403, "Moderate", new string[] { "Moderate", "2" }), "Voice_PlaqueModerate"));
            _PlaqueCmdLst.Add(new Command(new VocabItem(1404, "Heavy", new string[] { "Heavy", "3" }), "Voice_PlaqueHeavy"));

            _FurcationCmdLst.Add(new Command(new VocabItem(1500, "Close"), "Voice_FurcationClose"));
            // None, F0 and 0 all reach Voice_FurcationNone, which stores furcation 0.
            _FurcationCmdLst.Add(new Command(new VocabItem(1501, "None"), "Voice_FurcationNone"));
            _FurcationCmdLst.Add(new Command(new VocabItem(1502, "F0", new string[] { "F0", "0" }), "Voice_FurcationNone"));
            _FurcationCmdLst.Add(new Command(new VocabItem(1503, "F1", new string[] { "F1", "1" }), "Voice_FurcationF1"));
            _FurcationCmdLst.Add(new Command(new VocabItem(1504, "F2", new string[] { "F2", "2" }), "Voice_FurcationF2"));
            _FurcationCmdLst.Add(new Command(new VocabItem(1505, "F3", new string[] { "F3", "3" }), "Voice_FurcationF3"));
            _FurcationCmdLst.Add(new Command(new VocabItem(1506, "F4", new string[] { "F4", "4" }), "Voice_FurcationF4"));

            _MobilityCmdLst.Add(new Command(new VocabItem(1600, "Close"), "Voice_MobilityClose"));
            // In the mobility menu the digits are the phrases themselves; None and 0 both map to
            // mobility 0.
            _MobilityCmdLst.Add(new Command(new VocabItem(1601, "None"), "Voice_MobilityNone"));
            _MobilityCmdLst.Add(new Command(new VocabItem(1602, "0"), "Voice_MobilityNone"));
            _MobilityCmdLst.Add(new Command(new VocabItem(1603, "1"), "Voice_Mobility1"));
            _MobilityCmdLst.Add(new Command(new VocabItem(1604, "2"), "Voice_Mobility2"));
            _MobilityCmdLst.Add(new Command(new VocabItem(1605, "3"), "Voice_Mobility3"));
            _MobilityCmdLst.Add(new Command(new VocabItem(1606, "4"), "Voice_Mobility4"));

            _SelectScriptCmdLst.Add(new Command(new VocabItem(1700, "Close"), "Voice_SelectScriptClose"));
            _SelectScriptCmdLst.Add(new Command(new VocabItem(1704, "Move Up <1-9>", "Move Up <[opt]1-9>"), "Voice_SelectScriptMoveUpNum"));
            _SelectScriptCmdLst.Add(new Command(new VocabItem(1705, "Move Down <1-9>", "Move Down <[opt]1-9>"), "Voice_SelectScriptMoveDownNum"));
            _SelectScriptCmdLst.Add(new Command(new VocabItem(1708, "Top"), "Voice_SelectScriptTop"));
            _SelectScriptCmdLst.Add(new Command(new VocabItem(1709, "Bottom"), "Voice_SelectScriptBottom"));
        }

        // this function returns the commandID (int) for those items that have unique recognition text
        private Int32 SendCommand(string DialogName, IReceiveFromVoice RetLoc, string Context,
                                  long SendCmd, CommandList ArrCommandItems)
        {
            // Option 8 marks an inactive send. It is refused with -2 when this thread's active
            // window title differs from the main view's Text. Otherwise the last active dialog,
            // context and list are resent under option 8, in place of the ones the caller passed.
            if (8 == SendCmd)
            {
                STRINGBUFFER sb;
                sb.szText = "INVALID-TITLE-HERE";

                // A zero handle means this thread has no active window; the title check is then
                // skipped and the resend still happens.
                IntPtr MyWinHandle = GetActiveWindow();
                if (MyWinHandle.Equals(IntPtr.Zero))
                {
                    //just ignore this to not break attached printer support for certification
                }
                else
                {
                    // Reads the window title into the 256-character buffer for comparison with the
                    // main view's Text.
                    GetWindowText(MyWinHandle, out sb, 256);
                    if (this._mainView.Text != sb.szText)
                        return -2;
                }
                // Restore last text
                DialogName = Last_DialogName;
                Context = Last_Context;
                ArrCommandItems = Last_ArrCommandItems;
            }
            else
            {
                // Save last command text - used for support of voice state
                Last_DialogName = DialogName;
                // Only sends made through this wrapper update the saved state. The popup and
                // exam-control sends in SendCurOptions call the provider directly and leave it
                // unchanged.
                Last_Context = Context;
                Last_ArrCommandItems = ArrCommandItems;
            }
            // The provider's result is passed straight back; no caller in this class reads it.
            return (_voiceProvider.Voice.SendCommand(DialogName, RetLoc, Context, SendCmd, ArrCommandItems));
        }

        /// <summary>
        /// Sets Show flags on the global commands before each send. Exactly one of Show and Hide
        /// Perio Panel is offered, matching the panel's visibility, and in history mode the
        /// commands that change the exam (save, date, and both provider phrases) are hidden.
        /// </summary>
        private void GetCurOptions()
        {
            bool bHistM = _navigator.IsInHistoryMode();
            _navigator.IsCursorAtGingivalMarginLocation();

            bool bPerioPanelVisible = _navigator.IsPerioPanelVisible();
            this._GlobalPerioCmdLst[eShowPerioPanel].Show = !bPerioPanelVisible;
            this._GlobalPerioCmdLst[eHidePerioPanel].Show = bPerioPanelVisible;

            this._GlobalPerioCmdLst[eSaveExam].Show = !bHistM;
            this._GlobalPerioCmdLst[eChangeExamDate].Show = !bHistM;
            this._GlobalPerioCmdLst[eChangeExamProvider].Show = !bHistM;
            this._GlobalPerioCmdLst[eSelectProvider].Show = !bHistM;
        }

        /// <summary>
        /// Sends the current vocabulary; if the view is not in the foreground at that moment,
        /// SendCurOptions turns it into an inactive send.
        /// </summary>
        public void Activate()
        {
            this.SendCurOptions();
        }

        /// <summary>
        /// Forces option 8 whatever the foreground state is.
        /// </summary>
        public void Deactivate()
        {
            this.SendInactiveOptions();
        }

        /// <summary>
        /// Raising the flag before sending makes SendCurOptions pick the furcation list ahead of
        /// everything except the bone-loss and plaque popups.
        /// </summary>
        public void EnterFurcationMode()
        {
            _FurcationPopUp = true;
            this.SendCurOptions();
        }

        /// <summary>
        /// Order matters here. When another window is in the foreground, the inactive send happens
        /// while the flag is still set, so it goes out under the Furcation Menu dialog. When this
        /// window is in the foreground, the flag is cleared first so the full vocabulary for the
        /// current screen is sent. The other Leave methods follow the same pattern.
        /// </summary>
        public void LeaveFurcationMode()
        {
            if (!this.IsPerioActiveApp())
                SendInactiveOptions();
            this._FurcationPopUp = false;
            if (this.IsPerioActiveApp())
                this.SendCurOptions();

        }


        /// <summary>
        /// Bone loss is the first flag SendCurOptions checks, so it wins over any other popup flag
        /// left set.
        /// </summary>
        public void EnterBoneLossMode()
        {
            _BoneLossPopUp = true;
            this.SendCurOptions();
        }

        /// <summary>
        /// Same ordering around the flag as LeaveFurcationMode.
        /// </summary>
        public void LeaveBoneLossMode()
        {
            if (!this.IsPerioActiveApp())
                SendInactiveOptions();
            this._BoneLossPopUp = false;
            if (this.IsPerioActiveApp())
                this.SendCurOptions();

        }

        /// <summary>
        /// Plaque is checked second, after bone loss, in SendCurOptions.
        /// </summary>
        public void EnterPlaqueMode()
        {
            _PlaquePopUp = true;
            this.SendCurOptions();
        }

        public void LeavePlaqueMode()
        {
            if (!this.IsPerioActiveApp())
                SendInactiveOptions();
            this._PlaquePopUp = false;
            if (this.IsPerioActiveApp())
                this.SendCurOptions();

        }

        /// <summary>
        /// Mobility is checked after bone loss, plaque and furcation.
        /// </summary>
        public void EnterMobilityMode()
        {
            _MobilityPopUp = true;
            this.SendCurOptions();
        }

        public void LeaveMobilityMode()
        {
            if (!this.IsPerioActiveApp())
                SendInactiveOptions();
            this._MobilityPopUp = false;
            if (this.IsPerioActiveApp())
                this.SendCurOptions();

        }

        /// <summary>
        /// Select script is the last popup checked, so any other popup flag still set would be sent
        /// instead of this list.
        /// </summary>
        public void EnterSelectScriptMode()
        {
            _SelectScriptPopUp = true;
            this.SendCurOptions();
        }

        public void LeaveSelectScriptMode()
        {
            if (!this.IsPerioActiveApp())
                SendInactiveOptions();
            this._SelectScriptPopUp = false;
            if (this.IsPerioActiveApp())
                this.SendCurOptions();

        }

        /// <summary>
        /// Rebuilds the vocabulary for one exam-information control as it gains or loses focus. All
        /// six control flags are cleared, and only the flag for control is set to isActive, so on
        /// deactivation none is set and SendCurOptions falls back to the screen-level lists. A new
        /// list is built and stored in that control's field; a control value not in the switch
        /// builds a list that is then discarded.
        /// </summary>
        public void examInfoControlStateChange(ActiveCtrlKey control, bool isActive, string[] vocab)
        {
            // When the templates or case-type control is deactivated while another window is in
            // the foreground, an inactive send goes out first, and the thread then sleeps 650 ms
            // before the flags are cleared.
            if (!isActive)
            {
                // If not active, the whole state is changing anyway so don't bother showing the full vocab
                if ( _NotesTemplateActive || _PeriodontalCaseTypeActive)
                {
                    if (!this.IsPerioActiveApp()) // Default vocabulary into normal state
                    {
                        this.SendInactiveOptions();
                        System.Threading.Thread.Sleep(650); // This is obviously a hack
                    }
                }
            }

            _NotesTemplateActive = false;
            _PerioNotesActive = false;
            _PeriodontalCaseTypeActive = false;
            _PatientStatusActive = false;
            _PerioStatusActive = false;
            _MiscNotesCommandModeActive = false;

            // bCompleteVocab adds the whole exam-information list, bCloseSelect adds the generic
            // list commands, and controlSpecificVocab adds extra commands for one control.
            CommandList lsVocab = new CommandList();
            bool bCompleteVocab = true;
            bool bCloseSelect = false;
            CommandList controlSpecificVocab = null;

            switch (control)
            {
                // Templates and case type get a narrow vocabulary while active: the generic list
                // commands plus their own items, without the exam-information list.
                case ActiveCtrlKey.NotesTemplates:
                    _NotesTemplateActive = isActive;
                    bCompleteVocab = false;
                    bCloseSelect = true;
                    _NotesTemplateCmdLst = lsVocab;
                    break;

                case ActiveCtrlKey.PerioNotes:
                    _PerioNotesActive = isActive;
                    _PerioNotesCmdLst = lsVocab;
                    break;

                case ActiveCtrlKey.PeriodonticCaseType:
                    _PeriodontalCaseTypeActive = isActive;
                    bCompleteVocab = false;
                    bCloseSelect = true;
                    _PeriodontalCaseTypeCmdLst = lsVocab;
                    break;

                // Patient status and perio status keep the full exam-information list and also get
                // the generic list commands.
                case ActiveCtrlKey.PatientStatus:
                    _PatientStatusActive = isActive;
                    bCloseSelect = true;
                    _PatientStatusCmdLst = lsVocab;
                    break;

                case ActiveCtrlKey.PerioStatus:
                    _PerioStatusActive = isActive;
                    bCloseSelect = true;
                    _PerioStatusCmdLst = lsVocab;
                    break;

                // Miscellaneous notes keeps the full list and adds Dictation Mode and Edit Mode,
                // but not the generic list commands.
                case ActiveCtrlKey.MiscellaneousNotes:
                    _MiscNotesCommandModeActive = isActive;
                    controlSpecificVocab = _ExamInfoCommandCmdLst;
                    _MiscNotesCmdLst = lsVocab;
                    break;
            }

            // Show flags on the shared generic commands: Close is offered and Select hidden for
            // the narrow vocabularies, and the two are swapped below whenever the full list is
            // included. For example, an active Patient Status offers Select but not Close, and
            // active templates offer Close but not Select.
            _GenericListCmdLst[eGenericListClose].Show = true;
            _GenericListCmdLst[eGenericListSelect].Show = false;

            if (bCompleteVocab || !isActive)
            {
                foreach (Command cmd in _ExamInformationCmdLst)
                {
                    lsVocab.Add(cmd);
                }
                _GenericListCmdLst[eGenericListClose].Show = false;
                _GenericListCmdLst[eGenericListSelect].Show = true;

            }


            // Nothing below runs on deactivation, so a control that loses focus is left with
            // exactly the exam-information commands as its list.
            if (isActive)
            {
                if (bCloseSelect)
                {
                    foreach (Command cmd in _GenericListCmdLst)
                    {
                        lsVocab.Add(cmd);
                    }
                }


                if (controlSpecificVocab != null)
                {
                    foreach (Command cmd in controlSpecificVocab)
                    {
                        lsVocab.Add(cmd);
                    }
                }

                // A null vocab adds no items. Dynamic items take ids from 1100 upward in the order
                // given. An entry containing a comma becomes a grouped item: Alpha,Beta gives
                // parent text Alpha... and the phrase Alpha Beta, and any part after the second is
                // ignored. The control key is attached to each command so Voice_DynamicVocabItem
                // knows which control to search.
                if (vocab != null)
                {
                    long id = 1100;
                    String[] vocabItems;

                    foreach (string item in vocab)
                    {
                        vocabItems = item.Split(new char[] { ',' });
                        if (vocabItems.Length > 1)
                        {
                            lsVocab.Add(new Command
                                (new VocabItem(id++, vocabItems[0] + "...", vocabItems[0] + " " + vocabItems[1], vocabItems[0] + " " + vocabItems[1]),
                                                    "Voice_DynamicVocabItem", control));
                        }
                        else
                        {
                            lsVocab.Add(new Command(new VocabItem(id++, item), "Voice_DynamicVocabItem", control));
                        }
                    }
                }

            }

            // The rebuilt list is sent only when the perio window is in the foreground; otherwise
            // it waits for the next send.
            if (this.IsPerioActiveApp())
                this.SendCurOptions();
        }


        /// <summary>
        /// Sets the flag for the spoken control without clearing the others or rebuilding its list,
        /// then resends. The list used is whatever the last examInfoControlStateChange stored for
        /// that control.
        /// </summary>
        public void examInfoCtrlEnter(ActiveCtrlKey ctrl)
        {
            switch (ctrl)
            {
                case ActiveCtrlKey.NotesTemplates:
                    _NotesTemplateActive = true;
                    break;
                case ActiveCtrlKey.PerioNotes:
                    _PerioNotesActive = true;
                    break;
                case ActiveCtrlKey.PeriodonticCaseType:
                    _PeriodontalCaseTypeActive = true;
                    break;
                case ActiveCtrlKey.PatientStatus:
                    _PatientStatusActive = true;
                    break;
                case ActiveCtrlKey.PerioStatus:
                    _PerioStatusActive = true;
                    break;
                case ActiveCtrlKey.MiscellaneousNotes:
                    _MiscNotesCommandModeActive = true;
                    break;
            }
            this.SendCurOptions();
        }

        /// <summary>
        /// The group key is not used; any explorer bar change simply triggers a resend, and the
        /// navigator's mode decides the list.
        /// </summary>
        public void ExplorerBarGroupChanged(string key)
        {
            SendCurOptions();
        }


#region Send Cmds to Voice

        /// <summary>
        /// The public entry point uses option 3, the active send; the private overload may still
        /// switch it to 8.
        /// </summary>
        public void SendCurOptions()
        {
            SendCurOptions(3);
        }

        /// <summary>
        /// Chooses and sends exactly one list. Priority runs: the five popups, the six exam-control
        /// flags, the clinical notes control, exam-information mode, summary mode, data-entry mode,
        /// and finally the main list. Popup and exam-control branches call the provider directly,
        /// while the rest go through SendCommand, which handles option 8 and the saved state.
        /// </summary>
        private void SendCurOptions(long CommandOption)
        {
                // Show flags are refreshed before the choice, so whichever branch runs sends the
                // current panel and history-mode settings.
                this.GetCurOptions();

                // Any active request is downgraded to 8 when the main view is not the foreground
                // window.
                if (8 != CommandOption && !this.IsPerioActiveApp())
                {
                    CommandOption = 8;
                }


                if (_BoneLossPopUp)
                {
                    this._voiceProvider.Voice.SendCommand("Bone Loss Menu", this, "BoneLossMenu", CommandOption, _BoneLossCmdLst);
                    return;
                }

                if (_PlaquePopUp)
                {
                    this._voiceProvider.Voice.SendCommand("Plaque Menu", this, "PlaqueMenu", CommandOption, _PlaqueCmdLst);
                    return;
                }

                if (_FurcationPopUp)
                {
                    this._voiceProvider.Voice.SendCommand("Furcation Menu", this, "FurcationMenu", CommandOption, _FurcationCmdLst);
                    return;
                }

                if (_MobilityPopUp)
                {
                    this._voiceProvider.Voice.SendCommand("Mobility Menu", this, "MobilityMenu", CommandOption, _MobilityCmdLst);
                    return;
                }

                if (_SelectScriptPopUp)
                {
                    this._voiceProvider.Voice.SendCommand("Select Script Menu", this, "SelectScriptMenu", CommandOption, _SelectScriptCmdLst);
                    return;
                }



                //---- Exam Info ---- 
                if (_NotesTemplateActive)
                {
                    this._voiceProvider.Voice.SendCommand("Exam Info Templates", this, "ExamInfoTemplates", CommandOption, _NotesTemplateCmdLst);
                    return;
                }
                if (_PerioNotesActive)
                {
                    this._voiceProvider.Voice.SendCommand("Perio Notes", this, "PerioNotes", CommandOption, _PerioNotesCmdLst);
                    return;
                }
                if (_PeriodontalCaseTypeActive)
                {
                    this._voiceProvider.Voice.SendCommand("Periodontal Case Type", this, "PeriodontalCaseType", CommandOption, _PeriodontalCaseTypeCmdLst);
                    return;
                }
                if (_PatientStatusActive)
                {
                    this._voiceProvider.Voice.SendCommand("Patient Status", this, "PatientStatus", CommandOption, _PatientStatusCmdLst);
                    return;
                }
                if (_PerioStatusActive)
                {
                    this._voiceProvider.Voice.SendCommand("Perio Status", this, "PerioStatus", CommandOption, _PerioStatusCmdLst);
                    return;
                }

                if ( _MiscNotesCommandModeActive ) 
                {
                    this._voiceProvider.Voice.SendCommand("Miscellaneous Notes", this, "MiscellaneousNotes", CommandOption, _MiscNotesCmdLst);
                    return;
                }



                //---- General Command ----- 

                this._GlobalPerioCmdLst[this.eViewClinicalNotes].Show = true;
                // Together with the line above, this offers the four view commands again on each
                // pass. The clinical notes, exam-information and summary branches below each hide
                // the one naming the screen already shown.
                this._GlobalPerioCmdLst[this.eViewExamInformation].Show = true;
                this._GlobalPerioCmdLst[this.eViewSummary].Show = true;
                this._GlobalPerioCmdLst[this.eViewDataEntry].Show = true;

                // The clinical notes branch is tested before the navigator's mode checks, so it
                // wins whenever that control is current. Its sub-vocabulary is activated first,
                // and then the list is rebuilt from three parts: the global commands, the
                // control's own commands renumbered from 1100, and one command for each clinical
                // note template with a non-empty VoiceCommand, numbered from 1200.
                if ( this._navigator.GetCurControl() is ClinicalNotesControl ) 
                {
                    _mainView.clinicalNotesControl1.cncVoice.ActivateCurVocab();

                    _ClinicalNotesCmdLst.Clear();

                    foreach (Command cmd in this._GlobalPerioCmdLst)
                    {
                        _ClinicalNotesCmdLst.Add(cmd);
                    }

                    CommandList cncCmds = _mainView.clinicalNotesControl1.cncVoice.GetSubVocab();
                    long id = 1100;
                    foreach (Command cmd in cncCmds) 
                    {
                        // Each sub-vocabulary command keeps its texts, Show flag and speech text
                        // but is routed to Voice_ClinicalNotesControlGeneric. Its original
                        // callback name is carried along so that CallSubVocab can invoke it on
                        // cncVoice.
                        _ClinicalNotesCmdLst.Add(new Command(new VocabItem(id++, cmd.TItm.ParentText, cmd.TItm.DisplayText, cmd.TItm.ArrRecogText), cmd.Show, "Voice_ClinicalNotesControlGeneric", cmd.TtsText, cmd.CallBackFunc));
                    }

                    // Logic to get a list of all user created Clin Not screen objects to put on the main vocabulary
                    id = 1200;
                    foreach (CNTemplate template in Rallato.POAssist.RallatoSysCache.ClinicalNoteTemplates.Templates)
                    {
                        if (template.VoiceCommand != "")
                        {
                            // The template itself travels with the command, so
                            // Voice_ClinicalNotesTemplateGenericScreens can append it by
                            // description.
                            this._ClinicalNotesCmdLst.Add(new Command(new VocabItem(id++, template.VoiceCommand), "Voice_ClinicalNotesTemplateGenericScreens", template));
                        }
                    }

                    this._ClinicalNotesCmdLst[this.eViewClinicalNotes].Show = false;
                    SendCommand("Clinical Notes", this, "ClinicalNotes", CommandOption, _ClinicalNotesCmdLst);

                    return;
                }

                // Exam-information and summary modes are checked before data-entry mode, so a set
                // bDataEntryMode matters only on other screens.
                if (_navigator.IsExamInformationMode())
                {
                    this._ExamInformationCmdLst[this.eViewExamInformation].Show = false;
                    SendCommand("Exam Information", this, "PerioExamInformation", CommandOption, _ExamInformationCmdLst);
                    return;
                }

                if (_navigator.IsSummaryMode())
                {
                    this._SummaryCmdLst[this.eViewSummary].Show = false;
                    SendCommand("Summary", this, "PerioSummary", CommandOption, _SummaryCmdLst);
                    return;
                }
                // The data-entry list holds none of the global commands, so the view and exam
                // commands are not offered until Stop Data Entry.
                if (this.bDataEntryMode)
                {
                    SendCommand("Data Entry Mode", this, "PerioDataEntryMode", CommandOption, _DataEntryModeCmdLst);
                    return;
                }
                // Fallback when nothing else matches: the global commands plus Start Data Entry.
                SendCommand("Main", this, "PerioMain", CommandOption, _MainDefaultCmdLst);
        }

        
        /// <summary>
        /// Unless a popup or exam-control flag is set, the option-8 send reaches SendCommand, which
        /// resends the last saved list instead of the newly chosen one.
        /// </summary>
        public void SendInactiveOptions()
        {
            this.SendCurOptions(8);
        }

#endregion

        /// <summary>
        /// True only when the main view's handle equals the system foreground window, so a separate
        /// dialog window or another program in front counts as inactive.
        /// </summary>
        private Boolean IsPerioActiveApp()
        {
            if ( _mainView.Handle == GetForegroundWindow() )
                    return true;
            return false;
        }


        // This method is used by the Dragon NaturallySpeaking software to
        // send a notification that a command or dictation has occurred.
        public void ReceiveCommand(String Context, long RetCode, String RecognizedText)
        {
            // check return code
            switch (RetCode)
            {
                // After each recognized command the vocabulary is resent, which picks up any mode
                // change the handler caused, such as a popup opening or data-entry mode starting.
                case 3:
                    // a single command was recognized
                    SendCurOptions();
                    break;

                case 7:
                    // the dialog just lost focus
                    // Bring myself into focus again
                    _voiceProvider.ActivateWindow(_mainView.Handle);
                    break;

                default:
                    // not interested in other messages
                    break;
            }
        }

        #region Private Member Variables for Data Entry Mode
        /// <summary>
        /// Backing field for bDataEntryMode. Reads and writes go through the property so that the
        /// resend and the menu display stay in step.
        /// </summary>
        private bool _bRealDataEntryModeGuy_NotToBeUsedDirectly = false;
        /// <summary>
        /// The setter is guarded by doingDataEntryModeChange. Hiding the menu raises its Closed
        /// event, whose handler sets this property to false again, and the guard turns that nested
        /// set into a no-op. The value is stored and the vocabulary resent before the menu is shown
        /// or hidden.
        /// </summary>
        private bool bDataEntryMode
        {
            get
            {
                return _bRealDataEntryModeGuy_NotToBeUsedDirectly;
            }
            set
            {
                if (!doingDataEntryModeChange)
                {
                    doingDataEntryModeChange = true;
                    _bRealDataEntryModeGuy_NotToBeUsedDirectly = value;
                    SendCurOptions();
                    if (value == true)
                    {
                        // Shows the indicator menu at x 30 and 10 pixels above the bottom of
                        // perioGrid1, in the grid's coordinates.
                        this.contextMenuStrip1.Show(this._mainView.perioGrid1, 30, this._mainView.perioGrid1.Height - 10);
                    }
                    else
                    {
                        this.contextMenuStrip1.Hide();
                    }

                    doingDataEntryModeChange = false;
                }
            }
        }

        /// <summary>
        /// Container that owns the popup menu created in InitalizeDataEntryPopUpMenu.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem DataEntryMenu;
        #endregion

        #region Member Variables for Speech States

        /// <summary>
        /// True only while the bDataEntryMode setter runs. Any set made during that time, including
        /// the one from the menu's Closed handler, is ignored.
        /// </summary>
        private bool doingDataEntryModeChange = false; // Semaphore

        #endregion

        /// <summary>
        /// Builds a one-item context menu that serves as an on-screen indicator of data-entry mode;
        /// its Closed event is wired to leave data-entry mode.
        /// </summary>
        private void InitalizeDataEntryPopUpMenu()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DataEntryMenu = new System.Windows.Forms.ToolStripMenuItem();
            
            this.contextMenuStrip1.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DataEntryMenu});
            this.contextMenuStrip1.Name = "DataEntryStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 48);
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.DataEntryMenuStrip1_Closed);
            // 
            // DataEntryMenu
            // 
            this.DataEntryMenu.Name = "DataEntryMenu";
            this.DataEntryMenu.Size = new System.Drawing.Size(152, 22);
            this.DataEntryMenu.Text = "Data Entry Mode - Active";
            this.DataEntryMenu.Image = Rallato.PerioResources.SharedResources.Appearance5();

            this.contextMenuStrip1.ResumeLayout(false);
        }

        /// <summary>
        /// Closing the menu by any means ends data-entry mode. When the close came from the
        /// property setter itself, the guard makes this set do nothing.
        /// </summary>
        private void DataEntryMenuStrip1_Closed(object sender, System.Windows.Forms.ToolStripDropDownClosedEventArgs e)
        {
            bDataEntryMode = false;
        }

        #region Voice Commands

        /// <summary>
        /// Speaks the phrase, then moves up the given number of rows. For example, Move Up 3 is 9
        /// characters, longer than the 8 of Move Up plus a space, so 3 is parsed and NavigateUp
        /// runs three times; a bare Move Up runs it once. The other Move handlers parse the count
        /// the same way.
        /// </summary>
        public bool Voice_Execute_Up_Command(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);

            int Num = 1;
            if (RecogTxt.Length > "Move Up ".Length)
                Num = Int32.Parse(RecogTxt.Substring("Move Up ".Length));

            while (Num-- > 0)
                this._navigator.NavigateUp();
            return false;
        }

        /// <summary>
        /// Same count parsing as the Up command, calling NavigateDown.
        /// </summary>
        public bool Voice_Execute_Down_Command(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);

            int Num = 1;
            if (RecogTxt.Length > "Move Down ".Length)
                Num = Int32.Parse(RecogTxt.Substring("Move Down ".Length));

            while (Num-- > 0)
                this._navigator.NavigateDown();
            return false;
        }

        /// <summary>
        /// Same count parsing, calling NavigateLeft.
        /// </summary>
        public bool Voice_Execute_Left_Command(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            
            int Num = 1;
            if (RecogTxt.Length > "Move Left ".Length)
                Num = Int32.Parse(RecogTxt.Substring("Move Left ".Length));

            while (Num-- > 0)
                this._navigator.NavigateLeft();
            return false;
        }

        /// <summary>
        /// Same count parsing, calling NavigateRight.
        /// </summary>
        public bool Voice_Execute_Right_Command(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);

            int Num = 1;
            if (RecogTxt.Length > "Move Right ".Length)
                Num = Int32.Parse(RecogTxt.Substring("Move Right ".Length));

            while (Num-- > 0)
                this._navigator.NavigateRight();
            return false;

        }

        /// <summary>
        /// Returns true with no speech when the navigator moved; a false result from
        /// NavigatePreviousTooth is reported aloud as being off the path.
        /// </summary>
        public bool Voice_NavPrevTooth(Command vri, string Context, string RecogTxt)
        {
            if (_navigator.NavigatePreviousTooth())
                return true;

            _voiceProvider.Voice.Speak("Currently off path");

            return false;
        }

        /// <summary>
        /// Same as the previous-tooth handler, in the other direction.
        /// </summary>
        public bool Voice_NavNextTooth(Command vri, string Context, string RecogTxt)
        {
            if (_navigator.NavigateNextTooth())
                return true;


            _voiceProvider.Voice.Speak("Currently off path");
            return false;
        }

        /// <summary>
        /// Setting the property resends the vocabulary and shows the indicator menu, as the
        /// bDataEntryMode setter describes.
        /// </summary>
        public bool Voice_StartDataEntry(Command vri, string Context, string RecogTxt)
        {
            this.bDataEntryMode = true;
            return true;
        }

        public bool Voice_StopDataEntry(Command vri, string Context, string RecogTxt)
        {
            this.bDataEntryMode = false;
            return true;
        }

        /// <summary>
        /// Toggles only when the cursor is not already on the facial side, because ToggleSide flips
        /// sides and would otherwise move away from facial. The spoken confirmation is the
        /// navigator's own side text.
        /// </summary>
        public bool Voice_Facial(Command vri, string Context, string RecogTxt)
        {

            if (ToothSide.Facial == _navigator.CurrentPosition.Side)
            {
                _voiceProvider.Voice.Speak("Already Facial");
                return false;
            }

            _navigator.ToggleSide();
            _voiceProvider.Voice.Speak(_navigator.CursorSide());
            return false;
        }

        /// <summary>
        /// Mirror of Voice_Facial for the lingual side.
        /// </summary>
        public bool Voice_Lingual(Command vri, string Context, string RecogTxt)
        {
            if (ToothSide.Lingual == _navigator.CurrentPosition.Side)
            {
                _voiceProvider.Voice.Speak("Already Lingual");
                return false;
            }

            _navigator.ToggleSide();
            _voiceProvider.Voice.Speak(_navigator.CursorSide());
            return false;
        }

        /// <summary>
        /// Toggles the arch first, then announces from the new position: tooth positions above 16
        /// are called Lower, and 16 or below Upper. For example, landing on tooth 20 speaks Arch,
        /// Lower.
        /// </summary>
        public bool Voice_Arch(Command vri, string Context, string RecogTxt)
        {
            _navigator.ToggleArch();
            _voiceProvider.Voice.Speak("Arch, " + (_navigator.CurrentPosition.ToothPosition > 16 ? "Lower" : "Upper"));
            return false;
        }

        /// <summary>
        /// Speaks the phrase, then closes the main view through HardCloseMainView.
        /// </summary>
        public bool Voice_ExitPerioChart(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _mainView.HardCloseMainView();
            return false;
        }

        public bool Voice_SelectPatient(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak("Select Patient");
            this._commands.SelectPatient();
            return false;
        }

        /// <summary>
        /// Every handler here that returns a literal true does so without speaking, and most that
        /// return false have spoken their own feedback first.
        /// </summary>
        public bool Voice_ShowPerioPanel(Command vri, string Context, string RecogTxt)
        {
            _navigator.ShowPerioPanel();
            return true;
        }

        public bool Voice_HidePerioPanel(Command vri, string Context, string RecogTxt)
        {
            _navigator.HidePerioPanel();
            return true;
        }

        /// <summary>
        /// These three switch panes on the main view. The resulting vocabulary change comes from a
        /// later send, such as the one ReceiveCommand makes after a recognized command.
        /// </summary>
        public bool Voice_DataEntryVocabulary(Command vri, string Context, string RecogTxt)
        {
            _mainView.SelectDataEntryPane();
            return true;
        }

        public bool Voice_ExamInformationVocabulary(Command vri, string Context, string RecogTxt)
        {
            _mainView.SelectExamInformationPane();
            return true;
        }

        public bool Voice_SummaryVocabulary(Command vri, string Context, string RecogTxt)
        {
            _mainView.SelectSummaryPane();
            return true;
        }

        public bool Voice_ViewGraphicChart(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _commands.GraphicChart();
            return false;
        }

        public bool Voice_ViewExamComparison(Command vri, string Context, string RecogTxt)
        {
            _commands.ExamComparison();
            return true;
        }

        /// <summary>
        /// For Select 14, the text after the 7-character Select prefix is parsed as a byte, 14, and
        /// made the current tooth; the grammar limits the number to 1 to 32.
        /// </summary>
        public bool Voice_SelectTooth(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);

            byte num = byte.Parse(RecogTxt.Substring("Select ".Length));
            _navigator.CurrentToothPosition = num;
            return false;
        }

        public bool Voice_SelectProvider(Command vri, string Context, string RecogTxt)
        {
            _commands.SelectProvider();
            return true;
        }

        public bool Voice_NewExam(Command vri, string Context, string RecogTxt)
        {
             _commands.NewExam();
            return true;
        }

        public bool Voice_OpenExam(Command vri, string Context, string RecogTxt)
        {
            _commands.OpenExam();
            return false;
        }

        public bool Voice_DeleteExam(Command vri, string Context, string RecogTxt)
        {
            _commands.DeleteExam();
            return true;
        }

        public bool Voice_SaveExam(Command vri, string Context, string RecogTxt)
        {
            _commands.SaveExam();
            return true;
        }

        public bool Voice_PrintExam(Command vri, string Context, string RecogTxt)
        {
            _commands.PrintExam();
            return true;
        }

        public bool Voice_ChangeExamDate(Command vri, string Context, string RecogTxt)
        {
            _commands.ChangeExamDate();
            return true;
        }

        public bool Voice_PrinterSetup(Command vri, string Context, string RecogTxt)
        {
            _commands.PrinterSetup();
            return true;
        }

        /// <summary>
        /// Opens the script drop-down; the select-script list is sent once EnterSelectScriptMode
        /// here sets its flag.
        /// </summary>
        public bool Voice_SelectScript(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _mainView.DoSelectScriptDropDown();
            return false;
        }

        /// <summary>
        /// Speaks the whole utterance, then enters each space-separated number in order: 4 3 5
        /// enters 4, then 3, then 5. A value outside 0 to 19 throws, as does a token int.Parse
        /// cannot read, and any numbers before it have already been entered.
        /// </summary>
        public bool Voice_SpeakNumber(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);


            string[] possibleNumbers = RecogTxt.Split(' ');
            int myNumber;
            foreach (string numberString in possibleNumbers)
            {
                myNumber = int.Parse(numberString);
                if (myNumber < 0 || myNumber > 19)
                {
                    throw new Exception("Number out of range.");
                }
                _navigator.InputNumberToCurrentMeasurement(myNumber);
            }

            return false;

        }

        /// <summary>
        /// Toggles bleeding and suppuration together at the current site.
        /// </summary>
        public bool Voice_Both(Command vri, string Context, string RecogTxt)
        {
            _navigator.ToggleBleeding();
            _navigator.ToggleSuppuration();
            return true;
        }

        /// <summary>
        /// Passes the trimmed words after Bleeding: Bleeding Central Distal gives Central Distal,
        /// and plain Bleeding gives an empty string, leaving UpdateBleedingSpots to interpret both.
        /// </summary>
        public bool Voice_Bleeding(Command vri, string Context, string RecogTxt)
        {
            _navigator.UpdateBleedingSpots(RecogTxt.Substring("Bleeding".Length).Trim());
            return true;
        }

        /// <summary>
        /// Uses the same prefix stripping as Voice_Bleeding, so Suppuration None gives None.
        /// </summary>
        public bool Voice_Suppuration(Command vri, string Context, string RecogTxt)
        {
            _navigator.UpdateSuppurationSpots(RecogTxt.Substring("Suppuration".Length).Trim());
            return true;
        }

        /// <summary>
        /// Hands off to the navigator; this class's EnterBoneLossMode is what sets the popup flag
        /// that selects the bone-loss list.
        /// </summary>
        public bool Voice_BoneLoss(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _navigator.EnterBoneLossMode();
            return false;
        }

        public bool Voice_Plaque(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _navigator.EnterPlaqueMode();
            return false;
        }

        /// <summary>
        /// Furcation is accepted only at a furcation site. Elsewhere the user hears a spoken
        /// refusal and no mode change happens.
        /// </summary>
        public bool Voice_Furcation(Command vri, string Context, string RecogTxt)
        {
            if (_navigator.IsCursorAtFurcationLocation())
            {
                _voiceProvider.Voice.Speak(RecogTxt);
                this._navigator.EnterFurcationMode();
            }
            else
            {
                _voiceProvider.Voice.Speak("Invalid Furcation Site");
            }
            return false;
        }

        public bool Voice_Mobility(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _navigator.EnterMobilityMode();
            return false;
        }

        /// <summary>
        /// Moves to the beginning of the script path without spoken feedback.
        /// </summary>
        public bool Voice_Home(Command vri, string Context, string RecogTxt)
        {
            _navigator.GoToScriptBegin();

            return true;
        }

        /// <summary>
        /// Resumes the path, then speaks the phrase in lower case.
        /// </summary>
        public bool Voice_ResumePath(Command vri, string Context, string RecogTxt)
        {
            _navigator.Resume();
            _voiceProvider.Voice.Speak(RecogTxt.ToLower());
            return false;
        }

        /// <summary>
        /// Delete clears one cell; Clear below empties the whole current tooth side.
        /// </summary>
        public bool Voice_Delete(Command vri, string Context, string RecogTxt)
        {
            _navigator.ClearCurrentCell();
            return true;
        }

        public bool Voice_Clear(Command vri, string Context, string RecogTxt)
        {
            _navigator.ClearCurrentToothSide();
            return true;
        }

        /// <summary>
        /// Plus readings are stored as negatives: Plus 3 skips the 5-character prefix, parses 3 and
        /// enters -3. They are accepted only when the cursor is on a gingival margin.
        /// </summary>
        public bool Voice_PlusNumber(Command vri, string Context, string RecogTxt)
        {
            if (_navigator.IsCursorAtGingivalMarginLocation())
            {
                int iNumber = Int32.Parse(RecogTxt.Substring("Plus ".Length));
                _navigator.InputNumberToCurrentMeasurement((iNumber * -1));
                _voiceProvider.Voice.Speak(RecogTxt);
            }
            else
            {
                _voiceProvider.Voice.Speak("Invalid Plus Site.  Must be on a Gingival Margin.");
            }
            return false;
        }

        /// <summary>
        /// The view hides the popup; the popup flag here stays set until the matching Leave*Mode
        /// method is called.
        /// </summary>
        public bool Voice_BoneLossClose(Command vri, string Context, string RecogTxt)
        {
            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        /// <summary>
        /// Sets the value for the current tooth, then closes the popup. The other bone-loss,
        /// plaque, furcation and mobility value handlers follow this shape with their own value.
        /// </summary>
        public bool Voice_BoneLossNone(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetBoneLossForCurrentTooth(BoneLossEnum.NONE);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_BoneLossMild(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetBoneLossForCurrentTooth(BoneLossEnum.MILD);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_BoneLossModerate(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetBoneLossForCurrentTooth(BoneLossEnum.MODERATE);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_BoneLossSevere(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetBoneLossForCurrentTooth(BoneLossEnum.SEVERE);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_PlaqueClose(Command vri, string Context, string RecogTxt)
        {
            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_PlaqueNone(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetPlaqueForCurrentTooth(PlaqueEnum.NONE);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_PlaqueLight(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetPlaqueForCurrentTooth(PlaqueEnum.LIGHT);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_PlaqueModerate(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetPlaqueForCurrentTooth(PlaqueEnum.MODERATE);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_PlaqueHeavy(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetPlaqueForCurrentTooth(PlaqueEnum.HEAVY);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_FurcationClose(Command vri, string Context, string RecogTxt)
        {
            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        /// <summary>
        /// Used for None, F0 and 0 alike, and stores 0.
        /// </summary>
        public bool Voice_FurcationNone(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetFurcationForCurrentSite(0);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_FurcationF1(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetFurcationForCurrentSite(1);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_FurcationF2(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetFurcationForCurrentSite(2);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_FurcationF3(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetFurcationForCurrentSite(3);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_FurcationF4(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetFurcationForCurrentSite(4);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_MobilityClose(Command vri, string Context, string RecogTxt)
        {
            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        /// <summary>
        /// Used for both None and 0.
        /// </summary>
        public bool Voice_MobilityNone(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetMobilityForCurrentTooth(0);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_Mobility1(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetMobilityForCurrentTooth(1);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_Mobility2(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetMobilityForCurrentTooth(2);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_Mobility3(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetMobilityForCurrentTooth(3);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }

        public bool Voice_Mobility4(Command vri, string Context, string RecogTxt)
        {
            _navigator.SetMobilityForCurrentTooth(4);

            this._mainView.HidePopUpInfragisticsMenu();
            return true;
        }
        
        /// <summary>
        /// Closes the script drop-down on the view.
        /// </summary>
        public bool Voice_SelectScriptClose(Command vri, string Context, string RecogTxt)
        {
            _mainView.DoSelectScriptCloseUp();
            return true;
        }

        /// <summary>
        /// Negative offsets move up the combo, so Move Up 2 passes -2. Speech confirms only when
        /// SelectScriptComboMove reports a move.
        /// </summary>
        public bool Voice_SelectScriptMoveUpNum(Command vri, string Context, string RecogTxt)
        {
            int Num = 1;
            if (RecogTxt.Length > "Move Up ".Length)
                Num = Int32.Parse(RecogTxt.Substring("Move Up ".Length));

            bool ret = _mainView.SelectScriptComboMove(-Num);
            if (ret)
                _voiceProvider.Voice.Speak(RecogTxt);


            return false;
        }

        /// <summary>
        /// Positive offsets move down; the count parsing and conditional speech match the Up
        /// handler.
        /// </summary>
        public bool Voice_SelectScriptMoveDownNum(Command vri, string Context, string RecogTxt)
        {
            int Num = 1;
            if (RecogTxt.Length > "Move Down ".Length)
                Num = Int32.Parse(RecogTxt.Substring("Move Down ".Length));

            bool ret = _mainView.SelectScriptComboMove(Num);
            if (ret)
                _voiceProvider.Voice.Speak(RecogTxt);


            return false;
        }

        public bool Voice_SelectScriptTop(Command vri, string Context, string RecogTxt)
        {
            _mainView.SelectScriptTop();
            return true;
        }

        public bool Voice_SelectScriptBottom(Command vri, string Context, string RecogTxt)
        {
            _mainView.SelectScriptBottom();
            return true;
        }

        # region  Exam Info Commands

        /// <summary>
        /// Each exam-control handler speaks the phrase and asks the navigator to enter the control;
        /// the matching flag is set when examInfoCtrlEnter on this class is called.
        /// </summary>
        public bool ExamInfo_ExamInfoTemplates(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _navigator.examInfoCtrlEnter(ActiveCtrlKey.NotesTemplates);
            return false;
        }

        public bool ExamInfo_PerioNotes(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _navigator.examInfoCtrlEnter(ActiveCtrlKey.PerioNotes);
            return false;
        }

        public bool ExamInfo_PeriodontalCaseType(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _navigator.examInfoCtrlEnter(ActiveCtrlKey.PeriodonticCaseType);
            return false;
        }

        public bool ExamInfo_PatientStatus(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _navigator.examInfoCtrlEnter(ActiveCtrlKey.PatientStatus);
            return false;
        }

        public bool ExamInfo_PerioStatus(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _navigator.examInfoCtrlEnter(ActiveCtrlKey.PerioStatus);
            return false;
        }

        public bool ExamInfo_MiscNotes(Command vri, string Context, string RecogTxt)
        {
            _voiceProvider.Voice.Speak(RecogTxt);
            _navigator.examInfoCtrlEnter(ActiveCtrlKey.MiscellaneousNotes);
            return false;
        }

        /// <summary>
        /// Runs when dictation or edit mode ends and asks the navigator to reactivate Miscellaneous
        /// Notes with no dynamic items, which are the same arguments examInfoControlStateChange
        /// takes.
        /// </summary>
        public void DictationOrEditDone()
        {
            _navigator.examInfoControlStateChange(ActiveCtrlKey.MiscellaneousNotes, true, null);
        }

        /// <summary>
        /// Starts dictation into the exam-info notes rich text box and registers
        /// DictationOrEditDone to run when it ends.
        /// </summary>
        public bool ExamInfoMiscNotes_GoDictationMode(Command vri, string Context, string RecogTxt)
        {
            EndDictationDelegate done = new EndDictationDelegate(this.DictationOrEditDone);
            _voiceProvider.Voice.StartDictationMode(_navigator.GetExamInfoNotesRTB(), done);
            return true;
        }

        /// <summary>
        /// Same as dictation mode, but starts edit mode on the same text box.
        /// </summary>
        public bool ExamInfoMiscNotes_GoEditMode(Command vri, string Context, string RecogTxt)
        {
            EndDictationDelegate done = new EndDictationDelegate(this.DictationOrEditDone);
            _voiceProvider.Voice.StartEditMode(_navigator.GetExamInfoNotesRTB(), done);
            return true;
        }


        /// <summary>
        /// The List_* handlers act on whichever exam-information control is current; the navigator
        /// decides which.
        /// </summary>
        public bool List_Close(Command vri, string Context, string RecogTxt)
        {
            _navigator.examInfoCtrlCloseUp();
            return true;
        }

        /// <summary>
        /// Speaks Selected or Unselected from the state the navigator reports after toggling.
        /// </summary>
        public bool List_Select(Command vri, string Context, string RecogTxt)
        {
            bool state = _navigator.examInfoCtrlSelect();
            _voiceProvider.Voice.Speak(state ? "Selected" : "Unselected");
            return false;
        }

        public bool List_Top(Command vri, string Context, string RecogTxt)
        {
            _navigator.examInfoCtrlTop();
            return true;
        }

        public bool List_Bottom(Command vri, string Context, string RecogTxt)
        {
            _navigator.examInfoCtrlBottom();
            return true;
        }

        /// <summary>
        /// Same count parsing as the data-entry moves, so Move Up 4 gives -4; speech follows only
        /// when examInfoCtrlMove reports a move.
        /// </summary>
        public bool List_MoveUpNum(Command vri, string Context, string RecogTxt)
        {
            int Num = 1;
            if (RecogTxt.Length > "Move Up ".Length)
                Num = Int32.Parse(RecogTxt.Substring("Move Up ".Length));

            if ( _navigator.examInfoCtrlMove(-Num) )
                _voiceProvider.Voice.Speak(RecogTxt);

            return false;
        }

        public bool List_MoveDownNum(Command vri, string Context, string RecogTxt)
        {
            int Num = 1;
            if (RecogTxt.Length > "Move Down ".Length)
                Num = Int32.Parse(RecogTxt.Substring("Move Down ".Length));

            if ( _navigator.examInfoCtrlMove(Num) )
                _voiceProvider.Voice.Speak(RecogTxt);

            return false;
        }

        /// <summary>
        /// vri.UserDefObj is the control key attached when the item was built in
        /// examInfoControlStateChange, and ParentText is the group heading, such as Alpha... for a
        /// comma entry.
        /// </summary>
        public bool Voice_DynamicVocabItem(Command vri, string Context, string RecogTxt)
        {
            // Say the template name as often the vocabulary phrase is slightly different
            _voiceProvider.Voice.Speak(RecogTxt.Replace('_',' '));
            _navigator.examInfoCtrlFindItem((ActiveCtrlKey)vri.UserDefObj, vri.TItm.ParentText, RecogTxt );
            return false;
        }



        #endregion

        /// <summary>
        /// Toggles the summary setting and speaks its new state.
        /// </summary>
        public bool Voice_IncludeMissingMeasurements(Command vri, string Context, string RecogTxt)
        {
            bool state = _navigator.IncludeMissingMeasurements();

            if (state)
            {
                _voiceProvider.Voice.Speak("Including Missing Measurements");
            }
            else
            {
                _voiceProvider.Voice.Speak("Excluding Missing Measurements");
            }
            return false;
        }

        /// <summary>
        /// Reopens the clinical notes dock pane if it was closed, then activates it.
        /// </summary>
        public bool Voice_ViewClinicalNotes(Command vri, string Context, string RecogTxt)
        {
            _mainView.ultraDockManager1.PaneFromKey("ClinicalNotesPane").Closed = false;
            _mainView.ultraDockManager1.PaneFromKey("ClinicalNotesPane").Activate();
            return true;
        }

        /// <summary>
        /// Appends a clinical note template by its description. The command was built in
        /// SendCurOptions with its CNTemplate as the user object, which the type check here
        /// extracts. Speaks the display text followed by Done on success, or Error finding with the
        /// recognized phrase otherwise.
        /// </summary>
        public bool Voice_ClinicalNotesTemplateGenericScreens(Command vri, string Context, string RecogTxt)
        {
            CNTemplate sourceTemplate = null;

            if (vri.UserDefObj is CNTemplate)
            {
                sourceTemplate = vri.UserDefObj as CNTemplate;
            }
            
            bool appended = _mainView.clinicalNotesControl1.AppendendTemplateByDiscription(
                sourceTemplate.Description, ClinicalNotesControl.CalledContext.Template);

            string sayMe = vri.TItm.DisplayText + ", Done";
            if (!appended)
            {
                sayMe = "Error finding, " + RecogTxt;
            }

            this.VoiceProvider.Voice.Speak(sayMe);
            

            return false;
        }

        /// <summary>
        /// Forwards to the clinical notes control's voice object through CallSubVocab.
        /// </summary>
        public bool Voice_ClinicalNotesControlGeneric(Command vri, string Context, string RecogTxt)
        {
            return this.CallSubVocab(
                _mainView.clinicalNotesControl1.cncVoice, vri, Context, RecogTxt);
        }


        /// <summary>
        /// Invokes the method named by vri.UserDefObj on TargetToCall with the same three arguments
        /// and returns its bool. The binding flags require a public instance method declared on the
        /// target's own type, so inherited methods are not found and a missing name makes
        /// InvokeMember throw. Without a string user object nothing is called and false is
        /// returned. Exceptions from the invoked method arrive wrapped in TargetInvocationException
        /// and are rethrown.
        /// </summary>
        private bool CallSubVocab(Object TargetToCall, Command vri,
                                    string Context, string RecogTxt)
        {
            if (vri.UserDefObj != null && vri.UserDefObj is String)
            {
                try
                {
                    Type myType = TargetToCall.GetType();
                    bool ret = (bool)myType.InvokeMember((vri.UserDefObj as String),
                    System.Reflection.BindingFlags.InvokeMethod
                    | System.Reflection.BindingFlags.DeclaredOnly
                    | System.Reflection.BindingFlags.Instance
                    | System.Reflection.BindingFlags.Public,
                    null, TargetToCall, new object[] { vri, Context, RecogTxt });
                    return ret;
                }
                catch (Exception e)
                {
                    throw e;
                }
            }
            return false;
        }

        #endregion VoiceCommands
    }
}
