/*
 * Drives the main window of a fresh patient through its exam commands, typed keys, grid mouse
 * clicks and menus, then checks the exams it keeps, the values shown in the grid and focus.
 * NewPatient is also used by other test classes. Cell finds a grid cell by row or measure, side,
 * laterality and tooth. Click and ClickMenu imitate the mouse and the menu.
 * PatientWithLastWeeksExam gives a patient a saved exam from a week earlier with today's exam
 * open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Perio.ChooseExam;
using Rallato.Perio.Common;
using Rallato.Perio.DataGrid;
using Rallato.Perio.Main;
using Rallato.Perio.NewExam;
using Rallato.PORep.Progress;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	/// <summary>Data entry and the exam commands of the main window, from its menus, keys and mouse.</summary>
	public class ExamEntryTests
	{
		internal static MainObjects NewPatient(int id)
		{
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (?, 'Exam', 'Entry', 'DR01')", id);
			return new MainObjects(id);
		}

		private static void Type(MainObjects main, params Keys[] keys)
		{
			foreach (Keys key in keys)
				main.MainView.perioGrid1.KeyHandler.KeyPressed(key);
		}

		private static GridCell Cell(MainObjects main, int row, Laterality laterality, byte tooth)
		{
			// The column comes from laterality and tooth; the row is passed in, either computed or
			// a fixed finding row.
			return (GridCell)main.MainView.perioGrid1[row, ColumnDescriptor.ComputeColumnNumber(laterality, tooth)];
		}

		private static GridCell Cell(MainObjects main, Measure measure, ToothSide side, Laterality laterality, byte tooth)
		{
			return Cell(main, RowDescriptor.ComputeRowNumber(measure, side, tooth), laterality, tooth);
		}

		private static void Click(MainObjects main, MouseButtons button, GridCell cell)
		{
			Rectangle bounds = cell.Bounds;
			// The press lands at the cell's centre; bounds (100,40,30,20) give (115,50).
			MouseEventArgs click = new MouseEventArgs(button, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
			Dialogs.Call(main.MainView.perioGrid1, typeof(PerioGrid), "OnMouseDown", click);
		}

		private static void ClickMenu(MainObjects main, string text)
		{
			// Only the first level of each top menu is searched, and every matching item is
			// clicked. The & markers are removed first, so "&Refresh" matches "Refresh".
			foreach (ToolStripMenuItem menu in main.MainView.MainMenuStrip.Items)
				foreach (ToolStripItem item in menu.DropDownItems)
					if (item.Text.Replace("&", "") == text)
						item.PerformClick();
		}

		/// <summary>A patient with an exam saved a week ago, its first site probed 5.</summary>
		private static MainObjects PatientWithLastWeeksExam(int id)
		{
			MainObjects main = NewPatient(id);
			IPatient patient = main.MainBusiness.Patient;
			DateTime lastWeek = DateTime.Today.AddDays(-7);
			patient.CreateNewExam(lastWeek, patient.DefaultDentalProviderID);
			main.MainCommands.OpenExam(lastWeek);
			// The 5 goes to the first cursor position of last week's exam before it is saved.
			Type(main, Keys.D5);
			main.MainCommands.SaveExam();
			main.MainCommands.OpenExam(DateTime.Today);
			return main;
		}

		[Fact]
		public void ANewExamIsMadeAndKeptForAPatientWithNoExamToday()
		{
			MainObjects main = NewPatient(8101);
			DateTime lastWeek = DateTime.Today.AddDays(-7);
			DialogTests.WhenOpen<NewExamView>(view =>
			{
				view.SelectDate(lastWeek);
				view.PressOKButton();
			});
			main.MainCommands.NewExam();
			Assert.Equal(lastWeek, main.MainBusiness.Patient.CurrentExam.DateOfExam);

			// The open-exam dialog is cancelled, so the new exam stays current.
			DialogTests.WhenOpen<ChooseExamView>(view => view.InvokeCancel());
			main.MainCommands.OpenExam();
			Type(main, Keys.D4);
			Assert.True(main.MainCommands.SaveExam());
			Assert.True(main.MainBusiness.Patient.Exams.ExistingExamDates().Contains(lastWeek));
		}

		[Fact]
		public void AnExamSavedWithThePreviousExamsDataStaysListedAndShown()
		{
			MainObjects main = PatientWithLastWeeksExam(8102);
			CursorPosition first = main.Navigator.CurrentPosition;
			Assert.Equal("5", Cell(main, Measure.Facial, first.Side, first.Laterality, first.ToothPosition).Text);
			// Right then 3 edits a second site, so today's exam is saved while still showing the
			// previous exam's 5.
			Type(main, Keys.Right, Keys.D3);

			// Saving with values from the previous exam raises a warning, which is accepted.
			DialogTests.WhenOpen<SaveWithPrevDataWarning>(warning => ((Button)warning.AcceptButton).PerformClick());
			Assert.True(main.MainCommands.SaveExam());
			IPerioExam saved = main.MainBusiness.Patient.CurrentExam;
			Assert.True(saved.HasExamBeenSaved);
			Assert.Equal(5, saved[first.ToothPosition].GetSite(first.Side, first.Laterality).PocketDepth);
			// Once saved, the copied 5 belongs to today's exam and is no longer marked as old.
			Assert.False(Cell(main, Measure.Facial, first.Side, first.Laterality, first.ToothPosition).FromOldExam);

			DialogTests.WhenOpen<ChooseExamView>(view => view.InvokeCancel());
			main.MainCommands.OpenExam();
			Assert.True(main.MainBusiness.Patient.Exams.ExistingExamDates().Contains(DateTime.Today));
		}

		[Fact]
		public void FindingsTheExamDoesNotKeepAreRefused()
		{
			MainObjects main = NewPatient(8103);
			// F7, L9, P5 and M9 are out of range here, so the tooth keeps its default mobility,
			// bone loss and plaque.
			Type(main, Keys.F, Keys.D7, Keys.L, Keys.D9, Keys.P, Keys.D5, Keys.M, Keys.D9);
			IPerioTooth tooth = main.MainBusiness.Patient.CurrentExam[main.Navigator.CurrentPosition.ToothPosition];
			Assert.Equal(0, tooth.Mobility);
			Assert.Equal(BoneLossEnum.normal, tooth.BoneLoss);
			Assert.Equal(PlaqueEnum.none, tooth.Plaque);
			// M4 is accepted, and mobility 4 must survive the save.
			Type(main, Keys.M, Keys.D4, Keys.L, Keys.D3);
			Assert.True(main.MainCommands.SaveExam());
			Assert.Equal(4, tooth.Mobility);
		}

		[Fact]
		public void AFurcationIsTakenOnlyAtAFurcationSite()
		{
			MainObjects main = NewPatient(8104);
			// F2 is typed at the first site, which takes no furcation. Right moves to a site that
			// does, where F3 is kept.
			Type(main, Keys.F, Keys.D2, Keys.Right, Keys.F, Keys.D3);
			IPerioTooth tooth = main.MainBusiness.Patient.CurrentExam[1];
			Assert.False(tooth.GetSite(ToothSide.Facial, Laterality.Mesial).HasFurcationGrade);
			Assert.True(main.MainCommands.SaveExam());
			// Byte 7 of the stored exam record must hold the accepted 3.
			Assert.Equal(3, new PerioRecord(8104, DateTime.Today).ExamData[7]);
		}

		[Fact]
		public void TheGridOffersThePickListOfTheFindingClicked()
		{
			MainObjects main = NewPatient(8105);
			main.MainView.Show();
			try
			{
				Click(main, MouseButtons.Right, Cell(main, Measure.Facial, ToothSide.Facial, Laterality.Center, 3));
				// A right click on a facial measure cell gives no pick list.
				Assert.Null(main.MainView.perioGrid1.ContextMenu);
				Click(main, MouseButtons.Right, Cell(main, 6, Laterality.Center, 3));
				// Row 6 at tooth 3 has a pick list, and its third item sets mobility 2.
				main.MainView.perioGrid1.ContextMenu.MenuItems[2].PerformClick();
				Assert.Equal(2, main.MainBusiness.Patient.CurrentExam[3].Mobility);
			}
			finally
			{
				// The shown main window is closed in finally, so it does not stay open for later
				// tests.
				main.MainView.HardCloseMainView();
			}
		}

		[Fact]
		public void TheGridShowsTheFindingsAndThePreviousExamsValues()
		{
			MainObjects main = PatientWithLastWeeksExam(8106);
			CursorPosition first = main.Navigator.CurrentPosition;
			GridCell previous = Cell(main, Measure.Facial, first.Side, first.Laterality, first.ToothPosition);
			Assert.Equal("5", previous.Text);
			Assert.True(previous.FromOldExam);
			Type(main, Keys.Right, Keys.F, Keys.D2, Keys.P, Keys.D1, Keys.L, Keys.D3);
			// Rows 5, 8 and 9 of the centre column for tooth 1 show the furcation with its F
			// prefix, the plaque and the bone loss typed above.
			Assert.Equal("F2", Cell(main, 5, Laterality.Center, 1).Text);
			Assert.Equal("1", Cell(main, 8, Laterality.Center, 1).Text);
			Assert.Equal("3", Cell(main, 9, Laterality.Center, 1).Text);
		}

		[Fact]
		public void TheMenusRunRefreshAndMoreInfo()
		{
			MainObjects main = NewPatient(8107);
			// Renames the patient behind the window's back, so only Refresh can bring the new name
			// into the title.
			TestDatabase.Execute("UPDATE Pat_dat SET FirstName = 'Renamed' WHERE PatId = ?", 8107);
			ClickMenu(main, "Refresh");
			Assert.Contains("Renamed", main.MainView.Text);
			string shown = null;
			// Captures the message box text that More Info shows, then closes the box.
			Dialogs.Answer(form => form is RallatoMessageBox && form.Visible, form =>
			{
				shown = Dialogs.Field<Label>(form, "label_text").Text;
				form.Close();
			});
			ClickMenu(main, "More Info");
			Assert.Contains("Family File", shown);
		}

		[Fact]
		public void AClickGivesTheGridTheKeys()
		{
			MainObjects main = NewPatient(8108);
			main.MainView.Show();
			try
			{
				main.MainView.SelectExamInformationPane();
				main.MainView.SelectDataEntryPane();
				// Focus is moved away from the grid first, so the click has to be what gives it
				// focus back.
				main.MainView.examInfoPane1.Parent.Parent.Focus();
				Assert.False(main.MainView.perioGrid1.Focused);
				Click(main, MouseButtons.Left, Cell(main, Measure.Facial, ToothSide.Facial, Laterality.Center, 5));
				Assert.True(main.MainView.perioGrid1.Focused);
			}
			finally
			{
				main.MainView.HardCloseMainView();
			}
		}

		[Fact]
		public void TheNewExamCalendarDrawsItsDays()
		{
			MainObjects main = NewPatient(8109);
			int dark = 0;
			DialogTests.WhenOpen<NewExamView>(view =>
			{
				MonthCalendar calendar = view.CalendarControl;
				using (Bitmap image = new Bitmap(calendar.Width, calendar.Height))
				{
					calendar.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
					for (int x = 0; x < image.Width; x++)
						for (int y = calendar.Height / 3; y < calendar.Height * 3 / 4; y++)
							if (image.GetPixel(x, y).GetBrightness() < 0.3f)
								dark++;
				}
				view.PressCancelButton();
			});
			main.MainCommands.NewExam();
			// More than 100 dark pixels shows the days were drawn; the count is printed if this
			// fails.
			Assert.True(dark > 100, dark + " dark pixels");
		}
	}
}
