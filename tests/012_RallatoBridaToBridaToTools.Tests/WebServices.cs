using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Rallato.BizRules;

namespace Rallato.Tests
{
	/// <summary>
	/// The web services' stand-in (stubs/WebServices) on PELNERO_WS_PORT (3408), named in
	/// PELNERO.INI, with a state file the tests write; and answers to the dialogs the jobs show.
	/// </summary>
	public static class WebServices
	{
		private static Process m_server;

		public static string StateFile
		{
			get { return Path.Combine(TestDatabase.Home, "WebServices-test.json"); }
		}

		/// <summary>Starts the server once; the state is what the test gives (JSON).</summary>
		public static void Start(string a_state)
		{
			File.WriteAllText(StateFile, a_state.Replace('\'', '"'));
			if (m_server != null)
				return;
			string port = Environment.GetEnvironmentVariable("PELNERO_WS_PORT") ?? "3408";
			string url = "http://127.0.0.1:" + port + "/services/";
			RegFuncs.WritePrivateProfileEntry("Ident", "IdentWebServiceURL", url + "services2");
			RegFuncs.WritePrivateProfileEntry("Ident", "LabcaseWebServiceURL", url + "IdentPelnero");
			string server = Path.Combine(Path.GetDirectoryName(typeof(WebServices).Assembly.Location), "..", "stubs", "WebServices", "server.py");
			m_server = Process.Start(new ProcessStartInfo("python3", "\"" + server + "\" " + port + " \"" + StateFile + "\" " + Process.GetCurrentProcess().Id)
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
			AppDomain.CurrentDomain.ProcessExit += delegate { m_server.Kill(); };
			for (int i = 0; i < 50; i++)
			{
				try
				{
					new TcpClient("127.0.0.1", int.Parse(port)).Close();
					return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
		}

		public static string State
		{
			get { return File.ReadAllText(StateFile).Replace(" ", "").Replace("\n", ""); }
		}

		/// <summary>
		/// Acts on the next form that opens and is a T (and ready); the form is closed when the act
		/// fails. Stop the timer returned when the form may not come.
		/// </summary>
		public static System.Windows.Forms.Timer Answer<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (ready == null || ready(f)));
				if (form == null)
					return;
				timer.Stop();
				try
				{
					act(form);
				}
				catch (Exception)
				{
					form.Close();
				}
			};
			timer.Start();
			return timer;
		}

		public static T Field<T>(object a_owner, string a_name)
		{
			return (T)a_owner.GetType().GetField(a_name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(a_owner);
		}

		public static void Click(Control a_form, string a_button)
		{
			((Button)a_form.Controls.Find(a_button, true)[0]).PerformClick();
		}

		/// <summary>The first value the query finds, read over the test database's connection.</summary>
		public static object Scalar(string a_sql)
		{
			string connection = File.ReadAllText(Path.Combine(TestDatabase.Home, "PELNERO.INI")).Split('\n')
				.First(l => l.StartsWith("ConnectionString=")).Substring("ConnectionString=".Length).Trim();
			using (MySqlConnector.MySqlConnection conn = new MySqlConnector.MySqlConnection(connection))
			{
				conn.Open();
				return new MySqlConnector.MySqlCommand(a_sql, conn).ExecuteScalar();
			}
		}

		public static string Log
		{
			get
			{
				string path = Path.Combine(TestDatabase.Home, "BRIDATO.LOG");
				return File.Exists(path) ? File.ReadAllText(path) : "";
			}
		}
	}
}
