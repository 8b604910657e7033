/*
 * Reads a record class's mapping attributes into its table name, its mapped columns, its key
 * columns and an auto-number column. Maps are built once per type and cached. ToDb and FromDb
 * convert property values to and from database values, and KeyCondition and KeyValues produce a
 * key condition with values in matching order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Rallato.Persist.Core
{
	/// <summary>
	/// What the mapping attributes of a record class say: its table, its mapped properties and
	/// its key.
	/// </summary>
	internal class TableMap
	{
		/// <summary>
		/// The cache is shared by every thread, so it is read and written only under the lock in
		/// For.
		/// </summary>
		private static readonly Dictionary<Type, TableMap> m_maps = new Dictionary<Type, TableMap>();

		internal readonly string Table;
		internal readonly List<PropertyInfo> Columns = new List<PropertyInfo>();
		internal readonly List<PropertyInfo> Keys = new List<PropertyInfo>();
		/// <summary>
		/// If more than one property carries AutoNumber, the last one in declaration order wins.
		/// </summary>
		internal readonly PropertyInfo AutoNumber;

		private TableMap(Type type)
		{
			TableMappingAttribute table = (TableMappingAttribute)Attribute.GetCustomAttribute(type, typeof(TableMappingAttribute), true);
			if (table == null)
				throw new InvalidOperationException(type.FullName + " has no TableMapping");
			Table = table.TableName;

			// Declaration order, so that a composite key keeps the order of its properties.
			List<PropertyInfo> properties = new List<PropertyInfo>(type.GetProperties(BindingFlags.Public | BindingFlags.Instance));
			properties.Sort((a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
			foreach (PropertyInfo property in properties)
			{
				// Only properties that carry a ColumnMapping attribute are mapped; all other
				// properties are ignored.
				if (ColumnName(property) == null)
					continue;
				Columns.Add(property);
				if (Attribute.IsDefined(property, typeof(KeyColumnAttribute)))
					Keys.Add(property);
				if (Attribute.IsDefined(property, typeof(AutoNumberAttribute)))
					AutoNumber = property;
			}
			// A class without explicit key columns falls back to its auto-number column as the
			// key.
			if (Keys.Count == 0 && AutoNumber != null)
				Keys.Add(AutoNumber);
		}

		internal static TableMap For(Type type)
		{
			lock (m_maps)
			{
				TableMap map;
				// A type without TableMapping throws before it reaches the cache, so every later
				// call for that type throws again.
				if (!m_maps.TryGetValue(type, out map))
				{
					map = new TableMap(type);
					m_maps[type] = map;
				}
				return map;
			}
		}

		internal static string ColumnName(PropertyInfo property)
		{
			ColumnMappingAttribute column = (ColumnMappingAttribute)Attribute.GetCustomAttribute(property, typeof(ColumnMappingAttribute), true);
			return column == null ? null : column.ColumnName;
		}

		internal static string Quote(string name)
		{
			return "`" + name + "`";
		}

		/// <summary>"`A` = ? AND `B` = ?" over the key columns.</summary>
		internal string KeyCondition()
		{
			List<string> parts = new List<string>();
			foreach (PropertyInfo key in Keys)
				parts.Add(Quote(ColumnName(key)) + " = ?");
			// The '?' markers follow Keys in the same order that KeyValues uses. A map with no
			// keys gives an empty string.
			return string.Join(" AND ", parts.ToArray());
		}

		internal object[] KeyValues(object record)
		{
			List<object> values = new List<object>();
			foreach (PropertyInfo key in Keys)
				values.Add(key.GetValue(record, null));
			return values.ToArray();
		}

		/// <summary>A property value as stored: enums as numbers, DateTime.MinValue as NULL.</summary>
		internal static object ToDb(object value)
		{
			if (value == null)
				return DBNull.Value;
			// For example, an enum value stored as 3 is written as the Int64 3.
			if (value is Enum)
				return Convert.ToInt64(value);
			// DateTime.MinValue is written as NULL, and FromDb turns NULL back into MinValue, so
			// an unset date survives a round trip.
			if (value is DateTime && (DateTime)value == DateTime.MinValue)
				return DBNull.Value;
			return value;
		}

		/// <summary>A stored value as the property's type; NULL as DateTime.MinValue, "" or the type's default.</summary>
		internal static object FromDb(object value, Type type)
		{
			if (value == null || value is DBNull)
			{
				if (type == typeof(DateTime))
					return DateTime.MinValue;
				if (type == typeof(string))
					return "";
				// For example, NULL becomes 0 for an int property and null for a reference type
				// that is not a string.
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type.IsEnum)
				return Enum.ToObject(type, Convert.ToInt64(value));
			// A numeric bool column, such as a tinyint 1, reads as true, and 0 reads as false.
			if (type == typeof(bool) && !(value is bool))
				return Convert.ToInt64(value) != 0;
			if (type.IsInstanceOfType(value))
				return value;
			// Any other type conversion, such as a long into an int property, is done by
			// Convert.ChangeType.
			return Convert.ChangeType(value, type);
		}
	}
}
