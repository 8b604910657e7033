/*
 * Implements a modal calendar dialog that moves an exam to a new date, with optional voice
 * control. ChangeExamDateDialog wires the pieces together: a data facade built from the exams, the
 * ChangeExamDateView form, a ChangeExamDateNavigator, and a ChangeExamDateVoice when a voice
 * provider is given. Voice commands pass through the navigator to the view, and the view's
 * activate, deactivate and close events pass back through the navigator to the voice handler. When
 * OK is pressed, the view checks the chosen date against the old date and the bolded existing-exam
 * dates, then writes NewDate and asks the data object to change the exam only if the date actually
 * differs. In test mode, message boxes are replaced by entries in a message list and a preset
 * Yes/No answer.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

using Rallato.XMLEngine;
using Rallato.Perio.Common;

namespace Rallato.Perio.ChangeExamDate
{
	public class ChangeExamDateDialog
	{
		private IChangeExamDateData _data;
		private ChangeExamDateView view;
		private ChangeExamDateNavigator _navigator;
		/// <summary>
		/// After Show in test mode, this refers to the same ArrayList as the view's testMessages,
		/// so later messages added by the view also appear here.
		/// </summary>
		private ArrayList testResults = new ArrayList();

		public ChangeExamDateDialog(IExams exams, BRIVINO.Interfaces.Voice.IVoiceProvider _voiceProvider)
		{
			_data = new Rallato.Perio.Facades.ChangeExamDateData(exams);
			view = new ChangeExamDateView();
			// Data is injected before the navigator because InjectChangeExamDateData bolds the
			// existing exam dates and moves the calendar to OldDate, and the OK handler later
			// relies on both.
			view.InjectChangeExamDateData(_data);
			
			_navigator = new ChangeExamDateNavigator();
			view.InjectNavigator(_navigator);
			_navigator.InjectView(view);

			// The voice handler is optional; every navigator call that reaches it checks _voice
			// for null first, so the dialog also works without voice.
			if (_voiceProvider != null)
			{
				ChangeExamDateVoice voice = new ChangeExamDateVoice ();
				voice.InjectVoiceSend(_voiceProvider);
				voice.InjectNavigator(_navigator);
				_navigator.InjectVoice(voice);
			}
		}

		/// <summary>
		/// Normally we just need to test back to the control dialog or data object
		/// This function will go directly to the view in case we need to verify view 
		/// functionality
		/// </summary>
		public void Show()
		{
			// Outside test mode this does nothing. Interactive use goes through ShowDialog
			// instead.
			if (TestMode)
			{
				view.Show();
				testResults = view.testMessages;
			}
		}

		public void ShowDialog()
		{
			view.ShowDialog();
		}

		public IChangeExamDateData Data
		{
            get { return _data; }
			// Setting this replaces only this reference; the view keeps the data object that was
			// injected in the constructor.
			set { _data = value; }
		}

		public bool TestMode
		{
			get { return view.TestMode; }
			set { view.TestMode = value; }
		}

		public bool MessageBoxButtonClick
		{
			// In test mode, true answers Yes and false answers No to the move-into-the-past
			// confirmation.
			set { view.MessageBoxButtonClick = value; }
		}

		public void ManuallySetNewExamDate(DateTime date)
		{
			view.SetDateManually(date);
		}

		public void ManuallyClickTheOKButton()
		{
			// PerformClick raises the button's Click event, so this runs the same validation as a
			// real OK click.
			view.m_btnOK.PerformClick();
		}

		public void ManuallyClickTheCancelButton()
		{
			view.m_btnCancel.PerformClick();
		}
    }

    /// <summary>
    /// Relays calls between the view and the optional voice handler, so that neither holds a direct
    /// reference to the other.
    /// </summary>
    public class ChangeExamDateNavigator
    {
        private ChangeExamDateView _view;
        private ChangeExamDateVoice _voice;


        //navigate the view
        public void InjectView(ChangeExamDateView view)
        {
                _view = view;
        }

        public void InjectVoice(ChangeExamDateVoice voice)
        {
                _voice = voice;
        }



        public void Close()
        {
                // Closed options are sent with a null command list, which leaves the voice handler
                // with no commands for this window.
                if (_voice != null) { _voice.SendClosedOptions(); }
        }

        public void Activate()
        {
                if (_voice != null) { _voice.SendCurOptions(); }
        }

        public void Deactivate()
        {
                if (_voice != null) { _voice.SendInactiveOptions(); }
        }

        public void BringToTop()
        {
                // Reads the view's Handle, so InjectView must have been called before this runs.
                if (_voice != null) { _voice.ActivateWin(_view.Handle); }
        }


        public void SelectDateOnCalendar(DateTime date)
        {
                _view.SelectDate(date);
        }

        /// <summary>
        /// The offset is applied from the current selection in days, then months, then years, as
        /// SelectRelativeDate does.
        /// </summary>
        public void CalendarDateSelectRelative(double nDays, int nMonths, int nYears)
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

	public class ChangeExamDateView : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.MonthCalendar m_mcalDate;
		public System.Windows.Forms.Button m_btnOK;
		public System.Windows.Forms.Button m_btnCancel;
		private IChangeExamDateData _changeDateData;
		/// <summary>
		/// When true, message boxes are skipped and their text goes into testMessages instead.
		/// </summary>
		private bool m_testMode;
		private bool m_messageBoxButtonClick;
		private ChangeExamDateNavigator _navigator;
		private string existingExamMsg = "An exam exists for the specified date.  Please select a date that doesn’t already have an exam.";
		private string movingExamIntoHistoryMsg = "Moving this exam into the past may put this exam into history which you will not be able to edit the exam anymore.  Are you sure you wish to move the exam date into the past?";
		/// <summary>
		/// Collects the text of messages that would have been shown, in the order they occurred,
		/// while in test mode.
		/// </summary>
		public ArrayList testMessages = new ArrayList();
		
		
		public ChangeExamDateView()
		{
			InitializeComponent();
			
			this.Text = "Change Exam Date";
			m_testMode = false;
			m_messageBoxButtonClick = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.m_mcalDate = new System.Windows.Forms.MonthCalendar();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_mcalDate
			// 
			this.m_mcalDate.Location = new System.Drawing.Point(13, 13);
			this.m_mcalDate.MaxSelectionCount = 1;
			this.m_mcalDate.Name = "m_mcalDate";
			this.m_mcalDate.TabIndex = 0;
			// 
			// m_btnOK
			// 
			this.m_btnOK.Location = new System.Drawing.Point(16, 184);
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.Size = new System.Drawing.Size(75, 23);
			this.m_btnOK.TabIndex = 2;
			this.m_btnOK.Text = "OK";
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Location = new System.Drawing.Point(112, 184);
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.Size = new System.Drawing.Size(75, 23);
			this.m_btnCancel.TabIndex = 1;
			this.m_btnCancel.Text = "Cancel";
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			// 
			// ChangeExamDateView
			// 
			this.AcceptButton = this.m_btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = new System.Drawing.Size(204, 216);
			this.ControlBox = false;
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_mcalDate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeExamDateView";
			this.ShowInTaskbar = false;
			this.Deactivate += new System.EventHandler(this.ChangeExamDateView_Deactivate);
			this.Closed += new System.EventHandler(this.ChangeExamDateView_Closed);
			this.Activated += new System.EventHandler(this.ChangeExamDateView_Activated);
			this.Load += new System.EventHandler(this.ChangeExamDateView_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Load and Activated both send the current voice options, and Deactivate sends the
		/// inactive ones, so the voice command set follows which window has focus.
		/// </summary>
		private void ChangeExamDateView_Closed(object sender, System.EventArgs e)
		{
			_navigator.Close();
		}

		private void ChangeExamDateView_Load(object sender, System.EventArgs e)
		{
			_navigator.Activate();
		}

		private void ChangeExamDateView_Activated(object sender, System.EventArgs e)
		{
			_navigator.Activate();
		}

		private void ChangeExamDateView_Deactivate(object sender, System.EventArgs e)
		{
			_navigator.Deactivate();
		}

		


		//inject the navigator reference
		public void InjectNavigator(ChangeExamDateNavigator navigator)
		{
			// Injecting the reference that is already held throws. Because the field starts as
			// null, a null argument on the first call also throws.
			if(_navigator == navigator)
			{
				throw new System.ComponentModel.InvalidEnumArgumentException ("IChangeExamDateDataNavigator parameter already sent with previous inject");
			}
			_navigator = navigator;
		}

		public void InjectChangeExamDateData(IChangeExamDateData changeDateData)
		{
			_changeDateData = changeDateData;

			// Bolded dates mark days that already have an exam; DoesNewDateMatchAnExistingExamDate
			// later reads them back from the calendar.
			foreach(DateTime date in changeDateData.ExistingExamDates)
			{
				m_mcalDate.AddBoldedDate(date);
			}

			m_mcalDate.SetDate(changeDateData.OldDate);
		}

		public void ClearTestMessages()
		{
			testMessages.Clear();
		}

		public void SetDateManually(DateTime newDate)
		{
			m_mcalDate.SetDate(newDate);
		}

		private void m_btnOK_Click(object sender, System.EventArgs e)
		{
			bool changeDate;
			DialogResult msgBoxResult;

			// if same date selected, do not change
			DateTime newDate = m_mcalDate.SelectionStart;
			// The unchanged date is checked first, so keeping the old date is accepted even if it
			// appears among the bolded dates.
			if (newDate.Equals (_changeDateData.OldDate))
			{
				changeDate = true;
			}
			// check if new date selected is the same date as an existing exam
			else if (DoesNewDateMatchAnExistingExamDate())
			{
				changeDate = false;
				// DialogResult None keeps the modal form open so the user can pick another date.
				this.DialogResult = DialogResult.None;
			}
			// check if new date is being moved in the past
			else if (m_mcalDate.SelectionStart < _changeDateData.OldDate)
			{
				if (m_testMode)
				{
					testMessages.Add (movingExamIntoHistoryMsg);
					
					if(m_messageBoxButtonClick)
					{
						msgBoxResult = DialogResult.Yes;
					}
					else
					{
						msgBoxResult = DialogResult.No;
					}
				}
				else
				{
					msgBoxResult = MessageBox.Show (movingExamIntoHistoryMsg, "Pelnero Perio Chart", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
				}

				// On No, the calendar goes back to OldDate and the form stays open. On Yes, the
				// earlier date is kept.
				if (msgBoxResult.Equals (DialogResult.No))
				{
					changeDate = false;
					m_mcalDate.SetDate (_changeDateData.OldDate);
					this.DialogResult = DialogResult.None;
				}
				else
				{
					changeDate = true;
				}
			}
			// date is moved into future
			else
			{
				changeDate = true;
			}

			// if OK to change date, set the date and close exam date dialog
			if (changeDate)
			{
				// NewDate is always written here. For example, with OldDate 3 May and 3 May
				// selected, NewDate becomes 3 May but ChangeExamDate is not called.
				_changeDateData.NewDate	= m_mcalDate.SelectionStart;
			
				if(!_changeDateData.NewDate.Equals (_changeDateData.OldDate))
					_changeDateData.ChangeExamDate();
			
				// Setting OK before Close is what makes ShowDialog return DialogResult.OK to the
				// caller.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}		
		}

		/// <summary>
		/// Returns true at the first bolded date equal to the selection. Before returning, it
		/// reports the conflict, resets the calendar to OldDate and keeps the form open. Returns
		/// false when no bolded dates exist.
		/// </summary>
		private bool DoesNewDateMatchAnExistingExamDate ()
		{
			bool possibleMatch = false;

			foreach(DateTime date in m_mcalDate.BoldedDates)
			{
				if (date.Equals (m_mcalDate.SelectionStart))
				{
					if (m_testMode)
					{
						testMessages.Add (existingExamMsg);
					}
					else
					{
						MessageBox.Show (existingExamMsg, "Pelnero Perio Chart", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}

					m_mcalDate.SetDate(_changeDateData.OldDate);

					this.DialogResult = DialogResult.None;
					possibleMatch = true;
					break;
				}
			}

			return possibleMatch;
		}

		private void m_btnCancel_Click(object sender, System.EventArgs e)
		{
			// make sure expected result is for new date to be old date
			_changeDateData.NewDate	= _changeDateData.OldDate;

			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}


		public bool TestMode
		{
			get
			{
				return m_testMode;
			}
			set
			{
				m_testMode = value;
			}
		}

		public bool MessageBoxButtonClick
		{
			set
			{
				m_messageBoxButtonClick = value;
			}
		}

		public void PressOKButton()
		{
			// The handlers ignore sender and e, so calling them directly with nulls behaves like a
			// button click.
			m_btnOK_Click (null, null);

		}

		public void PressCancelButton()
		{
			m_btnCancel_Click (null, null);
		}

		public void SelectDate (DateTime date)
		{
			m_mcalDate.SelectionStart = date;
			// Only absolute selections set DateWasSelected; SelectRelativeDate leaves it
			// unchanged.
			_changeDateData.DateWasSelected = true;
		}

		public void SelectRelativeDate (double nDays, int nMonths, int nYears)
		{
			// Each step builds on the previous result. For example, starting at 31 January with
			// (0, 1, 0), AddMonths clamps the date to the last day of February.
			m_mcalDate.SelectionStart = m_mcalDate.SelectionStart.AddDays (nDays);
			m_mcalDate.SelectionStart = m_mcalDate.SelectionStart.AddMonths (nMonths);
			m_mcalDate.SelectionStart = m_mcalDate.SelectionStart.AddYears (nYears);
		}

		public DateTime GetSelectedDate()
		{
			return m_mcalDate.SelectionStart;
		}
    }

    /// <summary>
    /// Registers this dialog's spoken vocabulary with the voice provider and maps each recognized
    /// phrase to a callback that drives the view through the navigator.
    /// </summary>
    public class ChangeExamDateVoice : BRIVINO.Interfaces.Voice.IReceiveFromVoice
    {
        private BRIVINO.Interfaces.Voice.IVoiceProvider _voiceSender;
        private ChangeExamDateNavigator _navigator;
        /// <summary>
        /// Each command pairs a vocabulary item (id and phrase) with the name of a callback method
        /// in this class. This list is sent whenever the window becomes active or inactive.
        /// </summary>
        private BRIVINO.Interfaces.Voice.CommandList _CmdLst = new BRIVINO.Interfaces.Voice.CommandList();


        public ChangeExamDateVoice()
        {
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(100, "OK"), "Voice_OK"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(101, "Cancel"), "Voice_Cancel"));

            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1102, "Today"), "Voice_Today"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1103, "Yesterday"), "Voice_Yesterday"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1104, "Tomorrow"), "Voice_Tomorrow"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1105, "Next Day"), "Voice_NextDay"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1106, "Previous Day"), "Voice_PreviousDay"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1107, "Next Week"), "Voice_NextWeek"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1108, "Previous Week"), "Voice_PreviousWeek"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1109, "Next Month"), "Voice_NextMonth"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1110, "Previous Month"), "Voice_PreviousMonth"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1111, "Next Year"), "Voice_NextYear"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1112, "Previous Year"), "Voice_PreviousYear"));
            // The key-style phrases from Up onward reuse the day, week and month callbacks and
            // carry the matching phrase as an extra argument.
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1113, "Up"), "Voice_PreviousWeek", "Previous Week"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1114, "Down"), "Voice_NextWeek", "Next Week"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1115, "Left"), "Voice_PreviousDay", "Previous Day"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1116, "Right"), "Voice_NextDay", "Next Day"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1117, "Page Up"), "Voice_PreviousMonth","Previous Month"));
            _CmdLst.Add(new BRIVINO.Interfaces.Voice.Command(new BRIVINO.Interfaces.Voice.VocabItem(1118, "Page Down"), "Voice_NextMonth", "Next Month"));
        }

        public void InjectVoiceSend(BRIVINO.Interfaces.Voice.IVoiceProvider voiceSender)
        {
            _voiceSender = voiceSender;
        }

        public void SendCurOptions()
        {
            // The numeric code sent depends on window state: 3 while active, and 8 when inactive
            // or closed. ReceiveCommand also answers code 3 by resending this list.
            _voiceSender.Voice.SendCommand("Change Exam Date", this,
                "ChangeExamDate", 3L, _CmdLst);
        }

        public void SendInactiveOptions()
        {
            _voiceSender.Voice.SendCommand("Change Exam Date", this,
                "ChangeExamDate", 8L, _CmdLst);
        }

        public void SendClosedOptions()
        {
            _voiceSender.Voice.SendCommand("Change Exam Date", this,
                    "ChangeExamDate", 8L, null);
        }

        public void InjectNavigator(ChangeExamDateNavigator navigator)
        {
            _navigator = navigator;
        }




        public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
        {
            // Only return codes 3 and 7 are handled: 3 resends the current options and 7 brings
            // the view to the front. Any other code is ignored.
            switch (RetCode)
            {
                case 3L:
                    SendCurOptions();
                    break;
                case 7L:
                    _navigator.BringToTop();
                    break;
                default:
                    break;
            }
        }



        public bool ActivateWin(IntPtr HWnd)
        {
            // Assumes InjectVoiceSend was called with a provider, because the provider is
            // dereferenced here without a check.
            return _voiceSender.ActivateWindow(HWnd);
        }

        //callbacks based on harmony.vocabglobals, pelnero.voice.stringtables
        public bool Voice_OK(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            // Voice_OK returns false, while every other callback in this class returns true.
            _navigator.PressOKButton();
            return false;
        }

        public bool Voice_Cancel(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            _navigator.PressCancelButton();
            return true;

        }


        public bool Voice_Today(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            // Today, Yesterday and Tomorrow set an absolute date relative to the system date,
            // regardless of the current selection, and they mark DateWasSelected.
            _navigator.SelectDateOnCalendar(DateTime.Today);
            return true;
        }

        public bool Voice_Yesterday(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            _navigator.SelectDateOnCalendar(DateTime.Today.AddDays(-1));
            return true;
        }

        public bool Voice_Tomorrow(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            _navigator.SelectDateOnCalendar(DateTime.Today.AddDays(1));
            return true;
        }

        public bool Voice_NextDay(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            // The relative commands move from whatever date is currently selected. For example,
            // saying Next Day twice from 10 June selects 12 June.
            _navigator.CalendarDateSelectRelative(1, 0, 0);
            return true;
        }

        public bool Voice_PreviousDay(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            _navigator.CalendarDateSelectRelative(-1, 0, 0);
            return true;
        }

        public bool Voice_NextWeek(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            // A week is expressed as seven days rather than as a separate unit.
            _navigator.CalendarDateSelectRelative(7, 0, 0);
            return true;
        }

        public bool Voice_PreviousWeek(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            _navigator.CalendarDateSelectRelative(-7, 0, 0);
            return true;
        }

        public bool Voice_NextMonth(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            // Month and year steps use AddMonths and AddYears, which clamp to the last valid day
            // of the target month.
            _navigator.CalendarDateSelectRelative(0, 1, 0);
            return true;
        }

        public bool Voice_PreviousMonth(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            _navigator.CalendarDateSelectRelative(0, -1, 0);
            return true;
        }

        public bool Voice_NextYear(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            _navigator.CalendarDateSelectRelative(0, 0, 1);
            return true;
        }

        public bool Voice_PreviousYear(BRIVINO.Interfaces.Voice.Command vri, string Context, string RecogTxt)
        {
            _navigator.CalendarDateSelectRelative(0, 0, -1);
            return true;
        }
    }
}
