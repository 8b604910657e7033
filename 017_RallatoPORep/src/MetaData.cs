using System.Collections.Generic;

namespace Rallato.PORep
{
	public enum EMetaDataType
	{
		DataUIGridColumns = 0
	}

	/// <summary>Answers what a grid needs to show a list of these objects.</summary>
	public interface IMetaDataCollection
	{
		object QueryMetaData(EMetaDataType type);
	}

	public enum EDefaultColumnState
	{
		XSelect = 0,
		XHidden
	}

	public enum EColumnHAlign
	{
		Left = 0,
		Right
	}

	/// <summary>One grid column: the property it shows, its caption, state, width and order.</summary>
	public class DUGMetaDataElement
	{
		private readonly string m_property;
		private readonly string m_caption;
		private readonly EDefaultColumnState m_state;
		private readonly int m_width;
		private readonly int m_minWidth;
		private readonly int m_maxWidth;
		private readonly int m_order;
		private readonly int m_sort;
		private readonly EColumnHAlign m_align;

		public DUGMetaDataElement(string property, string caption, EDefaultColumnState state, int width,
			int minWidth, int maxWidth, int order, int sort)
			: this(property, caption, state, width, minWidth, maxWidth, order, sort, EColumnHAlign.Left)
		{
		}

		public DUGMetaDataElement(string property, string caption, EDefaultColumnState state, int width,
			int minWidth, int maxWidth, int order, int sort, EColumnHAlign align)
		{
			m_property = property;
			m_caption = caption;
			m_state = state;
			m_width = width;
			m_minWidth = minWidth;
			m_maxWidth = maxWidth;
			m_order = order;
			m_sort = sort;
			m_align = align;
		}

		public string Property { get { return m_property; } }
		public string Caption { get { return m_caption; } }
		public EDefaultColumnState State { get { return m_state; } }
		public int Width { get { return m_width; } }
		public int Order { get { return m_order; } }
		public EColumnHAlign Align { get { return m_align; } }
	}

	/// <summary>The grid columns of one layout, by name.</summary>
	public class DUGMetaData : List<DUGMetaDataElement>
	{
		private readonly string m_layoutName;

		public DUGMetaData(string layoutName)
		{
			m_layoutName = layoutName;
		}

		public string LayoutName { get { return m_layoutName; } }
	}
}
