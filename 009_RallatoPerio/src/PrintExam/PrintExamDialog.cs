/*
 * Builds a print exam screen from a view, a navigator and an optional voice component, and links
 * them so each can reach the others. The dialog constructor injects exam data, the print facade
 * and tooth images into the view. It then gives the view and the navigator references to each
 * other, and adds a voice component only when a voice provider is supplied. The navigator forwards
 * voice commands to the view and passes window state changes to the voice component when one
 * exists.
 */
using Rallato.Perio.Common;
using Rallato.Perio.PerioClasses;
using System.Drawing.Printing;
using System.Windows.Forms;
namespace Rallato.Perio.PrintExam
{
    public class PrintExamDialog
    {
        // view
        private PrintExamView view;

        // navigator
        private PrintExamNavigator _navigator;

        public PrintExamDialog(IReportOptionList list, IPrintExamData data, IExamInfoData examInfoData, IPrintFacade printData, BRIVINO.Interfaces.Voice.IVoiceProvider voiceProvider, PerioToothImages images)
        {
            // view        
            this.view = new PrintExamView();
            // Data, print facade and images all reach the view before ShowDialog, the only later
            // call the dialog makes on it.
            this.view.InjectPrintExamData(data);
            this.view.InjectPrintFacade(printData);
            this.view.InjectImages(images);

            // navigator		
            this._navigator = new PrintExamNavigator();
            // The navigator keeps the view for its Voice_ forwarding methods, and the view
            // receives the navigator. Both links are set before the dialog can be shown.
            this.view.InjectNavigator(this._navigator);
            this._navigator.InjectView(view);

            // voice
            if(voiceProvider != null)
            {
                // With no voice provider, no voice object is created and the navigator's _voice
                // stays null. Close, Activate and Deactivate check for that null.
                PrintExamVoice voice = new PrintExamVoice();
                voice.InjectVoiceProvider(voiceProvider);
                voice.InjectNavigator(this._navigator);
                this._navigator.InjectVoice(voice);
            }
        }

        public void ShowDialog()
        {
            view.ShowDialog();
        }
    }

    public class PrintExamNavigator
    {
        private PrintExamView _view;
        private PrintExamVoice _voice;

        public PrintExamNavigator()
        {
        }

        public void InjectView(PrintExamView view)
        {
            this._view = view;
        }

        public void InjectVoice(PrintExamVoice voice)
        {
            this._voice = voice;
        }

        /// <summary>
        /// Unlike Close, Activate and Deactivate, this uses _voice without a null check, so a voice
        /// must have been injected first. It passes the view's window handle to the voice
        /// component.
        /// </summary>
        public void BringToTop()
        {
            _voice.ActivateWin(_view.ViewHandle);
        }

        public void Close()
        {
            if(_voice != null)
                _voice.SendClosedOptions();
        }

        public void Activate()
        {
            if (_voice != null)
                _voice.SendCurOptions();
        }

        public void Deactivate()
        {
            if (_voice != null)
                _voice.SendInactiveOptions();
        }

        #region letters

        /// <summary>
        /// These methods return the view's result unchanged, so PrintExamView decides what a true
        /// or false return means. InjectView must have been called before any of them.
        /// </summary>
        public bool Voice_PrintLettersAutomatically()
        {
            return _view.Voice_PrintLettersAutomatically();
        }

        public bool Voice_LettersAll()
        {
            return _view.Voice_LettersAll();
        }

        public bool Voice_ChartAll()
        {
            return _view.Voice_ChartAll();
        }

        public bool Voice_LettersItem(int i)
        {
            return (_view.Voice_LettersItem(i));
        }

        public bool Voice_ChartItem(int i)
        {
            return (_view.Voice_ChartItem(i));
        }

        public void Voice_Print()
        {
            _view.Voice_Print();
        }

        public void Voice_Cancel()
        {
            _view.Voice_Cancel();
        }

        #endregion

        #region move selection

        /// <summary>
        /// The move value passes straight to the view; this method applies no range check of its
        /// own.
        /// </summary>
        public bool Voice_LettersMove(int move)
        {
            return _view.Voice_LettersMove(move);
        }

        public void Voice_LettersTop()
        {
            _view.Voice_LettersTop();
        }

        public void Voice_LettersBottom()
        {
            _view.Voice_LettersBottom();
        }

        public bool Voice_LettersSelect()
        {
            return (_view.Voice_LettersSelect());
        }

        public bool Voice_ChartsMove(int move)
        {
            return _view.Voice_ChartsMove(move);
        }

        public void Voice_ChartsTop()
        {
            _view.Voice_ChartsTop();
        }

        public void Voice_ChartsBottom()
        {
            _view.Voice_ChartsBottom();
        }

        public bool Voice_ChartsSelect()
        {
            return (_view.Voice_ChartsSelect());
        }

        #endregion
    }
}
