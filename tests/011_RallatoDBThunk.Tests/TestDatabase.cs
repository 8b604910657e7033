using System;
using System.IO;
using MySqlConnector;

namespace Rallato.Tests
{
	/// <summary>
	/// Runs SQL on the test database named in PELNERO.INI, to put in the rows a test starts from.
	/// </summary>
	public static class TestDatabase
	{
		public static string Home
		{
			get { return Environment.GetEnvironmentVariable("PELNERO_HOME"); }
		}

		public static void Execute(string sql, params object[] values)
		{
			string connection = null;
			foreach (string line in File.ReadAllLines(Path.Combine(Home, "PELNERO.INI")))
				if (line.StartsWith("ConnectionString="))
					connection = line.Substring("ConnectionString=".Length);
			using (MySqlConnection conn = new MySqlConnection(connection))
			{
				conn.Open();
				MySqlCommand cmd = new MySqlCommand(sql, conn);
				foreach (object value in values)
					cmd.Parameters.Add(new MySqlParameter { Value = value });
				cmd.ExecuteNonQuery();
			}
		}
	}
}
