// Stand-in for HSPS.Interfaces.Voice (the speech SDK's voice interfaces): the contracts and command lists; no recogniser.
using System;
using System.Collections.Generic;

namespace HSPS.Interfaces.Voice
{
	public enum ErrorCodes : long
	{
		ERR_NONE = 0,
		ERR_TIMEOUT = 1,
		ERR_COMMAND_NOT_FOUND = 2
	}

	/// <summary>A word the recogniser listens for, with its id.</summary>
	public class VocabItem
	{
		private readonly int m_id;
		private readonly string m_word;

		public VocabItem(int id, string word)
		{
			m_id = id;
			m_word = word;
		}

		public int Id { get { return m_id; } }
		public string Word { get { return m_word; } }
	}

	/// <summary>A word and the name of the receiver's method that handles it.</summary>
	public class Command
	{
		private readonly VocabItem m_item;
		private readonly string m_handlerName;

		public Command(VocabItem item, string handlerName)
		{
			m_item = item;
			m_handlerName = handlerName;
		}

		public VocabItem Item { get { return m_item; } }
		public string HandlerName { get { return m_handlerName; } }
	}

	public class CommandList : List<Command>
	{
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
		void SendCommand(string context, IReceiveFromVoice target, string name, int option, CommandList commands);
	}

	/// <summary>What a program with voice control hands to its windows.</summary>
	public interface IVoiceProvider
	{
		bool VoiceIsInitialized();
		IVoice Voice { get; }
		void ActivateWindow(IntPtr window);
	}
}
