/*
 * Builds a grid of cells whose measure, side, tooth and laterality all come from the cell's row
 * and column. It also builds one circled tooth-number cell per tooth, which spans that tooth's
 * columns. The navigator calls ShowExam to fill the cell texts from the exam objects and
 * ShowCursor to move the focus mark. OnResize rescales row and column sizes and then lets each
 * cell recompute its bounds, and OnPaint draws from those bounds. Keys go to the key handler, and
 * right clicks are turned into navigator moves, so InjectNavigator must run before the grid is
 * clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Perio.Common;

namespace Rallato.Perio.DataGrid
{
	/// <summary>
	/// The data-entry grid: 40 rows by 49 columns of cells (see RowDescriptor and ColumnDescriptor),
	/// showing the current exam's measures; the cursor cell is focused, and the keys go to the key
	/// handler, which drives the main navigator. A right click on a furcation, plaque, bone-loss or
	/// mobility cell moves the cursor there and offers that finding's pick list (ContextMenus).
	/// </summary>
	public class PerioGrid : UserControl, IPerioGrid, ISuperCellParent
	{
		/// <summary>
		/// Each arch takes 20 rows: rows 0 to 19 are the upper arch and rows 20 to 39 the lower,
		/// and both arches use the same ArchRows and ArchRowLabels tables.
		/// </summary>
		private const int RowsPerArch = 20;
		/// <summary>
		/// Each entry is the measure of the row at that index within an arch, and it lines up by
		/// index with ArchRowLabels.
		/// </summary>
		private static readonly Measure[] ArchRows = new Measure[] {
			Measure.Bleeding, Measure.Gingival, Measure.Facial, Measure.Distal, Measure.Mesial, Measure.Furcation, Measure.Mobility,
			Measure.DataLabel, Measure.Plaque, Measure.BoneLoss, Measure.DataLabel, Measure.Furcation, Measure.Mesial, Measure.Distal,
			Measure.Facial, Measure.Gingival, Measure.Bleeding, Measure.DataLabel, Measure.DataLabel, Measure.DataLabel };
		private static readonly string[] ArchRowLabels = new string[] {
			"B/S", "GM", "PD", "MGJ", "CAL", "Furc", "Mob", "", "Plaque", "Bone loss", "", "Furc", "CAL", "MGJ", "PD", "GM", "B/S", "", "", "" };
		/// <summary>
		/// Holds every cell, including the label cells in column 0, indexed by row and column.
		/// </summary>
		private readonly CellCollection _cells = new CellCollection();
		/// <summary>
		/// Holds the tooth-number cells, where tooth n is stored at index n - 1.
		/// </summary>
		private readonly SuperCell[] _toothNumbers = new SuperCell[32];
		private readonly RowGeometry _rows = new RowGeometry(RowDescriptor.Rows);
		private readonly ColumnGeometry _columns = new ColumnGeometry(ColumnDescriptor.Columns);
		private readonly PerioGridColors _colors = new PerioGridColors();
		private readonly PerioGridKeyHandler _keyHandler = new PerioGridKeyHandler();
		private readonly ContextMenus _pickLists = new ContextMenus();
		private IMainNavigator _navigator;
		private IVisualPreferences _visualPreferences;
		private Font _numberFont;
		private IGridCell _focused;

		public PerioGrid()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			Font = new Font("Arial", 8f);
			_numberFont = new Font("Arial", 8f, FontStyle.Bold);
			// The size passed is kept at 1 or more, so a control that has no size yet still gets a
			// positive scale.
			_rows.ScaleTo(Math.Max(Height, 1));
			_columns.ScaleTo(Math.Max(Width, 1));
			for (int row = 0; row < RowDescriptor.NumRows; row++)
			{
				ToothSide side;
				Measure measure = MeasureOfRow(row, out side);
				for (int column = 0; column < ColumnDescriptor.NumColumns; column++)
				{
					// Column 0 holds only the row labels, so its cells get tooth 0 and
					// Laterality.Center.
					byte tooth = column == 0 ? (byte)0 : ToothOfColumn(row, column);
					Laterality laterality = column == 0 ? Laterality.Center : LateralityOfColumn(tooth, column);
					// Label cells show DataLabel. Any measure up to Suppuration in the enum's
					// order is shown as ProbeReading, and every other measure keeps its own value.
					Measure shown = column == 0 ? Measure.DataLabel : measure <= Measure.Suppuration ? Measure.ProbeReading : measure;
					GridCell cell = new GridCell(row, column, this, tooth, laterality, side, shown);
					if (column == 0)
						cell.Text = ArchRowLabels[row % RowsPerArch];
					_cells[row, column] = cell;
				}
			}
			for (byte tooth = 1; tooth <= 32; tooth++)
			{
				// Index 7 within an arch is a DataLabel row with an empty label, and the numbers
				// go there: teeth 1 to 16 on row 7 and teeth 17 to 32 on row 27.
				int row = (tooth <= 16 ? 0 : RowsPerArch) + 7;
				int first = ColumnDescriptor.ComputeColumnNumber(Laterality.Mesial, tooth);
				int last = ColumnDescriptor.ComputeColumnNumber(Laterality.Distal, tooth);
				// Min and Max put the mesial and distal columns in left-to-right order, whichever
				// of them ComputeColumnNumber places first.
				SuperCell number = new SuperCell(this, row, Math.Min(first, last), row, Math.Max(first, last));
				number.Layout = GridCellLayout.CenteredStringCircled;
				number.Text = tooth.ToString();
				_toothNumbers[tooth - 1] = number;
			}
		}

		/// <summary>The measure and side a row holds; rows that hold no finding give DataLabel.</summary>
		public static Measure MeasureOfRow(int row, out ToothSide side)
		{
			// Example: row 25 gives a lower arch row with index 5. Because 5 is below 10, the side
			// is Lingual, and the measure is ArchRows[5], which is Furcation.
			bool upper = row < RowsPerArch;
			int index = row % RowsPerArch;
			ToothSide first = upper ? ToothSide.Labial : ToothSide.Lingual;
			ToothSide second = upper ? ToothSide.Lingual : ToothSide.Labial;
			side = index < 10 ? first : second;
			return ArchRows[index];
		}

		private static byte ToothOfColumn(int row, int column)
		{
			// Each tooth takes three columns after the label column. Example: column 4 gives place
			// 1, which is tooth 2 on upper rows and tooth 31 on lower rows, since the lower arch
			// counts down from 32.
			int place = (column - 1) / 3;
			return (byte)(row < RowsPerArch ? place + 1 : 32 - place);
		}

		private static Laterality LateralityOfColumn(byte tooth, int column)
		{
			// Within each group of three columns the cell takes the Laterality values 0, 1 and 2
			// in turn.
			return (Laterality)((column - 1) % 3);
		}

		public PerioGridKeyHandler KeyHandler
		{
			get { return _keyHandler; }
		}

		/// <summary>
		/// The same navigator is passed to the key handler and to the pick lists, so keys,
		/// pick-list choices and right clicks all move the same cursor.
		/// </summary>
		public void InjectNavigator(IMainNavigator navigator)
		{
			_navigator = navigator;
			_keyHandler.InjectNavigator(navigator);
			_pickLists.InjectNavigator(navigator);
		}

		public IVisualPreferences VisualPreferences
		{
			get { return _visualPreferences; }
			set
			{
				_visualPreferences = value;
				// A null preferences object passes null on to the colours, and Invalidate repaints
				// with the new colours.
				_colors.InjectVisualPreferences(value == null ? null : value.DataEntryPrefs);
				Invalidate();
			}
		}

		public IPerioGridColors Colors { get { return _colors; } }
		public Color FocusBrushColor { get { return _colors.SelectedFocusColor; } }
		public Color ForegroundColor { get { return _colors.DataColor; } }
		public Font NumberFont { get { return _numberFont; } }
		public IGridCell this[int row, int column] { get { return _cells[row, column]; } }

		public float ColumnWidth(int column) { return _columns[column]; }
		public float RowHeight(int row) { return _rows[row]; }
		/// <summary>
		/// A negative index gives 0, and any other index is passed to SumSize on the geometry.
		/// </summary>
		public float ColumnHeightSum(int column) { return column < 0 ? 0 : _columns.SumSize(column); }
		public float RowHeightSum(int row) { return row < 0 ? 0 : _rows.SumSize(row); }

		/// <summary>
		/// Shows the exam's values in the cells; a blank measure shows nothing, or the previous exam's
		/// value, in its own colour, when one is given.
		/// </summary>
		public void ShowExam(IPerioExam exam, IPerioExam previous = null)
		{
			for (int row = 0; row < RowDescriptor.NumRows; row++)
			{
				ToothSide side;
				Measure measure = MeasureOfRow(row, out side);
				// The loop starts at column 1, so the row labels set in the constructor are kept.
				for (int column = 1; column < ColumnDescriptor.NumColumns; column++)
				{
					GridCell cell = (GridCell)_cells[row, column];
					cell.Text = exam == null ? "" : CellText(exam, cell, measure);
					// The previous exam only fills cells that are still empty and whose measure is
					// at or before MucogingivalJunction in the enum. Such cells are marked
					// FromOldExam so they can be drawn in their own colour. A null exam leaves
					// every cell empty, and the previous exam can then fill them.
					cell.FromOldExam = cell.Text == "" && previous != null && measure <= Measure.MucogingivalJunction;
					if (cell.FromOldExam)
						cell.Text = CellText(previous, cell, measure);
				}
			}
			Invalidate();
		}

		private static string CellText(IPerioExam exam, GridCell cell, Measure measure)
		{
			// The site comes from the cell's own side and laterality, so each of a tooth's three
			// columns reads its own site.
			IPerioTooth tooth = exam[cell.ToothPosition];
			ISite site = tooth.GetSite(cell.Side, cell.Lateralness);
			bool center = cell.Lateralness == Laterality.Center;
			switch (measure)
			{
				case Measure.Facial:
					return site.PocketDepthBlank ? "" : site.PocketDepth.ToString();
				case Measure.Gingival:
					return site.GingivalMarginBlank ? "" : site.GingivalMargin.ToString();
				case Measure.Mesial:
					return site.ClinicalAttachmentLevelBlank ? "" : site.ClinicalAttachmentLevel.ToString();
				case Measure.Distal:
					return site.MucogingivalJunctionBlank ? "" : site.MucogingivalJunction.ToString();
				case Measure.Bleeding:
					// Example: a site that both bleeds and suppurates shows "BS", and a site with
					// neither shows "".
					return (site.Bleeding ? "B" : "") + (site.Suppuration ? "S" : "");
				case Measure.Mobility:
					// Mobility, plaque and bone loss belong to the whole tooth, so only the centre
					// cell shows them. This keeps each finding to one column per tooth.
					return center && tooth.Mobility > 0 ? tooth.Mobility.ToString() : "";
				case Measure.Furcation:
					// Example: a furcation grade of 2 shows as "F2".
					return site.HasFurcationGrade ? "F" + site.FurcationGrade : "";
				case Measure.Plaque:
					return center && tooth.Plaque != PlaqueEnum.none ? ((int)tooth.Plaque).ToString() : "";
				case Measure.BoneLoss:
					return center && tooth.BoneLoss != BoneLossEnum.normal ? ((int)tooth.BoneLoss).ToString() : "";
				default:
					return "";
			}
		}

		/// <summary>Focuses the cell of the cursor.</summary>
		public void ShowCursor(CursorPosition position)
		{
			// The old cell is cleared first, so only one cell is marked as focused at a time.
			if (_focused != null)
				((GridCell)_focused).Focused = false;
			_focused = _cells[position.Row, position.Column];
			if (_focused != null)
				((GridCell)_focused).Focused = true;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			_rows.ScaleTo(Math.Max(Height, 1));
			_columns.ScaleTo(Math.Max(Width, 1));
			// The cells compute their bounds from the geometry rescaled above, so the geometry
			// must be scaled before ResizeMe is called.
			for (int row = 0; row < RowDescriptor.NumRows; row++)
				for (int column = 0; column < ColumnDescriptor.NumColumns; column++)
					_cells[row, column].ResizeMe();
			foreach (SuperCell number in _toothNumbers)
				number.ResizeMe();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(_colors.DataBackgroundStartColor);
			for (int row = 0; row < RowDescriptor.NumRows; row++)
			{
				for (int column = 0; column < ColumnDescriptor.NumColumns; column++)
				{
					GridCell cell = (GridCell)_cells[row, column];
					// The focus fill is drawn before the text and borders, so it stays underneath
					// them.
					if (cell.Focused)
						using (SolidBrush focus = new SolidBrush(FocusBrushColor))
							e.Graphics.FillRectangle(focus, cell.Bounds);
					// Cells covered by a tooth number draw only their borders, and the numbers are
					// painted over them after the loop.
					if (!cell.HasSuperCell())
						cell.PaintText(e.Graphics);
					cell.PaintBorders(e.Graphics);
				}
			}
			foreach (SuperCell number in _toothNumbers)
				number.Paint(e.Graphics);
		}

		/// <summary>A click gives the grid the keys; a right click offers the pick list of the finding clicked.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Taking focus makes ProcessCmdKey, and so the key handler, receive the keys that
			// follow.
			Focus();
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Right)
				return;
			// Clearing the menu first means a right click off any pick-list cell shows no menu.
			ContextMenu = null;
			for (int row = 0; row < RowDescriptor.NumRows; row++)
			{
				for (int column = 1; column < ColumnDescriptor.NumColumns; column++)
				{
					GridCell cell = (GridCell)_cells[row, column];
					ContextMenu list = _pickLists.PickList(cell.Measurement);
					// The conditions are checked in order, so the cursor is moved only for the
					// cell under the pointer that has a pick list. A furcation menu also needs the
					// new cursor site to be a furcation site. When the site is not on the script,
					// no menu is set.
					if (list != null && cell.Bounds.Contains(e.Location) && _navigator.MoveToSite(cell.ToothPosition, cell.Side, cell.Lateralness) &&
						(cell.Measurement != Measure.Furcation || _navigator.IsCursorAtFurcationLocation()))
						ContextMenu = list;
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// A key the handler uses returns true, which ends the key's processing here.
			if (_keyHandler.KeyPressed(keyData))
				return true;
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
