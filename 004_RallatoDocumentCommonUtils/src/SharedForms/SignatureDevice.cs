using System;
using System.Reflection;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;
using Rallato.Shared.Nondb;

namespace Rallato.Shared.Forms
{
	/// <summary>
	/// The signature pad set up for this workstation: [Signature] DeviceId in PELNERO.INI names it ("DEFAULT" or
	/// empty: none), and the entry of that id names the DLL that holds its IESignatureDevice.
	/// </summary>
	public static class SignatureDevice
	{
		public static string GetCurrentSigningDeviceId()
		{
			return RegFuncs.GetAppSettingsString("Signature", "DeviceId", "DEFAULT");
		}

		public static string GetSigningDeviceDllPath(string deviceId)
		{
			return RegFuncs.GetAppSettingsString("Signature", deviceId, "");
		}

		/// <summary>The first IESignatureDevice class of the DLL, created; null when there is none.</summary>
		public static IESignatureDevice CreateDeviceInstance(string dllPath)
		{
			foreach (Type type in Assembly.LoadFrom(dllPath).GetTypes())
				if (typeof(IESignatureDevice).IsAssignableFrom(type) && !type.IsAbstract)
					return (IESignatureDevice)Activator.CreateInstance(type);
			return null;
		}
	}
}
