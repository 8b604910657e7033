/*
 * Repeats command sequences on the main window and checks that each ends in the expected state.
 * The sequences cancel dialogs, reselect exams in a graphic comparison and use the theme editor.
 * Dialog answers are registered with DialogTests.WhenOpen before the command that opens them.
 * Private controls are reached through Dialogs.Field.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;
using Rallato.Perio.ChooseExam;
using Rallato.Perio.Common;
using Rallato.Perio.ExamComparison;
using Rallato.Perio.NewExam;
using Rallato.Perio.SummaryPane;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	/// <summary>Commands a new user tries that ended Perio: they now end with their result.</summary>
	public class PerioCrashTests
	{
		[Fact]
		public void OpenAndNewExamCancelledOnAnUntouchedExamOpenTheirDialogAgain()
		{
			MainObjects main = ExamEntryTests.NewPatient(8701);
			int asked = 0;
			// Each cancel leaves the untouched exam as it was, so the next command shows its
			// dialog again; asked reaches 3 only if all three dialogs appear.
			DialogTests.WhenOpen<ChooseExamView>(view => { asked++; view.InvokeCancel(); });
			main.MainCommands.OpenExam();
			DialogTests.WhenOpen<NewExamView>(view => { asked++; view.PressCancelButton(); });
			main.MainCommands.NewExam();
			DialogTests.WhenOpen<ChooseExamView>(view => { asked++; view.InvokeCancel(); });
			main.MainCommands.OpenExam();
			Assert.Equal(3, asked);
		}

		[Fact]
		public void AGraphicComparisonOfThreeExamsIsRedrawnForTheTwoKept()
		{
			MainObjects main = ExamEntryTests.NewPatient(8702);
			MainWindowTests.SaveTwoExams(main);
			// Opening a date three months back and writing it gives a third saved exam between the
			// two that SaveTwoExams wrote.
			main.MainCommands.OpenExam(DateTime.Today.AddMonths(-3));
			main.DataBase.WriteExamToDatabase(main.MainBusiness.Patient.CurrentExam);
			ExamComparisonView comparison = MainWindowTests.CompareAllExams(main);
			try
			{
				ChartSettingsTests.Compare(comparison, "Gingival Margin - Graphic");
				// Unchecking the second exam keeps two of the three.
				DialogTests.WhenOpen<ChooseExamView>(select =>
				{
					((CheckedListBox)select.ExamsListBox).SetItemChecked(1, false);
					select.InvokeOk();
				});
				comparison.BtnSelectExams();
				comparison.Refresh();
				Assert.Equal(2, comparison.ExamComparisonData.ExamDates.Count);
				// With two exams, the third date box is hidden.
				Assert.False(Dialogs.Field<TextBox>(comparison, "DateBox3").Visible);
			}
			finally
			{
				comparison.Close();
			}
		}

		[Fact]
		public void ATemplateMadeInTheEditorIsShownInThePaneAndSavedWithTheExam()
		{
			MainObjects main = ExamEntryTests.NewPatient(8703);
			ExamInfoPane pane = main.MainView.examInfoPane1;
			object[] pickedAgain = null;
			ChartSettingsTests.NameTheTheme("Recall 8703");
			DialogTests.WhenOpen<ExamInfoThemeView>(editor =>
			{
				Dialogs.Field<ComboBox>(editor, "PeriodontalCaseComboBox").SelectedIndex = 2;
				Dialogs.Field<CheckedListBox>(editor, "PatientStatusListBox").SetItemChecked(0, true);
				Dialogs.Field<CheckedListBox>(editor, "PerioStatusListBox").SetItemChecked(1, true);
				((PerioProperties)Dialogs.Field<PropertyGrid>(editor, "propertyGrid1").SelectedObject).Bleeding = "Generalized";
				Dialogs.Field<Button>(editor, "saveThemeButton").PerformClick();
				// Raises the theme combo's selection-committed handler as if the saved theme were
				// picked again; the perio statuses read next show what the theme restores.
				Dialogs.Call(Dialogs.Field<ComboBox>(editor, "themeComboBox"), typeof(ComboBox), "OnSelectionChangeCommitted", EventArgs.Empty);
				pickedAgain = Dialogs.Field<CheckedListBox>(editor, "PerioStatusListBox").CheckedItems.Cast<object>().ToArray();
				editor.CancelButton.PerformClick();
			});
			pane.SaveOptionsButton();
			Assert.Equal(new object[] { "Acute" }, pickedAgain);
			// An extra patient status is ticked, so choosing the template must clear it and
			// restore only Adult.
			Dialogs.Field<CheckedListBox>(pane, "PatientStatusListBox").SetItemChecked(2, true);
			ComboBox templates = Dialogs.Field<ComboBox>(pane, "ThemeCbo");
			templates.SelectedItem = templates.Items.Cast<ITheme>().First(t => t.ThemeName == "Recall 8703");
			Assert.Equal(new object[] { "Adult" }, Dialogs.Field<CheckedListBox>(pane, "PatientStatusListBox").CheckedItems.Cast<object>());
			Assert.Equal(2, Dialogs.Field<ComboBox>(pane, "PeriodontalCaseComboBox").SelectedIndex);
			Assert.Equal("Generalized", ((PerioProperties)pane.propertyGrid1.SelectedObject).Bleeding);

			Assert.True(main.MainCommands.SaveExam());
			// A new MainObjects for the same patient reloads the exam from the database.
			IPerioExam saved = new MainObjects(8703).MainBusiness.Patient.CurrentExam;
			Assert.Equal(2, saved.CaseType);
			// Status bits follow item index: item 0 gives 1 and item 1 gives 2.
			Assert.Equal(1, saved.PatientStatus.Bits);
			Assert.Equal(2, saved.PerioStatus.Bits);
			Assert.Equal("Generalized", saved.GetNote(NoteType.Bleeding).ValueDisplayString);
		}
	}
}
