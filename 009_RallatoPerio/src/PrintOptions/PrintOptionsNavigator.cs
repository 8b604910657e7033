/*
 * Routes requests between the print options view and its optional voice adapter. Button presses
 * and checkbox reads go to the view, while activation, deactivation and closing are reported to
 * the voice adapter when one was injected. Both references arrive through the Inject methods after
 * construction.
 */
namespace Rallato.Perio.PrintOptions
{
    public class PrintOptionsNavigator
    {
        private PrintOptionsView _view;
        private PrintOptionsVoice _voice;

        public PrintOptionsNavigator()
        { }

        public void InjectView(PrintOptionsView view)
        {
            _view = view;
        }

        public void InjectVoice(PrintOptionsVoice voice)
        {
            _voice = voice;
        }

        /// <summary>
        /// Unlike Close, Activate and Deactivate, this method has no null check, so the voice
        /// adapter and the view must both have been injected before it runs.
        /// </summary>
        public void BringToTop()
        {
            _voice.ActivateWin(_view.ViewHandle);
        }


        /// <summary>
        /// Close, Activate and Deactivate do nothing when no voice adapter was injected.
        /// </summary>
        public void Close()
        {
            if (_voice != null)
            {
                _voice.SendClosedOptions();
            }
        }

        public void Activate()
        {
            if (_voice != null)
            {
                _voice.SendCurOptions();
            }
        }

        public void Deactivate()
        {
            if (_voice != null)
            {
                _voice.SendInactiveOptions();
            }
        }

        public void PressOKButton()
        {
            _view.PressOKButton();
        }

        public void PressCancelButton()
        {
            _view.PressCancelButton();
        }

        /// <summary>
        /// Each checkbox method returns the view's current value for that box.
        /// </summary>
        public bool PrintPreviewCheckbox()
        {
            return _view.PrintPreviewCheckbox();
        }

        public bool PrintCoverPageCheckbox()
        {
            return _view.PrintCoverPageCheckbox();
        }

        public bool DisplayPrintOptionsCheckbox()
        {
            return _view.DisplayPrintOptionsCheckbox();
        }
    }
}
