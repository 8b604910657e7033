using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Rallato.PORep
{
	public enum EMetaDataType
	{
		DataUIGridColumns = 0,

		UltraGrid = DataUIGridColumns,
		mdtGridOnly = DataUIGridColumns,
		DisplyableListColumns = DataUIGridColumns
	}

	/// <summary>Answers what a grid needs to show a list of these objects.</summary>
	public interface IMetaDataCollection
	{
		object QueryMetaData(EMetaDataType type);
	}

	/// <summary>How a grid column starts out; Invisible is the bit the grid sets and clears.</summary>
	[Serializable]
	public enum EDefaultColumnState : byte
	{
		DGC_DEFAULT_SHOW = 0,
		Invisible = 1,
		NoCrop = 2,

		XSelect = DGC_DEFAULT_SHOW,
		XHidden = Invisible,
		Required,
		Enabled = DGC_DEFAULT_SHOW
	}

	[Serializable]
	public enum EColumnHAlign
	{
		Left = 0,
		Center,
		Right
	}

	/// <summary>
	/// One grid column: the data column it shows, its caption, its state, width and place in the row
	/// layout (origin and span, in cells).
	/// </summary>
	[Serializable]
	public class DUGMetaDataElement : IComparable
	{
		private readonly string m_dataColumnName;
		private readonly string m_columnAlias;
		private EDefaultColumnState m_columnState;
		private int m_width;
		private int m_spanX;
		private int m_spanY;
		private int m_originX;
		private int m_originY;
		private readonly EColumnHAlign m_align;

		public DUGMetaDataElement(string dataColumnName, string columnAlias, EDefaultColumnState columnState, int originX, int width)
			: this(dataColumnName, columnAlias, columnState, width, 1, 1, originX, 0)
		{
		}

		public DUGMetaDataElement(string dataColumnName, string columnAlias, EDefaultColumnState columnState, int width,
			int spanX, int spanY, int originX, int originY)
			: this(dataColumnName, columnAlias, columnState, width, spanX, spanY, originX, originY, EColumnHAlign.Left)
		{
		}

		public DUGMetaDataElement(string dataColumnName, string columnAlias, EDefaultColumnState columnState, int width,
			int spanX, int spanY, int originX, int originY, EColumnHAlign align)
		{
			m_dataColumnName = dataColumnName;
			m_columnAlias = columnAlias;
			m_columnState = columnState;
			m_width = width;
			m_spanX = spanX;
			m_spanY = spanY;
			m_originX = originX;
			m_originY = originY;
			m_align = align;
		}

		public string DataColumnName { get { return m_dataColumnName; } }
		public string ColumnAlias { get { return m_columnAlias; } }
		public EDefaultColumnState ColumnState { get { return m_columnState; } set { m_columnState = value; } }
		public int Width { get { return m_width; } set { m_width = value; } }
		public int SpanX { get { return m_spanX; } set { m_spanX = value; } }
		public int SpanY { get { return m_spanY; } set { m_spanY = value; } }
		public int OriginX { get { return m_originX; } set { m_originX = value; } }
		public int OriginY { get { return m_originY; } set { m_originY = value; } }

		public Infragistics.Win.HAlign HAlign
		{
			get { return (Infragistics.Win.HAlign)Enum.Parse(typeof(Infragistics.Win.HAlign), m_align.ToString()); }
		}

		/// <summary>Row-layout order: by row, then by column.</summary>
		public int CompareTo(object other)
		{
			DUGMetaDataElement element = (DUGMetaDataElement)other;
			return m_originY != element.m_originY ? m_originY.CompareTo(element.m_originY) : m_originX.CompareTo(element.m_originX);
		}

		public override string ToString()
		{
			return m_columnAlias;
		}
	}

	/// <summary>The grid columns of one layout; Key names the layout.</summary>
	[Serializable]
	public class DUGMetaData : List<DUGMetaDataElement>
	{
		private readonly string m_key;

		public DUGMetaData(string key)
		{
			m_key = key;
		}

		public string Key { get { return m_key; } }

		public DUGMetaDataElement GetElementByColumnName(string dataColumnName)
		{
			return Find(e => e.DataColumnName == dataColumnName);
		}

		/// <summary>A copy that shares nothing with this one.</summary>
		public object DeepClone()
		{
			MemoryStream stream = new MemoryStream();
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(stream, this);
			stream.Position = 0;
			return formatter.Deserialize(stream);
		}
	}
}
