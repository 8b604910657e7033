/*
 * Connects the graphical perio chart to a voice engine. The constructor builds a list of 22 spoken
 * phrases, each paired with the name of a handler method in this class. InjectVoiceSend supplies
 * the engine used for sending and speaking. InjectNavigator supplies the chart and hooks its
 * Activated and Deactivated events to Load and UnloadVoice, which send the phrase list with a Load
 * or Unload code. Both injections must happen before either event fires or the engine calls back.
 * A matched phrase leads to a handler that asks the navigator to zoom, toggle a display option,
 * print or close, and records a name in _RecCmd.
 */
using System.Windows.Forms;

using BRIVINO.Interfaces.Voice;
using Rallato.Perio.Common;

namespace Rallato.Perio.GraphicalPerio
{
	/// <summary>
	/// ReceiveCommand handles control messages from the engine by return code, separately from the
	/// per-phrase Voice_ handlers below.
	/// </summary>
	public class GraphicalChartVoice : IVoiceGraphicalChartNavigation, IReceiveFromVoice
	{
		#region Grid data

		/// <summary>
		/// Each of these holds the value CmdLst.Add returned for its phrase, so a specific command
		/// can be reached through the list indexer; Load reads back only the two options entries.
		/// </summary>
		int eViewUpperLeftQuadrant;
		int eViewLowerLeftQuadrant;
		int eViewUpperRightQuadrant;
		int eViewLowerRightQuadrant;
		int eViewUpperArch;
		int eViewLowerArch;
		int eViewLeftSideOfMouth;
		int eViewRightSideOfMouth;
		int eViewFullMouth;
		int eShowOptions;
		int eHideOptions;
		int eShowData;
		int eBleeding;
		int eSuppuration;
		int eGingivalMargin;
		int eClinicalAttachmentLevel;
		int eMucogingivalJunction;
		int eMobility;
		int eFurcation;
		int eProbingDepth;
		int ePrint;
		int eClose;

		/// <summary>
		/// Filled once in the constructor; the same instance is sent on every Load and Unload.
		/// </summary>
		private CommandList _CmdLst = new CommandList();
		IGraphicalChartNavigator _navigator = null;
		/// <summary>
		/// Set by Load and never cleared, including by UnloadVoice.
		/// </summary>
		public bool LoadedCalled = false;
		/// <summary>
		/// Name of the last handler run for a recognized phrase, or "GetCurOpts" after the engine
		/// asks for a Load.
		/// </summary>
		public string _RecCmd;

		/// <summary>
		/// Returns the field itself, so changes made through it are carried by the next Load.
		/// </summary>
		public CommandList CmdLst
		{
			get
			{
				return _CmdLst;
			}
		}


		#endregion


		#region construction (infastructure) code

		/// <summary>
		/// Only builds commands; no voice traffic happens until both injections are done and the
		/// navigator activates.
		/// </summary>
		public GraphicalChartVoice()
		{
			#region creating voice list

			// IDs are handed out in the order of the Add calls below, 100 for View Upper Left
			// Quadrant through 121 for Close, so reordering or inserting calls renumbers later
			// phrases.
			long VocabIDsStart = 100;

			eViewUpperLeftQuadrant = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "View Upper Left Quadrant"),
				"Voice_ViewUpperLeftQuadrant"));
			
			eViewLowerLeftQuadrant = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "View Lower Left Quadrant"),
				"Voice_ViewLowerLeftQuadrant"));

			eViewUpperRightQuadrant = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "View Upper Right Quadrant"),
				"Voice_ViewUpperRightQuadrant") );
			
			eViewLowerRightQuadrant = _CmdLst.Add(new Command( new VocabItem(VocabIDsStart++, "View Lower Right Quadrant"),
				"Voice_ViewLowerRightQuadrant") );

			eViewUpperArch = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "View Upper Arch"), "Voice_ViewUpperArch"));
			eViewLowerArch = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "View Lower Arch"), "Voice_ViewLowerArch"));

			eViewLeftSideOfMouth = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "View Left Side of Mouth"), 
				"Voice_ViewLeftSideOfMouth"));
			eViewRightSideOfMouth = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "View Right Side of Mouth"), 
				"Voice_ViewRightSideOfMouth"));

			eViewFullMouth = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "View Full Mouth"),
				"Voice_ViewFullMouth"));

			// Show Options and Hide Options share one handler; the extra false argument is passed
			// only for Show Options.
			eShowOptions = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Show Options"), false,"Voice_ShowHideOptions", 
				"Options"));
			eHideOptions = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Hide Options"), "Voice_ShowHideOptions", 
				"Options"));

			eShowData = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Show Data"),"Voice_ShowData",
				"Data Measurements"));

			eBleeding = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Bleeding"), "Voice_Bleeding",
				"Bleeding"));

			eSuppuration = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Suppuration"), "Voice_Suppuration",
				"Suppuration"));

			eGingivalMargin = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Gingival Margin"), 
				"Voice_GingivalMargin", "Gingival Margin"));

			eClinicalAttachmentLevel = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Clinical Attachment Level"), 
				"Voice_ClinicalAttachmentLevel", "Clinical Attachment Level") );

			eMucogingivalJunction = _CmdLst.Add( new Command(new VocabItem(VocabIDsStart++, "Mucogingival Junction"), 
				"Voice_MucogingivalJunction", "Mucogingival Junction") );
			
			eMobility = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Mobility"), "Voice_Mobility",
				"Mobility"));
			
			eFurcation = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Furcation"), "Voice_Furcation", "Furcation"));

			eProbingDepth = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Probing Depth"), "Voice_ProbingDepth",
				"Probing Depth"));

			ePrint = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Print"), "Voice_Print",
				"Printing the Graphic Chart"));
			eClose = _CmdLst.Add(new Command(new VocabItem(VocabIDsStart++, "Close"), "Voice_Close",
				"Closing the Graphic Chart"));

			#endregion // creating voice list

		}

		/// <summary>
		/// Must run before the navigator raises Activated, since Load and all the menu handlers
		/// read _navigator without a null check.
		/// </summary>
		public void InjectNavigator(Rallato.Perio.Common.IGraphicalChartNavigator navigator)
		{
			_navigator = navigator;

			_navigator.Activated += new SomethingChanged(Load);	// when navigator is activated load the voice

			_navigator.Deactivated += new SomethingChanged(UnloadVoice); // when navigator is deactivated unload voice
		}


		/// <summary>
		/// Before sending, sets the two options commands opposite each other from the navigator's
		/// state: with options visible, Hide Options gets Show true and Show Options gets Show
		/// false, and the reverse when hidden. Needs InjectVoiceSend to have run, since it sends
		/// through _VoiceSender.
		/// </summary>
		public void Load()
		{
			LoadedCalled = true;
			CmdLst[eHideOptions].Show = _navigator.IsOptionsVisable();
			
			CmdLst[eShowOptions].Show = !CmdLst[eHideOptions].Show;
			_VoiceSender.Voice.SendCommand("Graphical Chart", this,"GraphicalChart",
				(long)BRIVINO.Interfaces.MessageParams.GraphicalChart.Load, CmdLst);
		}

		/// <summary>
		/// Sends the same list with the Unload code; the Show flags stay as the last Load left
		/// them.
		/// </summary>
		public void UnloadVoice()
		{
			_VoiceSender.Voice.SendCommand("Graphical Chart", this, "GraphicalChart",
				(long)BRIVINO.Interfaces.MessageParams.GraphicalChart.Unload,CmdLst);
		}

		#endregion // construction(infastructure) code

		/// <summary>
		/// Used for all outgoing traffic: command lists, spoken feedback and window activation.
		/// </summary>
		BRIVINO.Interfaces.Voice.IVoiceProvider _VoiceSender	= null;	// Cache it here

		#region voice DLL communication

		/// <summary>
		/// This function gets the sender for our output
		/// </summary>
		public void InjectVoiceSend(BRIVINO.Interfaces.Voice.IVoiceProvider voiceSender)
		{
			// Replaces any earlier provider; later sends and speech go through this one.
			_VoiceSender = voiceSender;
		}

		/// <summary>
		/// This is the function called by voice with the commands we reported on Load commands.
		/// Do not change the signature of this function.
		/// </summary>
		public void ReceiveCommand(string Context, long RetCode, string RecognizedText)
		{
			// Return codes other than Load and WindowActivated are ignored.
			switch(RetCode)
			{
				case (long)BRIVINO.Interfaces.MessageParams.GraphicalChart.Load:	// Get the user's current state option settings
					// Calling Load again re-reads the options visibility from the navigator, so
					// the resent list matches the chart's current state.
					_RecCmd = "GetCurOpts";
					Load();
					break;
				// Needs InjectNavigator to have run, since the window handle comes from
				// _navigator.
				case (long)BRIVINO.Interfaces.MessageParams.GraphicalChart.WindowActivated:
					// Request for control
					_VoiceSender.ActivateWindow(_navigator.getViewHandle());	// bring the graphical chart to the top of the z-order (so as to be clickable)
					break;
			}
		}

		#endregion

			#region menu responses
		/// <summary>
		/// Handler names must match the strings given to each Command in the constructor, so
		/// renaming a method without its string breaks that pairing. The view handlers return true
		/// and speak nothing, while the toggle handlers return false after speaking.
		/// </summary>
		public bool Voice_ViewUpperLeftQuadrant(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ViewUpperLeftQuadrant";
			_navigator.ZoomToQuadrant(MouthQuadrant.UpperLeftQuad);
			return true;
		}

		public bool Voice_ViewLowerLeftQuadrant(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ViewLowerLeftQuadrant";
			_navigator.ZoomToQuadrant(MouthQuadrant.LowerLeftQuad);
			return true;
		}

		public bool Voice_ViewUpperRightQuadrant(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ViewUpperRightQuadrant";
			_navigator.ZoomToQuadrant(MouthQuadrant.UpperRightQuad);
			return true;
		}

		public bool Voice_ViewLowerRightQuadrant(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ViewLowerRightQuadrant";
			_navigator.ZoomToQuadrant(MouthQuadrant.LowerRightQuad);
			return true;
		}

		public bool Voice_ViewUpperArch(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ViewUpperArch";
			_navigator.ZoomToQuadrant(MouthQuadrant.UpperFullArch);
			return true;
		}

		public bool Voice_ViewLowerArch(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ViewLowerArch";
			_navigator.ZoomToQuadrant(MouthQuadrant.LowerFullArch);
			return true;
		}

		public bool Voice_ViewLeftSideOfMouth(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ViewLeftSideOfMouth";
			_navigator.ZoomToQuadrant(MouthQuadrant.LeftMouth);
			return true;
		}

		public bool Voice_ViewRightSideOfMouth(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ViewRightSideOfMouth";
			_navigator.ZoomToQuadrant(MouthQuadrant.RightMouth);
			return true;
		}
		public bool Voice_ViewFullMouth(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_FullMouth";

			_navigator.ZoomToQuadrant(MouthQuadrant.FullMouth);

			return true;
		}

		/// <summary>
		/// The spoken prefix defaults to "Hide " and becomes "Show " only when BtnShowLegend
		/// returns true, then the command's text-to-speech text is appended.
		/// </summary>
		public bool Voice_ShowHideOptions(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ShowOptions";
			bool ShowFlag = _navigator.BtnShowLegend();
			
			string chk = "Hide ";

			if (ShowFlag)
			{
				chk = "Show ";
			}
			
			_VoiceSender.Voice.Speak(chk + vri.TtsText);
			return false;
		}

		/// <summary>
		/// Each checkbox handler from here through ProbingDepth follows this pattern: the bool
		/// returned by the navigator call picks "Show " or "Hide " as the prefix spoken before the
		/// command's text-to-speech text.
		/// </summary>
		public bool Voice_ShowData(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ShowData";
			bool ShowFlag = _navigator.ChkBoxShowData();
			if (ShowFlag)
			{
				_VoiceSender.Voice.Speak("Show " + vri.TtsText);
			}
			else
			{
				_VoiceSender.Voice.Speak("Hide " + vri.TtsText);
			}
			return false;
		}

		public bool Voice_Bleeding(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_Bleeding";
			bool ShowFlag = _navigator.ChkBoxBleeding();
			if (ShowFlag)
			{
				_VoiceSender.Voice.Speak("Show " + vri.TtsText);
			}
			else
			{
				_VoiceSender.Voice.Speak("Hide " + vri.TtsText);
			}
			return false;
		}

		public bool Voice_Suppuration(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_Suppuration";
			bool ShowFlag = _navigator.ChkBoxSuppuration();
			if (ShowFlag)
			{
				_VoiceSender.Voice.Speak("Show " + vri.TtsText);
			}
			else
			{
				_VoiceSender.Voice.Speak("Hide " + vri.TtsText);
			}
			return false;
		}

		public bool Voice_GingivalMargin(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_GingivalMargin";
			bool ShowFlag = _navigator.ChkBoxGingivalMargin();
			if (ShowFlag)
			{
				_VoiceSender.Voice.Speak("Show " + vri.TtsText);
			}
			else
			{
				_VoiceSender.Voice.Speak("Hide " + vri.TtsText);
			}
			return false;
		}

		public bool Voice_ClinicalAttachmentLevel(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ClinicalAttachmentLevel";
			bool ShowFlag = _navigator.ChkBoxClinicalAttachmentLevel();
			if (ShowFlag)
			{
				_VoiceSender.Voice.Speak("Show " + vri.TtsText);
			}
			else
			{
				_VoiceSender.Voice.Speak("Hide " + vri.TtsText);
			}
			return false;
		}

		public bool Voice_MucogingivalJunction(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_MucogingivalJunction";
			bool ShowFlag = _navigator.ChkBoxMucogingivalJunction();
			if (ShowFlag)
			{
				_VoiceSender.Voice.Speak("Show " + vri.TtsText);
			}
			else
			{
				_VoiceSender.Voice.Speak("Hide " + vri.TtsText);
			}
			return false;
		}

		public bool Voice_Mobility(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_Mobility";	
			bool ShowFlag = _navigator.ChkBoxMobility();
			if (ShowFlag)
			{
				_VoiceSender.Voice.Speak("Show " + vri.TtsText);
			}
			else
			{
				_VoiceSender.Voice.Speak("Hide " + vri.TtsText);
			}
			return false;
		}

		public bool Voice_Furcation(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_Furcation";
			bool ShowFlag = _navigator.ChkBoxFurcation();
			if (ShowFlag)
			{
				_VoiceSender.Voice.Speak("Show " + vri.TtsText);
			}
			else
			{
				_VoiceSender.Voice.Speak("Hide " + vri.TtsText);
			}
			return false;
		}

		public bool Voice_ProbingDepth(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_ProbingDepth";
			bool ShowFlag = _navigator.ChkBoxProbingDepth();
			if (ShowFlag)
			{
				_VoiceSender.Voice.Speak("Show " + vri.TtsText);
			}
			else
			{
				_VoiceSender.Voice.Speak("Hide " + vri.TtsText);
			}
			return false;
		}

		/// <summary>
		/// Print and Close give no spoken feedback and return true, like the view handlers.
		/// </summary>
		public bool Voice_Print(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_Print";
			_navigator.BtnPrint();
			return true;
		}

		public bool Voice_Close(Command vri, string Context, string RecogTxt)
		{
			_RecCmd = "Voice_Close";
			_navigator.BtnClose();
			return true;
		}
		#endregion
    } // end of class
} // end of namespace
