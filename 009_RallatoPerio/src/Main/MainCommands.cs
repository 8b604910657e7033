/*
 * Runs the main window's menu and toolbar commands for a periodontal chart: enable flags, exam
 * open/new/delete/save, printing, and the graphic chart and exam comparison dialogs. Collaborators
 * are injected rather than built here. InjectTopLevel supplies the business object, navigator,
 * view and database, and the other Inject methods supply preferences, database and voice provider.
 * Most commands that change the shown exam first call SaveExamBeforeSomeEvent and stop on Cancel.
 * After a change they raise examStatusChangeEvent and buttonStatusChangeEvent, reset the navigator
 * and invalidate the view, so both events need subscribers before any such command runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Rallato.Perio.Common;
using Rallato.Perio.Facades;
using Rallato.Perio.Business;
using Rallato.Perio.PrintOptions;
using Rallato.Perio.PerioClasses;
using Rallato.Perio.Preferences;
using Rallato.Perio.ChooseExam;
using Rallato.Perio.NewExam;
using Rallato.Perio.ChangeExamDate;
using Rallato.Perio.EntrySettings;
using Rallato.Perio.VisualPreferencesNS;
using Rallato.Perio.PrintExam;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;

using Rallato.Controls;
using System.Runtime.CompilerServices;


namespace Rallato.Perio.Main  {
	public class MainCommands : IMainCommands  {
		/// <summary>
		/// Raised with no null check after the current exam changes or is saved; the argument is
		/// the current exam's HasExamBeenSaved, or true after a save.
		/// </summary>
		public event		ExamStatusChange		examStatusChangeEvent;
		public event		ButtonStatusChange		buttonStatusChangeEvent;

		public MainCommands()  {
			// The business object stays null until InjectTopLevel runs, so patient-based members
			// cannot be used before then.
			_business			= null;
		}

		public IMainBusiness	Business					{get{return _business;}}
		public PerioToothImages Images {
			// The tooth style is read only while the cache is empty, so the style in force on
			// first access decides the images. Assigning null through the setter makes the next
			// get rebuild them with the current style.
			get {
				// Universal is kept when no visual preferences provider or preferences object is
				// available.
				EToothSets  set = EToothSets.Universal;
				if ( VisualPreferencesProvider != null && VisualPreferencesProvider.VisualPreferences != null )
					set = VisualPreferencesProvider.VisualPreferences.ToothStyle;

				if ( _Images == null ) {
					_Images = new PerioToothImages(set);
				}

				return _Images;
			}
			set {
				_Images = value;
			}
		}
		/// <summary>
		/// Reaches the exam through CurrentPatient, so it throws when no patient provider can be
		/// found.
		/// </summary>
		public IPerioExam CurrentExam {get{return CurrentPatient.CurrentExam ;}}

		private IPatientProvider CurrentPatientProvider  {
			// Falls back to the business object on first use and caches it; if that happens before
			// InjectTopLevel the cache stays null and the next access tries again.
			get {
				if ( _patientSelector == null ) {
					_patientSelector = _business;
				}
				return _patientSelector;
			}
		}
		private IPatient CurrentPatient	{
			get {
				if ( CurrentPatientProvider == null )
					throw new Exception("CurrentPatientProvider not set");
				return CurrentPatientProvider.Patient;
			}
		}

		public bool UpdateProceduresEnabled		{get{return true;}}
		public bool ExitEnabled					{get{return true;}}
		/// <summary>
		/// Depends on ExtraWindowCount, so the command greys out once no more graphic chart windows
		/// may be opened.
		/// </summary>
		public bool GraphicChartEnabled			{get{return ExtraWindowCount.CanAddGCWindow();}}
		public bool ChangeProviderEnabled		{get{return true;}}
		public bool DeleteExamEnabled			{get{return true;}}
		public bool SelectPatientEnabled		{get{return true;}}
		public bool PelneroProfessorEnabled		{get{return false;}}
		public bool HelpContentsEnabled			{get{return false;}}
		public bool DisplaySettingsEnabled		{get{return false;}}
		/// <summary>
		/// Needs at least two exams; with a single exam the flag is false whatever the window
		/// count.
		/// </summary>
		public bool ComparisonEnabled			{get{return Business.Patient.Exams.Count > 1 && ExtraWindowCount.CanAddECWindow();}}
		public bool CombinedGraphicAndDataChartEnabled	{get{return true;}}
		public bool OpenExamEnabled				{get{return true;}}
		public bool NewExamEnabled				{get{return true;}}
		public bool EntrySettingsEnabled		{get{return true;}}
		public bool HistoryEnabled				{get{return true;}}
		public bool UsingHelpEnabled			{get{return false;}}
		public bool PrintExamEnabled			{get{return true;}}
		public bool AboutPelneroEnabled			{get{return false;}}
		public bool PrinterSetupEnabled			{get{return false;}}
		public bool SaveExamEnabled	{
			// Mirrors the current exam's Dirty flag, so saving is offered only after an edit.
			get {
				if ( CurrentExam.Dirty )
					return true;
				else
					return false;
			}
		}
		public bool ChangeExamDateEnabled		{get{return true;}}
		public bool RefreshEnabled				{get{return true;}}
		public DialogResult PrinterSetup() {
			// Builds print options from the current preferences before showing the dialog.
			PrintOptionsData printOptionsData = new PrintOptionsData( this.Preferences );

			return PrinterSetup( printOptionsData );
		}

		/// <summary>
		/// Its result gates PrintExam, which only goes on to the print dialog on OK.
		/// </summary>
		public DialogResult PrinterSetup(PrintOptionsData data ) {
			PrintOptionsDialog printDialog = new PrintOptionsDialog( data, _voiceProvider );
			return printDialog.ShowDialog();
		}

		public void UsingHelp(IntPtr mainWindowHandle, Control mainWindow)   {
			HelpDialog	helpDialog = new HelpDialog( mainWindowHandle, mainWindow, EPerioHelpType.UsingHelp);
			helpDialog.ShowDialog();
		}

		public void SelectPatient() {
			//First check to see if the user wants to Save

			SaveExamStates  saveStateRV = SaveExamBeforeSomeEvent();

			if ( saveStateRV != SaveExamStates.Cancel && _business.SelectPatient() ) {
				examStatusChangeEvent(CurrentExam.HasExamBeenSaved);
				buttonStatusChangeEvent();

				// The new patient's current exam carries its own Skip data, so it is handed to the
				// navigator before the script restarts.
				_mainObjects.Navigator.InjectSkip( _mainObjects.Business.Patient.CurrentExam.Skip );
				_mainObjects.Navigator.GoToScriptBegin();
				_mainObjects.View.InvalidateAll();
			}
		}

		public void MedAlerts(IntPtr hndl) {
			// The legacy dialog returns true when alerts may have changed; only then are the chart
			// patient's alerts and icons refreshed.
			bool RetVal = LegacyFuncs.DisplayMedAlerts(hndl, this.Business.Patient.PatientId.Value);

			if (RetVal) {
				((Rallato.POAssist.Patient)this._database.ChartPatient).Klugde_RefreshMedicalAlerts();

				// Ok, we need to refresh the buttons and information about the patient here
				_mainObjects.View.ResetMedicalAlertIcons( (Rallato.POAssist.Patient)_database.ChartPatient);
			}
		}

		public void PatAlerts(IntPtr hndl) {

			bool		RetVal = Rallato.Shared.Legacy.LegacyFuncs.SetupPatientAlert(hndl, this.Business.Patient.PatientId.Value);

			if (RetVal) {
				((Rallato.POAssist.Patient)this._database.ChartPatient).Klugde_RefreshPatientAlerts();

				// Ok, we need to refresh the buttons and information about the patient here
				_mainObjects.View.ResetPatientAlertIcons ((Rallato.POAssist.Patient)_database.ChartPatient);
			}

		}

		public void PatPicture(IntPtr hndl) {
			// Builds the argument from the patient id, for example id 42 gives "/ID42".
			string Params = "/ID" + this.Business.Patient.PatientId.Value.ToString();
			_mainObjects.View.LaunchPelneroFlagExit("PatientPicture_Exited", "PatPict.exe", Params);
		}

		public void PatientReferral(IntPtr hndl) {
			// The icons and referral data are refreshed after the dialog without checking any
			// result from it.
			ReferralFuncs.LaunchPatientNameReferralDlg(this.Business.Patient.PatientId.Value);

			_mainObjects.View.ResetReferralIcons( (Rallato.POAssist.Patient)_database.ChartPatient);
			((Rallato.POAssist.Patient)_database.ChartPatient).Kludge_RefreshPatientReferral();
		}

		public void MoreInfo(IntPtr hndl) {

			// The view is launched only when the password rights check grants MoreInfo.
			if (Password.CheckRights(Password.EPermission.MoreInfo)) {
				_mainObjects.View.LaunchMoreInfo();
			}

		}

		//Help-AboutPelnero
		public void AboutPelnero(IntPtr mainWindowHandle, Control mainWindow)   {
			HelpDialog	helpDialog = new HelpDialog(mainWindowHandle, mainWindow, EPerioHelpType.AboutPelnero);
			helpDialog.ShowDialog();
		}

		//Help-Dental Terms
		public void DentalTermsHelp(IntPtr mainWindowHandle, Control mainWindow)   {
			HelpDialog	helpDialog = new HelpDialog(mainWindowHandle, mainWindow, EPerioHelpType.DentalTerms);
			helpDialog.ShowDialog();
		}

		public void CombinedGraphicAndDataChart() {	
			throw new NotImplementedException("Combined Graphic and Data Chart Not yet implemented.");
		}

		public void UpdateProcedures() {
			throw new NotImplementedException("Update Procedures Not yet implemented.");
		}

		public void GraphicChart() {
			// Test the number of these open first
			if (ExtraWindowCount.CanAddGCWindow() == false) {
				string message;
				const int        numberOfGCWindows = 4; 
				message = "The maximum number of " + numberOfGCWindows + " Graphic Chart windows are already open. Please";
				message += " \nclose one of the open Graphic Chart windows before opening another window.";
				RallatoMessageBox.Show(message,PROGRAM_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			if ( VisualPreferencesProvider == null )
				throw new Exception("I Really should have a Visual Preference here!");

			// Built from the provider rather than a fixed patient, and registered with the
			// business object through Watch before the dialog uses it.
			GraphicalPerioData				graphicalPerioData = new GraphicalPerioData(VisualPreferencesProvider,CurrentPatientProvider, Preferences.GCDisplayOption, Preferences.ToothNumberingSystem );
			_business.Watch(graphicalPerioData);
			IDentalProvider					dentalProvider=new DentalProvider();
			// Loads the current exam's dental provider so the print facade can show it on
			// printouts from the chart.
			DataBase.LoadDentalProvider(CurrentExam.DentalProviderId.Id, dentalProvider);
			PrintFacade							printFacade = new PrintFacade();
			printFacade.DentalProvider = dentalProvider;
			printFacade.GraphicalPerioData = graphicalPerioData;
			printFacade.Patient = Business.Patient;
			printFacade.Preferences = Preferences;
			printFacade.VisualDisplayOption = Preferences.GCDisplayOption;
			printFacade.PrintOptionData = new PrintOptionsData( Preferences );
			ISkipConditionsPreferences		skipConditionsPreferences = new SkipTeethWithSelectedConditionsPreferences();	        
			EntrySettingsData				basicInfo						= new EntrySettingsData ( skipConditionsPreferences );
			
			Rallato.Perio.GraphicalPerio.GraphicalChartDialog graphicalChartDialog = new Rallato.Perio.GraphicalPerio.GraphicalChartDialog( graphicalPerioData, _voiceProvider, printFacade, Images, basicInfo);
			// The open-window count is raised just before the modal dialog is shown.
			ExtraWindowCount.OnIncrementGCWindowCount();
			graphicalChartDialog.ShowDialog();
		}

		
		public void OpenExam() {
			// Cancel stops the command; the other states decide below whether an unsaved
			// placeholder exam is removed.
			SaveExamStates	saveStateRV = SaveExamBeforeSomeEvent();

			if ( saveStateRV != SaveExamStates.Cancel ) {
				OpenExamData openExamData = new OpenExamData(CurrentPatient);
				OpenExamDialog openExamDialog = new OpenExamDialog(openExamData, _voiceProvider);
				
				openExamDialog.ShowDialog();
				if ( openExamData.DateWasSelected ) {
					// UnSaved means the exam was neither edited nor ever saved. It is deleted only
					// when a different date is opened; reopening the same date keeps it.
					if ( saveStateRV == SaveExamStates.UnSaved && openExamData.Date != CurrentExam.DateOfExam )
						CurrentPatient.Exams.DeleteExam( CurrentExam.DateOfExam );
					CurrentPatient.Exams.SelectExam( openExamData.Date, CurrentPatient.DefaultDentalProviderID );
					_mainObjects.Navigator.InjectSkip( _mainObjects.Business.Patient.CurrentExam.Skip );

					examStatusChangeEvent(CurrentExam.HasExamBeenSaved);
					_mainObjects.Navigator.GoToScriptBegin();
					_mainObjects.View.InvalidateAll();
				}
			}
		}

		public void OpenExam(DateTime date) {
			// Unlike the dialog version, this overload never deletes an unsaved exam and does not
			// raise buttonStatusChangeEvent.
			if ( SaveExamBeforeSomeEvent() != SaveExamStates.Cancel ) {
				CurrentPatient.Exams.SelectExam( date, CurrentPatient.DefaultDentalProviderID );
				_mainObjects.Navigator.InjectSkip( _mainObjects.Business.Patient.CurrentExam.Skip );

				examStatusChangeEvent(CurrentExam.HasExamBeenSaved);
				_mainObjects.Navigator.GoToScriptBegin();
				_mainObjects.View.InvalidateAll();
			}
		}

		public void EntrySettings(ScriptName scriptNm) {
			int hold;

			// Remember the position of the cursor before this menu action is pressed.
			hold = _mainObjects.Navigator.GetIndexOfCursorPosition();

			ISkipConditionsPreferences		skipConditionsPreferences = new SkipTeethWithSelectedConditionsPreferences();	        
			EntrySettingsData				basicInfo						= new EntrySettingsData ( skipConditionsPreferences );
			basicInfo.ScriptData = new ScriptSetupData( Rallato.Perio.Trails.PathManager.GetPathManager(), Rallato.Perio.Trails.ScriptManager.GetScriptManager() );
			basicInfo.ScriptData.PathSetupData = new PathSetupData(); 
			EntrySettingsDialog entrySettingsDialog = new EntrySettingsDialog( basicInfo );
			entrySettingsDialog.ShowDialog();
			// Skip is cleared after the dialog closes and then read back for the navigator, so the
			// navigator gets whatever the exam yields once the settings have changed.
			_mainObjects.Business.Patient.CurrentExam.Skip = null;

			_mainObjects.Business.SummaryPaneData.OnDataChanged();
			_mainObjects.Navigator.InjectSkip( _mainObjects.Business.Patient.CurrentExam.Skip );
			// Choosing the script resets navigation, which is why the saved cursor index is
			// applied afterwards.
			_mainObjects.Navigator.ChooseScript(scriptNm);

			// -1 means no cursor position was recorded. Otherwise, for example, index 12 is mapped
			// back to a cursor through the navigator's cursor array.
			if (hold != -1)
				_mainObjects.Navigator.CurrentPosition = _mainObjects.Navigator.GetCursorFromCursorArray(hold);
		}

		public void NewExam() {
			SaveExamStates				saveStateRV = SaveExamBeforeSomeEvent();

			if ( saveStateRV != SaveExamStates.Cancel ) {
				INewExamData newExamData = new NewExamData(DataBase, CurrentPatient);
				// The existing dates are passed in so the dialog can see which dates are already
				// used; the provider defaults to the current exam's.
				newExamData.ExistingExamDates = CurrentPatient.Exams.ExistingExamDates();
				newExamData.DentalProviderId = CurrentPatient.CurrentExam.DentalProviderId;
				NewExamDialog newExamDialog = new NewExamDialog(newExamData, _voiceProvider);
				newExamDialog.ShowDialog();
				if ( newExamData.DateWasSelected ) {
					// Here an UnSaved placeholder is deleted whatever date is picked, unlike
					// OpenExam, which keeps it for the same date.
					if ( saveStateRV ==  SaveExamStates.UnSaved )
						CurrentPatient.Exams.DeleteExam( CurrentExam.DateOfExam );
					// The exam is created and then selected, so the new date becomes the current
					// exam before the events fire.
					CurrentPatient.CreateNewExam(newExamData.SelectedDate, newExamData.DentalProviderId );
					CurrentPatient.Exams.SelectExam(newExamData.SelectedDate, newExamData.DentalProviderId );

					examStatusChangeEvent(CurrentExam.HasExamBeenSaved);
					buttonStatusChangeEvent();
					_mainObjects.View.InvalidateAll();
					_mainObjects.Navigator.GoToScriptBegin();
				}
			}
		}
		
		public void PelneroProfessor() { 	
			throw new NotImplementedException("Pelnero Professor Not yet implemented.");
		}

		public void DeleteExam() {
			// Deleting asks no save question first; the patient is reloaded from the database
			// right after the deletion.
			DeleteExamData deleteExamData = new DeleteExamData(CurrentPatient);
			DeleteExamDialog deleteExamDialog = new DeleteExamDialog(deleteExamData, _voiceProvider);
			deleteExamDialog.ShowDialog();
			if ( deleteExamData.DateWasSelected ) {
				CurrentPatient.Exams.DeleteExam(deleteExamData.Date);
				_mainObjects.DataBase.SelectPatient(CurrentPatient.PatientId, CurrentPatient);
				_mainObjects.View.InvalidateAll();
				// When today's exam is deleted, the current exam is flagged as never saved and
				// today's date is selected again.
				if ( deleteExamData.Date == DateTime.Today ) { //if the deleted exam date was today's date
					CurrentExam.HasExamBeenSaved = false;
					CurrentPatient.Exams.SelectExam(DateTime.Today, CurrentPatient.DefaultDentalProviderID);
				}
				else if ( deleteExamData.Date == CurrentExam.DateOfExam ) { //deleted exam was the one displayed.
					foreach(IPerioExam exam in CurrentPatient.Exams){
						if ( exam.DateOfExam == DateTime.Today ) {
							CurrentPatient.Exams.CurrentExam = exam;
							break;
						}
					}

				}
				else {
					foreach(IPerioExam exam in CurrentPatient.Exams){
						if ( exam.DateOfExam == deleteExamData.Date ) {
							CurrentPatient.Exams.CurrentExam = exam;
							break;
						}
					}
				}
				examStatusChangeEvent(CurrentExam.HasExamBeenSaved);
				buttonStatusChangeEvent();				
				// Resume is used instead of GoToScriptBegin here.
				_mainObjects.Navigator.Resume();
			}
		}

		public void ChangeExamDate() {
			// Asks no save question and does not invalidate the view; only the exam status event
			// is raised.
			ChangeExamDateDialog changeExamDateDialog = new ChangeExamDateDialog(CurrentPatient.Exams, _voiceProvider);
			changeExamDateDialog.ShowDialog();
			if ( changeExamDateDialog.Data.DateWasSelected ) {
				CurrentPatient.Exams.SelectExam( changeExamDateDialog.Data.NewDate, CurrentPatient.DefaultDentalProviderID );
				examStatusChangeEvent(CurrentExam.HasExamBeenSaved);
			}
		}

		public void Refresh() {
			SaveExamStates	saveStateRV = SaveExamBeforeSomeEvent();

			if ( saveStateRV != SaveExamStates.Cancel ) {
				// The date is kept because reloading the patient from the database replaces the
				// exam list; the same date is then selected again.
				DateTime dateOfExam = CurrentPatient.Exams.CurrentExam.DateOfExam;
				_mainObjects.DataBase.SelectPatient(CurrentPatient.PatientId, CurrentPatient);
				CurrentPatient.Exams.SelectExam(dateOfExam, CurrentPatient.DefaultDentalProviderID);
				_mainObjects.Navigator.GoToScriptBegin();
				_mainObjects.View.InvalidateAll();
			}
		}
		public void History() {
			throw new NotImplementedException("History Not yet implemented.");
		}

		public void DisplaySettings() { 
        
            // The dialog needs the concrete VisualPreferencesProvider type, so the provider is
            // cast and another implementation would throw InvalidCastException.
            if ( VisualPreferencesProvider == null )
                throw new Exception("I Really should have a Visual Preference here!");

			ISkipConditionsPreferences		skipConditionsPreferences = new SkipTeethWithSelectedConditionsPreferences();	        
			EntrySettingsData				basicInfo						= new EntrySettingsData ( skipConditionsPreferences );

			VisualPreferencesDialog visualPreferencesDialog = new VisualPreferencesDialog((Rallato.Perio.Preferences.VisualPreferencesProvider)VisualPreferencesProvider, basicInfo);
			visualPreferencesDialog.ShowDialog();
		}

		public void ExamComparison() { 
            // The save prompt comes before the window limit check, so a save can happen even when
            // no window is opened afterwards.
            SaveExamStates	saveStateRV = SaveExamBeforeSomeEvent();
			if ( saveStateRV != SaveExamStates.Cancel ) {
                if (ExtraWindowCount.CanAddECWindow() == false) {
					// Make a message box here and return;
					string message;
					const int        numberOfECWindows = 4; 
					message = "The maximum number of " + numberOfECWindows + " Exam Comparison windows are already open. Please";
					message += " \nclose one of the open Exam Comparison windows before opening another window.";
					RallatoMessageBox.Show(message,PROGRAM_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
				}
				
                OpenExamData openExamData = new OpenExamData(CurrentPatient);

                ExamComparisonSelectionDialog exComparisonSelect = new ExamComparisonSelectionDialog( openExamData, _voiceProvider );
                {
                    // The current exam is preselected as a date string in the current culture's
                    // short date format, which the view must match.
                    string[] currentExamDate = new string[1];
                    currentExamDate[0] = this.CurrentPatient.CurrentExam.DateOfExam.ToShortDateString();
                    exComparisonSelect.View.InjectSelectedExamDates(currentExamDate);

                }
                DialogResult  result2 = exComparisonSelect.ShowDialog();
                // Only OK goes on; the dates chosen in the dialog are read from openExamData.
                if ( result2 == DialogResult.OK) {
                    //To Display must have 2 exam 
                    ExamComparisonData perioExamColFacade = new ExamComparisonData( CurrentPatientProvider, 
                            Preferences.ECDisplayOption, openExamData.SelectedExamDates, Preferences.ToothNumberingSystem );
					if ( VisualPreferencesProvider == null )
						throw new Exception("I Really should have a Visual Preference here!");

					// The provider is null-checked before it is handed to the comparison data,
					// which is then registered with the business object through Watch.
					perioExamColFacade.InjectVisualPreferencesProvider( VisualPreferencesProvider );
					_business.Watch(perioExamColFacade);

		            IGraphicalPerioData				graphicalPerioData = new GraphicalPerioData(VisualPreferencesProvider,CurrentPatientProvider, Preferences.GCDisplayOption, Preferences.ToothNumberingSystem );
		            IDentalProvider				dentalProvider=new DentalProvider();
		            DataBase.LoadDentalProvider(CurrentExam.DentalProviderId.Id, dentalProvider);
		            PrintFacade	printFacade = new PrintFacade();
		            printFacade.DentalProvider = dentalProvider;
		            printFacade.GraphicalPerioData = graphicalPerioData;
		            printFacade.Patient = Business.Patient;
		            printFacade.Preferences = Preferences;
		            printFacade.PrintOptionData = new PrintOptionsData( Preferences );

		            ISkipConditionsPreferences		skipConditionsPreferences = new SkipTeethWithSelectedConditionsPreferences();	        
		            EntrySettingsData				basicInfo						= new EntrySettingsData ( skipConditionsPreferences );
		            
                    Rallato.Perio.ExamComparison.ExamComparisonDialog exComparison = new Rallato.Perio.ExamComparison.ExamComparisonDialog(perioExamColFacade, _voiceProvider, printFacade, Images, basicInfo);
                    // The comparison window count is raised just before the modal dialog opens.
                    ExtraWindowCount.OnIncrementECWindowCount();
                    exComparison.ShowDialog();

                }

            }	
		}

		public void PrintExam() {
			// Any exception in the print path is caught and reported with a fixed message box
			// instead of being passed on.
			try {
				if ( SaveExamBeforeSomeEvent() != SaveExamStates.Cancel ) {
		            Rallato.Perio.Common.IReportOptionList	reportOptionList = null;

		            // Make an "IPrintPerioExamData" data
					IPrintExamData				printPerioExamData = new PrintExamData(this.CurrentPatientProvider.Patient);
		            IGraphicalPerioData			graphicalPerioData = new GraphicalPerioData(VisualPreferencesProvider,CurrentPatientProvider, Preferences.GCDisplayOption, Preferences.ToothNumberingSystem );
		        
		            IDentalProvider				dentalProvider=new DentalProvider();
		            DataBase.LoadDentalProvider(CurrentExam.DentalProviderId.Id, dentalProvider);

					PrintFacade	printFacade = new PrintFacade();
					printFacade.DentalProvider = dentalProvider;
					printFacade.GraphicalPerioData = graphicalPerioData;
					printFacade.Patient = Business.Patient;
					printFacade.Preferences = Preferences;
					printFacade.VisualDisplayOption = Preferences.GCDisplayOption;
					printFacade.PrintOptionData = new PrintOptionsData( Preferences );
					printFacade.NumberingSystem = Preferences.ToothNumberingSystem;
		

		            // Starts at OK, so when DisplayPrintOptions is false the options dialog is
		            // skipped and printing goes ahead with the stored options.
		            DialogResult  printPreviousDlg = DialogResult.OK;
					   
					if ( printFacade.PrintOptionData.DisplayPrintOptions ) {
						// The facade's option object is passed in, so choices made in the dialog
						// reach the print dialog below.
						printPreviousDlg = PrinterSetup((PrintOptionsData)printFacade.PrintOptionData);
					}

		            if (printPreviousDlg == DialogResult.OK) {
			            PrintExamDialog printExamDialog = new PrintExamDialog(reportOptionList, printPerioExamData, _business.ExamInfoData, printFacade, _voiceProvider, Images);
			            printExamDialog.ShowDialog();

						IPrintPerioExamData					perioPrintData = null;
						Printer.PrintPerioExam( perioPrintData );

					}
				}
			} catch (Exception) {
				RallatoMessageBox.Show("Exception hit in the Perio: \n\n          File: 'MainCommands.cs'\n          Function 'PrintExam()'");
			}
		}

		//IF ever this call returns false (user pressed the Cancel button), We need to stop Navigating between the Chart and GC
		public bool Exit() {
			// Starts true, so a clean exam exits without a prompt.
			bool done = true;
			
			try {
				if ( CurrentExam.Dirty ) {
					// The plain Yes/No/Cancel prompt is used when the exam was saved before or
					// carries no data copied from an earlier exam. Otherwise the warning dialog
					// asks whether to save the merged data.
					if ( CurrentExam.HasExamBeenSaved || CurrentPatient.Exams.DoesCurrentExamContainDataFromPreviousExam == false ) {
						DialogResult	result;
				
						result = RallatoMessageBox.Show("The current exam has not been saved.  Would you like to save the current exam?", PROGRAM_NAME, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
						// Yes writes the exam, No leaves without writing, and Cancel makes Exit
						// return false.
						if ( result == DialogResult.Yes )
							DataBase.WriteExamToDatabase(CurrentExam);
						else if ( result == DialogResult.Cancel )
							done = false;
					}
					else {
						SaveWithPrevDataWarning savePrevWarn = new SaveWithPrevDataWarning( _voiceProvider);
            
						DialogResult result = savePrevWarn.ShowDialog();
            
						// Yes writes the current exam merged with the previous one, No writes only
						// the current exam, and Cancel aborts.
						if ( result == DialogResult.Yes ) {
							IPerioExam exam = CurrentPatient.Exams.CurrentPlusPreviousExam;
							DataBase.WriteExamToDatabase(exam);                    
						}
						else if ( result == DialogResult.No ) {
							DataBase.WriteExamToDatabase(CurrentExam);
						} else if ( result == DialogResult.Cancel ) {
							done = false;
						}
					}
				}
				
            
			} catch (Exception exc) {
				RallatoMessageBox.Show("Throwing Exception in Perio:\n\nFile: MainCommands.cs\nFunction: SaveExam()");
				throw exc;
			}
  
			// The events are raised only when the exit goes ahead, so a cancel leaves the status
			// display as it was.
			if ( done ) {
				examStatusChangeEvent(CurrentExam.HasExamBeenSaved);
				buttonStatusChangeEvent();
			}

			return done;
		}

		/// <summary>
		/// Returns Done when the exam was saved or was clean but saved before, Discarded when edits
		/// were dropped by reloading, Cancel when the user backed out, and UnSaved when the exam is
		/// clean but was never saved. UnSaved returns early and skips the follow-up below.
		/// </summary>
		public SaveExamStates SaveExamBeforeSomeEvent() {
			SaveExamStates			saveStateRV = SaveExamStates.Done;
	    
			try {
				if ( CurrentExam.Dirty ) {
					if ( CurrentExam.HasExamBeenSaved || CurrentPatient.Exams.DoesCurrentExamContainDataFromPreviousExam == false ) {
						DialogResult	result;

						// The prompt is owned by a top-most form so it shows above any other open
						// windows.
						result = TopMostMessageBox("The current exam has not been saved.  Would you like to save the current exam?", PROGRAM_NAME, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
						if ( result == DialogResult.Yes )
							DataBase.WriteExamToDatabase(CurrentExam);
						else if ( result == DialogResult.No ) {
							// No drops the edits by reloading the patient from the database and
							// selecting the same date again.
							DateTime saveDate = CurrentExam.DateOfExam;
							_mainObjects.DataBase.SelectPatient(CurrentPatient.PatientId, CurrentPatient);
							CurrentPatient.Exams.SelectExam(saveDate, CurrentPatient.DefaultDentalProviderID);
							_mainObjects.View.InvalidateAll();
							saveStateRV = SaveExamStates.Discarded;
						}
						else if ( result == DialogResult.Cancel )
							saveStateRV = SaveExamStates.Cancel;
					}
					else {                       
						SaveWithPrevDataWarning savePrevWarn = new SaveWithPrevDataWarning( _voiceProvider);
						// The warning dialog is made top-most for the same reason as the plain
						// prompt.
						savePrevWarn.TopMost = true;
						DialogResult result = savePrevWarn.ShowDialog();
            
						if ( result == DialogResult.Yes ) {
							IPerioExam exam = CurrentPatient.Exams.CurrentPlusPreviousExam;
							DataBase.WriteExamToDatabase(exam);                    
						}
						else if ( result == DialogResult.No )  {
							DataBase.WriteExamToDatabase(CurrentExam);
						} else if ( result == DialogResult.Ignore ) {
							_mainObjects.DataBase.SelectPatient(CurrentPatient.PatientId, CurrentPatient);
							_mainObjects.View.InvalidateAll();
							saveStateRV = SaveExamStates.Discarded;
						} else if ( result == DialogResult.Cancel ) {
							saveStateRV = SaveExamStates.Cancel;
						}
					}
				}
				else if ( CurrentExam.HasExamBeenSaved == false ) {
					// A clean, never-saved exam is left alone; OpenExam and NewExam use this value
					// to delete it.
					return SaveExamStates.UnSaved;
				}

				
			} catch (Exception exc) {
				RallatoMessageBox.Show("Throwing Exception in Perio:\n\nFile: MainCommands.cs\nFunction: SaveExam()");
				throw exc;
			}
  

			if ( saveStateRV != SaveExamStates.Cancel && saveStateRV != SaveExamStates.UnSaved ) {
				// The current exam is set again to the list entry with the same date, because
				// saving or reloading may have replaced the exam objects.
				foreach( IPerioExam exam in CurrentPatient.Exams) {
					if ( exam.DateOfExam == CurrentExam.DateOfExam ) {
						CurrentPatient.Exams.CurrentExam = exam;
						break;
					}
				}

				// True is passed even when the edits were discarded rather than saved.
				examStatusChangeEvent(true);
				buttonStatusChangeEvent();

				_mainObjects.Navigator.GoToScriptBegin();

				// Dirty is cleared last, after the events and navigator reset, so the exam now
				// selected counts as clean.
				CurrentPatient.Exams.CurrentExam.Dirty = false;
			}

			return saveStateRV;
		}

		private DialogResult TopMostMessageBox(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon) {
			// A 1x1 form shown beyond the virtual screen's extent and made top-most owns the
			// message box so the box appears above other windows. The form is disposed once the
			// box closes.
			Form topMostForm = new Form();
			// make the form "invisible"...
			topMostForm.Size = new Size( 1, 1);
			topMostForm.StartPosition = FormStartPosition.Manual;
			Rectangle rect = SystemInformation.VirtualScreen;
			topMostForm.Location = new Point(rect.Bottom + 10, rect.Right + 10);
			topMostForm.Show();
			topMostForm.Focus();
			topMostForm.BringToFront();
			topMostForm.TopMost = true;

			DialogResult dialogRV;
			dialogRV = RallatoMessageBox.Show(topMostForm, message, title, buttons, icon );
         
			topMostForm.Dispose();
			return dialogRV;
		}

		//SAVE EXAM
		public bool SaveExam() {
			// Returns false when nothing was written: a clean exam, or any warning result other
			// than Yes or No.
			bool done = true;
	    
			try {
				if ( CurrentExam.Dirty ) {
					if ( CurrentExam.HasExamBeenSaved || CurrentPatient.Exams.DoesCurrentExamContainDataFromPreviousExam == false ) {
						// No question is asked here; an exam that was saved before, or that
						// carries no previous data, is written directly.
						DataBase.WriteExamToDatabase(CurrentExam);
					}
					else {
						SaveWithPrevDataWarning savePrevWarn = new SaveWithPrevDataWarning( _voiceProvider);
						// The don't-save choice is hidden, so the user can only save merged data,
						// save current data, or back out.
						savePrevWarn.DontSaveBtnNotVisible();
						DialogResult result = savePrevWarn.ShowDialog();
            
						if ( result == DialogResult.Yes ) {
							IPerioExam exam = CurrentPatient.Exams.CurrentPlusPreviousExam;
							DataBase.WriteExamToDatabase(exam);                    
						}
						else if ( result == DialogResult.No )  {
							DataBase.WriteExamToDatabase(CurrentExam);
						} else {
							done = false;
						}
					}
				}
				else
					done = false;

				
			} catch (Exception exc) {
				RallatoMessageBox.Show("Throwing Exception in Perio:\n\nFile: MainCommands.cs\nFunction: SaveExam()");
				throw exc;
			}
  

			if ( done ) {
				foreach( IPerioExam exam in CurrentPatient.Exams) {
					if ( exam.DateOfExam == CurrentExam.DateOfExam ) {
						CurrentPatient.Exams.CurrentExam = exam;
						break;
					}
				}

				examStatusChangeEvent(true);
				buttonStatusChangeEvent();

				// Resume is used instead of GoToScriptBegin, so the entry position is kept after a
				// save.
				_mainObjects.Navigator.Resume();

				CurrentPatient.Exams.CurrentExam.Dirty = false;
			}

			return done;
		}

		public void HelpContents(IntPtr MainWinHandle, Control MainWindow) {
            HelpDialog	helpDialog = new HelpDialog(MainWinHandle, MainWindow, EPerioHelpType.HelpContents);
			helpDialog.ShowDialog();

		}

		public void InjectVoiceProvider(BRIVINO.Interfaces.Voice.IVoiceProvider vp) {
			_voiceProvider = vp;
		}

		public void	InjectDatabase(IDataBase database) 	{_database = database; }
		/// <summary>
		/// Returns the database from InjectDatabase; some commands use the top-level object's
		/// DataBase instead.
		/// </summary>
		public IDataBase		DataBase							{get{return _database;}}

		public void SelectProvider() {
			// The current exam's provider is loaded first so the selection starts from it.
			IDentalProvider					dentalProvider = new DentalProvider();
			DataBase.LoadDentalProvider(CurrentExam.DentalProviderId.Id, dentalProvider);
			DataBase.SelectAndLoadProvider(dentalProvider);

			CurrentPatient.Exams.CurrentExam.DentalProviderId = dentalProvider.ProviderId;
			// The exam is marked dirty so the new provider id is offered for saving later.
			CurrentPatient.Exams.CurrentExam.Dirty = true;
			examStatusChangeEvent(CurrentExam.HasExamBeenSaved);
		}
		
		public bool SelectProviderEnabled		{get{return true;}}

        public Rallato.Perio.Common.IPrintFacade Printer {
            set {
                _printer = value;
            }
            get {
                return _printer;
            }
        }

		public IPreferences Preferences {
			get {
                return _preferences;
            }
            set {
                _preferences = value;
            }
        }

		public IVisualPreferencesProvider VisualPreferencesProvider {
			// Stored on the preferences object, so both accessors throw when InjectPreferences has
			// not run.
			get {
				return Preferences.VisualPreferencesProvider;
            }
			set {
				Preferences.VisualPreferencesProvider = value;
            }
        }

        public void InjectPrinter( PrintFacade printer ) { 
        }
        public void InjectPreferences( IPreferences prefs ) { 
            this.Preferences = prefs; 
        }

        public void InjectVisualPreferencesProvider(Common.IVisualPreferencesProvider preferences) {
            VisualPreferencesProvider = preferences;
        }

		public void InjectTopLevel ( ITopLevel top ) {
			// Sets the business object and printer from the top-level object. The patient provider
			// is cached from the business object on first use, so a later call here does not
			// change it.
			_mainObjects = top;
			_business = _mainObjects.Business;
            Printer = _mainObjects.Printer;
		}

		/// <summary>
		/// Used as the caption of this class's message boxes.
		/// </summary>
		const string				PROGRAM_NAME = "Pelnero Perio Chart";

		IMainBusiness				_business;
		/// <summary>
		/// Lazily filled from _business by CurrentPatientProvider.
		/// </summary>
		IPatientProvider			_patientSelector;
		PerioToothImages			_Images;
		IPreferences				_preferences;
		IDataBase					_database;
		BRIVINO.Interfaces.Voice.IVoiceProvider		_voiceProvider;
        IPrintFacade _printer;
		/// <summary>
		/// Provides the navigator, view, database and business object that most commands use after
		/// they change the exam.
		/// </summary>
		ITopLevel					_mainObjects;
	}
}
