using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Perio.Common;

namespace Rallato.Perio.DataGrid
{
	/// <summary>
	/// The data-entry grid: 40 rows by 49 columns of cells (see RowDescriptor and ColumnDescriptor),
	/// showing the current exam's measures; the cursor cell is focused, and the keys go to the key
	/// handler, which drives the main navigator.
	/// </summary>
	public class PerioGrid : UserControl, IPerioGrid, ISuperCellParent
	{
		private const int RowsPerArch = 20;
		private static readonly Measure[] FirstSideRows = new Measure[] { Measure.Gingival, Measure.Facial, Measure.Distal, Measure.Mesial };
		private static readonly string[] MeasureLabels = new string[] { "GM", "PD", "MGJ", "CAL" };
		private readonly CellCollection _cells = new CellCollection();
		private readonly SuperCell[] _toothNumbers = new SuperCell[32];
		private readonly RowGeometry _rows = new RowGeometry(RowDescriptor.Rows);
		private readonly ColumnGeometry _columns = new ColumnGeometry(ColumnDescriptor.Columns);
		private readonly PerioGridColors _colors = new PerioGridColors();
		private readonly PerioGridKeyHandler _keyHandler = new PerioGridKeyHandler();
		private IVisualPreferences _visualPreferences;
		private Font _numberFont;
		private IGridCell _focused;

		public PerioGrid()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			Font = new Font("Arial", 8f);
			_numberFont = new Font("Arial", 8f, FontStyle.Bold);
			_rows.ScaleTo(Math.Max(Height, 1));
			_columns.ScaleTo(Math.Max(Width, 1));
			for (int row = 0; row < RowDescriptor.NumRows; row++)
			{
				ToothSide side;
				Measure measure = MeasureOfRow(row, out side);
				for (int column = 0; column < ColumnDescriptor.NumColumns; column++)
				{
					byte tooth = column == 0 ? (byte)0 : ToothOfColumn(row, column);
					Laterality laterality = column == 0 ? Laterality.Center : LateralityOfColumn(tooth, column);
					GridCell cell = new GridCell(row, column, this, tooth, laterality, side, measure);
					if (column == 0)
						cell.Text = LabelOfRow(row);
					_cells[row, column] = cell;
				}
			}
			for (byte tooth = 1; tooth <= 32; tooth++)
			{
				int row = (tooth <= 16 ? 0 : RowsPerArch) + 7;
				int first = ColumnDescriptor.ComputeColumnNumber(Laterality.Mesial, tooth);
				int last = ColumnDescriptor.ComputeColumnNumber(Laterality.Distal, tooth);
				SuperCell number = new SuperCell(this, row, Math.Min(first, last), row, Math.Max(first, last));
				number.Layout = GridCellLayout.CenteredStringCircled;
				number.Text = tooth.ToString();
				_toothNumbers[tooth - 1] = number;
			}
		}

		/// <summary>The measure and side a row holds; rows that hold no site measure give DataLabel.</summary>
		public static Measure MeasureOfRow(int row, out ToothSide side)
		{
			bool upper = row < RowsPerArch;
			int index = row % RowsPerArch;
			ToothSide first = upper ? ToothSide.Labial : ToothSide.Lingual;
			ToothSide second = upper ? ToothSide.Lingual : ToothSide.Labial;
			side = index < 8 ? first : second;
			if (index >= 1 && index <= 4)
				return FirstSideRows[index - 1];
			if (index >= 12 && index <= 15)
				return FirstSideRows[15 - index];
			if (index == 0 || index == 16)
				return Measure.Bleeding;
			if (index == 6)
				return Measure.Mobility;
			return Measure.DataLabel;
		}

		private static string LabelOfRow(int row)
		{
			ToothSide side;
			Measure measure = MeasureOfRow(row, out side);
			int index = Array.IndexOf(FirstSideRows, measure);
			if (index >= 0)
				return MeasureLabels[index];
			if (measure == Measure.Bleeding)
				return "B/S";
			return measure == Measure.Mobility ? "Mob" : "";
		}

		private static byte ToothOfColumn(int row, int column)
		{
			int place = (column - 1) / 3;
			return (byte)(row < RowsPerArch ? place + 1 : 32 - place);
		}

		private static Laterality LateralityOfColumn(byte tooth, int column)
		{
			return (Laterality)((column - 1) % 3);
		}

		public PerioGridKeyHandler KeyHandler
		{
			get { return _keyHandler; }
		}

		public IVisualPreferences VisualPreferences
		{
			get { return _visualPreferences; }
			set
			{
				_visualPreferences = value;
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
		public float ColumnHeightSum(int column) { return column < 0 ? 0 : _columns.SumSize(column); }
		public float RowHeightSum(int row) { return row < 0 ? 0 : _rows.SumSize(row); }

		/// <summary>Shows the exam's values in the cells; a blank measure shows nothing.</summary>
		public void ShowExam(IPerioExam exam)
		{
			for (int row = 0; row < RowDescriptor.NumRows; row++)
			{
				for (int column = 1; column < ColumnDescriptor.NumColumns; column++)
				{
					GridCell cell = (GridCell)_cells[row, column];
					cell.Text = exam == null ? "" : CellText(exam, cell);
				}
			}
			Invalidate();
		}

		private static string CellText(IPerioExam exam, GridCell cell)
		{
			IPerioTooth tooth = exam[cell.ToothPosition];
			ISite site = tooth.GetSite(cell.Side, cell.Lateralness);
			switch (cell.Measurement)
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
					return (site.Bleeding ? "B" : "") + (site.Suppuration ? "S" : "");
				case Measure.Mobility:
					return cell.Lateralness == Laterality.Center && tooth.Mobility > 0 ? tooth.Mobility.ToString() : "";
				default:
					return "";
			}
		}

		/// <summary>Focuses the cell of the cursor.</summary>
		public void ShowCursor(CursorPosition position)
		{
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
					if (cell.Focused)
						using (SolidBrush focus = new SolidBrush(FocusBrushColor))
							e.Graphics.FillRectangle(focus, cell.Bounds);
					if (!cell.HasSuperCell())
						cell.PaintText(e.Graphics);
					cell.PaintBorders(e.Graphics);
				}
			}
			foreach (SuperCell number in _toothNumbers)
				number.Paint(e.Graphics);
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (_keyHandler.KeyPressed(keyData))
				return true;
			return base.ProcessCmdKey(ref msg, keyData);
		}
	}
}
