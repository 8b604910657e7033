// Stand-in for HSPS.Interfaces.Voice (the speech SDK's voice interfaces): the contracts and command lists; no recogniser.
using System;

namespace HSPS.Interfaces.Voice
{
	public enum ErrorCodes : long
	{
		ERR_NONE = 0,
		ERR_TIMEOUT = 1,
		ERR_COMMAND_NOT_FOUND = 2
	}

	/// <summary>A phrase the recogniser listens for, with its id, the text shown and the forms recognised.</summary>
	public class VocabItem
	{
		private readonly int m_id;
		private readonly string m_parent;
		private readonly string m_display;
		private readonly string[] m_recognised;

		public VocabItem(long id, string word) : this(id, null, word, new string[] { word })
		{
		}

		public VocabItem(long id, string display, string recognised) : this(id, null, display, new string[] { recognised })
		{
		}

		public VocabItem(long id, string parent, string display, string recognised) : this(id, parent, display, new string[] { recognised })
		{
		}

		public VocabItem(long id, string display, string[] recognised) : this(id, null, display, recognised)
		{
		}

		public VocabItem(long id, string parent, string display, string[] recognised)
		{
			m_id = (int)id;
			m_parent = parent;
			m_display = display;
			m_recognised = recognised;
		}

		public int Id { get { return m_id; } }
		public string Word { get { return m_display; } }
		public string ParentText { get { return m_parent; } }
		public string DisplayText { get { return m_display; } }
		public string[] ArrRecogText { get { return m_recognised; } }
	}

	/// <summary>A phrase and the name of the receiver's method that handles it.</summary>
	public class Command
	{
		private readonly VocabItem m_item;
		private readonly string m_handlerName;
		private readonly string m_ttsText;
		private readonly object m_userObject;
		private bool m_show = true;

		public Command(VocabItem item, string handlerName) : this(item, true, handlerName, null, null)
		{
		}

		public Command(VocabItem item, string handlerName, string ttsText) : this(item, true, handlerName, ttsText, null)
		{
		}

		public Command(VocabItem item, string handlerName, object userObject) : this(item, true, handlerName, null, userObject)
		{
		}

		public Command(VocabItem item, bool show, string handlerName) : this(item, show, handlerName, null, null)
		{
		}

		public Command(VocabItem item, bool show, string handlerName, string ttsText) : this(item, show, handlerName, ttsText, null)
		{
		}

		public Command(VocabItem item, bool show, string handlerName, string ttsText, object userObject)
		{
			m_item = item;
			m_show = show;
			m_handlerName = handlerName;
			m_ttsText = ttsText;
			m_userObject = userObject;
		}

		public VocabItem Item { get { return m_item; } }
		public VocabItem TItm { get { return m_item; } }
		public string HandlerName { get { return m_handlerName; } }
		public string CallBackFunc { get { return m_handlerName; } }
		public string TtsText { get { return m_ttsText; } }
		public object UserDefObj { get { return m_userObject; } }
		public bool Show { get { return m_show; } set { m_show = value; } }
	}

	/// <summary>The commands of a window; Add gives the index of the command added.</summary>
	public class CommandList : System.Collections.CollectionBase
	{
		public int Add(Command command)
		{
			return List.Add(command);
		}

		public Command this[int index]
		{
			get { return (Command)List[index]; }
		}
	}

	/// <summary>A window that voice commands are sent to.</summary>
	public interface IReceiveFromVoice
	{
		void ReceiveCommand(string context, long retCode, string recognizedText);
	}

	/// <summary>The recogniser and speaker.</summary>
	public interface IVoice
	{
		void Speak(string text);
		int SendCommand(string context, IReceiveFromVoice target, string name, long option, CommandList commands);
		void StartDictationMode(System.Windows.Forms.RichTextBox box, Delegate done);
		void StartEditMode(System.Windows.Forms.RichTextBox box, Delegate done);
	}

	/// <summary>What a program with voice control hands to its windows.</summary>
	public interface IVoiceProvider
	{
		bool VoiceIsInitialized();
		IVoice Voice { get; }
		bool ActivateWindow(IntPtr window);
		void InitializeVoice(string application, System.Windows.Forms.Form window);
		void CloseVoice();
	}
}

namespace HSPS.Interfaces.Voice
{
	/// <summary>The voice of a provider with no recogniser attached: it takes the commands and recognises nothing.</summary>
	public class SilentVoice : IVoice
	{
		public void Speak(string text)
		{
		}

		public int SendCommand(string context, IReceiveFromVoice target, string name, long option, CommandList commands)
		{
			return 0;
		}

		public void StartDictationMode(System.Windows.Forms.RichTextBox box, Delegate done)
		{
		}

		public void StartEditMode(System.Windows.Forms.RichTextBox box, Delegate done)
		{
		}
	}
}
