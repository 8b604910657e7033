/*
 * Drives the open-exam, change-date, new-exam, print-options, print-exam and visual-preferences
 * dialogs with their navigators or controls, then checks the stored exams, dates, options, print
 * files and preference colours. WhenOpen queues an action for a form type before the modal call
 * that shows it. PatientWithTwoExams gives most of these a patient with exams saved today and
 * three months earlier, and with today's exam selected.
 */
using System;
using System.Windows.Forms;
using Rallato.Perio.Business;
using Rallato.Perio.ChangeExamDate;
using Rallato.Perio.ChooseExam;
using Rallato.Perio.Common;
using Rallato.Perio.Database;
using Rallato.Perio.Facades;
using Rallato.Perio.NewExam;
using Rallato.Perio.Preferences;
using Rallato.Perio.PerioClasses;
using Rallato.Perio.PrintExam;
using Rallato.Perio.PrintOptions;
using Rallato.Perio.VisualPreferencesNS;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	/// <summary>The exam dialogs, driven through their navigators and buttons as the voice and the user drive them.</summary>
	public class DialogTests
	{
		/// <summary>Acts on the first shown form of the type once the modal loop is running.</summary>
		internal static void WhenOpen<T>(Action<T> act) where T : Form
		{
			// Only forms that are already visible match, so the action runs on the shown dialog
			// and not on one that is merely built.
			Dialogs.Answer(f => f is T && f.Visible, f => act((T)f));
		}

		/// <summary>A patient with saved exams today and three months ago.</summary>
		private static PerioPatient PatientWithTwoExams(int id, out DateTime earlier)
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (?, 'Dia', 'Log', 'DR01')", id);
			DatabaseFacade database = new DatabaseFacade();
			PerioPatient patient = new PerioPatient(database);
			Assert.True(database.SelectInitialPatient(new PatientID(id), patient));
			earlier = DateTime.Today.AddMonths(-3);
			// WriteExamToDatabase saves the current exam, so today's exam is saved before the
			// earlier one is created and selected.
			database.WriteExamToDatabase(patient.CurrentExam);
			patient.CreateNewExam(earlier, patient.DefaultDentalProviderID);
			patient.Exams.SelectExam(earlier, patient.DefaultDentalProviderID);
			database.WriteExamToDatabase(patient.CurrentExam);
			// Today's exam is selected again, so callers start from it.
			patient.Exams.SelectExam(DateTime.Today, patient.DefaultDentalProviderID);
			return patient;
		}

		[Fact]
		public void TheOpenExamDialogPicksTheExamTheNavigatorMovesTo()
		{
			DateTime earlier;
			PerioPatient patient = PatientWithTwoExams(6301, out earlier);
			OpenExamData data = new OpenExamData(patient);
			OpenExamDialog dialog = new OpenExamDialog(data, null);
			WhenOpen<ChooseExamView>(view =>
			{
				// Bottom moves to the last listed exam, which is the earlier one, and OK must
				// accept it.
				dialog.Navigator.Bottom();
				Assert.True(dialog.Navigator.OK());
			});
			Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			Assert.Equal(earlier, data.Date);
			// Both saved exams are listed.
			Assert.Equal(2, dialog.View.ExamsListBox.Items.Count);
		}

		[Fact]
		public void TheChangeExamDateDialogMovesTheExamIntoHistory()
		{
			DateTime earlier;
			PerioPatient patient = PatientWithTwoExams(6302, out earlier);
			DateTime lastWeek = DateTime.Today.AddDays(-7);
			ChangeExamDateDialog dialog = new ChangeExamDateDialog(patient.Exams, null);
			// Both flags are set before Show. The dialog is shown modeless and then driven through
			// its Manually methods.
			dialog.TestMode = true;
			dialog.MessageBoxButtonClick = true;
			dialog.Show();
			// The earlier date already holds an exam, so the move must be refused and no date
			// counts as selected.
			dialog.ManuallySetNewExamDate(earlier);
			dialog.ManuallyClickTheOKButton();
			Assert.False(dialog.Data.DateWasSelected);
			dialog.ManuallySetNewExamDate(lastWeek);
			dialog.ManuallyClickTheOKButton();
			Assert.True(dialog.Data.DateWasSelected);
			// The accepted move leaves an exam stored last week and none stored today.
			Assert.True(PerioRecordWrapper.ExamForDateExists(new PatientID(6302), lastWeek));
			Assert.False(PerioRecordWrapper.ExamForDateExists(new PatientID(6302), DateTime.Today));
		}

		[Fact]
		public void TheNewExamDialogTakesTheDatePickedOnItsCalendar()
		{
			DateTime earlier;
			PerioPatient patient = PatientWithTwoExams(6303, out earlier);
			NewExamData data = new NewExamData(new DatabaseFacade(), patient);
			data.DentalProviderId = patient.DefaultDentalProviderID;
			// The existing dates are handed to the dialog data, so DoesDateExist can answer for
			// the earlier exam.
			data.ExistingExamDates = patient.Exams.ExistingExamDates();
			DateTime tomorrow = DateTime.Today.AddDays(1);
			NewExamDialog dialog = new NewExamDialog(data, null);
			WhenOpen<NewExamView>(view =>
			{
				dialog.Navigator.SelectDateOnCalendar(tomorrow);
				dialog.Navigator.PressOKButton();
			});
			dialog.ShowDialog();
			Assert.True(data.DateWasSelected);
			Assert.Equal(tomorrow, data.SelectedDate);
			Assert.True(data.DoesDateExist(earlier));
		}

		[Fact]
		public void ThePrintOptionsDialogStoresWhatItsBoxesSay()
		{
			PrintOptionsData options = new PrintOptionsData(new PreferencesFacade());
			WhenOpen<PrintOptionsView>(view =>
			{
				view.HideBirthdayCB.Checked = true;
				view.PrintCoverPageCB.Checked = false;
				view.WebAddressTB.Text = "www.example-dental.test";
				view.PressOKButton();
			});
			Assert.Equal(DialogResult.OK, new PrintOptionsDialog(options, null).ShowDialog());
			// A new PrintOptionsData reads the stored values, proving that OK saved what the boxes
			// said.
			PrintOptionsData reread = new PrintOptionsData(new PreferencesFacade());
			Assert.True(reread.HideBirthday);
			Assert.False(reread.PrintCoverPage);
			Assert.Equal("www.example-dental.test", reread.WebAddress);
		}

		[Fact]
		public void ThePrintExamDialogPrintsTheChartsChecked()
		{
			DateTime earlier;
			PerioPatient patient = PatientWithTwoExams(6304, out earlier);
			PatientHolder holder = new PatientHolder { Patient = patient };
			PreferencesFacade preferences = new PreferencesFacade();
			PrintFacade printer = new PrintFacade();
			printer.Patient = patient;
			printer.Preferences = preferences;
			printer.NumberingSystem = UIToothNumberingSystem.US;
			// The printer needs all of these properties set by hand because no main window is
			// built here.
			printer.VisualDisplayOption = preferences.GCDisplayOption;
			printer.PrintOptionData = new PrintOptionsData(preferences);
			printer.GraphicalPerioData = new GraphicalPerioData(preferences.VisualPreferencesProvider, holder, preferences.GCDisplayOption, UIToothNumberingSystem.US);
			DentalProvider provider = new DentalProvider();
			new DatabaseFacade().LoadDentalProvider("DR01", provider);
			printer.DentalProvider = provider;
			string output = System.IO.Path.Combine(TestDatabase.Home, "PrintOutput");
			// Files are counted before the dialog runs; a folder that does not exist yet counts as
			// zero.
			int printed = System.IO.Directory.Exists(output) ? System.IO.Directory.GetFiles(output).Length : 0;
			WhenOpen<PrintExamView>(view =>
			{
				view.ChartsCLB.SetItemChecked(0, true);
				view.PrintBtn.PerformClick();
				view.Close();
			});
			new PrintExamDialog(null, new PrintExamData(patient), new ExamInfoData(holder), printer, null, new PerioToothImages(EToothSets.CrownImage)).ShowDialog();
			string[] files = System.IO.Directory.GetFiles(output);
			Assert.Equal(printed + 1, files.Length);
			// Sorting by last write time, oldest first, puts the new report at the end.
			Array.Sort(files, (a, b) => System.IO.File.GetLastWriteTime(a).CompareTo(System.IO.File.GetLastWriteTime(b)));
			Assert.Contains("PerioExamReports", System.IO.File.ReadAllText(files[files.Length - 1]));
		}

		[Fact]
		public void TheVisualPreferencesDialogHandsItsColoursToThePreferences()
		{
			VisualPreferencesProvider provider = new VisualPreferencesProvider();
			int changes = 0;
			// Counts the change events that the dialog raises through the static preferences
			// event.
			SomethingChanged counted = delegate { changes++; };
			AllPreferences.OnVisualPreferenceChanged += counted;
			try
			{
				VisualPreferencesDialog dialog = new VisualPreferencesDialog(provider, new EntrySettingsData(new SkipTeethWithSelectedConditionsPreferences()));
				WhenOpen<VisualPreferencesView>(view =>
				{
					view.DE_RedFlagClr.Color = System.Drawing.Color.Magenta;
					view.AcceptButton.PerformClick();
				});
				dialog.ShowDialog();
			}
			finally
			{
				// The handler is removed in finally, because a static event would keep it and go
				// on counting in later tests.
				AllPreferences.OnVisualPreferenceChanged -= counted;
			}
			Assert.Equal(System.Drawing.Color.Magenta.ToArgb(), provider.VisualPreferences.DataEntryPrefs.DE_RedFlagColor.ToArgb());
			// Accepting must raise at least one change event.
			Assert.True(changes > 0);
		}
	}
}
