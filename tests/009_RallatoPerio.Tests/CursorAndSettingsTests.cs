/*
 * Drives the data-entry grid through its key handler and cursor, and drives the template,
 * spoken-note and display-settings dialogs, checking where values land and what the controls show.
 * Type feeds keys straight to the grid's key handler, and At builds a distal cursor position with
 * its grid row and column computed. Dialog handlers are registered before the call that opens the
 * modal window.
 */
using System;
using System.Windows.Forms;
using Rallato.Perio.Common;
using Rallato.Perio.Facades;
using Rallato.Perio.Preferences;
using Rallato.Perio.SummaryPane;
using Rallato.Perio.VisualPreferencesNS;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	/// <summary>Cursor moves of the data-entry grid, spoken exam notes, exam templates and the red-flag limits of the display settings.</summary>
	public class CursorAndSettingsTests
	{
		private static void Type(MainObjects main, params Keys[] keys)
		{
			// Keys go to KeyHandler.KeyPressed directly, so no window has to be shown or focused.
			foreach (Keys key in keys)
				main.MainView.perioGrid1.KeyHandler.KeyPressed(key);
		}

		private static CursorPosition At(byte tooth, ToothSide side, Measure measure)
		{
			// The row depends on the measure, the side and the tooth, and the column on the
			// laterality and the tooth; both are computed the way the grid lays them out.
			return new CursorPosition(tooth, side, Laterality.Distal, measure, false,
				RowDescriptor.ComputeRowNumber(measure, side, tooth), ColumnDescriptor.ComputeColumnNumber(Laterality.Distal, tooth));
		}

		[Fact]
		public void AValueTypedAfterMovingDownToTheOtherSideIsKeptOnThatSide()
		{
			MainObjects main = ExamEntryTests.NewPatient(10401);
			main.Navigator.CurrentPosition = At(3, ToothSide.Labial, Measure.Mesial);
			// Down from the labial row moves to the lingual side, so the 5 must land on the
			// lingual distal site while the labial one stays blank.
			Type(main, Keys.Down, Keys.D5);
			IPerioTooth tooth = main.MainBusiness.Patient.CurrentExam[3];
			Assert.Equal(5, tooth.GetSite(ToothSide.Lingual, Laterality.Distal).ClinicalAttachmentLevel);
			Assert.True(tooth.GetSite(ToothSide.Labial, Laterality.Distal).ClinicalAttachmentLevelBlank);
		}

		[Fact]
		public void ControlRightMovesTheCursorToTheNextTooth()
		{
			MainObjects main = ExamEntryTests.NewPatient(10402);
			main.Navigator.CurrentPosition = At(3, ToothSide.Labial, Measure.Facial);
			// Control with Right moves one whole tooth, from tooth 3 to tooth 4.
			Type(main, Keys.Right | Keys.Control);
			Assert.Equal(4, main.Navigator.CurrentPosition.ToothPosition);
		}

		[Fact]
		public void PickingASavedTemplateShowsItsCaseType()
		{
			MainObjects main = ExamEntryTests.NewPatient(10404);
			int shown = -1;
			ChartSettingsTests.NameTheTheme("Case 10404");
			DialogTests.WhenOpen<ExamInfoThemeView>(editor =>
			{
				ComboBox caseType = Dialogs.Field<ComboBox>(editor, "PeriodontalCaseComboBox");
				// Case type 2 is saved with the template, then the combo is reset to 0, so only
				// reloading the template can bring 2 back.
				caseType.SelectedIndex = 2;
				Dialogs.Field<Button>(editor, "saveThemeButton").PerformClick();
				caseType.SelectedIndex = 0;
				// OnSelectionChangeCommitted is called directly because setting a selection in
				// code does not raise SelectionChangeCommitted the way a user's pick does.
				Dialogs.Call(Dialogs.Field<ComboBox>(editor, "themeComboBox"), typeof(ComboBox), "OnSelectionChangeCommitted", EventArgs.Empty);
				shown = caseType.SelectedIndex;
				editor.CancelButton.PerformClick();
			});
			main.MainView.examInfoPane1.SaveOptionsButton();
			Assert.Equal(2, shown);
		}

		[Fact]
		public void ASpokenBoneLossNoteIsShownInTheNotes()
		{
			MainObjects main = ExamEntryTests.NewPatient(10405);
			// The second entry of the bone-loss note list is used, and the spoken text is built as
			// "Bone Loss," followed by that value.
			string value = AllPreferences.PerioNoteStrings(NoteType.BoneLoss)[1];
			main.Navigator.examInfoCtrlFindItem(ActiveCtrlKey.PerioNotesKey, "Bone Loss", "Bone Loss," + value);
			Assert.Equal(value, ((PerioProperties)main.MainView.examInfoPane1.propertyGrid1.SelectedObject).Bone_Loss);
		}

		[Fact]
		public void TickingTheRedFlagLimitLetsItsValueBeSet()
		{
			VisualPreferencesProvider provider = new VisualPreferencesProvider();
			// The limit is switched off first, so the number box must start disabled.
			provider.VisualPreferences.HasProbingDepthRedFlagLimit = false;
			bool before = true, after = false;
			VisualPreferencesDialog dialog = new VisualPreferencesDialog(provider, new EntrySettingsData(new SkipTeethWithSelectedConditionsPreferences()));
			DialogTests.WhenOpen<VisualPreferencesView>(view =>
			{
				before = view.ProbingDepthNUD.Enabled;
				view.ProbingDepthCB.Checked = true;
				after = view.ProbingDepthNUD.Enabled;
				// Cancel leaves the stored preferences unchanged.
				view.CancelButton.PerformClick();
			});
			dialog.ShowDialog();
			Assert.False(before);
			Assert.True(after);
		}
	}
}
