using System;
using System.Diagnostics;
using System.IO;
using Rallato.BizRules;
using Pelnero.Stubs.WebServices;
using Rallato.BridaTo.BridaToTools;

namespace Rallato.Examples
{
	/// <summary>
	/// Does the host program's part for 012: creates BridaToToolsClass and calls its entry methods,
	/// BridaToToolsExample [METHOD [PATIENT]], METHOD one of wizard, settings, questionnaire, comm,
	/// websync, imports, updates, plan; without METHOD it calls each in that order. The web
	/// services are the stand-in of stubs/WebServices, started here on PELNERO_WS_PORT (3408) with
	/// its state in WebServices.json of PELNERO_HOME (at first holding the practice's eCentral sign-in),
	/// and named in PELNERO.INI.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			Process services = StartWebServices();
			try
			{
				BridaToToolsClass tools = new BridaToToolsClass();
				string method = args.Length > 0 ? args[0] : "";
				long patient = args.Length > 1 ? long.Parse(args[1]) : 1;
				foreach (string name in new[] { "wizard", "settings", "questionnaire", "comm", "websync", "imports", "updates", "plan" })
					if (method == "" || method == name)
						Console.WriteLine("{0}: {1}", name, Call(tools, name, patient));
				return 0;
			}
			finally
			{
				services.Kill();
			}
		}

		private static object Call(BridaToToolsClass tools, string name, long patient)
		{
			switch (name)
			{
				case "wizard": return tools.ShowWebSyncWizard();
				case "settings": return tools.ShowWebSyncSettings();
				case "questionnaire": return tools.ShowPatQuestUploadOverride();
				case "comm": return tools.ShowCommServices();
				case "websync": return tools.ShowWebSync(false);
				case "imports": return tools.ShowPatientImports();
				case "updates": return tools.GetUpdates();
				default: return tools.GetTreatmentPlanData(patient, true, true, false);
			}
		}

		private static Process StartWebServices()
		{
			string state = Path.Combine(Environment.GetEnvironmentVariable("PELNERO_HOME") ?? ".", "WebServices.json");
			string user, password;
			if (!File.Exists(state) && UserFuncs.GetUserInfo(out user, out password))
				File.WriteAllText(state, "{\"accounts\": {\"" + user + "\": \"" + password + "\"}}");
			return LocalServer.Start(state);
		}
	}
}
