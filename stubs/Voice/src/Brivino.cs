// Stand-in for BRIVINO.Interfaces.Voice, the same speech SDK under its later name: its types are the HSPS ones, extended so that either name may be handed where the other is asked for.
namespace BRIVINO.Interfaces.Voice
{
	public interface IReceiveFromVoice : HSPS.Interfaces.Voice.IReceiveFromVoice
	{
	}

	public interface IVoiceProvider : HSPS.Interfaces.Voice.IVoiceProvider
	{
	}

	public class VocabItem : HSPS.Interfaces.Voice.VocabItem
	{
		public VocabItem(long id, string word) : base(id, word) { }
		public VocabItem(long id, string display, string recognised) : base(id, display, recognised) { }
		public VocabItem(long id, string parent, string display, string recognised) : base(id, parent, display, recognised) { }
		public VocabItem(long id, string display, string[] recognised) : base(id, display, recognised) { }
		public VocabItem(long id, string parent, string display, string[] recognised) : base(id, parent, display, recognised) { }
	}

	public class Command : HSPS.Interfaces.Voice.Command
	{
		public Command(VocabItem item, string handlerName) : base(item, handlerName) { }
		public Command(VocabItem item, string handlerName, string ttsText) : base(item, handlerName, ttsText) { }
		public Command(VocabItem item, string handlerName, object userObject) : base(item, handlerName, userObject) { }
		public Command(VocabItem item, bool show, string handlerName) : base(item, show, handlerName) { }
		public Command(VocabItem item, bool show, string handlerName, string ttsText) : base(item, show, handlerName, ttsText) { }
		public Command(VocabItem item, bool show, string handlerName, string ttsText, object userObject) : base(item, show, handlerName, ttsText, userObject) { }

		public new VocabItem TItm { get { return (VocabItem)base.TItm; } }
	}

	/// <summary>Called when dictation into a text box ends.</summary>
	public delegate void EndDictationDelegate();

	public class CommandList : HSPS.Interfaces.Voice.CommandList
	{
		public new Command this[int index]
		{
			get { return (Command)base[index]; }
		}
	}
}

namespace BRIVINO.Interfaces.MessageParams
{
	/// <summary>What the graphical chart tells the voice engine about its window.</summary>
	public enum GraphicalChart
	{
		Load = 1,
		Unload,
		WindowActivated
	}
}
