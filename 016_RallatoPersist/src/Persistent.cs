using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Reflection;
using MySqlConnector;
using Rallato.Persist.Core;

namespace Rallato.Persist
{
	/// <summary>
	/// Base of every record class: a row of the table its TableMapping names, one mapped property a
	/// column. Save inserts the row (an AutoNumber key of 0 is numbered by the database and written
	/// back), Update writes it by its key, Delete removes it. BeginEdit locks the row for this
	/// workstation; another workstation then finds it IsInUse until Save, Update or CancelEdit.
	/// </summary>
	public abstract class Persistent : ICloneable
	{
		/// <summary>Who holds the locks this process takes.</summary>
		private static readonly string m_workstation = Environment.MachineName + ":" + Process.GetCurrentProcess().Id + ":" + Guid.NewGuid().ToString("N");

		private bool m_dirty;
		private bool m_keyValueChanged;
		private bool m_inEdit;

		protected Persistent()
		{
		}

		public bool Dirty
		{
			get { return m_dirty; }
			set { m_dirty = value; }
		}

		public bool KeyValueChanged
		{
			get { return m_keyValueChanged; }
			set { m_keyValueChanged = value; }
		}

		private TableMap Map
		{
			get { return TableMap.For(GetType()); }
		}

		/// <summary>Loads the row with this key; false, and the key left 0, when there is none.</summary>
		public bool Load(object key)
		{
			return Load(new object[] { key });
		}

		/// <summary>Loads the row with this composite key, given in key-column order.</summary>
		public bool Load(object[] keys)
		{
			TableMap map = Map;
			using (MySqlConnection connection = Connection.Open())
			using (DbDataReader reader = Connection.Command(connection,
				"SELECT * FROM " + TableMap.Quote(map.Table) + " WHERE " + map.KeyCondition(), keys).ExecuteReader())
			{
				if (!reader.Read())
					return false;
				Fill(reader, map);
			}
			return true;
		}

		internal void Fill(DbDataReader reader, TableMap map)
		{
			foreach (PropertyInfo column in map.Columns)
			{
				int ordinal;
				try
				{
					ordinal = reader.GetOrdinal(TableMap.ColumnName(column));
				}
				catch (IndexOutOfRangeException)
				{
					continue;
				}
				if (column.CanWrite)
					column.SetValue(this, TableMap.FromDb(reader.GetValue(ordinal), column.PropertyType), null);
			}
			m_dirty = false;
			m_keyValueChanged = false;
		}

		/// <summary>Inserts the row; an AutoNumber key of 0 gets the number the database gives.</summary>
		public bool Save()
		{
			TableMap map = Map;
			List<string> columns = new List<string>();
			List<string> markers = new List<string>();
			List<object> values = new List<object>();
			bool numbered = false;
			foreach (PropertyInfo column in map.Columns)
			{
				object value = column.GetValue(this, null);
				if (column == map.AutoNumber && Convert.ToInt64(value) == 0)
				{
					numbered = true;
					continue;
				}
				columns.Add(TableMap.Quote(TableMap.ColumnName(column)));
				markers.Add("?");
				values.Add(value);
			}
			string sql = "INSERT INTO " + TableMap.Quote(map.Table) + " (" + string.Join(", ", columns.ToArray()) +
				") VALUES (" + string.Join(", ", markers.ToArray()) + ")";
			using (MySqlConnection connection = Connection.Open())
			{
				MySqlCommand command = Connection.Command(connection, sql, values.ToArray());
				if (command.ExecuteNonQuery() != 1)
					return false;
				if (numbered)
					map.AutoNumber.SetValue(this, Convert.ChangeType(command.LastInsertedId, map.AutoNumber.PropertyType), null);
			}
			m_dirty = false;
			m_keyValueChanged = false;
			EndEdit();
			return true;
		}

		/// <summary>Writes every column of the row with this key.</summary>
		public bool Update()
		{
			TableMap map = Map;
			List<string> sets = new List<string>();
			List<object> values = new List<object>();
			foreach (PropertyInfo column in map.Columns)
			{
				if (map.Keys.Contains(column))
					continue;
				sets.Add(TableMap.Quote(TableMap.ColumnName(column)) + " = ?");
				values.Add(column.GetValue(this, null));
			}
			values.AddRange(map.KeyValues(this));
			// The count is of the rows the key finds (the connector reports found rows, not changed ones).
			int found = sets.Count > 0
				? Connection.Execute("UPDATE " + TableMap.Quote(map.Table) + " SET " + string.Join(", ", sets.ToArray()) +
					" WHERE " + map.KeyCondition(), values.ToArray())
				: Convert.ToInt32(new Connection().GetScalar("SELECT COUNT(*) FROM " + TableMap.Quote(map.Table) + " WHERE " + map.KeyCondition(), map.KeyValues(this)));
			if (found == 0)
				return false;
			m_dirty = false;
			m_keyValueChanged = false;
			EndEdit();
			return true;
		}

		/// <summary>Removes the row with this key.</summary>
		public bool Delete()
		{
			TableMap map = Map;
			bool deleted = Connection.Execute("DELETE FROM " + TableMap.Quote(map.Table) + " WHERE " + map.KeyCondition(), map.KeyValues(this)) > 0;
			EndEdit();
			return deleted;
		}

		private string LockKey
		{
			get { return string.Join("|", Array.ConvertAll(Map.KeyValues(this), v => Convert.ToString(TableMap.ToDb(v)))); }
		}

		/// <summary>Locks the row for this workstation; false when another one holds it.</summary>
		public bool BeginEdit()
		{
			if (m_inEdit)
				return true;
			try
			{
				Connection.Execute("INSERT INTO RecordLock (TableName, RecordKey, Workstation) VALUES (?, ?, ?)", Map.Table, LockKey, m_workstation);
			}
			catch (MySqlException e) when (e.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
			{
				if (IsInUse())
					return false;
			}
			m_inEdit = true;
			return true;
		}

		public void CancelEdit()
		{
			EndEdit();
		}

		private void EndEdit()
		{
			if (!m_inEdit)
				return;
			Connection.Execute("DELETE FROM RecordLock WHERE TableName = ? AND RecordKey = ? AND Workstation = ?", Map.Table, LockKey, m_workstation);
			m_inEdit = false;
		}

		public bool IsInEdit()
		{
			return m_inEdit;
		}

		/// <summary>Whether another workstation holds the row's lock.</summary>
		public bool IsInUse()
		{
			object count = new Connection().GetScalar("SELECT COUNT(*) FROM RecordLock WHERE TableName = ? AND RecordKey = ? AND Workstation <> ?",
				Map.Table, LockKey, m_workstation);
			return Convert.ToInt64(count) > 0;
		}

		public virtual object Clone()
		{
			Persistent copy = (Persistent)MemberwiseClone();
			copy.m_inEdit = false;
			return copy;
		}
	}
}
