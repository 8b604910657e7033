/*
 * Builds the print options screen from the given options data. The view receives the data, the
 * view and navigator are wired to each other, and a voice adapter is attached only when a voice
 * provider is supplied. ShowDialog then hands control to the view.
 */
using BRIVINO.Interfaces.Voice;

using Rallato.Perio.Common;

using Rallato.Perio.PrintOptions;

namespace Rallato.Perio.PrintOptions
{
    public class PrintOptionsDialog
    {
        private IPrintOptionsData _data;
        private PrintOptionsView _view;
        private PrintOptionsNavigator _navigator;

        public PrintOptionsDialog(IPrintOptionsData optionsData, IVoiceProvider voiceProvider)
        {
            _data = optionsData;

            _view = new PrintOptionsView();
            _view.InjectPrintOptionsData(_data);

            _navigator = new PrintOptionsNavigator();
            _view.InjectNavigator(_navigator);
            _navigator.InjectView(_view);

            // Without a provider the navigator's voice reference stays null, and its null-checked
            // methods then do nothing.
            if (voiceProvider != null)
            {
                PrintOptionsVoice voice = new PrintOptionsVoice();

                voice.InjectVoiceProvider(voiceProvider);
                voice.InjectNavigator(_navigator);

                _navigator.InjectVoice(voice);
            }
        }

        public System.Windows.Forms.DialogResult ShowDialog()
        {
            return _view.ShowDialog();
        }
    }
}
