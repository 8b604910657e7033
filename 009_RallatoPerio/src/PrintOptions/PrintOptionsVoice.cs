/*
 * Links the print options window to a voice engine. It registers a fixed set of spoken commands
 * and announces them in different states. It turns recognized phrases into actions on the injected
 * navigator, speaking back the checkbox state where one is toggled. The voice provider and the
 * navigator must both be injected before any send, receive or handler method runs, since none of
 * them checks for null.
 */
namespace Rallato.Perio.PrintOptions {
  using System;
  using BRIVINO.Interfaces.Voice;

  public class PrintOptionsVoice : IReceiveFromVoice {
    IVoiceProvider _voiceProvider;
    PrintOptionsNavigator _navigator;
    CommandList _CmdLst = new CommandList();
    
    public  PrintOptionsVoice() {
      // Each command pairs a vocabulary item (an id and a phrase) with a string matching the name
      // of a handler method in this class; every send call reuses this same list.
      _CmdLst.Add(new Command(new VocabItem(100, "OK"), "Voice_OK"));
      _CmdLst.Add(new Command(new VocabItem(101, "Cancel"), "Voice_Cancel"));
      _CmdLst.Add(new Command(new VocabItem(102, "Print Preview"), "Voice_PrintPreview"));
      _CmdLst.Add(new Command(new VocabItem(104, "Display Print Options"),"Voice_DisplayPrintOptions"));
    }
    
    public void InjectVoiceProvider(IVoiceProvider voiceProvider) {
      _voiceProvider = voiceProvider;
    }
    
    public void InjectNavigator(PrintOptionsNavigator navigator) {
      _navigator = navigator;
    }

    public void SendCurOptions() {
      _voiceProvider.Voice.SendCommand("Print Options", this, "PrintOptions", 3, _CmdLst);
    }
    
    public void SendInactiveOptions() {
      _voiceProvider.Voice.SendCommand("Print Options", this, "PrintOptions", 8, _CmdLst);
    }
    
    /// <summary>
    /// Unlike the inactive state, which sends the same code, this passes a null command list.
    /// </summary>
    public void SendClosedOptions() {
      _voiceProvider.Voice.SendCommand("Print Options", this, "PrintOptions", 8, null);
    }

    public void ReceiveCommand(string Context, long RetCode, string RecognizedText) {
      // Only codes 3 and 7 are acted on: 3 resends the active command set and 7 raises the window;
      // any other code is ignored.
      switch(RetCode) {
        case 3:
          SendCurOptions();
          break;
        case 7:
          _navigator.BringToTop();
          break;
      }
    }
    
    public bool ActivateWin(IntPtr HWnd) {
      return _voiceProvider.ActivateWindow(HWnd);
    }

    public bool Voice_OK(Command vri, string Context, string RecogTxt) {
      _navigator.PressOKButton();
      return false;
    }
    
    /// <summary>
    /// This handler returns true, while every other handler here returns false.
    /// </summary>
    public bool Voice_Cancel(Command vri, string Context, string RecogTxt) {
      _navigator.PressCancelButton();
      return true;
    }
    
    public bool Voice_PrintPreview(Command vri, string Context, string RecogTxt) {
      bool isPrvwChecked;
      
      // The state returned by the navigator decides which confirmation phrase is spoken.
      isPrvwChecked = _navigator.PrintPreviewCheckbox();
      if (isPrvwChecked == true) {
        _voiceProvider.Voice.Speak("Show " + vri.TtsText);
      } else {
        _voiceProvider.Voice.Speak("Not showing "+ vri.TtsText);
      }
      return false;
    }

    public bool Voice_PrintCoverPage(Command vri, string Context, string RecogTxt) {
      return false;
    }

    public bool Voice_DisplayPrintOptions(Command vri, string Context, string RecogTxt) {
      bool isChecked;
      
      isChecked = _navigator.DisplayPrintOptionsCheckbox();
      if (isChecked == true) {
        _voiceProvider.Voice.Speak(vri.TtsText);
      } else {
        _voiceProvider.Voice.Speak("Not Displaying Print Options");
      }
      return false;
    }
  }
}
