// Part of the stand-in for the WebSync web services: starts server.py (in this folder) for the BridaTo example and its tests.
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Rallato.BizRules;

namespace Pelnero.Stubs.WebServices
{
	public static class LocalServer
	{
		/// <summary>
		/// Starts server.py on PELNERO_WS_PORT (3408) with the state file given, for as long as this
		/// process lives, names it in PELNERO.INI ([Ident] IdentWebServiceURL, LabcaseWebServiceURL), and
		/// waits up to 5 s for it to listen.
		/// </summary>
		public static Process Start(string a_stateFile)
		{
			string port = Environment.GetEnvironmentVariable("PELNERO_WS_PORT") ?? "3408";
			string url = "http://127.0.0.1:" + port + "/services/";
			RegFuncs.WritePrivateProfileEntry("Ident", "IdentWebServiceURL", url + "services2");
			RegFuncs.WritePrivateProfileEntry("Ident", "LabcaseWebServiceURL", url + "IdentPelnero");
			string server = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "stubs", "WebServices", "server.py");
			Process process = Process.Start(new ProcessStartInfo("python3", "\"" + server + "\" " + port + " \"" + a_stateFile + "\" " + Process.GetCurrentProcess().Id)
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			for (int i = 0; i < 50; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", int.Parse(port)).Close();
					break;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
			return process;
		}
	}
}
