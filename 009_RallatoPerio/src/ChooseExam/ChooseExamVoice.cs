using System;
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;
using Rallato.Perio.Common;

namespace Rallato.Perio.ChooseExam
{
	/// <summary>
	/// Summary description for ChooseExamVoice.
	/// </summary>
	public class ChooseExamVoice : IReceiveFromVoice
	{
    private ChooseExamDialog.ChooseExamDialogKind _dlgKind;
    private IChooseExamNavigator _navigator;
    private IVoiceProvider _voiceSender;
    private CommandList _commandList;

    // Our reference to our commands
    private int eOKButton;
    private int eCancel;
    private int eMoveUp;
    private int eMoveDown;
    private int ePageUp;
    private int ePageDown;
    private int eTop;
    private int eBottom;
    private int eSelect;
    //these are used in testing to help determine resultant response
    public bool LoadedCalled = false;
    public string _RecCmd;

    public IChooseExamNavigator Navigator { get => _navigator; set => _navigator = value; }
    public CommandList CommandList => _commandList;

    /// <summary>
    /// class constructor
    /// </summary>
		public ChooseExamVoice(ChooseExamDialog.ChooseExamDialogKind dlgKind)
		{
      // Vocabulary IDs run from 100 in the order added: OK is 100 and Bottom is 107. Select is
      // added only for SelectExams and gets 108. Reordering these lines renumbers the IDs.
      long id = 100;
      _dlgKind = dlgKind;
      // Create them
      _commandList = new CommandList();
      string okButton = ChooseExamDialog.OKButtonName(_dlgKind);
      // The "&" mnemonic marker is removed so the spoken phrase matches the visible button text.
      okButton = okButton.Replace("&", "");
      eOKButton = _commandList.Add(new Command(new VocabItem(id++, okButton), "Voice_OK"));
      eCancel = _commandList.Add(new Command(new VocabItem(id++, "Cancel"), "Voice_Cancel"));
      // Two phrasings are given, the second with an optional count. The second argument names the
      // matching Voice_ method below; keep them in step when renaming.
      eMoveUp = _commandList.Add(new Command(new VocabItem(id++, "Move Up <1-9>", "Move Up <[opt]1-9>"), "Voice_MoveUpCnt"));
      eMoveDown = _commandList.Add(new Command(new VocabItem(id++, "Move Down <1-9>", "Move Down <[opt]1-9>"), "Voice_MoveDownCnt"));
      ePageUp = _commandList.Add(new Command(new VocabItem(id++, "Page Up"), "Voice_PageUp"));
      ePageDown = _commandList.Add(new Command(new VocabItem(id++, "Page Down"), "Voice_PageDown"));
      eTop = _commandList.Add(new Command(new VocabItem(id++, "Top"), "Voice_Top"));
      eBottom = _commandList.Add(new Command(new VocabItem(id++, "Bottom"), "Voice_Bottom"));
      if (ChooseExamDialog.ChooseExamDialogKind.SelectExams == dlgKind)
      {
        eSelect = _commandList.Add(new Command(new VocabItem(id++, "Select"), "Voice_Select"));
      }
		}

    public void InjectNavigator(IChooseExamNavigator navigator)
    {
      // Commands are loaded and unloaded as the navigator activates and deactivates. The navigator
      // must implement IActivate and IDeactivate.
      Navigator = navigator;
      ((IActivate)Navigator).Activated += new SomethingChanged(Load);
      ((IDeactivate)Navigator).Deactivated += new SomethingChanged(UnloadVoice);
    }
    /// <summary>
    /// Set the Current List of Commands to the Voice Provider
    /// </summary>
    /// 
    public void Load()
    {
      LoadedCalled = true;  //just for testing
      // InjectVoiceSend must have run first; until then _voiceSender is null.
      _voiceSender.Voice.SendCommand(ChooseExamDialog.TitleBarText(_dlgKind), this,
        "Open/Delete/Select Exam", 3L, _commandList);
    }
    public void UnloadVoice()
    {
      _voiceSender.Voice.SendCommand(ChooseExamDialog.TitleBarText(_dlgKind), this,
        "Open/Delete/Select Exam", 8L, _commandList);
    }

    public void InjectVoiceSend( IVoiceProvider voiceSender)
    {
      _voiceSender = voiceSender;
    }
    //voice callbacks
    /// <summary>
    /// Callback from Voice for OK
    /// </summary>
    public bool Voice_OK(Command vri, string Context, string RecogTxt)
    {
      _RecCmd = RecogTxt; //just for tests
      // Speaks only when OK actually accepted the choice, not when validation or the delete
      // confirmation stopped it.
      if (Navigator.OK())
      {
        // Say a single word if we select a value from the list.  If you ask to select this -it is redundant
        switch (_dlgKind)
        {
          case ChooseExamDialog.ChooseExamDialogKind.Open:
            _voiceSender.Voice.Speak("Exam Opened");
            break;
          case ChooseExamDialog.ChooseExamDialogKind.Delete:
            _voiceSender.Voice.Speak("Exam Deleted");
            break;
          case ChooseExamDialog.ChooseExamDialogKind.SelectExams:
            _voiceSender.Voice.Speak("Exams Selected");
            break;
				}
      }
      // don't let the OK button command be de-registered.
      return false;
    }
    /// <summary>
    /// Callback from Voice for Cancel
    /// </summary>
    public bool Voice_Cancel(Command vri, string Context, string RecogTxt)
    {
      _RecCmd = "Cancel";  //just for tests
      Navigator.Cancel();
      return true;
    }
    /// <summary>
    /// Voice Callback to move up
    /// </summary>
    public bool Voice_MoveUpCnt(Command vri, string Context, string RecogTxt)
    {
      int MovCnt = 1;
      // "Move Up 3" yields "3", so the move is -3. Plain "Move Up" is shorter than the prefix and
      // moves 1. int.Parse throws if the remainder is not a number.
      if (RecogTxt.Length > ("Move Up ".Length)) 
      {
        MovCnt = int.Parse(RecogTxt.Substring("Move Up ".Length));
      }
      // Echoes the phrase only when the selection really moved.
      if (Navigator.Move( -MovCnt))
      {
        _voiceSender.Voice.Speak(RecogTxt);
      }
      return false;
    }
    /// <summary>
    /// Voice Callback to move down
    /// </summary>
    public bool Voice_MoveDownCnt(Command vri, string Context, string RecogTxt)
    {
      int MovCnt = 1;
      if (RecogTxt.Length > ("Move Down ".Length))
      {
        // "Move Down 4" moves 4. Plain "Move Down" moves 1.
        MovCnt = int.Parse(RecogTxt.Substring("Move Down ".Length));
      }
      if (Navigator.Move( MovCnt))
      {
        _voiceSender.Voice.Speak(RecogTxt);
      }
      return false;
    }
    /// <summary>
    /// Voice Callback to move a page up
    /// </summary>
    public bool Voice_PageUp(Command vri, string Context, string RecogTxt)
    {
      _RecCmd = "Page -1";  //just for tests
      Navigator.Page(-1);
      return true;
    }
    /// <summary>
    /// Voice Callback to move a page down
    /// </summary>
    public bool Voice_PageDown(Command vri, string Context, string RecogTxt)
    {
      _RecCmd = "Page 1";  //just for tests
      Navigator.Page(1);
      return true;
    }
    /// <summary>
    /// Voice Callback to move to the tope of list
    /// </summary>
    public bool Voice_Top(Command vri, string Context, string RecogTxt)
    {
      _RecCmd = "Top";  //just for tests
      Navigator.Top();
      return true;
    }
    /// <summary>
    /// Voice Callback to move to the bottom of list
    /// </summary>
    public bool Voice_Bottom(Command vri, string Context, string RecogTxt)
    {
      _RecCmd = "Bottom"; //just for tests
      Navigator.Bottom();
      return true;
    }
    /// <summary>
    /// Voice Callback to select an item
    /// </summary>
    public bool Voice_Select(Command vri, string Context, string RecogTxt)
    {
      _RecCmd = "Select"; //just for tests
      Navigator.Select();
      return true;
    }
    /// <summary>
    /// Receive Notification from the Voice Engine based on various actions
    /// </summary>
    /// <param name="Context">in this case Exam</param>
    /// <param name="RetCode">Voice code about why is the message notification is occuring</param>
    /// <param name="RecognizedText">text that was recognized</param>
    public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
    {
      // check RetCode for any additional processing
      switch (RetCode)
      {
        // Code 3 re-sends the command list, code 7 brings the dialog forward, and all other codes
        // are ignored.
        case 3:
          _RecCmd = "GetCurOpts";  //just for tests
          Load();
          break;

        // This app needs to be put back on top
        case 7:
          Navigator.BringToTop();
          break;

        default:
          break;
      }  //end of switch 

    }  //end of ReceiveCommand function

    public bool ActivateWin(IntPtr HWnd)
    {
      return _voiceSender.ActivateWindow(HWnd);
    }
  }
}
