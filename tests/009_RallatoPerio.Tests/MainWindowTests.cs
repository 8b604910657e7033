/*
 * Builds the program's main objects in process for a patient inserted straight into the test
 * database. It checks the main window end to end: startup, the picture program, typing and saving,
 * the chart and comparison windows, the summary pane, entry settings and voice entry. MainObjects
 * wires the commands, view and business objects to each other and to the database, preferences and
 * print facades, and then loads the patient. The other test classes reuse MainObjects along with
 * SaveTwoExams and CompareAllExams. Dialogs are answered by callbacks registered before the
 * command that opens them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Rallato.Perio.Business;
using Rallato.Perio.Common;
using Rallato.Perio.Database;
using Rallato.Perio.ExamComparison;
using Rallato.Perio.Facades;
using Rallato.Perio.GraphicalPerio;
using Rallato.Perio.Main;
using Rallato.Perio.Preferences;
using Rallato.Perio.Trails;
using Rallato.PORep.Progress;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	/// <summary>
	/// The program's objects joined as MainDialog joins them (without voice), for a patient given
	/// here rather than on the command line.
	/// </summary>
	internal class MainObjects : ITopLevel
	{
		public MainCommands MainCommands = new MainCommands();
		public MainView MainView = new MainView();
		public MainBusiness MainBusiness = new MainBusiness();

		/// <summary>
		/// Every injection runs before the initial patient is selected, and the summary pane source
		/// is taken from MainBusiness only after that selection.
		/// </summary>
		public MainObjects(int patientId)
		{
			DataBase = new DatabaseFacade();
			PreferencesFacade preferences = new PreferencesFacade();
			Preferences = preferences;
			Printer = new PrintFacade();
			MainBusiness.InjectTopLevel(this);
			MainCommands.InjectTopLevel(this);
			MainCommands.InjectDatabase(DataBase);
			MainCommands.InjectPreferences(Preferences);
			MainView.InjectTopLevel(this);
			MainView.InjectPreferences(preferences);
			MainView.MainNavigator.InjectMainView(MainView);
			MainView.DoInjections();
			ScriptManager.InjectPathScriptPreferencesProvider(preferences.TrailPreferences);
			DataBase.SelectInitialPatient(new PatientID(patientId), MainBusiness.CreateInitialPatient(DataBase));
			MainView.InjectSummaryPaneDataSource(MainBusiness.SummaryPaneData);
		}

		/// <summary>
		/// These setters ignore their value, so the three objects built in the fields stay in place
		/// whatever is assigned.
		/// </summary>
		public IMainCommands Commands { get { return MainCommands; } set { } }
		public IMainView View { get { return MainView; } set { } }
		public IMainBusiness Business { get { return MainBusiness; } set { } }
		public IMainNavigator Navigator { get { return MainView.MainNavigator; } }
		public IDataBase DataBase { get; set; }
		/// <summary>
		/// Voice stays null unless a test assigns it; the voice test wires its MainVoice through
		/// the navigator instead.
		/// </summary>
		public IMainVoice Voice { get; set; }
		public IPrintFacade Printer { get; set; }
		public ITrailManager TrailInfo { get; set; }
		public IPreferences Preferences { get; set; }
	}

	public class MainWindowTests
	{
		private static void NewPatient(int id)
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (?, 'Main', 'Window', 'DR01')", id);
		}

		[Fact]
		public void PerioRefusesToStartWithoutAPatientAndStartsForOne()
		{
			// Constructing MainDialog with no patient on the command line throws, and the message
			// is checked.
			Exception refused = Assert.ThrowsAny<Exception>(() => new MainDialog());
			Assert.Contains("Run Perio only from Chart", refused.Message);

			NewPatient(6501);
			ProcessStartInfo start = new ProcessStartInfo("mono", "Perio.exe /id9501")
			{
				WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
				UseShellExecute = false,
				RedirectStandardOutput = true
			};
			// The test passes only if the process is still running after 12 seconds. The process
			// is then killed. If it had already exited, its standard output becomes the failure
			// message.
			using (Process perio = Process.Start(start))
			{
				bool exited = perio.WaitForExit(12000);
				if (!exited)
					perio.Kill();
				Assert.False(exited, perio.StandardOutput.ReadToEnd());
			}
		}

		[Fact]
		public void ThePatientPictureProgramStartsForThePatient()
		{
			NewPatient(6506);
			ProgramFolder programs = new ProgramFolder("PatPict.exe");

			new MainObjects(6506).MainCommands.PatPicture(IntPtr.Zero);
			// Exactly one program start is expected, with the patient id passed after /ID.
			Assert.Equal(new[] { "PatPict.exe /ID6506" }, programs.Started(1));
		}

		[Fact]
		public void AnExamTypedIntoTheGridIsSaved()
		{
			NewPatient(6502);
			MainObjects main = new MainObjects(6502);
			CursorPosition first = main.Navigator.CurrentPosition;
			// The cursor starts on tooth 1; the first digit lands on its facial site at the
			// starting laterality, and the cursor then moves on.
			Assert.Equal((byte)1, first.ToothPosition);
			foreach (Keys key in new Keys[] { Keys.D4, Keys.D3, Keys.D5 })
				Assert.True(main.MainView.perioGrid1.KeyHandler.KeyPressed(key));
			IPerioExam exam = main.MainBusiness.Patient.CurrentExam;
			ISite typed = exam[1].GetSite(ToothSide.Facial, first.Laterality);
			Assert.Equal(4, typed.PocketDepth);
			Assert.False(typed.PocketDepthBlank);
			Assert.True(exam.Dirty);
			Assert.NotEqual(first, main.Navigator.CurrentPosition);

			Assert.True(main.MainCommands.SaveExam());
			PerioRecord saved = new PerioRecord(6502, DateTime.Today);
			// Tooth 1's block starts at byte 0 * 54 + 18 = 18 and depths are stored plus one, so
			// the typed 4 reads back as 5 at 18 plus the laterality.
			Assert.Equal(5, saved.ExamData[18 + (int)first.Laterality]);
			Assert.False(exam.Dirty);
		}

		/// <summary>Saves today's exam and one six months earlier, and selects today's.</summary>
		internal static void SaveTwoExams(MainObjects main)
		{
			IPatient patient = main.MainBusiness.Patient;
			DateTime earlier = DateTime.Today.AddMonths(-6);
			// Today's exam is written before the older one is created and selected.
			main.DataBase.WriteExamToDatabase(patient.CurrentExam);
			patient.CreateNewExam(earlier, patient.DefaultDentalProviderID);
			patient.Exams.SelectExam(earlier, patient.DefaultDentalProviderID);
			main.DataBase.WriteExamToDatabase(patient.CurrentExam);
			patient.Exams.SelectExam(DateTime.Today, patient.DefaultDentalProviderID);
		}

		/// <summary>Opens the exam comparison on all the patient's exams.</summary>
		internal static ExamComparisonView CompareAllExams(MainObjects main)
		{
			DialogTests.WhenOpen<Rallato.Perio.ChooseExam.ChooseExamView>(select =>
			{
				CheckedListBox exams = (CheckedListBox)select.ExamsListBox;
				for (int i = 0; i < exams.Items.Count; i++)
					exams.SetItemChecked(i, true);
				select.InvokeOk();
			});
			main.MainCommands.ExamComparison();
			// Takes the last ExamComparisonView among the open forms, or null if the command
			// opened none.
			ExamComparisonView comparison = null;
			foreach (Form form in Application.OpenForms)
				if (form is ExamComparisonView)
					comparison = (ExamComparisonView)form;
			return comparison;
		}

		[Fact]
		public void TheGraphicalChartAndTheExamComparisonOpenOnTheExams()
		{
			NewPatient(6503);
			MainObjects main = new MainObjects(6503);
			SaveTwoExams(main);

			main.MainCommands.GraphicChart();
			GraphicalChartView chart = null;
			foreach (Form form in Application.OpenForms)
				if (form is GraphicalChartView)
					chart = (GraphicalChartView)form;
			Assert.NotNull(chart);
			// The title carries the patient's last name.
			Assert.Contains("Window", chart.Text);
			chart.Close();

			ExamComparisonView comparison = CompareAllExams(main);
			Assert.NotNull(comparison);
			// One date for each of the two saved exams.
			Assert.Equal(2, comparison.ExamComparisonData.ExamDates.Count);
			comparison.Close();
		}

		[Fact]
		public void TheSummaryPaneCountsTheSitesEntered()
		{
			NewPatient(6504);
			MainObjects main = new MainObjects(6504);
			foreach (Keys key in new Keys[] { Keys.D6, Keys.D2 })
				main.MainView.perioGrid1.KeyHandler.KeyPressed(key);
			string summary = main.MainBusiness.SummaryPaneData.Summary;
			Assert.Contains("Sites probed: 2", summary);
			Assert.Contains("Pockets of 5 mm or more: 1", summary);
		}

		[Fact]
		public void TheEntrySettingsStoreWhichTeethToSkip()
		{
			SkipTeethWithSelectedConditionsPreferences preferences = new SkipTeethWithSelectedConditionsPreferences();
			// Pontics start out not skipped, so ticking the box is a change that must be stored.
			preferences.SaveSkipConditions(new SkipConditions { SkipPontic = false });
			EntrySettingsData data = new EntrySettingsData(preferences);
			Rallato.Perio.EntrySettings.EntrySettingsDialog dialog = new Rallato.Perio.EntrySettings.EntrySettingsDialog(data);
			// Answers the dialog when it opens by ticking the Pontic box and pressing the accept
			// button.
			DialogTests.WhenOpen<Form>(form =>
			{
				foreach (Control control in form.Controls)
					if (control is CheckBox && control.Text == "Pontic")
						((CheckBox)control).Checked = true;
				((Button)form.AcceptButton).PerformClick();
			});
			Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			SkipConditions loaded = new SkipConditions();
			preferences.LoadSkipConditions(loaded);
			Assert.True(loaded.SkipPontic);
		}

		[Fact]
		public void SpokenNumbersAreEnteredWhenVoiceIsOn()
		{
			NewPatient(6505);
			MainObjects main = new MainObjects(6505);
			// MainObjects leaves voice out, so the voice object is wired here by hand, the
			// navigator included.
			MainVoice voice = new MainVoice(main.MainView);
			voice.InjectTopLevel(main);
			voice.InjectMainCommands(main.MainCommands);
			voice.InjectMainNavigator(main.MainView.MainNavigator);
			main.MainView.MainNavigator.InjectVoice(voice);
			CursorPosition first = main.Navigator.CurrentPosition;
			// "7 2" fills two sites: 7 goes to the first site and 2 to the next one, the facial
			// center of tooth 1.
			voice.Voice_SpeakNumber(null, "Perio", "7 2");
			IPerioExam exam = main.MainBusiness.Patient.CurrentExam;
			Assert.Equal(7, exam[1].GetSite(ToothSide.Facial, first.Laterality).PocketDepth);
			Assert.Equal(2, exam[1].GetSite(ToothSide.Facial, Laterality.Center).PocketDepth);
		}
	}
}
