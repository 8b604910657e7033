using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using MySqlConnector;

namespace Rallato.DBThunk
{
	/// <summary>
	/// Base of the SP_ classes: runs their SQL text on the practice database. The connection string
	/// is PELNERO.INI [Database] ConnectionString. One connection is kept open, so GetIdentity reads
	/// the identity of the last insert made through it. Parameters are positional '?' markers; each
	/// one carries its column name as SourceColumn, which ExecuteInsert and ExecuteUpdate use to
	/// bind every row's values.
	/// </summary>
	public abstract class StoredProcBase
	{
		private static MySqlConnection m_connection;
		private static readonly object m_lock = new object();

		[DllImport("Rallato32.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_GetPrivateProfileString([In] string Section, [In] string ValueName,
			[In] string lpDefault, [Out] StringBuilder lpReturnStringBuilder, int nSize, [In] string Pelnero);

		protected StoredProcBase()
		{
		}

		private static MySqlConnection Connection
		{
			get
			{
				lock (m_lock)
				{
					if (m_connection == null || m_connection.State != ConnectionState.Open)
					{
						StringBuilder connectionString = new StringBuilder(1000);
						RALLATO_GetPrivateProfileString("Database", "ConnectionString", "", connectionString, 1000, "PELNERO");
						m_connection = new MySqlConnection(connectionString.ToString());
						m_connection.Open();
					}
					return m_connection;
				}
			}
		}

		protected internal static IDbCommand CreateCommand(string a_sqlText)
		{
			return new MySqlCommand(a_sqlText, Connection);
		}

		protected internal static IDbDataParameter AddParameter(IDbCommand a_command, string a_columnName, DbType a_type, int a_size)
		{
			IDbDataParameter param = a_command.CreateParameter();
			param.DbType = a_type;
			param.Size = a_size;
			param.SourceColumn = a_columnName;
			a_command.Parameters.Add(param);
			return param;
		}

		protected internal static DataTable ExecuteSelect(string a_tableName, IDbCommand a_command)
		{
			DataTable table = new DataTable(a_tableName);
			lock (m_lock)
			{
				new MySqlDataAdapter((MySqlCommand)a_command).Fill(table);
			}
			return table;
		}

		/// <summary>The rows of a table whose integer column holds the value.</summary>
		protected internal static DataTable SelectById(string a_table, string a_column, int a_id)
		{
			IDbCommand cmd = CreateCommand(string.Format("SELECT * FROM {0} WHERE {1} = ?", a_table, a_column));
			AddParameter(cmd, a_column, DbType.Int32, 4).Value = a_id;
			return ExecuteSelect(a_table + "-" + a_id, cmd);
		}

		protected internal static int ExecuteCount(IDbCommand a_command)
		{
			lock (m_lock)
			{
				return Convert.ToInt32(a_command.ExecuteScalar());
			}
		}

		protected internal static int ExecuteNonQuery(IDbCommand a_command)
		{
			lock (m_lock)
			{
				return a_command.ExecuteNonQuery();
			}
		}

		/// <summary>Runs the command once for each added row of the table; returns the rows inserted.</summary>
		protected internal static int ExecuteInsert(DataTable a_table, IDbCommand a_command)
		{
			return ExecuteForRows(a_table, a_command, DataRowState.Added);
		}

		/// <summary>Runs the command once for each modified row of the table; returns the rows updated.</summary>
		protected internal static int ExecuteUpdate(DataTable a_table, IDbCommand a_command)
		{
			return ExecuteForRows(a_table, a_command, DataRowState.Modified);
		}

		private static int ExecuteForRows(DataTable a_table, IDbCommand a_command, DataRowState a_state)
		{
			int rows = 0;
			lock (m_lock)
			{
				foreach (DataRow row in a_table.Select(null, null,
					a_state == DataRowState.Added ? DataViewRowState.Added : DataViewRowState.ModifiedCurrent))
				{
					foreach (IDbDataParameter param in a_command.Parameters)
					{
						param.Value = row[param.SourceColumn];
					}
					rows += a_command.ExecuteNonQuery();
					row.AcceptChanges();
				}
			}
			return rows;
		}

		/// <summary>The identity the database gave the last row inserted through this connection.</summary>
		protected internal static int GetIdentity()
		{
			lock (m_lock)
			{
				return Convert.ToInt32(new MySqlCommand("SELECT LAST_INSERT_ID()", Connection).ExecuteScalar());
			}
		}

		/// <summary>
		/// Packs a provider code of up to four characters into a number, one character a byte, the
		/// first character in the lowest byte: "ABC" gives 0x434241.
		/// </summary>
		protected internal static long ConvertProviderIdToLong(string a_providerId)
		{
			long value = 0;
			string id = a_providerId.TrimEnd(' ', '\0');
			for (int i = Math.Min(id.Length, 4) - 1; i >= 0; i--)
			{
				value = (value << 8) | (byte)id[i];
			}
			return value;
		}
	}

	public class RallatoRowUpdatedEventArgs : EventArgs
	{
	}

	public class RallatoRowUpdatingEventArgs : EventArgs
	{
	}
}
