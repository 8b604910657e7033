/*
 * Starts the Perio main window and tracks how many extra chart windows are open. ExtraWindowCount
 * keeps two process-wide counters with a cap of 4 each; callers ask CanAdd before opening a window
 * and report opens and closes through the Increment and Decrement methods. MainDialog's
 * constructor reads the command line for a patient number, an optional exam date and a mock flag,
 * then builds the commands, view, optional voice, business, database, preferences and printer
 * objects. It then wires them to each other and to itself as ITopLevel, and only then selects the
 * first patient and exam. LaunchMainWindow starts tracing, builds the dialog behind the splash
 * form and runs the view's message loop.
 */
using System;
using System.Windows.Forms;
using Pelnero.Tracing;
	
using Rallato.Common;
using Rallato.Controls;
using Rallato.Shared.Nondb;
using Rallato.Shared.Legacy;
using Rallato.Perio.Common;
using Rallato.Perio.Database;
using Rallato.Splash;
using Rallato.Perio.Preferences;
using Rallato.Perio.Trails;
using Rallato.Perio.Facades;
using Rallato.Perio.DataNavigator;

namespace Rallato.Perio.Main {
	public class ExtraWindowCount {

		public const int MAXGRAPHICCHARTWINDOWS = 4;
		public const int MAXEXAMCOMPARISONWINDOWS = 4;

		/// <summary>
		/// Static, so every caller in the process shares these counts; they are not tied to any one
		/// MainDialog.
		/// </summary>
		private static int m_ECWindowCount = 0;
		private static int m_GCWindowCount = 0;

		public static bool CanAddGCWindow() {
			return (m_GCWindowCount < MAXEXAMCOMPARISONWINDOWS);
		}
		public static bool CanAddECWindow() {
			return (m_ECWindowCount < MAXGRAPHICCHARTWINDOWS);
		}
		/// <summary>
		/// Does not check the cap itself, so callers must call the matching CanAdd method first.
		/// </summary>
		public static void OnIncrementECWindowCount() {
			m_ECWindowCount += 1;
		}
		/// <summary>
		/// The clamp keeps an unmatched close from driving the count below zero, which would
		/// otherwise let more than the cap be opened later.
		/// </summary>
		public static void OnDecrementECWindowCount() {
			m_ECWindowCount -= 1;
			if (m_ECWindowCount < 0) 
				m_ECWindowCount = 0;
		}
		public static void OnIncrementGCWindowCount() {
			m_GCWindowCount += 1;
		}
		public static void OnDecrementGCWindowCount() {
			m_GCWindowCount -= 1;
			if (m_GCWindowCount < 0) 
				m_GCWindowCount = 0;
		}
	}

	/// <summary>
	/// This class implements the Main program window or the parent window for the MDI application, Perioscan.
	/// </summary>
	public class MainDialog : ITopLevel {

		private const string PerioLogFile = "Perio.log"; 

		private MainCommands			_commands;
		private MainView				_view;
		private MainBusiness			_business;
		private IDataBase				_database;
		private MainVoice  				_voice;
		private PreferencesFacade		_preferences;
		private PrintFacade				_printer;
		private int						_initialPatientNumber;
		/// <summary>
		/// "0" means no exam date was given; SelectInitialExam skips opening an exam for it.
		/// </summary>
		private string					_initialExamDate = "0";
		private bool					_useMockDatabase;
		private ITrailManager			trailInfo;
		private IMainNavigator			navigator;
		private IPrintFacade			printer;


		public MainDialog() {
			string[] args		 = Environment.GetCommandLineArgs();
			_useMockDatabase	 = false;
			if (args != null)
				ProcessCommandLine(args);

			// Command-line parsing comes first because it throws when no patient was given, and
			// nothing is built in that case. Injection must come before selection, since selection
			// uses the injected database and view.
			InstantiateMainObjects();
			DoInjections();
			SelectInitialPatient();
			SelectInitialExam();

		}
		private void SelectInitialPatient() {
			PatientID pid		 = new PatientID(_initialPatientNumber);
			IPatient initialPatient = Business.CreateInitialPatient(DataBase);

			DataBase.SelectInitialPatient(pid, initialPatient);
			_view.InjectSummaryPaneDataSource(Business.SummaryPaneData);
		}
		private void SelectInitialExam() {

			// DateTime.Parse throws if the text after /DATE is not a date it can read.
			if(_initialExamDate != "0")
	           _commands.OpenExam(DateTime.Parse(_initialExamDate));
            
		}
		private void InstantiateMainObjects() {

			_commands		= new MainCommands();
			_view			= new MainView();
			// The voice object is only created when the registry setting is present; otherwise
			// _voice stays null and DoInjections skips all voice wiring.
			if (VoiceDynLoad.IsVoiceRegistrySet()) {
				_voice		= new MainVoice(_view);
					_view.clinicalNotesControl1.InitializeVoice();
				}

			_business		= new MainBusiness();
			_database		= new DatabaseFacade();
			_preferences	= new PreferencesFacade();
			_printer		= new PrintFacade();

		}
		private void DoInjections() {
			_business.InjectTopLevel(this);
			_commands.InjectTopLevel(this);

			if (_voice != null)
				_voice.InjectTopLevel(this);

			_commands.InjectDatabase(DataBase);
			_commands.InjectPreferences(Preferences);
			_view.InjectTopLevel(this);
			_view.InjectPreferences(_preferences);
			if (_voice != null) {
				_voice.InjectMainCommands(Commands);
				_voice.InjectMainNavigator(View.MainNavigator);
				View.MainNavigator.InjectVoice(_voice);
				_commands.InjectVoiceProvider(_voice.VoiceProvider);
				RallatoMessageBox.InjectVoiceProvider(_voice.VoiceProvider);
			}
			View.MainNavigator.InjectMainView(View);

			_view.DoInjections();
			ScriptManager.InjectPathScriptPreferencesProvider(_preferences.TrailPreferences);
		}

		public static int GetPatientIdFromCommandLineArguments(String s) {
			int val = 0;
			// The match is case-insensitive and needs at least one character after the prefix, so
			// "/ID42" gives 42 while "/id" alone gives 0. int.Parse throws for a non-numeric tail
			// such as "/idx".
			if ((s.Length > 3) && (String.Compare(s.Substring(0,3), "/id", true) == 0)) {
				string idStr = s.Substring(3);
				val			 = int.Parse(idStr);
			}
			return val;
		}

		public static string GetExamDateFromCommandLineArgments(string s) {
			
			// Drops the first five characters, so "/DATEabc" yields "abc"; the caller has already
			// checked the prefix.
			return s.Substring(5);
		}

		private void ProcessCommandLineArgument(String s) {
			// Unlike /id, the /MOCK and /DATE prefixes are matched case-sensitively.
			if ((s.Length >= 5) && (String.Compare(s.Substring(0,5), "/MOCK", false) == 0)) {
				_useMockDatabase	= true;
        }
			else if ((s.Length >= 5) && (String.Compare(s.Substring(0,5), "/DATE", false) == 0)) {
				
				_initialExamDate = GetExamDateFromCommandLineArgments(s);

			}
			else {
				// Any other argument, including the program path that GetCommandLineArgs puts
				// first, gives 0 and is ignored. A later nonzero id overwrites an earlier one.
				int val	= GetPatientIdFromCommandLineArguments(s);

				if (val != 0)
					_initialPatientNumber	= val;
			}
		}
		
		private void ProcessCommandLine(string[] args) {
			foreach (string s in args) {
				ProcessCommandLineArgument(s);
			}

			// When args is null this loop and check are skipped, so the constructor goes on with
			// patient number 0.
			if (_initialPatientNumber == 0)
				throw new Exception("Run Perio only from Chart. No Patient Selected. Must select an initial patient to open within Chart.");
			
		}

		public MainView View {
			get {return _view;}
		}
		public MainCommands Commands {
			get {return _commands;}
		}
		public MainBusiness Business {
			get {return _business;}
		}
		public MainNavigator Navigator {
			get {return _view.MainNavigator;}
		}

		public static void LaunchMainWindow(String[] args) {

			string pathToLogFile;
			pathToLogFile = RegFuncs.GetPelneroExePath() + PerioLogFile;
			RallatoTracer.InitializeTracing(pathToLogFile);
			RallatoTracer.StartTimer("Starting Chart");
			try {
				// A null result means construction did not produce a dialog, and the message loop
				// is not started.
				MainDialog md		= (MainDialog) SplashForm.LaunchObjectConstruction(EPelneroModule.ChartStandalone, 
					Password.EPermission.Perio, typeof(MainDialog),
					args);
				if (md != null) {
					md.View.BringToFront();
					md.View.Activate();
					SetForegroundWindow(md.View.Handle);
					// Blocks until the view closes. Exceptions thrown while it runs are caught
					// below as well, so tracing is stopped and closed in every case.
					Application.Run(md.View);
				}
			}
			catch (System.Exception ex) {
				Console.WriteLine("Error launching Perio : " + ex.Message); 
				MessageBox.Show("Unable to launch Perio." + "\nIf the problem persists" +
					" please contact Pelnero Support.", "Pelnero Dental Systems, Inc.",
					MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			RallatoTracer.StopTimer("Ending Perio");
			RallatoTracer.Close();
		}

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool SetForegroundWindow(IntPtr hWnd);	

		#region ITopLevel Members

		IMainCommands ITopLevel.Commands
		{
			get
			{
				return _commands;
			}
			set
			{
				// The setters of this region cast to the concrete class, so assigning any other
				// implementation of the interface throws InvalidCastException.
				this._commands	= (MainCommands) value;
			}
		}

		IMainView ITopLevel.View
		{
			get
			{
				return _view;
			}
			set
			{
				this._view	= (MainView) value;
			}
		}

		IMainBusiness ITopLevel.Business
		{
			get
			{
				return _business;
			}
			set
			{
				this._business	= (MainBusiness) value;
			}
		}

		public IDataBase DataBase
		{
			get
			{
				return _database;
			}
			set
			{
				this._database	= value;
			}
		}

		public IMainVoice Voice
		{
			get
			{
				return _voice;
			}
			set
			{
				this._voice	= (MainVoice) value;
			}
		}

		public IPrintFacade Printer
		{
			get
			{
				return _printer;
			}
			set
			{
				this._printer	= (PrintFacade) value;
			}
		}

		IMainNavigator ITopLevel.Navigator
		{
			get
			{
				// Has no setter; it reads the navigator from the current view on each call.
				return _view.MainNavigator;
			}
		}

		public ITrailManager TrailInfo
		{
			get
			{
				return this.trailInfo;
			}
			set
			{
				this.trailInfo = value;
			}
		}

		public IPreferences Preferences
		{
			get
			{
				return this._preferences;
			}
			set
			{
				this._preferences	= (PreferencesFacade) value;
			}
		}
		#endregion
	}

}
