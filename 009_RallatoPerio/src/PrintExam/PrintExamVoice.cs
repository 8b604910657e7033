/*
 * Connects the Print Exam screen to a speech interface. The constructor builds a fixed list of
 * spoken phrases, each tied by name to one of the handler methods below. The Send methods register
 * that list with the voice provider under the "PrintExam" context. Each handler forwards its
 * request to the injected navigator, and the toggle handlers speak a confirmation chosen from the
 * boolean the navigator returns. ReceiveCommand reacts to return codes from the voice side by
 * re-sending the options or raising the window. InjectVoiceProvider and InjectNavigator must both
 * be called before the other methods are used, since those methods dereference the two fields.
 */
using System;

using BRIVINO.Interfaces.Voice;
using Rallato.Perio.Common;

namespace Rallato.Perio.PrintExam
{
    public class PrintExamVoice : IReceiveFromVoice
    {
        /// <summary>
        /// Set only by InjectVoiceProvider and null until then, so the Send methods, ActivateWin
        /// and every spoken confirmation would throw if called earlier.
        /// </summary>
        private IVoiceProvider _voiceProvider;
        /// <summary>
        /// Set only by InjectNavigator; every handler and the code-7 branch of ReceiveCommand call
        /// through it.
        /// </summary>
        private PrintExamNavigator _navigator;
        /// <summary>
        /// Phrase-to-handler table filled once in the constructor. It is passed unchanged to every
        /// SendCommand call except the one in SendClosedOptions.
        /// </summary>
        private CommandList _CmdLst = new CommandList();

        public PrintExamVoice()
        {
            // Ids are grouped by hundreds: 101–103 for general actions, 206–214 for letters and
            // 306–310 for charts. The second Command argument equals the name of the handler
            // method for that phrase, so the string and the method must be renamed together.
            _CmdLst.Add(new Command(new VocabItem(101, "Print"),
                "Voice_Print"));

            _CmdLst.Add(new Command(new VocabItem(102, "Cancel"),
                "Voice_Cancel"));

            _CmdLst.Add(new Command(new VocabItem(103, "Print Letters Automatically"),
                "Voice_PrintLettersAutomatically"));


            // Letter entries 207–214 follow the same order as the navigator indexes 0–7 used by
            // the letter handlers. For example, 207 Insurance Consultant calls
            // Voice_LettersItem(0) and 209 Patient Initial calls Voice_LettersItem(2).
            _CmdLst.Add(new Command(new VocabItem(206, "All Letters"),
                "Voice_LettersAll"));

            _CmdLst.Add(new Command(new VocabItem(207, "Insurance Consultant"),
                "Voice_LettersInsuranceConsultant"));

            _CmdLst.Add(new Command(new VocabItem(208, "Patient File"),
                "Voice_LettersPatientFile"));

            _CmdLst.Add(new Command(new VocabItem(209, "Patient Initial"),
                "Voice_LettersPatientInitial"));

            _CmdLst.Add(new Command(new VocabItem(210, "Patient Progress"),
                "Voice_LettersPatientProgress"));

            _CmdLst.Add(new Command(new VocabItem(211, "Patient Completion"),
                "Voice_LettersPatientCompletion"));

            _CmdLst.Add(new Command(new VocabItem(212, "Referring Dentist Initial"),
                "Voice_LettersReferringDentistInitial"));

            _CmdLst.Add(new Command(new VocabItem(213, "Referring Dentist Progress"),
                "Voice_LettersReferringDentistProgress"));

            _CmdLst.Add(new Command(new VocabItem(214, "Referring Dentist Completion"),
                "Voice_LettersReferringDentistCompletion"));


            // Chart entries 307–310 line up with Voice_ChartItem indexes 0–3, while 306 toggles
            // all charts at once.
            _CmdLst.Add(new Command(new VocabItem(306, "All Charts"),
                "Voice_ChartAll"));

            _CmdLst.Add(new Command(new VocabItem(307, "Data Chart"),
                "Voice_ChartDataChart"));

            _CmdLst.Add(new Command(new VocabItem(308, "Pocket Depths Only"),
                "Voice_ChartPocketDepthsOnly"));

            _CmdLst.Add(new Command(new VocabItem(309, "Graphic Chart"),
                "Voice_ChartGraphicChart"));

            // Only this item passes VocabItem a second phrase string alongside the display text.
            _CmdLst.Add(new Command(new VocabItem(310, "Combined Graphic and Data Chart", "Combined Graphic <[opt] and Data Chart>"),
                "Voice_ChartCombinedGraphicAndDataChart"));
        }

        public void InjectVoiceProvider(IVoiceProvider voiceProvider)
        {
            _voiceProvider = voiceProvider;
        }

        public void InjectNavigator(PrintExamNavigator navigator)
        {
            _navigator = navigator;
        }

        /// <summary>
        /// Registers the full command list with code 3. ReceiveCommand calls this again whenever
        /// the voice side returns code 3.
        /// </summary>
        public void SendCurOptions()
        {
            _voiceProvider.Voice.SendCommand(
                "Print Exam",
                this, "PrintExam", 
                3L,
                _CmdLst);
        }

        /// <summary>
        /// Uses the same context and list as SendCurOptions but passes code 8.
        /// </summary>
        public void SendInactiveOptions()
        {
            _voiceProvider.Voice.SendCommand(
                "Print Exam",
                this, "PrintExam", 
                8L,
                _CmdLst);
        }

        /// <summary>
        /// Passes code 8 with a null list instead of _CmdLst; it is the only Send method that does
        /// so.
        /// </summary>
        public void SendClosedOptions()
        {
            _voiceProvider.Voice.SendCommand(
                "Print Exam",
                this, "PrintExam", 
                8L,
                null);
        }


        /// <summary>
        /// Only return codes 3 and 7 are acted on. Any other code is ignored, and Context and
        /// RecognizedText are never read.
        /// </summary>
        public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
        {
            switch (RetCode)
            {
                case 3:
                    SendCurOptions();
                    break;
                case 7:
                    _navigator.BringToTop();
                    break;
            }
        }

        /// <summary>
        /// Returns whatever the voice provider reports for activating the given window handle.
        /// </summary>
        public bool ActivateWin(IntPtr HWnd)
        {
            return _voiceProvider.ActivateWindow(HWnd);
        }

        /// <summary>
        /// Speaks one of two fixed phrases depending on the flag the navigator returns. Like the
        /// other toggle handlers it returns false, whereas Voice_Print and Voice_Cancel return
        /// true.
        /// </summary>
        public bool Voice_PrintLettersAutomatically(Command vri, string Context, string RecogTxt)
        {
            bool printAutomatically = _navigator.Voice_PrintLettersAutomatically();

            if (printAutomatically)
            {
                _voiceProvider.Voice.Speak("Print the Letters Automatically");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Letters Automatically");
            }

            return false;
        }

        /// <summary>
        /// Delegates straight to the navigator and speaks nothing.
        /// </summary>
        public bool Voice_Print(Command vri, string Context, string RecogTxt)
        {
            _navigator.Voice_Print();
            return true;
        }

        public bool Voice_Cancel(Command vri, string Context, string RecogTxt)
        {
            _navigator.Voice_Cancel();
            return true;
        }

        /// <summary>
        /// A true result from the navigator is confirmed as "Print All Letters" and false as "Print
        /// No Letters".
        /// </summary>
        public bool Voice_LettersAll(Command vri, string Context, string RecogTxt)
        {
            bool printingLetters = _navigator.Voice_LettersAll();

            if (printingLetters)
            {
                _voiceProvider.Voice.Speak("Print All Letters");
            }
            else
            {
                _voiceProvider.Voice.Speak("Print No Letters");
            }

            return false;
        }

        /// <summary>
        /// Index 0 selects the insurance consultant letter. Unlike the other letter handlers, the
        /// spoken phrase is built from the command's TtsText, for example "Print the " followed by
        /// that text.
        /// </summary>
        public bool Voice_LettersInsuranceConsultant(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_LettersItem(0);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak(string.Format("Print the {0}", vri.TtsText));
            }
            else
            {
                _voiceProvider.Voice.Speak(string.Format("Not Printing the {0}", vri.TtsText));
            }

            return false;
        }

        /// <summary>
        /// Uses index 1. Indexes 1–7 each speak a fixed phrase naming their own letter.
        /// </summary>
        public bool Voice_LettersPatientFile(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_LettersItem(1);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Patient File Letter");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Patient File Letter");
            }

            return false;
        }

        public bool Voice_LettersPatientInitial(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_LettersItem(2);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Patient Initial Letter");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Patient Initial Letter");
            }

            return false;
        }

        public bool Voice_LettersPatientProgress(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_LettersItem(3);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Patient Progress Letter");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Patient Progress Letter");
            }

            return false;
        }

        /// <summary>
        /// Uses index 4. The letter handlers differ only in index and phrase, so adding a letter
        /// needs a new vocab entry, a new index and a handler whose name matches the entry's
        /// string.
        /// </summary>
        public bool Voice_LettersPatientCompletion(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_LettersItem(4);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Patient Completion Letter");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Patient Completion Letter");
            }

            return false;
        }

        public bool Voice_LettersReferringDentistInitial(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_LettersItem(5);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Referring Dentist Initial Letter");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Referring Dentist Initial Letter");
            }

            return false;
        }

        public bool Voice_LettersReferringDentistProgress(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_LettersItem(6);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Referring Dentist Progress Letter");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Referring Dentist Progress Letter");
            }

            return false;
        }

        /// <summary>
        /// Uses index 7, the highest letter index used here.
        /// </summary>
        public bool Voice_LettersReferringDentistCompletion(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_LettersItem(7);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Referring Dentist Completion Letter");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Referring Dentist Completion Letter");
            }

            return false;
        }

        /// <summary>
        /// Confirms the navigator's all-charts result with one of two fixed phrases.
        /// </summary>
        public bool Voice_ChartAll(Command vri, string Context, string RecogTxt)
        {
            bool printingLetters = _navigator.Voice_ChartAll();

            if (printingLetters)
            {
                _voiceProvider.Voice.Speak("Print All Perio Charts");
            }
            else
            {
                _voiceProvider.Voice.Speak("Print No Perio Charts");
            }

            return false;
        }

        /// <summary>
        /// Chart handlers follow the same pattern as the letter handlers but call Voice_ChartItem,
        /// here with index 0.
        /// </summary>
        public bool Voice_ChartDataChart(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_ChartItem(0);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Data Chart Report");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Data Chart Report");
            }

            return false;
        }

        public bool Voice_ChartPocketDepthsOnly(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_ChartItem(1);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Pocket Depths Only Report");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Pocket Depths Only Report");
            }

            return false;
        }

        public bool Voice_ChartGraphicChart(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_ChartItem(2);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Graphic Chart Report");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Graphic Chart Report");
            }

            return false;
        }

        /// <summary>
        /// Uses index 3, the highest chart index used here.
        /// </summary>
        public bool Voice_ChartCombinedGraphicAndDataChart(Command vri, string Context, string RecogTxt)
        {
            bool printLetter = _navigator.Voice_ChartItem(3);

            if (printLetter)
            {
                _voiceProvider.Voice.Speak("Print the Combined Graphic and Data Chart Report");
            }
            else
            {
                _voiceProvider.Voice.Speak("Not Printing the Combined Graphic and Data Chart Report");
            }

            return false;
        }
    }
}
