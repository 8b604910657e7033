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
using Rallato.Perio.PrintOptions;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	/// <summary>The exam dialogs, driven through their navigators and buttons as the voice and the user drive them.</summary>
	public class DialogTests
	{
		/// <summary>Acts on the first open form of the type once the modal loop is running.</summary>
		private static void WhenOpen<T>(Action<T> act) where T : Form
		{
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is T && form.Visible)
					{
						timer.Stop();
						act((T)form);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>A patient with saved exams today and three months ago.</summary>
		private static PerioPatient PatientWithTwoExams(int id, out DateTime earlier)
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (?, 'Dia', 'Log', 'DR01')", id);
			DatabaseFacade database = new DatabaseFacade();
			PerioPatient patient = new PerioPatient(database);
			Assert.True(database.SelectInitialPatient(new PatientID(id), patient));
			earlier = DateTime.Today.AddMonths(-3);
			database.WriteExamToDatabase(patient.CurrentExam);
			patient.CreateNewExam(earlier, patient.DefaultDentalProviderID);
			patient.Exams.SelectExam(earlier, patient.DefaultDentalProviderID);
			database.WriteExamToDatabase(patient.CurrentExam);
			patient.Exams.SelectExam(DateTime.Today, patient.DefaultDentalProviderID);
			return patient;
		}

		[Fact]
		public void TheOpenExamDialogPicksTheExamTheNavigatorMovesTo()
		{
			DateTime earlier;
			PerioPatient patient = PatientWithTwoExams(9301, out earlier);
			OpenExamData data = new OpenExamData(patient);
			OpenExamDialog dialog = new OpenExamDialog(data, null);
			WhenOpen<ChooseExamView>(view =>
			{
				dialog.Navigator.Bottom();
				Assert.True(dialog.Navigator.OK());
			});
			Assert.Equal(DialogResult.OK, dialog.ShowDialog());
			Assert.Equal(earlier, data.Date);
			Assert.Equal(2, dialog.View.ExamsListBox.Items.Count);
		}

		[Fact]
		public void TheChangeExamDateDialogMovesTheExamIntoHistory()
		{
			DateTime earlier;
			PerioPatient patient = PatientWithTwoExams(9302, out earlier);
			DateTime lastWeek = DateTime.Today.AddDays(-7);
			ChangeExamDateDialog dialog = new ChangeExamDateDialog(patient.Exams, null);
			dialog.TestMode = true;
			dialog.MessageBoxButtonClick = true;
			dialog.Show();
			dialog.ManuallySetNewExamDate(earlier);
			dialog.ManuallyClickTheOKButton();
			Assert.False(dialog.Data.DateWasSelected);
			dialog.ManuallySetNewExamDate(lastWeek);
			dialog.ManuallyClickTheOKButton();
			Assert.True(dialog.Data.DateWasSelected);
			Assert.True(PerioRecordWrapper.ExamForDateExists(new PatientID(9302), lastWeek));
			Assert.False(PerioRecordWrapper.ExamForDateExists(new PatientID(9302), DateTime.Today));
		}

		[Fact]
		public void TheNewExamDialogTakesTheDatePickedOnItsCalendar()
		{
			DateTime earlier;
			PerioPatient patient = PatientWithTwoExams(9303, out earlier);
			NewExamData data = new NewExamData(new DatabaseFacade(), patient);
			data.DentalProviderId = patient.DefaultDentalProviderID;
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
			PrintOptionsData reread = new PrintOptionsData(new PreferencesFacade());
			Assert.True(reread.HideBirthday);
			Assert.False(reread.PrintCoverPage);
			Assert.Equal("www.example-dental.test", reread.WebAddress);
		}
	}
}
