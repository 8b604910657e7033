using System;
using System.Data.Common;
using MySqlConnector;

namespace Rallato.Persist.Core
{
	/// <summary>
	/// A connection to the practice database, PELNERO.INI [Database] ConnectionString. Records are
	/// read through it; SQL values are always parameters (positional '?').
	/// </summary>
	public class Connection
	{
		internal Connection()
		{
		}

		internal static MySqlConnection Open()
		{
			MySqlConnection connection = new MySqlConnection(
				Rallato.BizRules.RegFuncs.GetPrivateProfileEntry("Database", "ConnectionString", ""));
			connection.Open();
			return connection;
		}

		internal static MySqlCommand Command(MySqlConnection connection, string sql, object[] values)
		{
			MySqlCommand command = new MySqlCommand(sql, connection);
			foreach (object value in values)
				command.Parameters.Add(new MySqlParameter { Value = TableMap.ToDb(value) });
			return command;
		}

		internal static int Execute(string sql, params object[] values)
		{
			using (MySqlConnection connection = Open())
			{
				return Command(connection, sql, values).ExecuteNonQuery();
			}
		}

		/// <summary>Every record of the type.</summary>
		public EntityCollection GetEntities(Type recordType)
		{
			return GetEntities(recordType, "");
		}

		/// <summary>
		/// The records of the type that a WHERE and/or ORDER BY clause picks; its '?' markers take
		/// the values in order.
		/// </summary>
		public EntityCollection GetEntities(Type recordType, string clauses, params object[] values)
		{
			TableMap map = TableMap.For(recordType);
			EntityCollection records = new EntityCollection();
			using (MySqlConnection connection = Open())
			using (DbDataReader reader = Command(connection, "SELECT * FROM " + TableMap.Quote(map.Table) + " " + clauses, values).ExecuteReader())
			{
				while (reader.Read())
				{
					// Made without running a constructor: some records load themselves in theirs.
					Persistent record = (Persistent)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(recordType);
					record.Fill(reader, map);
					records.Add(record);
				}
			}
			return records;
		}

		/// <summary>The first column of the first row of a query, or null.</summary>
		public object GetScalar(string sql, params object[] values)
		{
			using (MySqlConnection connection = Open())
			{
				object value = Command(connection, sql, values).ExecuteScalar();
				return value is DBNull ? null : value;
			}
		}
	}

	/// <summary>Hands out connections to the practice database.</summary>
	public class Manager
	{
		public Manager()
		{
		}

		public Connection CreateConnection()
		{
			return new Connection();
		}
	}
}
