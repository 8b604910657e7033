using System;
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;

namespace Rallato.Shared.Nondb
{
	/// <summary>
	/// Whether voice control is on (PELNERO.INI [Voice] Enabled=1), and the voice provider the
	/// program uses when it is.
	/// </summary>
	public static class VoiceDynLoad
	{
		private static IVoiceProvider m_provider;

		public static bool IsVoiceRegistrySet()
		{
			return RegFuncs.GetAppSettingsBool("Voice", "Enabled", false);
		}

		public static void InjectVoiceProvider(IVoiceProvider a_provider)
		{
			m_provider = a_provider;
		}

		public static IVoiceProvider VoiceProvider
		{
			get { return m_provider; }
		}
	}

	/// <summary>
	/// The voice provider handed to the windows when voice is on. No recogniser is installed here,
	/// so it never initializes, and its voice takes the commands and recognises nothing.
	/// </summary>
	public class PassthroughVoiceProvider : IVoiceProvider
	{
		private readonly HSPS.Interfaces.Voice.IVoice m_voice = new HSPS.Interfaces.Voice.SilentVoice();

		public PassthroughVoiceProvider()
		{
		}

		public bool VoiceIsInitialized()
		{
			return false;
		}

		public HSPS.Interfaces.Voice.IVoice Voice
		{
			get { return m_voice; }
		}

		/// <summary>Brings the window to the front, as a recognised command would.</summary>
		public bool ActivateWindow(IntPtr a_window)
		{
			Control window = Control.FromHandle(a_window);
			if (window == null)
				return false;
			window.FindForm().Activate();
			return true;
		}

		public void InitializeVoice(string a_application, Form a_window)
		{
		}

		public void CloseVoice()
		{
		}
	}
}
