/*
 * Splits the new-exam date picker into a form with a calendar and a provider box, a voice handler
 * that registers spoken commands, and a navigator between them. Spoken commands flow from the
 * voice handler to the navigator to the form. The form events Load, Activated, Deactivate and
 * Closed flow back from the form through the navigator to the voice handler, which re-sends its
 * command list with a state code. The form uses the shared INewExamData object to bold existing
 * exam dates and to refuse clashing dates on OK. Form and navigator must be injected into each
 * other before the form is shown, because Load calls the navigator at once.
 */
using System;
using BRIVINO.Interfaces;
using BRIVINO.Interfaces.Voice;

using System.Windows.Forms;
using Rallato.Controls;
using Rallato.Perio.Common;

namespace Rallato.Perio.NewExam
{
	#region NewExamNavigator class
	/// <summary>
	/// Summary description for NewExamController.
	/// </summary>
	public class NewExamNavigator
	{
		/// <summary>
		/// Set by InjectView. Every method apart from Close, Activate and Deactivate uses it, so it
		/// must be set before any command arrives.
		/// </summary>
		private NewExamView		_view;
		/// <summary>
		/// Stays null when no voice provider was supplied. Close, Activate and Deactivate check for
		/// that and then do nothing.
		/// </summary>
		private NewExamVoice	_voice;

		public NewExamNavigator()
		{
		}

		public void InjectView(NewExamView view)
		{
			_view = view;
		}

		public void InjectVoice(NewExamVoice voice)
		{
			_voice = voice;
		}

		public void Close()
		{
			if(_voice != null)
				_voice.SendClosedOptions();
		}

		public void Activate()
		{
			if(_voice != null)
				_voice.SendCurOptions();

		}

		public void Deactivate()
		{
			if(_voice != null)
				_voice.SendInactiveOptions();
		}

		public void SelectProvider()
		{
			_view.ClickProviderButton();
		}

		/// <summary>
		/// Has no null check on _voice, so it relies on a voice handler having been injected. The
		/// handle passed on is IntPtr.Zero once the form has been disposed.
		/// </summary>
		public void BringToTop()
		{
			_voice.ActivateWin(_view.ViewHandle);
		}

		public void SelectDateOnCalendar(DateTime date)
		{
			_view.SelectDate(date);
		}

		public void CalendarDateSelectRelative(Double nDays, int nMonths, int nYears)
		{
			_view.SelectRelativeDate(nDays, nMonths, nYears);
		}

		public void PressOKButton()
		{
			_view.PressOKButton();
		}

		public void PressCancelButton()
		{
			_view.PressCancelButton();
		}

	}
	#endregion

	#region NewExamView class
	/// <summary>
	/// Summary description for NewExamView.
	/// </summary>
	public class NewExamView : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private INewExamData			_data;
		private NewExamNavigator		_navigator;
		public	System.Windows.Forms.MonthCalendar CalendarControl;
		public	System.Windows.Forms.Button OKButton;
		public	System.Windows.Forms.Button CancelBtn;
		public	System.Windows.Forms.TextBox ProviderShortNameTextBox;
		public	System.Windows.Forms.Button ProviderBtn;
		public	System.Windows.Forms.Label ProviderLabel;

		public NewExamView()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Preselects today, so pressing OK without touching the calendar creates the exam for
			// today.
			CalendarControl.SetDate(DateTime.Today);
		}

		/// <summary>
		/// Bolds each existing exam date, then shows the provider id. DentalProviderId must be
		/// non-null here, which NewExamDialog checks beforehand.
		/// </summary>
		public void InjectNewExamData(INewExamData data)
		{
			_data = data;
			foreach (DateTime date in _data.ExistingExamDates)
			{
				CalendarControl.AddBoldedDate(date);
			}
			this.ProviderShortNameTextBox.Text = _data.DentalProviderId.Id;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.CalendarControl = new System.Windows.Forms.MonthCalendar();
			this.OKButton = new System.Windows.Forms.Button();
			this.CancelBtn = new System.Windows.Forms.Button();
			this.ProviderLabel = new System.Windows.Forms.Label();
			this.ProviderShortNameTextBox = new System.Windows.Forms.TextBox();
			this.ProviderBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// CalendarControl
			// 
			this.CalendarControl.Location = new System.Drawing.Point(13, 13);
			this.CalendarControl.MaxSelectionCount = 1;
			this.CalendarControl.Name = "CalendarControl";
			this.CalendarControl.TabIndex = 0;
			// 
			// OKButton
			// 
			this.OKButton.Location = new System.Drawing.Point(22, 207);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.TabIndex = 1;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OkButton_Clicked);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(103, 207);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex = 2;
			this.CancelBtn.Text = "Cancel";
			this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Clicked);
			// 
			// ProviderLabel
			// 
			this.ProviderLabel.AutoSize = true;
			this.ProviderLabel.Location = new System.Drawing.Point(12, 177);
			this.ProviderLabel.Name = "ProviderLabel";
			this.ProviderLabel.Size = new System.Drawing.Size(49, 13);
			this.ProviderLabel.TabIndex = 3;
			this.ProviderLabel.Text = "&Provider:";
			// 
			// ProviderShortNameTextBox
			// 
			this.ProviderShortNameTextBox.Location = new System.Drawing.Point(72, 176);
			this.ProviderShortNameTextBox.Name = "ProviderShortNameTextBox";
			this.ProviderShortNameTextBox.ReadOnly = true;
			this.ProviderShortNameTextBox.Size = new System.Drawing.Size(64, 20);
			this.ProviderShortNameTextBox.TabIndex = 4;
			this.ProviderShortNameTextBox.Text = "WWWW";
			// 
			// ProviderBtn
			// 
			this.ProviderBtn.Location = new System.Drawing.Point(144, 176);
			this.ProviderBtn.Name = "ProviderBtn";
			this.ProviderBtn.Size = new System.Drawing.Size(32, 23);
			this.ProviderBtn.TabIndex = 5;
			this.ProviderBtn.Text = ">...";
			this.ProviderBtn.Click += new System.EventHandler(this.ProviderButtonClicked);
			// 
			// NewExamView
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(204, 242);
			this.ControlBox = false;
			this.Controls.Add(this.ProviderBtn);
			this.Controls.Add(this.ProviderShortNameTextBox);
			this.Controls.Add(this.ProviderLabel);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CalendarControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewExamView";
			this.ShowInTaskbar = false;
			this.Text = "New Exam";
			this.Deactivate += new System.EventHandler(this.NewExamView_Deactivate);
			this.Closed += new System.EventHandler(this.NewExamView_Closed);
			this.Activated += new System.EventHandler(this.NewExamView_Activated);
			this.Load += new System.EventHandler(this.NewExamView_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Runs whichever button closed the form, so the voice handler withdraws its commands on
		/// every exit path.
		/// </summary>
		private void NewExamView_Closed(object sender, System.EventArgs e)
		{
			_navigator.Close();
		}

		/// <summary>
		/// Load and Activated both send the current command list, so the list is sent again each
		/// time the form regains focus.
		/// </summary>
		private void NewExamView_Load(object sender, System.EventArgs e)
		{
			_navigator.Activate();
		}

		private void NewExamView_Activated(object sender, System.EventArgs e)
		{
			_navigator.Activate();
		}

		private void NewExamView_Deactivate(object sender, System.EventArgs e)
		{
			_navigator.Deactivate();
		}

		/// <summary>
		/// Throws when given the navigator it already holds, including null before any navigator is
		/// set. A different navigator replaces the old one.
		/// </summary>
		public void InjectNavigator(NewExamNavigator navigator)
		{
			if(_navigator == navigator)
				throw new System.ComponentModel.InvalidEnumArgumentException("INewExamDataNavigator parameter already sent with previous inject");
			_navigator = navigator;
		}

		/// <summary>
		/// Refuses the date only when an exam already exists on it and that exam is not the current
		/// unsaved one. In that case a warning appears and the form stays open. Otherwise the form
		/// returns OK, which NewExamDialog.ShowDialog turns into the chosen date.
		/// </summary>
		private void OkButton_Clicked(object sender, System.EventArgs e)
		{
			// Check to see whether or not the exam is already on the date the user has selected.
			if(_data.DoesDateExist(CalendarControl.SelectionStart) &&
				!_data.IsSelectedExamCurrentExamAndNotSaved(CalendarControl.SelectionStart))
			{
				RallatoMessageBox.Show("There is already an exam for the selected date. Please open the existing exam or select another date in which to create this exam.",
					"Pelnero Perio Chart", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
			else // If it doesn't, then we are go for launch..
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}

		private void CancelBtn_Clicked(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// Lets the data object pick and load a provider, then refreshes the read-only box from the
		/// resulting provider id.
		/// </summary>
		public void ProviderButtonClicked(object sender, System.EventArgs e)
		{
			_data.SelectAndLoadProvider();
			ProviderShortNameTextBox.Text = _data.DentalProviderId.Id;
		}

		#region Navigator functions
		/// <summary>
		/// The navigator entry points reuse the click handlers with a null sender and null args, so
		/// spoken and clicked actions pass through the same checks.
		/// </summary>
		public void PressOKButton()
		{
			OkButton_Clicked(null,null);
		}

		public void PressCancelButton()
		{
			CancelBtn_Clicked(null,null);
		}

		/// <summary>
		/// Returns IntPtr.Zero instead of reading Handle once the form is disposed.
		/// </summary>
		public IntPtr ViewHandle
		{
			get
			{
				if(IsDisposed == true)
					return IntPtr.Zero;
				else
					return Handle;
			}
		}

		/// <summary>
		/// Also sets DateWasSelected, which SelectRelativeDate does not.
		/// </summary>
		public void SelectDate(DateTime date)
		{
			CalendarControl.SelectionStart = date;
			_data.DateWasSelected = true;
		}

		/// <summary>
		/// Applies days, then months, then years, each step starting from the result of the one
		/// before. AddMonths clamps to the last valid day, so the 31st moved one month into a
		/// 30-day month lands on the 30th.
		/// </summary>
		public void SelectRelativeDate(Double nDays, int nMonths, int nYears)
		{
			CalendarControl.SelectionStart = CalendarControl.SelectionStart.AddDays(nDays);
			CalendarControl.SelectionStart = CalendarControl.SelectionStart.AddMonths(nMonths);
			CalendarControl.SelectionStart = CalendarControl.SelectionStart.AddYears(nYears);
		}

		public void SelectProvider()
		{
			ProviderButtonClicked(null,null);
		}

		public void ClickProviderButton()
		{
			ProviderButtonClicked(null,null);
		}

		public DateTime GetSelectedDate()
		{
			return CalendarControl.SelectionStart;
		}
		#endregion
	}
	#endregion

	#region NewExamVoice class
	/// <summary>
	/// Summary description for NewExamVoice.
	/// </summary>
	public class NewExamVoice : IReceiveFromVoice
	{
		private IVoiceProvider	_voiceSender;
		private NewExamNavigator _navigator;

		private CommandList _CmdLst = new CommandList();

		/// <summary>
		/// Each Command pairs a vocabulary id and phrase with the name of a Voice_ method below.
		/// The last six reuse the day, week and month handlers, so the arrow and page words move
		/// the calendar the same way.
		/// </summary>
		public NewExamVoice()
		{
			_CmdLst.Add(new Command(new VocabItem(100, "OK"), "Voice_OK"));
			_CmdLst.Add(new Command(new VocabItem(101, "Cancel"), "Voice_Cancel"));
			_CmdLst.Add(new Command(new VocabItem(102, "Provider"), "Voice_Provider"));

			_CmdLst.Add(new Command(new VocabItem(1102, "Today"), "Voice_Today"));
			_CmdLst.Add(new Command(new VocabItem(1103, "Yesterday"), "Voice_Yesterday"));
			_CmdLst.Add(new Command(new VocabItem(1104, "Tomorrow"), "Voice_Tomorrow"));

			_CmdLst.Add(new Command(new VocabItem(1105, "Next Day"), "Voice_NextDay"));
			_CmdLst.Add(new Command(new VocabItem(1106, "Previous Day"), "Voice_PreviousDay"));

			_CmdLst.Add(new Command(new VocabItem(1107, "Next Week"), "Voice_NextWeek"));
			_CmdLst.Add(new Command(new VocabItem(1108, "Previous Week"), "Voice_PreviousWeek"));

			_CmdLst.Add(new Command(new VocabItem(1109, "Next Month"), "Voice_NextMonth"));
			_CmdLst.Add(new Command(new VocabItem(1110, "Previous Month"), "Voice_PreviousMonth"));

			_CmdLst.Add(new Command(new VocabItem(1111, "Next Year"), "Voice_NextYear"));
			_CmdLst.Add(new Command(new VocabItem(1112, "Previous Year"), "Voice_PreviousYear"));

			_CmdLst.Add(new Command(new VocabItem(1113, "Up"), "Voice_PreviousWeek", "Previous Week"));
			_CmdLst.Add(new Command(new VocabItem(1114, "Down"), "Voice_NextWeek", "Next Week"));
			_CmdLst.Add(new Command(new VocabItem(1115, "Left"), "Voice_PreviousDay", "Previous Day"));
			_CmdLst.Add(new Command(new VocabItem(1116, "Right"), "Voice_NextDay", "Next Day"));
			_CmdLst.Add(new Command(new VocabItem(1117, "Page Up"), "Voice_PreviousMonth", "Previous Month"));
			_CmdLst.Add(new Command(new VocabItem(1118, "Page Down"), "Voice_NextMonth", "Next Month"));
		}

		public void InjectVoiceSend(IVoiceProvider voiceSender)
		{
			_voiceSender = voiceSender;
		}

		public void SendCurOptions()
		{
			_voiceSender.Voice.SendCommand("New Exam", this, "NewExam", 3, _CmdLst);
		}

		public void SendInactiveOptions()
		{
			_voiceSender.Voice.SendCommand("New Exam", this, "NewExam", 8, _CmdLst);
		}

		public void SendClosedOptions()
		{
			// Passes null instead of the command list, unlike the two methods above; the navigator
			// calls this when the form closes.
			_voiceSender.Voice.SendCommand("New Exam", this, "NewExam", 8, null);
		}

		public void InjectNavigator(NewExamNavigator navigator)
		{
			_navigator = navigator;
		}

		public void ReceiveCommand(System.String Context, long RetCode, System.String RecognizedText)
		{
			// Return code 3 re-sends the current command list and 7 brings the form forward
			// through the navigator. All other codes are ignored.
			switch (RetCode)
			{
				case 3:
				{
					SendCurOptions();
					break;
				}
				case 7:
				{
					_navigator.BringToTop();
					break;
				}
				default:
					break;
			}
		}

		public System.Boolean ActivateWin(System.IntPtr HWnd)
		{
			return _voiceSender.ActivateWindow(HWnd);
		}

		/// <summary>
		/// OK and Provider return false, while every other handler here returns true. OK may leave
		/// the form open when the date is refused.
		/// </summary>
		public bool Voice_OK(Command vri, string Context, string RecogTxt)
		{
			_navigator.PressOKButton();
			return false;
		}

		public bool Voice_Cancel(Command vri, string Context, string RecogTxt)
		{
			_navigator.PressCancelButton();
			return true;
		}

		public bool Voice_Provider(Command vri, string Context, string RecogTxt)
		{
			_navigator.SelectProvider();
			return false;
		}

		/// <summary>
		/// Today, Yesterday and Tomorrow pick absolute dates from the system clock through
		/// SelectDate, so they also mark a date as selected.
		/// </summary>
		public bool Voice_Today(Command vri, string Context, string RecogTxt)
		{
			DateTime date = DateTime.Today;
			_navigator.SelectDateOnCalendar(date);
			return true;
		}

		public bool Voice_Yesterday(Command vri, string Context, string RecogTxt)
		{
			DateTime date = DateTime.Today.AddDays(-1);
			_navigator.SelectDateOnCalendar(date);
			return true;
		}

		public bool Voice_Tomorrow(Command vri, string Context, string RecogTxt)
		{
			DateTime date = DateTime.Today.AddDays(1);
			_navigator.SelectDateOnCalendar(date);
			return true;
		}

		/// <summary>
		/// Relative moves start from the calendar's current selection. A week is moved as 7 days,
		/// so Next Week from a Monday lands on the next Monday.
		/// </summary>
		public bool Voice_NextDay(Command vri, string Context, string RecogTxt)
		{
			Double nDays = 1;
			_navigator.CalendarDateSelectRelative(nDays, 0, 0);
			return true;
		}

		public bool Voice_PreviousDay(Command vri, string Context, string RecogTxt)
		{
			Double nDays = -1;
			_navigator.CalendarDateSelectRelative(nDays, 0, 0);
			return true;
		}

		public bool Voice_NextWeek(Command vri, string Context, string RecogTxt)
		{
			Double nDays = 7;
			_navigator.CalendarDateSelectRelative(nDays, 0, 0);
			return true;
		}

		public bool Voice_PreviousWeek(Command vri, string Context, string RecogTxt)
		{
			Double nDays = -7;
			_navigator.CalendarDateSelectRelative(nDays, 0, 0);
			return true;
		}

		public bool Voice_NextMonth(Command vri, string Context, string RecogTxt)
		{
			int nMonths = 1;
			_navigator.CalendarDateSelectRelative(0, nMonths, 0);
			return true;
		}

		public bool Voice_PreviousMonth(Command vri, string Context, string RecogTxt)
		{
			int nMonths = -1;
			_navigator.CalendarDateSelectRelative(0, nMonths, 0);
			return true;
		}

		public bool Voice_NextYear(Command vri, string Context, string RecogTxt)
		{
			int nYears = 1;
			_navigator.CalendarDateSelectRelative(0, 0, nYears);
			return true;
		}

		public bool Voice_PreviousYear(Command vri, string Context, string RecogTxt)
		{
			int nYears = -1;
			_navigator.CalendarDateSelectRelative(0, 0, nYears);
			return true;
		}
	}
	#endregion
}
