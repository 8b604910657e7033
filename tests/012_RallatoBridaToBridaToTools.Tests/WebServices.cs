using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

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
			m_server = Pelnero.Stubs.WebServices.LocalServer.Start(StateFile);
			AppDomain.CurrentDomain.ProcessExit += delegate { m_server.Kill(); };
		}

		public static string State
		{
			get { return File.ReadAllText(StateFile).Replace(" ", "").Replace("\n", ""); }
		}

		/// <summary>Acts on the next form that opens and is a T (shown, and ready); see Dialogs.Answer.</summary>
		public static void Answer<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
		{
			Dialogs.Answer(f => f is T && f.Visible && (ready == null || ready((T)f)), f => act((T)f));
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
