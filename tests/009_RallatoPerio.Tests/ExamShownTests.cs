/*
 * Drives the main window's commands and checks that the exam information pane, the graphic chart
 * and the exam comparison follow them. Each test builds a patient through
 * ExamEntryTests.NewPatient and then saves exams, types into the grid or changes patient. It reads
 * the panes' private controls through Dialogs.Field. The chart and comparison tests open both
 * windows through WithChartAndComparison. They then either close the windows themselves or expect
 * patient selection to dispose them.
 */
using System;
using System.Windows.Forms;
using Rallato.Perio.Common;
using Rallato.Perio.Engine2D;
using Rallato.Perio.ExamComparison;
using Rallato.Perio.GraphicalPerio;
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
			// Saves an earlier exam with case type 2 and a note, then reselects today's exam, so
			// OpenExam has to switch away from the exam being shown.
			patient.CreateNewExam(earlier, patient.DefaultDentalProviderID);
			patient.Exams.SelectExam(earlier, patient.DefaultDentalProviderID);
			patient.CurrentExam.CaseType = 2;
			patient.CurrentExam.MiscellaneousNotes = "older exam note";
			main.DataBase.WriteExamToDatabase(patient.CurrentExam);
			patient.Exams.SelectExam(DateTime.Today, patient.DefaultDentalProviderID);

			main.MainCommands.OpenExam(earlier);
			Assert.Equal("older exam note", Dialogs.Field<RichTextBox>(main.MainView.examInfoPane1, "NotesRichTextBox").Text);
			Assert.Equal(2, Dialogs.Field<ComboBox>(main.MainView.examInfoPane1, "PeriodontalCaseComboBox").SelectedIndex);
			// Loading the exam into the pane must not mark it as changed.
			Assert.False(patient.CurrentExam.Dirty);
		}

		/// <summary>A patient with two saved exams, with the graphic chart and the exam comparison open.</summary>
		private static MainObjects WithChartAndComparison(int id, out GraphicalChartView chart, out ExamComparisonView comparison)
		{
			MainObjects main = ExamEntryTests.NewPatient(id);
			MainWindowTests.SaveTwoExams(main);
			chart = ChartSettingsTests.GraphicChart(main);
			comparison = MainWindowTests.CompareAllExams(main);
			return main;
		}

		[Fact]
		public void AValueTypedInTheMainWindowRepaintsTheOpenChartAndComparison()
		{
			GraphicalChartView chart;
			ExamComparisonView comparison;
			MainObjects main = WithChartAndComparison(9502, out chart, out comparison);
			int charts = 0, comparisons = 0;
			// Each counter rises once per event, so a single keypress must fire each event exactly
			// once.
			Dialogs.Field<Rallato2DPerioTeethControl>(chart, "m_teeth2dControl").GraphicalPerioData.DataChanged += delegate { charts++; };
			comparison.ExamComparisonData.Update += delegate { comparisons++; };
			try
			{
				main.MainView.perioGrid1.KeyHandler.KeyPressed(Keys.D9);
				Assert.Equal(1, charts);
				Assert.Equal(1, comparisons);
			}
			finally
			{
				chart.Close();
				comparison.Close();
			}
		}

		[Fact]
		public void SelectingAnotherPatientClosesTheOpenChartAndComparison()
		{
			GraphicalChartView chart;
			ExamComparisonView comparison;
			MainObjects main = WithChartAndComparison(9503, out chart, out comparison);
			// The second patient has to be in the database before the selection dialog lists
			// patients.
			ExamEntryTests.NewPatient(9504);
			// The answer is registered before SelectPatient shows the dialog; it picks the entry
			// for patient 9504 and accepts.
			Dialogs.Answer(f => f.Text == "Select Patient" && f.Visible, f =>
			{
				ListBox patients = Dialogs.Field<ListBox>(f, "m_list");
				patients.SelectedIndex = patients.Items.IndexOf("Entry, Exam (9504)");
				((Button)f.AcceptButton).PerformClick();
			});
			main.MainCommands.SelectPatient();
			Assert.Equal(9504, main.MainBusiness.Patient.PatientId.Value);
			// Changing patient disposes both windows instead of leaving them on the old patient's
			// data.
			Assert.True(chart.IsDisposed);
			Assert.True(comparison.IsDisposed);
		}
	}
}
