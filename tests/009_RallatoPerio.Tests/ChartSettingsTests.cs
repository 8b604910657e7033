/*
 * Drives the graphic chart, exam comparison, print, display-settings, template and entry-settings
 * windows of a main window built for a fresh patient, then checks their layout, their print files
 * and their stored settings. The helpers add a patient row, open the chart, list the print files
 * and answer the theme-name dialog in advance. Dialog answers are registered before the command
 * that opens the modal window, because that command blocks until the window closes. Each test uses
 * its own patient id in the shared test database.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Interfaces.Settings;
using Rallato.Perio;
using Rallato.Perio.Business;
using Rallato.Perio.Common;
using Rallato.Perio.Database;
using Rallato.Perio.Engine2D;
using Rallato.Perio.ExamComparison;
using Rallato.Perio.Facades;
using Rallato.Perio.GraphicalPerio;
using Rallato.Perio.Preferences;
using Rallato.Perio.PrintExam;
using Rallato.Perio.SummaryPane;
using Rallato.Perio.Trails;
using Rallato.Perio.VisualPreferencesNS;
using Rallato.Tests;
using Xunit;

namespace Rallato.PerioTests
{
	/// <summary>The graphic chart, the exam comparison, printing, display settings, templates and entry settings.</summary>
	public class ChartSettingsTests
	{
		/// <summary>A patient of the main window; printing shows no print options first.</summary>
		private static void NewPatient(int id)
		{
			// The id is bound to the single placeholder, so callers must pass an id that is not
			// already used by another row.
			TestDatabase.Execute("INSERT INTO Pat_dat (PatId, FirstName, LastName, PrimProviderId) VALUES (?, 'Chart', 'Settings', 'DR01')", id);
			PrintOptionsData options = new PrintOptionsData(new PreferencesFacade());
			options.DisplayPrintOptions = false;
			// Update stores the flag, and every later PrintOptionsData reads it back, so print
			// commands in these tests go straight to their output.
			options.Update();
		}

		private static MainObjects MainWindow(int id)
		{
			NewPatient(id);
			return new MainObjects(id);
		}

		internal static GraphicalChartView GraphicChart(MainObjects main)
		{
			main.MainCommands.GraphicChart();
			// Last takes the newest chart window, so a chart left open by an earlier step is not
			// picked by mistake.
			return Application.OpenForms.OfType<GraphicalChartView>().Last();
		}

		/// <summary>The print-output files, oldest first.</summary>
		private static string[] PrintOutputs()
		{
			string folder = System.IO.Path.Combine(TestDatabase.Home, "PrintOutput");
			// When the folder has not been created yet, this returns an empty array, so a "before"
			// count starts at zero, and Last on the result is then the newest file.
			return Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(File.GetLastWriteTime).ToArray() : new string[0];
		}

		/// <summary>Names the theme that the theme dialog asks a name for.</summary>
		internal static void NameTheTheme(string name)
		{
			// Only registers the answer; call it before the action that asks for a theme name,
			// because that prompt is modal. The first control of the prompt is taken to be its
			// name box.
			Dialogs.Answer(f => f.Text == "Theme Name", f =>
			{
				f.Controls[0].Text = name;
				((Button)f.AcceptButton).PerformClick();
			});
		}

		[Fact]
		public void TheGraphicChartSpansItsWindowAndAZoomCornerShowsAQuadrant()
		{
			// The chart is closed in finally, so a failed assertion leaves no window that a later
			// GraphicChart call could pick up with Last.
			GraphicalChartView chart = GraphicChart(MainWindow(8201));
			try
			{
				Rallato2DPerioTeethControl teeth = Dialogs.Field<Rallato2DPerioTeethControl>(chart, "m_teeth2dControl");
				// Sixteen tooth windows must take more than half of the control's client width, so
				// the chart fills its window rather than sitting small in one corner.
				Assert.True(teeth.ToothWindowWidth * 16 > teeth.ClientSize.Width / 2);
				// A left press at (1,1) on the top panel is the upper-right zoom corner, so the
				// view must switch to the UpperRight quadrant.
				Dialogs.Call(chart, typeof(GraphicalChartView), "TopPnl_MouseDown", chart, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
				Assert.Equal(EPerioViewFlavor.UpperRight, teeth.PerioView);
			}
			finally
			{
				chart.Close();
			}
		}

		[Fact]
		public void TheGraphicChartsPrintButtonPrintsIt()
		{
			GraphicalChartView chart = GraphicChart(MainWindow(8202));
			// Counted before printing, so exactly one new file proves that one print job ran.
			int before = PrintOutputs().Length;
			try
			{
				Dialogs.Field<Button>(chart, "PrintBtn").PerformClick();
			}
			finally
			{
				chart.Close();
			}
			string[] outputs = PrintOutputs();
			Assert.Equal(before + 1, outputs.Length);
			// Read after the window is closed; the newest file must begin with the report header.
			Assert.StartsWith("PerioExamReports", File.ReadAllText(outputs.Last()));
		}

		/// <summary>Chooses an item of the comparison's compare list, as its close-up does.</summary>
		internal static void Compare(ExamComparisonView comparison, string item)
		{
			Infragistics.Win.UltraWinEditors.UltraComboEditor compare = Dialogs.Field<Infragistics.Win.UltraWinEditors.UltraComboEditor>(comparison, "m_cboCompare");
			// FindStringExact gives the index of the item whose text matches exactly, so the
			// caller must pass the item's full text.
			compare.SelectedIndex = compare.FindStringExact(item);
			// The combo is made the active control before the close-up handler runs, as it would
			// be after a real close-up.
			comparison.ActiveControl = compare;
			Dialogs.Call(comparison, typeof(ExamComparisonView), "m_cboCompare_AfterCloseUp", compare, EventArgs.Empty);
		}

		[Fact]
		public void AnItemChosenInTheCompareListIsShown()
		{
			MainObjects main = MainWindow(8203);
			// Two saved exams are needed before the comparison window can compare them.
			MainWindowTests.SaveTwoExams(main);
			ExamComparisonView comparison = MainWindowTests.CompareAllExams(main);
			try
			{
				Compare(comparison, "Gingival Margin - Graphic");
				// Choosing the graphic item must make the second comparison graph visible.
				Assert.True(Dialogs.Field<ComparisonGraph>(comparison, "comparisonGraph2").Visible);
			}
			finally
			{
				comparison.Close();
			}
		}

		[Fact]
		public void PrintExamPrintsTheDataChartWithTheChartsDisplayOptions()
		{
			MainObjects main = MainWindow(8204);
			int before = PrintOutputs().Length;
			// Checks the first chart in the list and prints it; this is registered before
			// PrintExam, which blocks on the modal dialog.
			DialogTests.WhenOpen<PrintExamView>(view =>
			{
				view.ChartsCLB.SetItemChecked(0, true);
				view.PrintBtn.PerformClick();
				view.Close();
			});
			main.MainCommands.PrintExam();
			string[] outputs = PrintOutputs();
			Assert.Equal(before + 1, outputs.Length);
			// The print file must carry the chart's display option, with furcation data shown as
			// True.
			Assert.Contains("FurcationData: True", File.ReadAllText(outputs.Last()));
		}

		[Fact]
		public void TheGraphicChartsButtonsLieInsideItsWindow()
		{
			GraphicalChartView chart = GraphicChart(MainWindow(8205));
			try
			{
				Panel buttons = Dialogs.Field<Panel>(chart, "ButtonPnl");
				// The button panel must end at the client area's bottom edge and span its full
				// width, and the close button must not run past the panel's right edge.
				Assert.Equal(chart.ClientSize.Height, buttons.Bottom);
				Assert.Equal(chart.ClientSize.Width, buttons.Width);
				Assert.True(Dialogs.Field<Button>(chart, "CloseBtn").Right <= buttons.Width);
			}
			finally
			{
				chart.Close();
			}
		}

		[Fact]
		public void ASavedThemeRecoloursTheGridAndIsBackAfterARestart()
		{
			MainObjects main = MainWindow(8206);
			// The theme-name answer is queued first, because saveThemeButton asks for a name while
			// the preferences view is modal.
			NameTheTheme("Garden 8206");
			DialogTests.WhenOpen<VisualPreferencesView>(view =>
			{
				view.DE_DataBackgroundStartClr.Color = Color.Yellow;
				Dialogs.Field<Button>(view, "saveThemeButton").PerformClick();
				view.AcceptButton.PerformClick();
			});
			main.MainCommands.DisplaySettings();
			// The grid's own preferences must already use the new colour once the dialog closes.
			Assert.Equal(Color.Yellow.ToArgb(), main.MainView.perioGrid1.VisualPreferences.DataEntryPrefs.DE_DataBackgroundStartColor.ToArgb());

			// A fresh PreferencesFacade reloads the stored preferences the way a restart would.
			IDataEntryPreferences restarted = new PreferencesFacade().VisualPreferencesProvider.VisualPreferences.DataEntryPrefs;
			Assert.Equal(Color.Yellow.ToArgb(), restarted.DE_DataBackgroundStartColor.ToArgb());
			// BackgroundStartColor must still hold the default of a new DataEntryPreferences, so
			// saving the theme changed only the colour that was edited.
			Assert.Equal(new DataEntryPreferences().BackgroundStartColor.ToArgb(), restarted.BackgroundStartColor.ToArgb());
		}

		[Fact]
		public void ATemplateIsSavedListedAndKeptAndAnExamWithNotesOpensUnchanged()
		{
			NewPatient(8207);
			DatabaseFacade database = new DatabaseFacade();
			PerioPatient patient = new PerioPatient(database);
			database.SelectInitialPatient(new PatientID(8207), patient);
			patient.CurrentExam.MiscellaneousNotes = "Floss daily";
			// The exam with notes is written before the main window opens, so MainObjects loads a
			// stored exam rather than a new one.
			database.WriteExamToDatabase(patient.CurrentExam);
			MainObjects main = new MainObjects(8207);
			// Opening an exam that has notes must not mark it as changed.
			Assert.False(main.MainBusiness.Patient.CurrentExam.Dirty);

			NameTheTheme("Routine 8207");
			DialogTests.WhenOpen<ExamInfoThemeView>(editor =>
			{
				Dialogs.Field<Button>(editor, "saveThemeButton").PerformClick();
				// The template editor is cancelled after saving, so the template must survive the
				// cancel.
				editor.CancelButton.PerformClick();
			});
			// This button opens the template editor whose handlers are registered above.
			main.MainView.examInfoPane1.SaveOptionsButton();
			Assert.Contains("Routine 8207", Dialogs.Field<ComboBox>(main.MainView.examInfoPane1, "ThemeCbo").Items.Cast<ITheme>().Select(t => t.ThemeName));
			// A newly built ExamInfoPane must list the template too, which shows the template was
			// stored and not only added to the open pane.
			Assert.Contains("Routine 8207", Dialogs.Field<ComboBox>(new ExamInfoPane(), "ThemeCbo").Items.Cast<ITheme>().Select(t => t.ThemeName));
		}

		[Fact]
		public void TeethThatAreNoInternationalNumbersAddNoScriptLine()
		{
			// International numbering is turned on for this check and set back to 0 in finally, so
			// later tests run with the default numbering.
			Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "IntlToothNum", 1);
			try
			{
				MouthNavigationSetupView editor = new MouthNavigationSetupView(new ScriptSetupData(PathManager.GetPathManager(), ScriptManager.GetScriptManager()), "");
				TextBox teeth = Dialogs.Field<TextBox>(editor, "m_Teeth");
				ListView lines = Dialogs.Field<ListView>(editor, "listView1");
				teeth.Text = "1-4";
				Dialogs.Call(editor, typeof(MouthNavigationSetupView), "AddButton_Click", editor, EventArgs.Empty);
				// "1-4" is not a valid range of international tooth numbers, so no script line may
				// be added.
				Assert.Empty(lines.Items);
				teeth.Text = "38-31";
				Dialogs.Call(editor, typeof(MouthNavigationSetupView), "AddButton_Click", editor, EventArgs.Empty);
				// The range "38-31" is expanded into all eight teeth in descending order in the
				// third column of the new line.
				Assert.Equal("38,37,36,35,34,33,32,31", lines.Items[0].SubItems[2].Text);
			}
			finally
			{
				Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "IntlToothNum", 0);
			}
		}

		[Fact]
		public void APathIsAddedAndAScriptOpenedRenamedAndDeleted()
		{
			new PathSetupData().Add(new Rallato.Perio.Trails.Path(new PathName("Forth 8209"), "1,2,3"));
			ToothNavigationSetupView paths = new ToothNavigationSetupView(new PathSetupData(), new ArrayList());
			Dialogs.Field<ComboBox>(paths, "m_Paths").SelectedItem = "Forth 8209";
			Dialogs.Field<TextBox>(paths, "m_Name").Text = "Back 8209";
			// Saving under a new name keeps the old path, so both "Forth 8209" and "Back 8209"
			// must be listed afterwards.
			Dialogs.Call(paths, typeof(ToothNavigationSetupView), "SavePath");
			Assert.Contains("Forth 8209", new PathSetupData().Paths.Cast<string>());
			Assert.Contains("Back 8209", new PathSetupData().Paths.Cast<string>());

			ArrayList lines = new ArrayList { new PathSideToothList(ToothSide.Facial, new PathName("P1"), new ToothListString("1-8")) };
			// Creates the script "Check 8209" from an empty old name, with the GM recalculation
			// and one facial path line for teeth 1-8.
			new ScriptSetupData(PathManager.GetPathManager(), ScriptManager.GetScriptManager()).Update(new ScriptName(""), new ScriptName("Check 8209"), RecalculationType.GM, lines, false);
			MainObjects main = MainWindow(8209);
			int calculation = -1;
			bool renamedListed = false;
			// Handles the script editor that the Open button of the entry settings opens. It
			// records the calculation index and renames the script before accepting.
			DialogTests.WhenOpen<MouthNavigationSetupView>(editor =>
			{
				calculation = Dialogs.Field<ComboBox>(editor, "m_cboCalculation").SelectedIndex;
				Dialogs.Field<TextBox>(editor, "m_NameTextBox").Text = "Check 8209 renamed";
				editor.AcceptButton.PerformClick();
			});
			Dialogs.Answer(f => f.Text == "Entry Settings", settings =>
			{
				// The entry-settings form is expected to hold exactly one combo box, the script
				// list, and Single throws otherwise.
				ComboBox scripts = settings.Controls.OfType<ComboBox>().Single();
				scripts.SelectedItem = "Check 8209";
				settings.Controls.OfType<Button>().First(b => b.Text == "&Open...").PerformClick();
				// After the editor closes, the renamed script must be selected and the old name
				// gone from the list.
				renamedListed = (string)scripts.SelectedItem == "Check 8209 renamed" && !scripts.Items.Contains("Check 8209");
				settings.Controls.OfType<Button>().First(b => b.Text == "&Delete").PerformClick();
				((Button)settings.AcceptButton).PerformClick();
			});
			// The handlers above were all registered before this blocking call; they run in the
			// order in which the forms appear.
			main.MainCommands.EntrySettings(new ScriptName("Pelnero Default Script"));
			// Index 2 of the calculation combo is what the editor shows for the GM recalculation
			// stored above.
			Assert.Equal(2, calculation);
			Assert.True(renamedListed);
			// Delete removed the renamed script, so the script manager no longer lists it.
			Assert.DoesNotContain("Check 8209 renamed", ScriptManager.GetScriptManager().CurrentScripts().Cast<string>());
		}
	}
}
