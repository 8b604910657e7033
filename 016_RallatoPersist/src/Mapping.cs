using System;

namespace Rallato.Persist
{
	/// <summary>The table a record class is stored in.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class TableMappingAttribute : Attribute
	{
		private readonly string m_tableName;

		public TableMappingAttribute(string tableName)
		{
			m_tableName = tableName;
		}

		public string TableName
		{
			get { return m_tableName; }
		}
	}

	/// <summary>The column a record property is stored in.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class ColumnMappingAttribute : Attribute
	{
		private readonly string m_columnName;

		public ColumnMappingAttribute(string columnName)
		{
			m_columnName = columnName;
		}

		public string ColumnName
		{
			get { return m_columnName; }
		}
	}

	/// <summary>
	/// Marks a key column. Several make a composite key, in the order the properties are declared.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class KeyColumnAttribute : Attribute
	{
	}

	/// <summary>
	/// Marks the key column whose value the database numbers; it is the key when no KeyColumn is
	/// marked.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class AutoNumberAttribute : Attribute
	{
	}
}
