// Stand-in for Infragistics.Win.UltraWinGrid (NetAdvantage for WinForms): UltraGrid on a DataGridView, filled from its DataSource (DataTable, IList, IListSource) in unbound mode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	#region Enums

	public enum AllowAddNew
	{
		Default,
		Yes,
		No
	}

	public enum AllowColMoving
	{
		Default,
		NotAllowed,
		WithinGroup
	}

	public enum AutoFitStyle
	{
		None,
		ExtendLastColumn
	}

	public enum CellClickAction
	{
		Default,
		RowSelect
	}

	public enum HeaderClickAction
	{
		Default,
		SortMulti
	}

	public enum RowSizing
	{
		Default,
		AutoFree
	}

	public enum ScrollBounds
	{
		Default,
		ScrollToFill
	}

	public enum ScrollStyle
	{
		Default,
		Immediate
	}

	public enum SelectType
	{
		Default,
		None,
		Single,
		Extended,
		ExtendedAutoDrag
	}

	public enum RefreshRow
	{
		ReloadData
	}

	public enum UltraGridAction
	{
		PageDownRow,
		PageUpRow
	}

	#endregion

	#region Event handlers and arguments

	public delegate void BandEventHandler(object sender, BandEventArgs e);

	public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);

	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);

	public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

	public delegate void FilterRowEventHandler(object sender, FilterRowEventArgs e);

	public delegate void BeforeSortChangeEventHandler(object sender, BeforeSortChangeEventArgs e);

	public delegate void AfterColPosChangedEventHandler(object sender, AfterColPosChangedEventArgs e);

	public delegate void BeforeRowLayoutItemResizedEventHandler(object sender, BeforeRowLayoutItemResizedEventArgs e);

	public delegate void RowScrollRegionEventHandler(object sender, RowScrollRegionEventArgs e);

	/// <summary>
	/// Carries no Band here, unlike Infragistics, where the band whose sort changed is passed.
	/// </summary>
	public class BandEventArgs : EventArgs
	{
	}

	public class DoubleClickRowEventArgs : EventArgs
	{
		private readonly UltraGridRow m_row;

		public DoubleClickRowEventArgs(UltraGridRow row)
		{
			m_row = row;
		}

		public UltraGridRow Row
		{
			get
			{
				return m_row;
			}
		}
	}

	/// <summary>
	/// Carries no Layout here, unlike Infragistics, whose InitializeLayout handlers usually work
	/// through e.Layout; handlers reach the layout through the grid's DisplayLayout instead.
	/// </summary>
	public class InitializeLayoutEventArgs : EventArgs
	{
	}

	public class AfterSelectChangeEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Raised for each row when the rows are loaded. A handler sets RowFilteredOut to hide the row.
	/// </summary>
	public class FilterRowEventArgs : EventArgs
	{
		private readonly UltraGridRow m_row;

		public FilterRowEventArgs(UltraGridRow row)
		{
			m_row = row;
		}

		public UltraGridRow Row
		{
			get
			{
				return m_row;
			}
		}

		public bool RowFilteredOut { get; set; }
	}

	/// <summary>
	/// Only Cancel is given here; Infragistics also passes the band and the new sorted columns.
	/// </summary>
	public class BeforeSortChangeEventArgs : CancelEventArgs
	{
	}

	public class AfterColPosChangedEventArgs : EventArgs
	{
	}

	public class BeforeRowLayoutItemResizedEventArgs : CancelEventArgs
	{
		private readonly object m_rowLayoutItem;
		private readonly Size m_newSize;

		public BeforeRowLayoutItemResizedEventArgs(object rowLayoutItem, Size newSize)
		{
			m_rowLayoutItem = rowLayoutItem;
			m_newSize = newSize;
		}

		/// <summary>
		/// The item being resized: an UltraGridColumn.
		/// </summary>
		public object RowLayoutItem
		{
			get
			{
				return m_rowLayoutItem;
			}
		}

		public Size NewSize
		{
			get
			{
				return m_newSize;
			}
		}
	}

	public class RowScrollRegionEventArgs : EventArgs
	{
	}

	#endregion

	#region Layout settings

	/// <summary>
	/// Settings for the rows and cells of the grid. The ones a DataGridView can show are applied
	/// to it; the others are only stored.
	/// </summary>
	public class UltraGridOverride
	{
		private readonly UltraGrid m_grid;
		private Appearance m_activeCellAppearance;
		private Appearance m_activeRowAppearance;
		private Appearance m_cardAreaAppearance;
		private Appearance m_cellAppearance;
		private Appearance m_groupByRowAppearance;
		private Appearance m_headerAppearance;
		private Appearance m_rowAlternateAppearance;
		private Appearance m_rowAppearance;
		private Appearance m_templateAddRowAppearance;
		private AllowColMoving m_allowColMoving;
		private DefaultableBoolean m_rowSelectors;
		private RowSizing m_rowSizing;
		private SelectType m_selectTypeRow;

		internal UltraGridOverride(UltraGrid grid)
		{
			m_grid = grid;
		}

		public Appearance ActiveCellAppearance
		{
			get
			{
				return Get(ref m_activeCellAppearance);
			}
			set
			{
				Set(ref m_activeCellAppearance, value);
			}
		}

		/// <summary>
		/// Its colours are used for the highlighted (selected) rows.
		/// </summary>
		public Appearance ActiveRowAppearance
		{
			get
			{
				return Get(ref m_activeRowAppearance);
			}
			set
			{
				Set(ref m_activeRowAppearance, value);
			}
		}

		public Appearance CardAreaAppearance
		{
			get
			{
				return Get(ref m_cardAreaAppearance);
			}
			set
			{
				Set(ref m_cardAreaAppearance, value);
			}
		}

		public Appearance CellAppearance
		{
			get
			{
				return Get(ref m_cellAppearance);
			}
			set
			{
				Set(ref m_cellAppearance, value);
			}
		}

		public Appearance GroupByRowAppearance
		{
			get
			{
				return Get(ref m_groupByRowAppearance);
			}
			set
			{
				Set(ref m_groupByRowAppearance, value);
			}
		}

		public Appearance HeaderAppearance
		{
			get
			{
				return Get(ref m_headerAppearance);
			}
			set
			{
				Set(ref m_headerAppearance, value);
			}
		}

		public Appearance RowAlternateAppearance
		{
			get
			{
				return Get(ref m_rowAlternateAppearance);
			}
			set
			{
				Set(ref m_rowAlternateAppearance, value);
			}
		}

		public Appearance RowAppearance
		{
			get
			{
				return Get(ref m_rowAppearance);
			}
			set
			{
				Set(ref m_rowAppearance, value);
			}
		}

		public Appearance TemplateAddRowAppearance
		{
			get
			{
				return Get(ref m_templateAddRowAppearance);
			}
			set
			{
				Set(ref m_templateAddRowAppearance, value);
			}
		}

		public AllowAddNew AllowAddNew { get; set; }

		public AllowColMoving AllowColMoving
		{
			get
			{
				return m_allowColMoving;
			}
			set
			{
				m_allowColMoving = value;
				m_grid.ApplySettings();
			}
		}

		public DefaultableBoolean AllowDelete { get; set; }

		public DefaultableBoolean AllowUpdate { get; set; }

		public UIElementBorderStyle BorderStyleCell { get; set; }

		public UIElementBorderStyle BorderStyleRow { get; set; }

		public CellClickAction CellClickAction { get; set; }

		public int CellPadding { get; set; }

		public HeaderClickAction HeaderClickAction { get; set; }

		public HeaderStyle HeaderStyle { get; set; }

		/// <summary>
		/// Shows the row headers unless False.
		/// </summary>
		public DefaultableBoolean RowSelectors
		{
			get
			{
				return m_rowSelectors;
			}
			set
			{
				m_rowSelectors = value;
				m_grid.ApplySettings();
			}
		}

		/// <summary>
		/// AutoFree sizes each row to its cells.
		/// </summary>
		public RowSizing RowSizing
		{
			get
			{
				return m_rowSizing;
			}
			set
			{
				m_rowSizing = value;
				m_grid.ApplySettings();
			}
		}

		public SelectType SelectTypeCell { get; set; }

		public SelectType SelectTypeCol { get; set; }

		/// <summary>
		/// Single keeps one selected row; Extended and ExtendedAutoDrag (and Default) allow more.
		/// </summary>
		public SelectType SelectTypeRow
		{
			get
			{
				return m_selectTypeRow;
			}
			set
			{
				m_selectTypeRow = value;
				m_grid.ApplySettings();
			}
		}

		private Appearance Get(ref Appearance field)
		{
			if (field == null)
			{
				Set(ref field, new Appearance());
			}
			return field;
		}

		private void Set(ref Appearance field, Appearance value)
		{
			Appearance.Hook(ref field, value, OnAppearanceChanged);
			m_grid.ApplySettings();
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			m_grid.ApplySettings();
		}
	}

	public class GroupByBox
	{
		public Appearance Appearance { get; set; }

		public Appearance BandLabelAppearance { get; set; }

		public UIElementBorderStyle BorderStyle { get; set; }

		public Appearance PromptAppearance { get; set; }
	}

	public class EmptyRowSettings
	{
		public bool ShowEmptyRows { get; set; }
	}

	/// <summary>
	/// The display settings of the grid, its bands and its rows.
	/// </summary>
	public class UltraGridLayout
	{
		private readonly UltraGrid m_grid;
		private readonly UltraGridOverride m_override;
		private readonly BandsCollection m_bands;
		private readonly GroupByBox m_groupByBox = new GroupByBox();
		private readonly EmptyRowSettings m_emptyRowSettings = new EmptyRowSettings();
		private readonly RowScrollRegionsCollection m_rowScrollRegions;
		private Appearance m_appearance;
		private AutoFitStyle m_autoFitStyle;
		private UIElementBorderStyle m_borderStyle;

		internal UltraGridLayout(UltraGrid grid)
		{
			m_grid = grid;
			m_override = new UltraGridOverride(grid);
			m_bands = new BandsCollection(new UltraGridBand(grid));
			m_rowScrollRegions = new RowScrollRegionsCollection(new RowScrollRegion(grid));
			Appearance = new Appearance();
		}

		/// <summary>
		/// Its BackColor is the grid's background colour.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				return m_appearance;
			}
			set
			{
				Appearance.Hook(ref m_appearance, value ?? new Appearance(), OnAppearanceChanged);
				m_grid.ApplySettings();
			}
		}

		/// <summary>
		/// ExtendLastColumn widens the last column to the grid's right edge.
		/// </summary>
		public AutoFitStyle AutoFitStyle
		{
			get
			{
				return m_autoFitStyle;
			}
			set
			{
				m_autoFitStyle = value;
				m_grid.ApplyColumnLayout();
			}
		}

		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return m_borderStyle;
			}
			set
			{
				m_borderStyle = value;
				m_grid.ApplySettings();
			}
		}

		/// <summary>
		/// Stored only: no caption bar is drawn here, while Infragistics shows one above the rows
		/// when this is True.
		/// </summary>
		public DefaultableBoolean CaptionVisible { get; set; }

		public EmptyRowSettings EmptyRowSettings
		{
			get
			{
				return m_emptyRowSettings;
			}
		}

		public GroupByBox GroupByBox
		{
			get
			{
				return m_groupByBox;
			}
		}

		public int MaxColScrollRegions { get; set; }

		public int MaxRowScrollRegions { get; set; }

		public ScrollBounds ScrollBounds { get; set; }

		public ScrollStyle ScrollStyle { get; set; }

		public UltraGridOverride Override
		{
			get
			{
				return m_override;
			}
		}

		public BandsCollection Bands
		{
			get
			{
				return m_bands;
			}
		}

		public RowsCollection Rows
		{
			get
			{
				return m_grid.Rows;
			}
		}

		public RowScrollRegionsCollection RowScrollRegions
		{
			get
			{
				return m_rowScrollRegions;
			}
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			m_grid.ApplySettings();
		}
	}

	#endregion

	#region Bands and columns

	/// <summary>
	/// The bands of the grid: the stand-in shows flat lists, so there is always exactly one.
	/// </summary>
	public class BandsCollection
	{
		private readonly UltraGridBand m_band;

		internal BandsCollection(UltraGridBand band)
		{
			m_band = band;
		}

		public int Count
		{
			get
			{
				return 1;
			}
		}

		public UltraGridBand this[int index]
		{
			get
			{
				if (index != 0)
				{
					throw new ArgumentOutOfRangeException("index");
				}
				return m_band;
			}
		}
	}

	public class BandHeader
	{
		private readonly UltraGrid m_grid;

		internal BandHeader(UltraGrid grid)
		{
			m_grid = grid;
		}

		/// <summary>
		/// The size of the header row: the row selectors and the shown columns wide.
		/// </summary>
		public Size SizeResolved
		{
			get
			{
				return new Size(m_grid.HeaderWidth, m_grid.HeaderHeight);
			}
		}
	}

	public class UltraGridBand
	{
		private readonly UltraGrid m_grid;
		private readonly ColumnsCollection m_columns = new ColumnsCollection();
		private readonly SortedColumnsCollection m_sortedColumns;
		private readonly BandHeader m_header;
		private bool m_useRowLayout;

		internal UltraGridBand(UltraGrid grid)
		{
			m_grid = grid;
			m_sortedColumns = new SortedColumnsCollection(grid);
			m_header = new BandHeader(grid);
		}

		public ColumnsCollection Columns
		{
			get
			{
				return m_columns;
			}
		}

		public SortedColumnsCollection SortedColumns
		{
			get
			{
				return m_sortedColumns;
			}
		}

		/// <summary>
		/// With row layout on, the columns are ordered by their RowLayoutColumnInfo origins (by
		/// OriginY, then OriginX), all in one line.
		/// </summary>
		public bool UseRowLayout
		{
			get
			{
				return m_useRowLayout;
			}
			set
			{
				m_useRowLayout = value;
				m_grid.ApplyColumnLayout();
			}
		}

		public BandHeader Header
		{
			get
			{
				return m_header;
			}
		}

		public int TotalHeaderHeight
		{
			get
			{
				return m_grid.HeaderHeight;
			}
		}
	}

	public class ColumnsCollection : IEnumerable
	{
		private readonly List<UltraGridColumn> m_columns = new List<UltraGridColumn>();

		public UltraGridColumn this[string key]
		{
			get
			{
				UltraGridColumn column = Find(key);
				if (column == null)
				{
					throw new KeyNotFoundException("No column with key '" + key + "'.");
				}
				return column;
			}
		}

		public bool Exists(string key)
		{
			return Find(key) != null;
		}

		public IEnumerator GetEnumerator()
		{
			return m_columns.GetEnumerator();
		}

		internal void Add(UltraGridColumn column)
		{
			m_columns.Add(column);
		}

		internal void Clear()
		{
			m_columns.Clear();
		}

		internal UltraGridColumn Find(string key)
		{
			foreach (UltraGridColumn column in m_columns)
			{
				if (string.Equals(column.Key, key, StringComparison.OrdinalIgnoreCase))
				{
					return column;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// The columns the rows are sorted by, first one first.
	/// </summary>
	public class SortedColumnsCollection
	{
		private readonly UltraGrid m_grid;
		private readonly List<UltraGridColumn> m_columns = new List<UltraGridColumn>();

		internal SortedColumnsCollection(UltraGrid grid)
		{
			m_grid = grid;
		}

		/// <summary>
		/// Adds the column to the sort, or changes its direction when it is already in it, and sorts
		/// the rows.
		/// </summary>
		public void Add(UltraGridColumn column, bool descending)
		{
			column.m_sortDescending = descending;
			if (!m_columns.Contains(column))
			{
				m_columns.Add(column);
			}
			m_grid.ApplySort();
		}

		/// <summary>
		/// Sorts the rows again.
		/// </summary>
		public void RefreshSort(bool regroup)
		{
			// regroup is ignored, as this grid has no group-by rows; Infragistics also rebuilds
			// the groups when it is true.
			m_grid.ApplySort();
		}

		internal void Clear()
		{
			m_columns.Clear();
		}

		internal void AddWithoutSorting(UltraGridColumn column)
		{
			if (!m_columns.Contains(column))
			{
				m_columns.Add(column);
			}
		}

		internal List<UltraGridColumn> ToList()
		{
			return new List<UltraGridColumn>(m_columns);
		}
	}

	public class ColumnHeader
	{
		private readonly UltraGridColumn m_column;
		private Appearance m_appearance;

		internal ColumnHeader(UltraGridColumn column)
		{
			m_column = column;
		}

		public string Caption
		{
			get
			{
				return m_column.m_gridColumn.HeaderText;
			}
			set
			{
				m_column.m_gridColumn.HeaderText = value;
			}
		}

		/// <summary>
		/// Its TextHAlign aligns the header text.
		/// </summary>
		public Appearance Appearance
		{
			get
			{
				if (m_appearance == null)
				{
					Appearance = new Appearance();
				}
				return m_appearance;
			}
			set
			{
				Appearance.Hook(ref m_appearance, value, OnAppearanceChanged);
				OnAppearanceChanged(this, EventArgs.Empty);
			}
		}

		private void OnAppearanceChanged(object sender, EventArgs e)
		{
			HAlign align = m_appearance == null ? HAlign.Default : m_appearance.TextHAlign;
			m_column.m_gridColumn.HeaderCell.Style.Alignment = ToCellAlignment(align);
		}

		internal static DataGridViewContentAlignment ToCellAlignment(HAlign align)
		{
			switch (align)
			{
				case HAlign.Left:
					return DataGridViewContentAlignment.MiddleLeft;
				case HAlign.Center:
					return DataGridViewContentAlignment.MiddleCenter;
				case HAlign.Right:
					return DataGridViewContentAlignment.MiddleRight;
			}
			return DataGridViewContentAlignment.NotSet;
		}
	}

	/// <summary>
	/// Where a column sits in the row layout, in cells.
	/// </summary>
	public class RowLayoutColumnInfo
	{
		private readonly UltraGrid m_grid;
		private int m_originX;
		private int m_originY;
		private int m_spanX = 1;
		private int m_spanY = 1;

		internal RowLayoutColumnInfo(UltraGrid grid, int originX)
		{
			m_grid = grid;
			m_originX = originX;
		}

		public int OriginX
		{
			get
			{
				return m_originX;
			}
			set
			{
				m_originX = value;
				m_grid.ApplyColumnLayout();
			}
		}

		public int OriginY
		{
			get
			{
				return m_originY;
			}
			set
			{
				m_originY = value;
				m_grid.ApplyColumnLayout();
			}
		}

		public int SpanX
		{
			get
			{
				return m_spanX;
			}
			set
			{
				// Stored only: a span takes no room here and only counts when TakeColumnOrder
				// numbers OriginX. In Infragistics a span widens or heightens the column's cell in
				// the row layout.
				m_spanX = value;
			}
		}

		public int SpanY
		{
			get
			{
				return m_spanY;
			}
			set
			{
				m_spanY = value;
			}
		}
	}

	/// <summary>
	/// The editor of a column's cells; its DataFilter converts values to the shown text.
	/// </summary>
	public class ColumnEditor
	{
		private readonly UltraGrid m_grid;
		private IEditorDataFilter m_dataFilter;

		internal ColumnEditor(UltraGrid grid)
		{
			m_grid = grid;
		}

		public IEditorDataFilter DataFilter
		{
			get
			{
				return m_dataFilter;
			}
			set
			{
				m_dataFilter = value;
				m_grid.Invalidate();
			}
		}
	}

	/// <summary>
	/// A column, made from one property of the data source's items.
	/// </summary>
	public class UltraGridColumn
	{
		private readonly UltraGrid m_grid;
		private readonly string m_key;
		internal readonly PropertyDescriptor m_property;
		internal readonly DataGridViewColumn m_gridColumn;
		internal readonly int m_position;
		private readonly ColumnHeader m_header;
		private readonly RowLayoutColumnInfo m_rowLayoutColumnInfo;
		private readonly ColumnEditor m_editor;
		private Appearance m_cellAppearance;
		private DefaultableBoolean m_cellMultiLine;
		private bool m_hidden;
		private int m_width;
		internal bool m_sortDescending;

		internal UltraGridColumn(UltraGrid grid, PropertyDescriptor property, DataGridViewColumn gridColumn, int position)
		{
			m_grid = grid;
			m_key = property.Name;
			m_property = property;
			m_gridColumn = gridColumn;
			m_position = position;
			m_width = gridColumn.Width;
			m_header = new ColumnHeader(this);
			m_rowLayoutColumnInfo = new RowLayoutColumnInfo(grid, position);
			m_editor = new ColumnEditor(grid);
		}

		public string Key
		{
			get
			{
				return m_key;
			}
		}

		public ColumnHeader Header
		{
			get
			{
				return m_header;
			}
		}

		public bool Hidden
		{
			get
			{
				return m_hidden;
			}
			set
			{
				m_hidden = value;
				m_grid.ApplyColumnLayout();
			}
		}

		public bool IsVisibleInLayout
		{
			get
			{
				return !m_hidden;
			}
		}

		public Type DataType
		{
			get
			{
				return m_property.PropertyType;
			}
		}

		/// <summary>
		/// Stored only: it changes nothing when the grid is resized, unlike Infragistics, where
		/// such columns share the width change.
		/// </summary>
		public bool ProportionalResize { get; set; }

		/// <summary>
		/// True wraps the cell text.
		/// </summary>
		public DefaultableBoolean CellMultiLine
		{
			get
			{
				return m_cellMultiLine;
			}
			set
			{
				m_cellMultiLine = value;
				m_gridColumn.DefaultCellStyle.WrapMode = value == DefaultableBoolean.True ? DataGridViewTriState.True : DataGridViewTriState.NotSet;
			}
		}

		public int Width
		{
			get
			{
				return m_width;
			}
			set
			{
				m_width = value;
				m_grid.ApplyColumnLayout();
			}
		}

		/// <summary>
		/// Its TextHAlign aligns the cell text.
		/// </summary>
		public Appearance CellAppearance
		{
			get
			{
				if (m_cellAppearance == null)
				{
					CellAppearance = new Appearance();
				}
				return m_cellAppearance;
			}
			set
			{
				Appearance.Hook(ref m_cellAppearance, value, OnCellAppearanceChanged);
				OnCellAppearanceChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// The grid's layout.
		/// </summary>
		public UltraGridLayout Layout
		{
			get
			{
				return m_grid.DisplayLayout;
			}
		}

		public ColumnEditor Editor
		{
			get
			{
				return m_editor;
			}
		}

		public RowLayoutColumnInfo RowLayoutColumnInfo
		{
			get
			{
				return m_rowLayoutColumnInfo;
			}
		}

		/// <summary>
		/// Sizes the column to its header and cells.
		/// </summary>
		public void PerformAutoResize()
		{
			if (m_gridColumn.DataGridView != null && m_gridColumn.Visible)
			{
				m_gridColumn.DataGridView.AutoResizeColumn(m_gridColumn.Index, DataGridViewAutoSizeColumnMode.AllCells);
				m_width = m_gridColumn.Width;
			}
		}

		private void OnCellAppearanceChanged(object sender, EventArgs e)
		{
			HAlign align = m_cellAppearance == null ? HAlign.Default : m_cellAppearance.TextHAlign;
			m_gridColumn.DefaultCellStyle.Alignment = ColumnHeader.ToCellAlignment(align);
		}
	}

	#endregion

	#region Rows

	public class UltraGridCell
	{
		private readonly UltraGridRow m_row;
		private readonly UltraGridColumn m_column;

		internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
		{
			m_row = row;
			m_column = column;
		}

		internal object Value
		{
			get
			{
				return m_column.m_property.GetValue(m_row.ListObject);
			}
		}

		/// <summary>
		/// The value as shown in the cell.
		/// </summary>
		public string Text
		{
			get
			{
				return UltraGrid.FormatValue(m_column, Value);
			}
		}
	}

	public class CellsCollection
	{
		private readonly UltraGridRow m_row;
		private readonly ColumnsCollection m_columns;

		internal CellsCollection(UltraGridRow row, ColumnsCollection columns)
		{
			m_row = row;
			m_columns = columns;
		}

		public UltraGridCell this[string key]
		{
			get
			{
				return new UltraGridCell(m_row, m_columns[key]);
			}
		}
	}

	/// <summary>
	/// A row of the grid, showing one item of the data source.
	/// </summary>
	public class UltraGridRow
	{
		private readonly UltraGrid m_grid;
		private readonly object m_listObject;
		internal readonly int m_listIndex;
		internal DataGridViewRow m_gridRow;
		internal bool m_hidden;
		internal bool m_filteredOut;
		private readonly CellsCollection m_cells;

		internal UltraGridRow(UltraGrid grid, object listObject, int listIndex, ColumnsCollection columns)
		{
			m_grid = grid;
			m_listObject = listObject;
			m_listIndex = listIndex;
			m_cells = new CellsCollection(this, columns);
		}

		/// <summary>
		/// The data source item (a DataRowView for a DataTable).
		/// </summary>
		public object ListObject
		{
			get
			{
				return m_listObject;
			}
		}

		/// <summary>
		/// The position of the row in the grid, in its current sort order.
		/// </summary>
		public int Index
		{
			get
			{
				return m_gridRow.Index;
			}
		}

		public bool Selected
		{
			get
			{
				return m_grid.IsRowSelected(this);
			}
			set
			{
				m_grid.SetRowSelected(this, value);
			}
		}

		public bool Activated
		{
			get
			{
				return m_grid.ActiveRow == this;
			}
			set
			{
				if (value)
				{
					m_grid.SetActiveRow(this);
				}
				else if (m_grid.ActiveRow == this)
				{
					m_grid.SetActiveRow(null);
				}
			}
		}

		/// <summary>
		/// Makes this the active row; false when a BeforeRowDeactivate handler cancelled.
		/// </summary>
		public bool Activate()
		{
			return m_grid.SetActiveRow(this);
		}

		public bool Hidden
		{
			get
			{
				return m_hidden;
			}
			set
			{
				m_hidden = value;
				m_grid.ShowRowVisibility(this);
			}
		}

		public CellsCollection Cells
		{
			get
			{
				return m_cells;
			}
		}
	}

	/// <summary>
	/// The rows of the grid, in their shown (sorted) order.
	/// </summary>
	public class RowsCollection : ICollection
	{
		private readonly UltraGrid m_grid;

		internal RowsCollection(UltraGrid grid)
		{
			m_grid = grid;
		}

		public int Count
		{
			get
			{
				return m_grid.GridRows.Count;
			}
		}

		public UltraGridRow this[int index]
		{
			get
			{
				return (UltraGridRow)m_grid.GridRows[index].Tag;
			}
		}

		/// <summary>
		/// The number of rows neither hidden nor filtered out.
		/// </summary>
		public int VisibleRowCount
		{
			get
			{
				int count = 0;
				foreach (UltraGridRow row in this)
				{
					if (!row.m_hidden && !row.m_filteredOut)
					{
						count++;
					}
				}
				return count;
			}
		}

		/// <summary>
		/// ReloadData reads the data source's items again, keeping the layout, then filters and
		/// sorts them.
		/// </summary>
		public void Refresh(RefreshRow action, bool fireInitializeRow, bool recurse)
		{
			// action, fireInitializeRow and recurse are ignored, so every call reloads all rows.
			// In Infragistics these arguments choose what is refreshed, whether InitializeRow is
			// raised, and whether child bands are included.
			m_grid.ReloadRows();
		}

		public IEnumerator GetEnumerator()
		{
			List<UltraGridRow> rows = new List<UltraGridRow>();
			foreach (DataGridViewRow gridRow in m_grid.GridRows)
			{
				rows.Add((UltraGridRow)gridRow.Tag);
			}
			return rows.GetEnumerator();
		}

		void ICollection.CopyTo(Array array, int index)
		{
			foreach (UltraGridRow row in this)
			{
				array.SetValue(row, index++);
			}
		}

		bool ICollection.IsSynchronized
		{
			get
			{
				return false;
			}
		}

		object ICollection.SyncRoot
		{
			get
			{
				return this;
			}
		}
	}

	public class SelectedRowsCollection : IEnumerable
	{
		private readonly UltraGrid m_grid;
		internal readonly List<UltraGridRow> m_rows = new List<UltraGridRow>();

		internal SelectedRowsCollection(UltraGrid grid)
		{
			m_grid = grid;
		}

		public int Count
		{
			get
			{
				return m_rows.Count;
			}
		}

		public UltraGridRow this[int index]
		{
			get
			{
				return m_rows[index];
			}
		}

		/// <summary>
		/// Unselects every row, raising AfterSelectChange when any was selected.
		/// </summary>
		public void Clear()
		{
			if (m_rows.Count > 0)
			{
				m_rows.Clear();
				m_grid.OnSelectionModelChanged();
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new List<UltraGridRow>(m_rows).GetEnumerator();
		}
	}

	public class Selected
	{
		private readonly SelectedRowsCollection m_rows;

		internal Selected(UltraGrid grid)
		{
			m_rows = new SelectedRowsCollection(grid);
		}

		public SelectedRowsCollection Rows
		{
			get
			{
				return m_rows;
			}
		}
	}

	public class VisibleRow
	{
		private readonly UltraGridRow m_row;

		internal VisibleRow(UltraGridRow row)
		{
			m_row = row;
		}

		public UltraGridRow Row
		{
			get
			{
				return m_row;
			}
		}
	}

	/// <summary>
	/// The scrolled view of the rows.
	/// </summary>
	public class RowScrollRegion
	{
		private readonly UltraGrid m_grid;

		internal RowScrollRegion(UltraGrid grid)
		{
			m_grid = grid;
		}

		/// <summary>
		/// The first row in view, or null.
		/// </summary>
		public UltraGridRow FirstRow
		{
			get
			{
				int index = m_grid.FirstDisplayedScrollingRowIndex;
				return index < 0 ? null : (UltraGridRow)m_grid.GridRows[index].Tag;
			}
		}

		/// <summary>
		/// The rows in view, as VisibleRow objects.
		/// </summary>
		public IEnumerable VisibleRows
		{
			get
			{
				List<VisibleRow> rows = new List<VisibleRow>();
				int first = m_grid.FirstDisplayedScrollingRowIndex;
				if (first >= 0)
				{
					int count = m_grid.DisplayedRowCount(true);
					for (int i = first; i < m_grid.GridRows.Count && count > 0; i++)
					{
						if (m_grid.GridRows[i].Visible)
						{
							rows.Add(new VisibleRow((UltraGridRow)m_grid.GridRows[i].Tag));
							count--;
						}
					}
				}
				return rows;
			}
		}
	}

	public class RowScrollRegionsCollection
	{
		private readonly RowScrollRegion m_region;

		internal RowScrollRegionsCollection(RowScrollRegion region)
		{
			m_region = region;
		}

		public RowScrollRegion this[int index]
		{
			get
			{
				if (index != 0)
				{
					throw new ArgumentOutOfRangeException("index");
				}
				return m_region;
			}
		}
	}

	#endregion

	/// <summary>
	/// A grid that shows the items of its DataSource, one column per property (per DataColumn for
	/// a DataTable). Selection (Selected.Rows) and the active row (ActiveRow) are kept here and
	/// mirrored on the DataGridView; changes made by the user or in code raise the Infragistics
	/// events.
	/// </summary>
	public class UltraGrid : DataGridView
	{
		private object m_dataSource;
		private IList m_list;
		private readonly UltraGridLayout m_layout;
		private readonly RowsCollection m_rows;
		private readonly Selected m_selected;
		private UltraGridRow m_activeRow;
		private int m_syncing;
		private int m_inputDepth;
		private bool m_reconcilePending;
		private bool m_restorePending;
		private bool m_columnsMoved;
		private bool m_columnOrderPending;
		private int m_bindVersion;
		private Point m_dragStart = Point.Empty;
		private bool m_dragRaised;

		public event BandEventHandler AfterSortChange;

		public event DoubleClickRowEventHandler DoubleClickRow;

		public event EventHandler AfterRowActivate;

		public event InitializeLayoutEventHandler InitializeLayout;

		public event AfterSelectChangeEventHandler AfterSelectChange;

		public event CancelEventHandler BeforeRowDeactivate;

		public event FilterRowEventHandler FilterRow;

		public event CancelEventHandler SelectionDrag;

		public event BeforeSortChangeEventHandler BeforeSortChange;

		public event AfterColPosChangedEventHandler AfterColPosChanged;

		public event BeforeRowLayoutItemResizedEventHandler BeforeRowLayoutItemResized;

		public UltraGrid()
		{
			m_rows = new RowsCollection(this);
			m_selected = new Selected(this);
			AutoGenerateColumns = false;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToResizeRows = false;
			ReadOnly = true;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			RowHeadersWidth = 25;
			BackgroundColor = SystemColors.Window;
			m_layout = new UltraGridLayout(this);
			ApplySettings();
		}

		#region Properties

		/// <summary>
		/// A DataTable or DataView, an IListSource or an IList of objects.
		/// </summary>
		public new object DataSource
		{
			get
			{
				return m_dataSource;
			}
			set
			{
				m_dataSource = value;
				Bind();
			}
		}

		public UltraGridLayout DisplayLayout
		{
			get
			{
				return m_layout;
			}
		}

		public new RowsCollection Rows
		{
			get
			{
				return m_rows;
			}
		}

		public Selected Selected
		{
			get
			{
				return m_selected;
			}
		}

		/// <summary>
		/// The row with the focus, or null. Changing it raises BeforeRowDeactivate (which can cancel)
		/// and AfterRowActivate.
		/// </summary>
		public UltraGridRow ActiveRow
		{
			get
			{
				return m_activeRow;
			}
			set
			{
				SetActiveRow(value);
			}
		}

		internal DataGridViewRowCollection GridRows
		{
			get
			{
				return base.Rows;
			}
		}

		internal int HeaderWidth
		{
			get
			{
				int width = RowHeadersVisible ? RowHeadersWidth : 0;
				foreach (DataGridViewColumn column in Columns)
				{
					if (column.Visible)
					{
						width += column.Width;
					}
				}
				return width;
			}
		}

		internal int HeaderHeight
		{
			get
			{
				return ColumnHeadersVisible ? ColumnHeadersHeight : 0;
			}
		}

		private UltraGridBand Band
		{
			get
			{
				return m_layout.Bands[0];
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Reads the cell values from the items again, filters the rows again (FilterRow) and
		/// redraws.
		/// </summary>
		public override void Refresh()
		{
			RefreshCellValues();
			ApplyFilters();
			base.Refresh();
		}

		/// <summary>
		/// PageDownRow and PageUpRow activate the shown row one page further down or up.
		/// </summary>
		public bool PerformAction(UltraGridAction action)
		{
			List<UltraGridRow> visible = new List<UltraGridRow>();
			foreach (UltraGridRow row in m_rows)
			{
				if (!row.m_hidden && !row.m_filteredOut)
				{
					visible.Add(row);
				}
			}
			if (visible.Count == 0)
			{
				return false;
			}
			int page = Math.Max(1, DisplayedRowCount(false));
			int current = m_activeRow == null ? -1 : visible.IndexOf(m_activeRow);
			int target = action == UltraGridAction.PageDownRow ? current + page : current - page;
			target = Math.Max(0, Math.Min(visible.Count - 1, target));
			return SetActiveRow(visible[target]);
		}

		#endregion

		#region Binding

		private void Bind()
		{
			int version = ++m_bindVersion;
			List<string> sortKeys = new List<string>();
			foreach (UltraGridColumn column in Band.SortedColumns.ToList())
			{
				sortKeys.Add(column.Key + (column.m_sortDescending ? "-" : "+"));
			}
			m_syncing++;
			try
			{
				m_selected.Rows.m_rows.Clear();
				m_activeRow = null;
				base.Rows.Clear();
				Columns.Clear();
				Band.Columns.Clear();
				Band.SortedColumns.Clear();

				m_list = ResolveList(m_dataSource);
				if (m_list == null)
				{
					return;
				}
				DataTable table = m_list is DataView ? ((DataView)m_list).Table : null;
				int position = 0;
				foreach (PropertyDescriptor property in GetItemProperties(m_list))
				{
					DataGridViewColumn gridColumn;
					if (typeof(Image).IsAssignableFrom(property.PropertyType))
					{
						gridColumn = new DataGridViewImageColumn();
					}
					else
					{
						gridColumn = new DataGridViewTextBoxColumn();
					}
					gridColumn.Name = property.Name;
					gridColumn.HeaderText = property.DisplayName;
					if (table != null && table.Columns.Contains(property.Name))
					{
						gridColumn.HeaderText = table.Columns[property.Name].Caption;
					}
					gridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
					UltraGridColumn column = new UltraGridColumn(this, property, gridColumn, position++);
					gridColumn.Tag = column;
					Columns.Add(gridColumn);
					Band.Columns.Add(column);
				}
				foreach (string sortKey in sortKeys)
				{
					UltraGridColumn column = Band.Columns.Find(sortKey.Substring(0, sortKey.Length - 1));
					if (column != null)
					{
						column.m_sortDescending = sortKey.EndsWith("-");
						Band.SortedColumns.AddWithoutSorting(column);
					}
				}
				LoadRows();
			}
			finally
			{
				m_syncing--;
			}
			if (InitializeLayout != null)
			{
				InitializeLayout(this, new InitializeLayoutEventArgs());
			}
			// A handler may have bound another data source, which then did all the rest.
			if (version != m_bindVersion)
			{
				return;
			}
			ApplyFilters();
			ApplyColumnLayout();
			ApplyColumnOrder();
			ApplySort();
		}

		/// <summary>
		/// Reloads the rows from the data source's items, keeping columns, selection and active row
		/// by item.
		/// </summary>
		internal void ReloadRows()
		{
			if (m_list == null)
			{
				return;
			}
			object active = m_activeRow == null ? null : m_activeRow.ListObject;
			List<object> selected = new List<object>();
			foreach (UltraGridRow row in m_selected.Rows.m_rows)
			{
				selected.Add(row.ListObject);
			}
			Dictionary<object, bool> hidden = new Dictionary<object, bool>();
			foreach (UltraGridRow row in m_rows)
			{
				if (row.m_hidden && row.ListObject != null)
				{
					hidden[row.ListObject] = true;
				}
			}
			m_syncing++;
			try
			{
				m_selected.Rows.m_rows.Clear();
				m_activeRow = null;
				base.Rows.Clear();
				LoadRows();
				foreach (UltraGridRow row in m_rows)
				{
					if (row.ListObject == null)
					{
						continue;
					}
					row.m_hidden = hidden.ContainsKey(row.ListObject);
					if (selected.Contains(row.ListObject))
					{
						m_selected.Rows.m_rows.Add(row);
					}
					if (row.ListObject == active)
					{
						m_activeRow = row;
					}
				}
			}
			finally
			{
				m_syncing--;
			}
			ApplyFilters();
			ApplySort();
		}

		private void LoadRows()
		{
			List<DataGridViewRow> gridRows = new List<DataGridViewRow>();
			int index = 0;
			foreach (object item in m_list)
			{
				UltraGridRow row = new UltraGridRow(this, item, index++, Band.Columns);
				DataGridViewRow gridRow = new DataGridViewRow();
				gridRow.CreateCells(this);
				FillCells(gridRow, item);
				gridRow.Tag = row;
				row.m_gridRow = gridRow;
				gridRows.Add(gridRow);
			}
			base.Rows.AddRange(gridRows.ToArray());
			CurrentCell = null;
			ClearSelection();
		}

		private void FillCells(DataGridViewRow gridRow, object item)
		{
			foreach (UltraGridColumn column in Band.Columns)
			{
				gridRow.Cells[column.m_gridColumn.Index].Value = GetCellValue(column, item);
			}
		}

		private static object GetCellValue(UltraGridColumn column, object item)
		{
			try
			{
				return column.m_property.GetValue(item);
			}
			catch (Exception)
			{
				return null;
			}
		}

		private void RefreshCellValues()
		{
			m_syncing++;
			try
			{
				foreach (DataGridViewRow gridRow in base.Rows)
				{
					FillCells(gridRow, ((UltraGridRow)gridRow.Tag).ListObject);
				}
			}
			finally
			{
				m_syncing--;
			}
		}

		private static IList ResolveList(object dataSource)
		{
			if (dataSource is DataTable)
			{
				return ((DataTable)dataSource).DefaultView;
			}
			if (dataSource is IListSource)
			{
				return ((IListSource)dataSource).GetList();
			}
			return dataSource as IList;
		}

		/// <summary>
		/// The item properties: from an ITypedList, else from the item type of a typed indexer, else
		/// from the first item.
		/// </summary>
		private static PropertyDescriptorCollection GetItemProperties(IList list)
		{
			if (list is ITypedList)
			{
				return ((ITypedList)list).GetItemProperties(null);
			}
			Type itemType = null;
			foreach (PropertyInfo property in list.GetType().GetProperties())
			{
				ParameterInfo[] parameters = property.GetIndexParameters();
				if (parameters.Length == 1 && parameters[0].ParameterType == typeof(int) && property.PropertyType != typeof(object))
				{
					itemType = property.PropertyType;
					break;
				}
			}
			if (itemType == null)
			{
				foreach (object item in list)
				{
					if (item != null)
					{
						itemType = item.GetType();
						break;
					}
				}
			}
			if (itemType == null)
			{
				return new PropertyDescriptorCollection(new PropertyDescriptor[0]);
			}
			return TypeDescriptor.GetProperties(itemType, new Attribute[] { BrowsableAttribute.Yes });
		}

		internal static string FormatValue(UltraGridColumn column, object value)
		{
			IEditorDataFilter filter = column.Editor.DataFilter;
			if (filter != null)
			{
				EditorDataFilterConvertArgs args = new EditorDataFilterConvertArgs(ConversionDirection.EditorToDisplay, value);
				object converted = filter.Convert(args);
				if (args.Handled)
				{
					value = converted;
				}
			}
			if (value == null || value is DBNull)
			{
				return "";
			}
			return value.ToString();
		}

		#endregion

		#region Filtering, sorting and layout

		private void ApplyFilters()
		{
			foreach (UltraGridRow row in m_rows)
			{
				FilterRowEventArgs args = new FilterRowEventArgs(row);
				if (FilterRow != null)
				{
					FilterRow(this, args);
				}
				row.m_filteredOut = args.RowFilteredOut;
				ShowRowVisibility(row);
			}
		}

		internal void ShowRowVisibility(UltraGridRow row)
		{
			bool visible = !row.m_hidden && !row.m_filteredOut;
			if (row.m_gridRow.Visible == visible)
			{
				return;
			}
			m_syncing++;
			try
			{
				if (!visible && CurrentCell != null && CurrentCell.RowIndex == row.m_gridRow.Index)
				{
					CurrentCell = null;
				}
				row.m_gridRow.Visible = visible;
			}
			finally
			{
				m_syncing--;
			}
			SyncSelectionToGrid();
		}

		/// <summary>
		/// Sorts the rows by the sorted columns, or back into data source order when there are none.
		/// </summary>
		internal void ApplySort()
		{
			if (base.Rows.Count == 0)
			{
				ShowSortGlyphs();
				return;
			}
			m_syncing++;
			try
			{
				Sort(new RowComparer(Band.SortedColumns.ToList()));
				RestoreCurrentCell();
			}
			finally
			{
				m_syncing--;
			}
			SyncSelectionToGrid();
			ShowSortGlyphs();
		}

		private void ShowSortGlyphs()
		{
			List<UltraGridColumn> sorted = Band.SortedColumns.ToList();
			foreach (UltraGridColumn column in Band.Columns)
			{
				SortOrder order = SortOrder.None;
				if (sorted.Count > 0 && sorted[0] == column)
				{
					order = column.m_sortDescending ? SortOrder.Descending : SortOrder.Ascending;
				}
				column.m_gridColumn.HeaderCell.SortGlyphDirection = order;
			}
		}

		/// <summary>
		/// The columns in the order they are shown: by row layout origin when UseRowLayout is on,
		/// else in data source order.
		/// </summary>
		private List<UltraGridColumn> OrderedColumns()
		{
			List<UltraGridColumn> columns = new List<UltraGridColumn>();
			foreach (UltraGridColumn column in Band.Columns)
			{
				columns.Add(column);
			}
			if (Band.UseRowLayout)
			{
				columns.Sort(delegate(UltraGridColumn a, UltraGridColumn b)
				{
					int result = a.RowLayoutColumnInfo.OriginY.CompareTo(b.RowLayoutColumnInfo.OriginY);
					if (result == 0)
					{
						result = a.RowLayoutColumnInfo.OriginX.CompareTo(b.RowLayoutColumnInfo.OriginX);
					}
					return result == 0 ? a.m_position.CompareTo(b.m_position) : result;
				});
			}
			return columns;
		}

		/// <summary>
		/// Shows the columns' widths and visibility, and their order soon after (see
		/// ApplyColumnOrder); with ExtendLastColumn the last shown column fills the rest of the
		/// width.
		/// </summary>
		internal void ApplyColumnLayout()
		{
			if (m_layout == null || m_syncing > 0)
			{
				return;
			}
			List<UltraGridColumn> columns = OrderedColumns();
			UltraGridColumn last = null;
			foreach (UltraGridColumn column in columns)
			{
				if (!column.Hidden)
				{
					last = column;
				}
			}
			m_syncing++;
			try
			{
				for (int i = 0; i < columns.Count; i++)
				{
					UltraGridColumn column = columns[i];
					DataGridViewColumn gridColumn = column.m_gridColumn;
					gridColumn.Visible = !column.Hidden;
					int width = Math.Max(gridColumn.MinimumWidth, column.Width);
					if (column == last && m_layout.AutoFitStyle == AutoFitStyle.ExtendLastColumn)
					{
						gridColumn.MinimumWidth = width;
						gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
					}
					else
					{
						gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
						gridColumn.MinimumWidth = 5;
						gridColumn.Width = width;
					}
				}
			}
			finally
			{
				m_syncing--;
			}
			if (!m_columnOrderPending)
			{
				m_columnOrderPending = true;
				if (IsHandleCreated && !IsDisposed)
				{
					BeginInvoke(new MethodInvoker(ApplyColumnOrder));
				}
			}
		}

		/// <summary>
		/// Puts the DataGridView columns in the shown order. The columns are moved in the Columns
		/// collection, one at a time, and the moved column's cells are filled again: DisplayIndex
		/// alone cannot do it, as Mono re-sorts the columns after each DisplayIndex change.
		/// Deferred by ApplyColumnLayout, so that a burst of origin changes costs one pass.
		/// </summary>
		private void ApplyColumnOrder()
		{
			m_columnOrderPending = false;
			if (IsDisposed)
			{
				return;
			}
			List<UltraGridColumn> columns = OrderedColumns();
			bool moved = false;
			m_syncing++;
			try
			{
				for (int i = 0; i < columns.Count; i++)
				{
					UltraGridColumn column = columns[i];
					DataGridViewColumn gridColumn = column.m_gridColumn;
					if (gridColumn.Index == i)
					{
						continue;
					}
					Columns.Remove(gridColumn);
					Columns.Insert(i, gridColumn);
					foreach (DataGridViewRow gridRow in base.Rows)
					{
						gridRow.Cells[i].Value = GetCellValue(column, ((UltraGridRow)gridRow.Tag).ListObject);
					}
					moved = true;
				}
				// Display order must follow the Columns order. Assigned in ascending order, this
				// ends as the identity both on .NET and on Mono (which breaks DisplayIndex ties by
				// Index and keeps a removed column's old DisplayIndex).
				for (int i = 0; i < Columns.Count; i++)
				{
					if (Columns[i].DisplayIndex != i)
					{
						Columns[i].DisplayIndex = i;
						moved = true;
					}
				}
				if (moved)
				{
					RestoreCurrentCell();
				}
			}
			finally
			{
				m_syncing--;
			}
			if (moved)
			{
				SyncSelectionToGrid();
				ShowSortGlyphs();
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (m_columnOrderPending)
			{
				ApplyColumnOrder();
			}
		}

		/// <summary>
		/// Shows the layout override settings on the DataGridView.
		/// </summary>
		internal void ApplySettings()
		{
			if (m_layout == null)
			{
				return;
			}
			UltraGridOverride settings = m_layout.Override;
			RowHeadersVisible = settings.RowSelectors != DefaultableBoolean.False;
			SelectType selectType = settings.SelectTypeRow;
			MultiSelect = selectType != SelectType.Single && selectType != SelectType.None;
			AllowUserToOrderColumns = settings.AllowColMoving != AllowColMoving.NotAllowed;
			AutoSizeRowsMode = settings.RowSizing == RowSizing.AutoFree ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
			BorderStyle = m_layout.BorderStyle == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
			if (!m_layout.Appearance.BackColor.IsEmpty)
			{
				BackgroundColor = m_layout.Appearance.BackColor;
			}
			Appearance row = settings.RowAppearance;
			RowsDefaultCellStyle.BackColor = row.BackColor;
			RowsDefaultCellStyle.ForeColor = row.ForeColor;
			AlternatingRowsDefaultCellStyle.BackColor = settings.RowAlternateAppearance.BackColor;
			Appearance active = settings.ActiveRowAppearance;
			DefaultCellStyle.SelectionBackColor = active.BackColor.IsEmpty ? SystemColors.Highlight : active.BackColor;
			DefaultCellStyle.SelectionForeColor = active.ForeColor.IsEmpty ? SystemColors.HighlightText : active.ForeColor;
			ColumnHeadersDefaultCellStyle.Alignment = ColumnHeader.ToCellAlignment(settings.HeaderAppearance.TextHAlign);
		}

		private sealed class RowComparer : IComparer
		{
			private readonly List<UltraGridColumn> m_columns;

			public RowComparer(List<UltraGridColumn> columns)
			{
				m_columns = columns;
			}

			public int Compare(object x, object y)
			{
				DataGridViewRow rowX = (DataGridViewRow)x;
				DataGridViewRow rowY = (DataGridViewRow)y;
				foreach (UltraGridColumn column in m_columns)
				{
					int index = column.m_gridColumn.Index;
					int result = CompareValues(rowX.Cells[index].Value, rowY.Cells[index].Value);
					if (result != 0)
					{
						return column.m_sortDescending ? -result : result;
					}
				}
				return ((UltraGridRow)rowX.Tag).m_listIndex.CompareTo(((UltraGridRow)rowY.Tag).m_listIndex);
			}

			private static int CompareValues(object a, object b)
			{
				bool aEmpty = a == null || a is DBNull;
				bool bEmpty = b == null || b is DBNull;
				if (aEmpty || bEmpty)
				{
					return aEmpty == bEmpty ? 0 : (aEmpty ? -1 : 1);
				}
				if (a.GetType() == b.GetType() && a is IComparable)
				{
					return ((IComparable)a).CompareTo(b);
				}
				return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
			}
		}

		#endregion

		#region Selection and activation

		internal bool IsRowSelected(UltraGridRow row)
		{
			return m_selected.Rows.m_rows.Contains(row);
		}

		/// <summary>
		/// Selects or unselects a row and raises AfterSelectChange. In Single mode selecting a row
		/// unselects the others.
		/// </summary>
		internal void SetRowSelected(UltraGridRow row, bool value)
		{
			List<UltraGridRow> rows = m_selected.Rows.m_rows;
			if (value == rows.Contains(row))
			{
				return;
			}
			if (value)
			{
				if (m_layout.Override.SelectTypeRow == SelectType.Single)
				{
					rows.Clear();
				}
				rows.Add(row);
			}
			else
			{
				rows.Remove(row);
			}
			OnSelectionModelChanged();
		}

		internal void OnSelectionModelChanged()
		{
			SyncSelectionToGrid();
			if (AfterSelectChange != null)
			{
				AfterSelectChange(this, new AfterSelectChangeEventArgs());
			}
		}

		internal bool SetActiveRow(UltraGridRow row)
		{
			if (row == m_activeRow)
			{
				return true;
			}
			if (m_activeRow != null && BeforeRowDeactivate != null)
			{
				CancelEventArgs args = new CancelEventArgs();
				BeforeRowDeactivate(this, args);
				if (args.Cancel)
				{
					return false;
				}
			}
			m_activeRow = row;
			m_syncing++;
			try
			{
				RestoreCurrentCell();
			}
			finally
			{
				m_syncing--;
			}
			SyncSelectionToGrid();
			if (row != null && AfterRowActivate != null)
			{
				AfterRowActivate(this, EventArgs.Empty);
			}
			return true;
		}

		/// <summary>
		/// Puts the DataGridView's current cell on the active row (none when it is null or hidden).
		/// </summary>
		private void RestoreCurrentCell()
		{
			DataGridViewCell cell = null;
			if (m_activeRow != null && m_activeRow.m_gridRow.DataGridView == this && m_activeRow.m_gridRow.Visible)
			{
				foreach (DataGridViewCell candidate in m_activeRow.m_gridRow.Cells)
				{
					if (candidate.Visible)
					{
						cell = candidate;
						break;
					}
				}
			}
			if (CurrentCell != cell)
			{
				CurrentCell = cell;
			}
		}

		/// <summary>
		/// Highlights exactly the selected rows on the DataGridView.
		/// </summary>
		private void SyncSelectionToGrid()
		{
			m_syncing++;
			try
			{
				List<UltraGridRow> selected = m_selected.Rows.m_rows;
				foreach (DataGridViewRow gridRow in base.Rows)
				{
					bool value = selected.Contains((UltraGridRow)gridRow.Tag);
					if (gridRow.Selected != value)
					{
						gridRow.Selected = value;
					}
				}
			}
			finally
			{
				m_syncing--;
			}
		}

		/// <summary>
		/// Takes over a change the user made on the DataGridView: a new current row raises
		/// BeforeRowDeactivate and AfterRowActivate, a new set of highlighted rows AfterSelectChange.
		/// </summary>
		private void Reconcile()
		{
			m_reconcilePending = false;
			UltraGridRow current = CurrentCell == null ? null : (UltraGridRow)base.Rows[CurrentCell.RowIndex].Tag;
			if (current != m_activeRow)
			{
				if (!SetActiveRow(current))
				{
					m_syncing++;
					try
					{
						RestoreCurrentCell();
					}
					finally
					{
						m_syncing--;
					}
					SyncSelectionToGrid();
					return;
				}
			}
			List<UltraGridRow> shown = new List<UltraGridRow>();
			foreach (DataGridViewRow gridRow in base.Rows)
			{
				if (gridRow.Selected)
				{
					shown.Add((UltraGridRow)gridRow.Tag);
				}
			}
			List<UltraGridRow> model = m_selected.Rows.m_rows;
			bool same = shown.Count == model.Count;
			foreach (UltraGridRow row in shown)
			{
				same = same && model.Contains(row);
			}
			if (!same)
			{
				model.Clear();
				model.AddRange(shown);
				OnSelectionModelChanged();
			}
		}

		/// <summary>
		/// A current cell or highlight change of the DataGridView is taken over when the user made
		/// it (during mouse or key input). Others, such as the DataGridView picking a first cell
		/// when it is shown, are undone, as only the user or the code activates and selects rows.
		/// </summary>
		private void OnGridStateChanged()
		{
			if (m_syncing > 0 || m_layout == null || Disposing || IsDisposed)
			{
				return;
			}
			if (m_inputDepth > 0)
			{
				m_reconcilePending = true;
			}
			else if (!m_restorePending && IsHandleCreated)
			{
				m_restorePending = true;
				BeginInvoke(new MethodInvoker(RestoreGridState));
			}
		}

		private void RestoreGridState()
		{
			m_restorePending = false;
			if (Disposing || IsDisposed)
			{
				return;
			}
			m_syncing++;
			try
			{
				RestoreCurrentCell();
			}
			finally
			{
				m_syncing--;
			}
			SyncSelectionToGrid();
		}

		#endregion

		#region DataGridView overrides

		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			OnGridStateChanged();
		}

		protected override void OnSelectionChanged(EventArgs e)
		{
			base.OnSelectionChanged(e);
			OnGridStateChanged();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_dragStart = e.Button == MouseButtons.Left ? e.Location : Point.Empty;
			m_dragRaised = false;
			m_inputDepth++;
			try
			{
				base.OnMouseDown(e);
			}
			finally
			{
				m_inputDepth--;
			}
			if (m_reconcilePending)
			{
				Reconcile();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && !m_dragRaised && m_dragStart != Point.Empty && SelectionDrag != null
				&& m_layout.Override.SelectTypeRow == SelectType.ExtendedAutoDrag)
			{
				Size drag = SystemInformation.DragSize;
				if (Math.Abs(e.X - m_dragStart.X) > drag.Width || Math.Abs(e.Y - m_dragStart.Y) > drag.Height)
				{
					HitTestInfo hit = HitTest(m_dragStart.X, m_dragStart.Y);
					if (hit.RowIndex >= 0 && IsRowSelected((UltraGridRow)base.Rows[hit.RowIndex].Tag))
					{
						m_dragRaised = true;
						SelectionDrag(this, new CancelEventArgs());
						return;
					}
				}
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			m_inputDepth++;
			try
			{
				base.OnMouseUp(e);
			}
			finally
			{
				m_inputDepth--;
			}
			m_dragStart = Point.Empty;
			if (m_reconcilePending)
			{
				Reconcile();
			}
			if (m_columnsMoved)
			{
				m_columnsMoved = false;
				TakeColumnOrder();
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			m_inputDepth++;
			try
			{
				base.OnKeyDown(e);
			}
			finally
			{
				m_inputDepth--;
			}
			if (m_reconcilePending)
			{
				Reconcile();
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool result;
			m_inputDepth++;
			try
			{
				result = base.ProcessDialogKey(keyData);
			}
			finally
			{
				m_inputDepth--;
			}
			if (m_reconcilePending)
			{
				Reconcile();
			}
			return result;
		}

		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			base.OnCellFormatting(e);
			if (e.ColumnIndex < 0 || e.RowIndex < 0)
			{
				return;
			}
			UltraGridColumn column = Columns[e.ColumnIndex].Tag as UltraGridColumn;
			if (column != null && !(Columns[e.ColumnIndex] is DataGridViewImageColumn))
			{
				e.Value = FormatValue(column, e.Value);
				e.FormattingApplied = true;
			}
		}

		protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
		{
			base.OnCellDoubleClick(e);
			if (e.RowIndex >= 0 && DoubleClickRow != null)
			{
				DoubleClickRow(this, new DoubleClickRowEventArgs((UltraGridRow)base.Rows[e.RowIndex].Tag));
			}
		}

		/// <summary>
		/// A click on a header sorts by that column, toggling the direction; with Ctrl held the
		/// column is added to the current sort.
		/// </summary>
		protected override void OnColumnHeaderMouseClick(DataGridViewCellMouseEventArgs e)
		{
			base.OnColumnHeaderMouseClick(e);
			if (e.Button != MouseButtons.Left || e.ColumnIndex < 0)
			{
				return;
			}
			UltraGridColumn column = Columns[e.ColumnIndex].Tag as UltraGridColumn;
			if (column == null)
			{
				return;
			}
			BeforeSortChangeEventArgs before = new BeforeSortChangeEventArgs();
			if (BeforeSortChange != null)
			{
				BeforeSortChange(this, before);
			}
			if (before.Cancel)
			{
				return;
			}
			List<UltraGridColumn> sorted = Band.SortedColumns.ToList();
			bool wasSorted = sorted.Contains(column);
			bool descending = wasSorted && !column.m_sortDescending;
			if ((ModifierKeys & Keys.Control) == 0)
			{
				Band.SortedColumns.Clear();
			}
			Band.SortedColumns.Add(column, descending);
			if (AfterSortChange != null)
			{
				AfterSortChange(this, new BandEventArgs());
			}
		}

		protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
		{
			base.OnColumnDisplayIndexChanged(e);
			if (m_syncing == 0)
			{
				m_columnsMoved = true;
			}
		}

		protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			UltraGridColumn column = e.Column.Tag as UltraGridColumn;
			if (m_syncing > 0 || column == null || m_inputDepth == 0)
			{
				return;
			}
			BeforeRowLayoutItemResizedEventArgs args = new BeforeRowLayoutItemResizedEventArgs(column, new Size(e.Column.Width, RowTemplate.Height));
			if (BeforeRowLayoutItemResized != null)
			{
				BeforeRowLayoutItemResized(this, args);
			}
			if (args.Cancel)
			{
				ApplyColumnLayout();
			}
			else
			{
				m_syncing++;
				try
				{
					column.Width = e.Column.Width;
				}
				finally
				{
					m_syncing--;
				}
			}
		}

		/// <summary>
		/// After the user moved columns, the row layout origins follow the new order (one line,
		/// OriginX counting spans) and AfterColPosChanged is raised.
		/// </summary>
		private void TakeColumnOrder()
		{
			List<UltraGridColumn> columns = new List<UltraGridColumn>();
			foreach (UltraGridColumn column in Band.Columns)
			{
				columns.Add(column);
			}
			columns.Sort(delegate(UltraGridColumn a, UltraGridColumn b)
			{
				return a.m_gridColumn.DisplayIndex.CompareTo(b.m_gridColumn.DisplayIndex);
			});
			m_syncing++;
			try
			{
				int x = 0;
				foreach (UltraGridColumn column in columns)
				{
					column.RowLayoutColumnInfo.OriginY = 0;
					column.RowLayoutColumnInfo.OriginX = x;
					x += Math.Max(1, column.RowLayoutColumnInfo.SpanX);
				}
			}
			finally
			{
				m_syncing--;
			}
			if (AfterColPosChanged != null)
			{
				AfterColPosChanged(this, new AfterColPosChangedEventArgs());
			}
		}

		#endregion
	}
}
