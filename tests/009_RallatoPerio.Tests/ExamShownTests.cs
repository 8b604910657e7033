using System;
using System.Windows.Forms;
using Rallato.Perio.Common;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	/// <summary>The panes and windows beside the grid follow the exam that the main window shows.</summary>
	public class ExamShownTests
	{
		[Fact]
		public void TheExamInformationPaneShowsTheOpenedExamAndLeavesItSaved()
		{
			MainObjects main = ExamEntryTests.NewPatient(9501);
			IPatient patient = main.MainBusiness.Patient;
			DateTime earlier = DateTime.Today.AddDays(-10);
			patient.CreateNewExam(earlier, patient.DefaultDentalProviderID);
			patient.Exams.SelectExam(earlier, patient.DefaultDentalProviderID);
			patient.CurrentExam.CaseType = 2;
			patient.CurrentExam.MiscellaneousNotes = "older exam note";
			main.DataBase.WriteExamToDatabase(patient.CurrentExam);
			patient.Exams.SelectExam(DateTime.Today, patient.DefaultDentalProviderID);

			main.MainCommands.OpenExam(earlier);
			Assert.Equal("older exam note", Dialogs.Field<RichTextBox>(main.MainView.examInfoPane1, "NotesRichTextBox").Text);
			Assert.Equal(2, Dialogs.Field<ComboBox>(main.MainView.examInfoPane1, "PeriodontalCaseComboBox").SelectedIndex);
			Assert.False(patient.CurrentExam.Dirty);
		}
	}
}
