/*
 * Builds the voice vocabulary for the exam comparison screen and routes each recognized phrase to
 * a navigator method. The constructor fills two command lists: the main screen commands and a
 * small vocabulary for moving through an open drop-down list. SendList decides which list to send.
 * While a compare or display-options-for popup flag is set, it sends the drop-down vocabulary;
 * otherwise it sends the main list with some entries shown or hidden to match the navigator's
 * display-options state. InjectVoiceSend and InjectNavigator must both run before anything is
 * sent, because SendList uses both references and the navigator's Activated and Deactivated events
 * trigger the sends.
 */
using System;
using System.Windows.Forms;
using HSPS.Interfaces.Voice;
using rallatoCom = Rallato.Perio.Common;

namespace Rallato.Perio.ExamComparison
{
    public class ExamComparisonVoice : IReceiveFromVoice
    {
        private CommandList _CmdLst;
        private CommandList _DropListVocab;
        /// <summary>
        /// Indexes returned by CommandList.Add; SendList uses them to look up commands in _CmdLst
        /// and change their Show flags.
        /// </summary>
        private int eClose, ePrint, eShowOptions, eHideOptions, eCompare, eSelectExams;
        private int eMucogingivalJunction, eBleeding, eSuppuration, eMobility, eFurcation, eDisplayOptionsFor;
        private IVoiceProvider _voiceSender;
        /// <summary>
        /// While either popup flag is true, SendList sends _DropListVocab instead of the main
        /// command list.
        /// </summary>
        private bool _ComparePopUp = false;
		private bool _DisplayOptionsForPopUp = false;

        private ExamComparisonNavigator _navigator;

        public ExamComparisonVoice()
        {
            _CmdLst = new CommandList();
            _DropListVocab = new CommandList();

            // Each main command takes the next id from k, so Close is 100, Print 101, Show Options
            // 102, and so on up to Display Options For at 111.
            long k = 100;
            eClose = _CmdLst.Add(new Command(new VocabItem(k++, "Close"),
                "Voice_BtnClose"));
            ePrint = _CmdLst.Add(new Command(new VocabItem(k++, "Print"),
                "Voice_Print"));
            // Show Options and Hide Options share one handler; SendList keeps exactly one of the
            // two visible, depending on the display-options state.
            eShowOptions = _CmdLst.Add(new Command(new VocabItem(k++, "Show Options"), false, "Voice_ShowHideOptions"));
            eHideOptions = _CmdLst.Add(new Command(new VocabItem(k++, "Hide Options"),
                "Voice_ShowHideOptions"));
            eSelectExams = _CmdLst.Add(new Command(new VocabItem(k++, "Exams"),
                "Voice_BtnSelectExams"));
            eMucogingivalJunction = _CmdLst.Add(new Command(
                new VocabItem(k++, "Mucogingival Junction"),
                "Voice_MucogingivalJunction"));
            eBleeding = _CmdLst.Add(new Command(
                new VocabItem(k++, "Bleeding"), "Voice_Bleeding"));
            eSuppuration = _CmdLst.Add(new Command(
                new VocabItem(k++, "Suppuration"), "Voice_Suppuration"));
            eMobility = _CmdLst.Add(new Command(
                new VocabItem(k++, "Mobility"), "Voice_Mobility"));
            eFurcation = _CmdLst.Add(new Command(
                new VocabItem(k++, "Furcation"), "Voice_Furcation"));
            // Unlike most commands, this one also passes a second phrase form, "Compare
            // <[opt]View>"; Voice_Compare speaks the item's DisplayText back.
            eCompare = _CmdLst.Add(new Command(
                new VocabItem(k++, "Compare", "Compare <[opt]View>"), "Voice_Compare"));
			eDisplayOptionsFor = _CmdLst.Add(new Command(
				new VocabItem(k++, "Display Options For"), "Voice_DisplayOptionsFor"));

            // The drop-down vocabulary uses fixed ids 1100–1104, which lie outside the 100-based
            // range of the main list.
            _DropListVocab.Add(new Command(
                new VocabItem(1100, "Close"), "Voice_DropListVocabClose"));
            _DropListVocab.Add(new Command(
                new VocabItem(1101, "Move Up <1-9>", "Move Up <[opt]1-9>"), "Voice_DropListVocabMoveUpNum"));
            _DropListVocab.Add(new Command(
                new VocabItem(1102, "Move Down <1-9>", "Move Down <[opt]1-9>"), "Voice_DropListVocabMoveDownNum"));
            _DropListVocab.Add(new Command(
                new VocabItem(1103, "Top"), "Voice_DropListVocabTop"));
            _DropListVocab.Add(new Command(
                new VocabItem(1104, "Bottom"), "Voice_DropListVocabBottom"));
        }

        public void InjectVoiceSend(IVoiceProvider voiceSender)
        {
            _voiceSender = voiceSender;
        }

        /// <summary>
        /// Also wired to the navigator's Activated event, so the vocabulary is resent with option
        /// value 3 each time the screen activates.
        /// </summary>
        public void SendCurOptions()
        {
            SendList(3);
        }
        /// <summary>
        /// Wired to the navigator's Deactivated event; it sends the same list, but with option
        /// value 8.
        /// </summary>
        public void SendInactiveOptions()
        {
            SendList(8);
        }


        private void SendList(long opts)
        {
			// In popup mode the main list's Show flags are left untouched, and only the drop-down
			// vocabulary is sent.
			if (_ComparePopUp || _DisplayOptionsForPopUp)
			{
				_voiceSender.Voice.SendCommand("Exam Comparison List", this,
                    "ExamComparisonList",  opts, _DropListVocab);
				return;
			}

			// Example: with display options on, Hide Options, Compare and Display Options For are
			// shown and Show Options is hidden; with them off, Show Options is the only one of
			// these four that is shown.
			bool disp = _navigator.GetDisplayOptions();
			_CmdLst[eShowOptions].Show = !disp;
			_CmdLst[eHideOptions].Show = disp;
			_CmdLst[eCompare].Show = disp;
			_CmdLst[eDisplayOptionsFor].Show = disp;
            _voiceSender.Voice.SendCommand("Exam Comparison", this,
                "ExamComparison", opts, _CmdLst);
        }

        public void InjectNavigator(ExamComparisonNavigator navigator)
        {
            _navigator = navigator;
            // From here on, navigator activation and deactivation resend the vocabulary, so the
            // navigator must be injected after the voice sender.
            _navigator.Activated   += new Common.SomethingChanged(this.SendCurOptions   );
            _navigator.Deactivated += new Common.SomethingChanged(this.SendInactiveOptions);
        }

        /// <summary>
        /// Sets the flag before resending so that the drop-down vocabulary replaces the main list;
        /// LeaveListbox undoes this.
        /// </summary>
        public void EnterCompareMode()
        {
            _ComparePopUp = true;
            SendCurOptions();
        }
		public void EnterDisplayOptionsForMode()
		{
			_DisplayOptionsForPopUp = true;
			SendCurOptions();
		}

        /// <summary>
        /// Clears both popup flags, so the next send restores the main command list whichever popup
        /// was open.
        /// </summary>
        public void LeaveListbox()
        {
			_DisplayOptionsForPopUp = false;
            _ComparePopUp = false;
            SendCurOptions();
        }

        public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
        {
            // Return code 3 resends the current options and 7 brings the navigator window to the
            // front; any other code is ignored.
            switch(RetCode)
            {
                case 3:
                    SendCurOptions();
                    break;
                case 7:
                    _navigator.BringToTop();
                    break;
            }
        }

        public bool ActivateWin(IntPtr HWnd)
        {
            return _voiceSender.ActivateWindow(HWnd);
        }


        public bool Voice_BtnSelectExams(Command vri, string Context, string RecogTxt)
        {
            // Repeats the recognized phrase aloud as confirmation before opening exam selection.
            _voiceSender.Voice.Speak(RecogTxt);
            _navigator.BtnSelectExams();
            return false;
        }


        public bool Voice_ShowHideOptions(Command vri, string Context,
            string RecogTxt)
        {
            // BtnShowOptions returns the resulting state; resending right after makes the
            // Show/Hide entries match it before the spoken confirmation.
            bool rslt = _navigator.BtnShowOptions(this, null);
            SendCurOptions();

            string txt = "hiding";
            if(rslt)
                txt = "showing";
            _voiceSender.Voice.Speak("Now " + txt + " the Options");

            return false;
        }

        public bool Voice_MucogingivalJunction(Command vri, string Context,
            string RecogTxt)
        {
            // The navigator method returns a flag: true speaks "Show " and false speaks "Hide "
            // followed by the command's TtsText. The Bleeding, Suppuration, Mobility and Furcation
            // handlers below use the same pattern.
            bool rslt = _navigator.MucogingivalNavigator();
            if(rslt)
                _voiceSender.Voice.Speak("Show " + vri.TtsText);
            else
                _voiceSender.Voice.Speak("Hide " + vri.TtsText);
            return false;
        }

        public bool Voice_Bleeding(Command vri, string Context, string RecogTxt)
        {
            bool rslt = _navigator.BleedingNavigator();
            if(rslt)
                _voiceSender.Voice.Speak("Show " + vri.TtsText);
            else
                _voiceSender.Voice.Speak("Hide " + vri.TtsText);
            return false;
        }

        public bool Voice_Suppuration(Command vri, string Context,
            string RecogTxt)
        {
            bool rslt = _navigator.SuppurationNavigator();
            if(rslt)
                _voiceSender.Voice.Speak("Show " + vri.TtsText);
            else
                _voiceSender.Voice.Speak("Hide " + vri.TtsText);
            return false;
        }

        public bool Voice_Mobility(Command vri, string Context, string RecogTxt)
        {
            bool rslt = _navigator.MobilityNavigator();
            if(rslt)
                _voiceSender.Voice.Speak("Show " + vri.TtsText);
            else
                _voiceSender.Voice.Speak("Hide " + vri.TtsText);
            return false;
        }

        public bool Voice_Furcation(Command vri, string Context,
            string RecogTxt)
        {
            bool rslt = _navigator.FurcationNavigator();
            if(rslt)
                _voiceSender.Voice.Speak("Show " + vri.TtsText);
            else
                _voiceSender.Voice.Speak("Hide " + vri.TtsText);
            return false;
        }

        /// <summary>
        /// Print and Close return true; most other main-list handlers return false.
        /// </summary>
        public bool Voice_Print(Command vri, string Context, string RecogTxt)
        {
            _navigator.PrintNavigator();
            return true;
        }

        public bool Voice_BtnClose(Command vri, string Context, string RecogTxt)
        {
            _navigator.btnCloseNavigator();
            return true;
        }

		public bool Voice_Compare(Command vri, string Context, string RecogTxt)
        {
            _voiceSender.Voice.Speak(vri.TItm.DisplayText);
            // This handler only opens the COMPARE drop-down and does not set _ComparePopUp; the
            // flag is set only when EnterCompareMode is called.
            _navigator.DropListDropDown(
                Common.ActiveCtrlKey.COMPARE);
            return false;
        }


		public bool Voice_DisplayOptionsFor(Command vri, string Context, string RecogTxt)
		{
			_voiceSender.Voice.Speak(RecogTxt);
			// Opens the DISPLAY_OPTIONS_FOR drop-down; the popup flag is set separately, by
			// EnterDisplayOptionsForMode.
			_navigator.DropListDropDown(
				Common.ActiveCtrlKey.DISPLAY_OPTIONS_FOR);
			return false;
		}


        public bool Voice_DropListVocabClose(Command vri, string Context, string RecogTxt)
        {
            _navigator.DropListCloseUp();
            return true;
        }

        public bool Voice_DropListVocabMoveUpNum(Command vri, string Context, string RecogTxt)
        {
            // Example: "Move Up 3" has length 9, which is greater than 8, so Num = int.Parse("3")
            // = 3; a bare "Move Up" keeps Num = 1.
            int Num = 1;
            if(RecogTxt.Length > "Move Up ".Length)
                Num = int.Parse(RecogTxt.Substring("Move Up ".Length));
            // Upward moves are passed as a negative count, and the phrase is spoken only if the
            // navigator reports that the move happened.
            if(_navigator.DropListMove(0-Num))
                _voiceSender.Voice.Speak(RecogTxt);
            return false;
        }

        public bool Voice_DropListVocabMoveDownNum(Command vri, string Context, string RecogTxt)
        {
            // Example: "Move Down 5" parses to 5 and calls DropListMove(5); a bare "Move Down"
            // moves by 1.
            int Num = 1;
            if(RecogTxt.Length > "Move Down ".Length)
                Num = int.Parse(RecogTxt.Substring("Move Down ".Length));
            if(_navigator.DropListMove(Num))
                _voiceSender.Voice.Speak(RecogTxt);
            return false;
        }

        public bool Voice_DropListVocabTop(Command vri, string Context, string RecogTxt)
        {
            // Top and Bottom jump straight to the ends of the list and, like Close, return true.
            _navigator.DropListTop();
            return true;
        }

        public bool Voice_DropListVocabBottom(Command vri, string Context, string RecogTxt)
        {
            _navigator.DropListBottom();
            return true;
        }
    }
}
