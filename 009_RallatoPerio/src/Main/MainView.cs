/*
 * Builds Perio's main window and wires it to the program's objects in a fixed order.
 * InjectTopLevel and InjectPreferences come first, then DoInjections (grid, exam pane, menus,
 * command events), then InjectSummaryPaneDataSource (summary, scripts, first exam). Menu items
 * call the MainCommands methods, and the script combo drives the navigator's current script.
 * InvalidateAll refreshes title, grid, exam pane, business listeners and summary from the current
 * patient. Closing asks the commands' Exit unless HardCloseMainView set the flag that skips it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Rallato.Controls.ClinicalNotes;
using Rallato.Perio.Business;
using Rallato.Perio.Common;
using Rallato.Perio.DataGrid;
using Rallato.Perio.DataNavigator;
using Rallato.Perio.PerioClasses;
using Rallato.Perio.Preferences;
using Rallato.Perio.SummaryPane;
using Rallato.Perio.Trails;

namespace Rallato.Perio.Main
{
	/// <summary>
	/// Perio's main window: menus for the commands, the script list, and three panes (data entry,
	/// exam information, summary), with the clinical notes in a pane below.
	/// </summary>
	public class MainView : Form, IMainView
	{
		/// <summary>
		/// Public so other code can reach the grid, exam pane, notes and dock manager directly.
		/// </summary>
		public PerioGrid perioGrid1 = new PerioGrid();
		public ExamInfoPane examInfoPane1 = new ExamInfoPane();
		public ClinicalNotesControl clinicalNotesControl1 = new ClinicalNotesControl();
		public UltraDockManager ultraDockManager1 = new UltraDockManager();
		private readonly MainNavigator _navigator = new MainNavigator();
		private readonly TabControl _panes = new TabControl();
		private readonly TabPage _dataEntryPage = new TabPage("Data Entry");
		private readonly TabPage _examInfoPage = new TabPage("Exam Information");
		private readonly TabPage _summaryPage = new TabPage("Summary");
		private readonly TextBox _summary = new TextBox();
		private readonly ComboBox _scripts = new ComboBox();
		private readonly MenuStrip _menu = new MenuStrip();
		/// <summary>
		/// Stays null until InjectTopLevel; the guards in ChooseScript and OnFormClosing cover
		/// calls made before that.
		/// </summary>
		private ITopLevel _topLevel;
		private PreferencesFacade _preferences;
		private SummaryPaneData _summaryData;
		/// <summary>
		/// Set only by HardCloseMainView; it makes OnFormClosing close without asking the commands.
		/// </summary>
		private bool _hardClose;

		public MainView()
		{
			Text = "Pelnero Perio Chart";
			ClientSize = new Size(1000, 700);
			StartPosition = FormStartPosition.CenterScreen;
			KeyPreview = false;
			perioGrid1.Dock = DockStyle.Fill;
			examInfoPane1.Dock = DockStyle.Fill;
			examInfoPane1.AutoScroll = true;
			_summary.Dock = DockStyle.Fill;
			_summary.Multiline = true;
			_summary.ReadOnly = true;
			_dataEntryPage.Controls.Add(perioGrid1);
			_examInfoPage.Controls.Add(examInfoPane1);
			_summaryPage.Controls.Add(_summary);
			_panes.TabPages.AddRange(new TabPage[] { _dataEntryPage, _examInfoPage, _summaryPage });
			_panes.Dock = DockStyle.Fill;
			// Switching to any tab refreshes the summary text.
			_panes.SelectedIndexChanged += delegate { ShowSummary(); };
			clinicalNotesControl1.Dock = DockStyle.Bottom;
			clinicalNotesControl1.Height = 120;
			ultraDockManager1.Add("ClinicalNotesPane", clinicalNotesControl1);
			_scripts.DropDownStyle = ComboBoxStyle.DropDownList;
			_scripts.Dock = DockStyle.Top;
			// SelectionChangeCommitted fires only on a user's choice, not when SelectedIndex is
			// set in code. So LoadScripts and SelectScriptComboMove do not choose a script by
			// themselves.
			_scripts.SelectionChangeCommitted += delegate { ChooseScript(); };
			// Docked controls are laid out from the last added to the first. The menu takes the
			// top edge, the script list sits under it, the notes take the bottom, and the tab
			// pages fill what remains.
			Controls.Add(_panes);
			Controls.Add(clinicalNotesControl1);
			Controls.Add(_scripts);
			Controls.Add(_menu);
			MainMenuStrip = _menu;
		}

		public MainNavigator MainNavigator
		{
			get { return _navigator; }
		}

		/// <summary>The program's objects, as the navigator reaches them.</summary>
		public ITopLevel TopLevel
		{
			get { return _topLevel; }
		}

		public void InjectTopLevel(ITopLevel topLevel)
		{
			_topLevel = topLevel;
		}

		public void InjectPreferences(PreferencesFacade preferences)
		{
			_preferences = preferences;
		}

		/// <summary>Wires the panes and menus once every object of the program exists.</summary>
		public void DoInjections()
		{
			perioGrid1.InjectNavigator(_navigator);
			perioGrid1.VisualPreferences = _preferences.VisualPreferencesProvider.VisualPreferences;
			// Keeps the grid's visual preferences in step with later changes, not only the values
			// read just above.
			_preferences.VisualPreferencesProvider.VisualPreferenceChanged += delegate
			{
				perioGrid1.VisualPreferences = _preferences.VisualPreferencesProvider.VisualPreferences;
			};
			examInfoPane1.InjectNavigator(_navigator);
			BuildMenus();
			MainCommands commands = (MainCommands)_topLevel.Commands;
			// Exam or button status changes redraw the whole window.
			commands.examStatusChangeEvent += delegate { InvalidateAll(); };
			commands.buttonStatusChangeEvent += delegate { InvalidateAll(); };
		}

		/// <summary>
		/// Needs the top level injected first. After hooking the summary and the exam pane, it
		/// fills and commits the script list, hands the current exam's Skip to the navigator, and
		/// starts at the script's beginning.
		/// </summary>
		public void InjectSummaryPaneDataSource(SummaryPaneData data)
		{
			_summaryData = data;
			_summaryData.DataChanged += ShowSummary;
			examInfoPane1.InjectExamData(_topLevel.Business.ExamInfoData);
			LoadScripts();
			// Called explicitly because setting SelectedIndex in LoadScripts does not raise
			// SelectionChangeCommitted.
			ChooseScript();
			_navigator.InjectSkip(_topLevel.Business.Patient.CurrentExam.Skip);
			_navigator.GoToScriptBegin();
			InvalidateAll();
		}

		private void LoadScripts()
		{
			_scripts.Items.Clear();
			foreach (string name in ScriptManager.GetScriptManager().CurrentScripts())
				_scripts.Items.Add(name);
			// Selects the first script, or none (-1) when the list is empty.
			_scripts.SelectedIndex = _scripts.Items.Count > 0 ? 0 : -1;
		}

		private void ChooseScript()
		{
			if (_scripts.SelectedItem != null)
				_navigator.ChooseScript(new ScriptName(_scripts.SelectedItem.ToString()));
			// The navigator moves to the script's start only once a patient with a current exam
			// exists; earlier calls only record the choice.
			if (_topLevel != null && _topLevel.Business.Patient != null && _topLevel.Business.Patient.CurrentExam != null)
				_navigator.GoToScriptBegin();
		}

		private void ShowSummary()
		{
			// The summary breaks lines with "\n", which a multiline TextBox does not show as line
			// breaks, so each one becomes Environment.NewLine.
			if (_summaryData != null)
				_summary.Text = _summaryData.Summary.Replace("\n", Environment.NewLine);
		}

		private ToolStripMenuItem Item(string text, EventHandler click)
		{
			return new ToolStripMenuItem(text, null, click);
		}

		private void BuildMenus()
		{
			// Every menu item closes over this commands object; Exit goes through Close and so
			// through OnFormClosing.
			MainCommands commands = (MainCommands)_topLevel.Commands;
			ToolStripMenuItem file = new ToolStripMenuItem("&File");
			file.DropDownItems.AddRange(new ToolStripItem[] {
				Item("Select &Patient...", delegate { commands.SelectPatient(); }),
				Item("&New Exam...", delegate { commands.NewExam(); }),
				Item("&Open Exam...", delegate { commands.OpenExam(); }),
				Item("&Delete Exam...", delegate { commands.DeleteExam(); }),
				Item("&Save Exam", delegate { commands.SaveExam(); }),
				Item("&Refresh", delegate { commands.Refresh(); }),
				Item("Change Exam &Date...", delegate { commands.ChangeExamDate(); }),
				Item("Select Pro&vider...", delegate { commands.SelectProvider(); }),
				Item("&Print Exam...", delegate { commands.PrintExam(); }),
				Item("Print Op&tions...", delegate { commands.PrinterSetup(); }),
				Item("E&xit", delegate { Close(); }) });
			ToolStripMenuItem view = new ToolStripMenuItem("&View");
			view.DropDownItems.AddRange(new ToolStripItem[] {
				Item("&Graphic Chart", delegate { commands.GraphicChart(); }),
				Item("Exam &Comparison...", delegate { commands.ExamComparison(); }),
				Item("&Display Settings...", delegate { commands.DisplaySettings(); }) });
			ToolStripMenuItem tools = new ToolStripMenuItem("&Tools");
			tools.DropDownItems.AddRange(new ToolStripItem[] {
				Item("&Entry Settings...", delegate { commands.EntrySettings(new ScriptName(_scripts.Text)); LoadScripts(); }),
				Item("Patient &Picture", delegate { commands.PatPicture(Handle); }),
				Item("&Medical Alerts", delegate { commands.MedAlerts(Handle); }),
				Item("Patient &Alerts", delegate { commands.PatAlerts(Handle); }),
				Item("Patient &Referral", delegate { commands.PatientReferral(Handle); }),
				Item("More &Info", delegate { commands.MoreInfo(Handle); }) });
			ToolStripMenuItem help = new ToolStripMenuItem("&Help");
			help.DropDownItems.AddRange(new ToolStripItem[] {
				Item("&Contents", delegate { commands.HelpContents(Handle, this); }),
				Item("&Using Help", delegate { commands.UsingHelp(Handle, this); }),
				Item("&Dental Terms", delegate { commands.DentalTermsHelp(Handle, this); }),
				Item("&About Pelnero", delegate { commands.AboutPelnero(Handle, this); }) });
			_menu.Items.AddRange(new ToolStripItem[] { file, view, tools, help });
		}

		/// <summary>
		/// Unless this is a hard close, Exit on the commands decides: false cancels the close.
		/// Before InjectTopLevel the window closes without asking.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!_hardClose && _topLevel != null && !((MainCommands)_topLevel.Commands).Exit())
				e.Cancel = true;
			base.OnFormClosing(e);
		}

		/// <summary>Closes the window without asking to save.</summary>
		public void HardCloseMainView()
		{
			// Must be set before Close, because OnFormClosing reads it during that call.
			_hardClose = true;
			Close();
		}

		public bool IsExamInformationPaneSelected { get { return _panes.SelectedTab == _examInfoPage; } }
		public bool IsSummaryPaneSelected { get { return _panes.SelectedTab == _summaryPage; } }

		public bool PerioPanelVisible
		{
			get { return _panes.Visible; }
			set { _panes.Visible = value; }
		}

		/// <summary>
		/// Also moves keyboard focus into the grid.
		/// </summary>
		public void SelectDataEntryPane() { _panes.SelectedTab = _dataEntryPage; perioGrid1.Focus(); }
		public void SelectExamInformationPane() { _panes.SelectedTab = _examInfoPage; }
		public void SelectSummaryPane() { _panes.SelectedTab = _summaryPage; }

		public void DoSelectScriptDropDown() { _scripts.DroppedDown = true; }

		public void DoSelectScriptCloseUp()
		{
			_scripts.DroppedDown = false;
			ChooseScript();
		}

		public bool SelectScriptComboMove(int count)
		{
			// Clamps the move to the list. With 3 scripts and index 2, a count of +1 stays at 2
			// and returns false; from index 0, a count of -5 gives 0. The new script takes effect
			// only when ChooseScript runs.
			int index = Math.Max(0, Math.Min(_scripts.Items.Count - 1, _scripts.SelectedIndex + count));
			if (index == _scripts.SelectedIndex)
				return false;
			_scripts.SelectedIndex = index;
			return true;
		}

		public void SelectScriptTop() { if (_scripts.Items.Count > 0) _scripts.SelectedIndex = 0; }
		/// <summary>
		/// On an empty list this sets -1, which leaves nothing selected.
		/// </summary>
		public void SelectScriptBottom() { _scripts.SelectedIndex = _scripts.Items.Count - 1; }

		/// <summary>Closes any open menu.</summary>
		public void HidePopUpInfragisticsMenu()
		{
			// Hides the drop-down of each top-level menu item.
			foreach (ToolStripItem item in _menu.Items)
				if (item is ToolStripMenuItem)
					((ToolStripMenuItem)item).HideDropDown();
		}

		/// <summary>
		/// Needs a patient with a current exam. It sets the title, e.g. "Pelnero Perio Chart -
		/// &lt;name&gt; - &lt;short date&gt;", then shows the exam beside the previous one shown,
		/// raises the exam pane's events, tells the business layer, refreshes the summary and
		/// repaints every child control.
		/// </summary>
		public void InvalidateAll()
		{
			IPatient patient = _topLevel.Business.Patient;
			Text = "Pelnero Perio Chart - " + patient.Name.Name_FML + " - " + patient.CurrentExam.DateOfExam.ToShortDateString();
			perioGrid1.ShowExam(patient.CurrentExam, patient.Exams.PreviousExamShown);
			((Rallato.Perio.Facades.ExamInfoData)_topLevel.Business.ExamInfoData).OnCurrentExamChanged();
			_topLevel.Business.OnExamDataChanged();
			ShowSummary();
			Invalidate(true);
		}

		public void LaunchMoreInfo()
		{
			RallatoMessageBoxShow("More information on " + _topLevel.Business.Patient.Name.Name_FML + " is kept in the Family File.");
		}

		private static void RallatoMessageBoxShow(string text)
		{
			Rallato.Controls.RallatoMessageBox.Show(text, "Pelnero Perio Chart");
		}

		/// <summary>Starts another Pelnero program (such as PatPict.exe) from the program's folder.</summary>
		public void LaunchPelneroFlagExit(string exitEvent, string program, string arguments)
		{
			Rallato.Shared.Legacy.RallatoLauncherFuncs.LaunchPelneroApp(program, arguments);
		}

		/// <summary>
		/// Each alert or referral reset redraws the whole window through InvalidateAll.
		/// </summary>
		public void ResetMedicalAlertIcons(Rallato.POAssist.Patient patient) { InvalidateAll(); }
		public void ResetPatientAlertIcons(Rallato.POAssist.Patient patient) { InvalidateAll(); }
		public void ResetReferralIcons(Rallato.POAssist.Patient patient) { InvalidateAll(); }
	}
}
