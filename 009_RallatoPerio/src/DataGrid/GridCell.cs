/*
 * Represents one cell of the data grid: its fixed position (row, column, tooth position, side,
 * laterality, measure) and its display state, which it paints onto a Graphics passed in by its
 * parent. Its bounds come from the parent's running row and column sizes through ResizeMe. Most
 * display setters repaint by invalidating only the cell's own bounds on the parent; Alpha,
 * TextAlpha, SuperCell, FromOldExam and OverRedFlag do not. Text colour is picked from the
 * parent's palette by focus, measure, red-flag and old-exam state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Rallato.Perio.Common;

namespace Rallato.Perio.DataGrid
{
	public class GridCell : IDisposable, IGridCell
	{
        /// <summary>
        /// Read from the parent on every use, so a palette change there applies at the next paint.
        /// </summary>
        private IPerioGridColors Colors { get { return _parent.Colors; } }
		
		public System.Drawing.Image Image
		{	
			get 
			{ 
				return image; 
			}
			set
			{
				if ( image != value)
				{
					image = value;
					// Only a changed value repaints, and only the cell's own bounds on the parent
					// are invalidated.
					Parent.Invalidate(Bounds);
				}
			}
		}
        System.Drawing.Image image;

		[DefaultValue(0)]
		public int Alpha
		{	
			get 
			{ 
				return alpha; 
			}
			set
			{
				// Values are clamped into 0 to 255, so 300 is stored as 255 and -5 as 0.
				if (value < 0) value = 0;
				if (value > 255) value = 255;
				alpha = value;
			}
		}
        int alpha;

		int textAlpha = 255;

		[DefaultValue(255)]
		public int TextAlpha
		{	
			get 
			{ 
				return textAlpha; 
			}
			set
			{
				// Used as the alpha of the text brush, so 0 draws fully transparent text.
				if (value < 0) value = 0;
				if (value > 255) value = 255;
				textAlpha = value;
			}
		}

        
        public RectangleF ImageRect
		{	
			get 
			{
				// Fits the image inside the cell, keeping its aspect ratio, and centres it. For
				// example, a 100 by 50 cell (ratio 2) and a 40 by 40 image (ratio 1) give height
				// 50, width 50, left 25 past the cell's X and top at its Y.
				if ( Image != null )
				{
					float left, top, width, height;
					
					RectangleF bounds = BoundsF;
					float cellAspectRatio = bounds.Width / bounds.Height;
					float imageAspectRatio =  (float)Convert.ToSingle(Image.Width) / Convert.ToSingle(image.Height); 
					
					if ( imageAspectRatio >= cellAspectRatio )
					{
						width = bounds.Width; 
						height = width / imageAspectRatio;
					}
					else
					{
						height = bounds.Height; 
						width = height * imageAspectRatio;
					}
					
					left =  (bounds.Width - width)/2 + bounds.X;
					top = (bounds.Height - height)/2 + bounds.Y;

					return new RectangleF(left, top, width, height);
				}
				else 
					return new RectangleF(0,0,0,0);
			}
		}


		[DefaultValue(GridCellLayout.Text)]
		public GridCellLayout Layout
		{
			get { return layout; }
			set 
			{ 
				if (layout != value)
				{
					layout = value;
				    Parent.Invalidate(Bounds);	
				}
			}
		}
        protected GridCellLayout layout;
		internal IPerioSuperCell superCell;
    
		public IPerioSuperCell SuperCell
		{
			get { return superCell; }
			set 
			{  
				superCell = value;  
			}
		}

		public bool HasSuperCell()
		{
			return (SuperCell != null);
		}

		/// <summary>
		/// Offset of this cell within its super cell, e.g. row 7 in one starting at row 5 gives 2;
		/// -1 when there is none.
		/// </summary>
		public int SuperCellRow
		{
			get 
			{
				if (HasSuperCell())
					return Row - SuperCell.StartRow;
				else
					return -1;
			}
		}
		public int SuperCellCol
		{
			get 
			{
				if (HasSuperCell())
					return Column - SuperCell.StartColumn;
				else
					return -1;
			}
		}

		protected int _row;
		public int Row
		{
			get { return _row; }
		}

		protected int _column;
		public int Column
		{
			get { return _column; }
		}

		protected System.Drawing.Color backColor;
		public System.Drawing.Color BackColor
		{
			get { return backColor; }
			set
			{
				if (backColor != value)
				{
					backColor = value;
					Parent.Invalidate(Bounds);
				}
			}
		}

		protected string text;
		public string Text
		{
			get { return text; }
			set
			{
				if (text != value)
				{
					text = value;
					Parent.Invalidate(Bounds);
				}
			}
		}

		protected IPerioGrid _parent;
		[Browsable(false)]
		public IPerioGrid Parent
		{
			get { return _parent; }
		}

		protected Color foregroundColor;
        /// <summary>
        /// Sets the color of the border.
        /// </summary>
        [Obsolete("let's try and get rid of this.")]
		public Color ForegroundColor
		{
			get { return foregroundColor; }
			set
			{
				if (foregroundColor != value)
				{
					foregroundColor = value;
					Parent.Invalidate(Bounds);
				}
			}
		}
		
		protected Font font;
		public Font Font
		{
			get { return font; }
			set
			{
				if (font != value)
				{
					font = value;
					Parent.Invalidate(Bounds);
				}
			}
		}

		/// <summary>
		/// Each edge of BoundsF is cast to int, so X 10.7 and Right 30.2 become 10 and 30, width
		/// 20.
		/// </summary>
		public System.Drawing.Rectangle Bounds
		{
			get 
			{
				RectangleF boundsF = BoundsF;
				return System.Drawing.Rectangle.FromLTRB((int)boundsF.X,(int)boundsF.Y,(int)boundsF.Right,(int)boundsF.Bottom);
			}
		}
		

		protected bool focused;
		[DefaultValue(false)]
		public virtual bool Focused
		{
			set
			{
				if (value!=focused)
				{
					focused = value;
					Parent.Invalidate(Bounds);
				}
			}
			get
			{
				return focused;
			}
		}

		protected bool reversed;
		[DefaultValue(false)]
		public virtual bool Reversed
		{
			set
			{
				if (value!=reversed)
				{
					reversed = value;
					Parent.Invalidate(Bounds);
				}
			}
			get
			{
				return reversed;
			}
		}
		
		protected bool showBorders;
		[DefaultValue(false)]
		public bool ShowBorders
		{			
			get 
			{ 
				return showBorders; 
			}
			set
			{
				if(showBorders != value)
				{
					showBorders = value;
					Parent.Invalidate(Bounds);
				}
			}
		}

		protected byte _toothPosition;
		public byte ToothPosition
		{	
			get { return _toothPosition; }
		}
		
		protected Laterality _laterality;
		public Laterality Lateralness
		{	
			get { return _laterality; }
		}

		protected Rallato.Perio.Common.Measure _measurement;
		public Rallato.Perio.Common.Measure Measurement
		{	
			get { return _measurement; }
		}

		private ToothSide _side;
		public ToothSide Side
		{ 
			get { return _side; } 
		}

		internal void Paint(Graphics g)
		{
			// Layers are drawn in order: reverse fill, then focus fill over it, then content, then
			// borders on top, so a focused reversed cell shows the focus colour.
			if(Reversed)
			{
				DrawReverseRectangle(g);
			}
			if(Focused)
			{
				DrawFocusRectangle(g);
			}
			switch(Layout)
			{
				case GridCellLayout.Image:
					if(Image != null)
					{
						PaintImage(g);
					}
					break;
				case GridCellLayout.Text:
					PaintTextOverClearBackground(g);
					break;
			}
			PaintBorders(g);
		}

		internal void PaintTextOverClearBackground(Graphics g)
		{
			if (!Bounds.Size.IsEmpty)
				PaintText(g);
		}

		internal void PaintText(Graphics g)
		{

			SolidBrush forebrush = GetForegroundBrushForTextWithRightColor(OverRedFlag, FromOldExam);
			
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			// The constructor falls back to defaultFont, so this is reached only if Font is later
			// set to null.
			if (Font == null) throw new Exception("font not initialized at (" + Row + "," + Column + ")");

			// Assigning through the setter turns null into an empty string and also invalidates
			// the cell, since null differs from "".
			if (Text == null) Text = "";

			if (Text != "")
				g.DrawString(Text, Font, forebrush, Bounds, sf);

			forebrush.Dispose();
			sf.Dispose();
		}

		private bool _fromOldExam;
		public bool FromOldExam
		{
			set
			{
				_fromOldExam = value;
			}
			get
			{
				return _fromOldExam;
			}
		}

		private bool _overRedFlag;
		public bool OverRedFlag
		{
			set
			{
				_overRedFlag = value;
			}
			get
			{
				return _overRedFlag;
			}
		}

		private SolidBrush GetForegroundBrushForTextWithRightColor(bool overRedFlag, bool fromOldExam)
		{
			
			SolidBrush forebrush;
			

			Color forecolor = GetTextColorForCell(Measurement, Focused, overRedFlag, fromOldExam);

			forebrush = new SolidBrush(Color.FromArgb(TextAlpha, forecolor));

			return forebrush;
		}


		private Color GetTextColorForCell(Rallato.Perio.Common.Measure measurement, bool isFocused, bool overRedFlag, bool fromOldExam)
		{
			// Focus overrides every other colour rule; otherwise the measure decides, and any
			// measure not listed below gets Fuchsia.
			if (isFocused)
			{
				return Colors.SelectedDataColor;
			}

			switch ( measurement )
			{
				case Rallato.Perio.Common.Measure.Furcation:
				case Rallato.Perio.Common.Measure.ProbeReading:
				{
					// Only probe readings and furcation have a red-flag colour, e.g. a red-flagged
					// reading from an old exam gets RedFlagForOldExamColor.
					if (overRedFlag)
						if (fromOldExam)
							return Colors.RedFlagForOldExamColor;
						else
							return Colors.RedFlagColor;
					else
						if (fromOldExam)
							return Colors.DataFromOldExamColor;
						else
							return Colors.DataColor;
				}
				case Rallato.Perio.Common.Measure.BoneLoss:
				case Rallato.Perio.Common.Measure.Missing:
				case Rallato.Perio.Common.Measure.Restoration:
				{
					if (fromOldExam)
						return Colors.DataFromOldExamColor;
					else
						return Colors.DataColor;
				}

				case Rallato.Perio.Common.Measure.Embrasure:
				case Rallato.Perio.Common.Measure.Gingiva:
				case Rallato.Perio.Common.Measure.Plaque:
				{
					if (fromOldExam)
						return Colors.DataFromOldExamColor;
					else
						return Colors.DataColor;
				}
				
				case Rallato.Perio.Common.Measure.Mobility:
				{
					if (fromOldExam)
						return Colors.DataFromOldExamColor;
					else
						return Colors.DataColor;
				}
				
				case Rallato.Perio.Common.Measure.DataLabel:
				{
					return Colors.DataLabelColor;
				}

				case Rallato.Perio.Common.Measure.ForToothNumbers:
				{
					return Colors.ToothNumbersColor;
				}
				
				default:
					return Color.Fuchsia;
			}
		}

		protected virtual void PaintImage(Graphics g)
		{
			// Copies the image into a same-sized transparent bitmap inset by one pixel on each
			// side, then stretches that bitmap into ImageRect; a 40 by 40 image is drawn at 38 by
			// 38 from (1,1).
			Bitmap bitmap  = new Bitmap(Image.Width, Image.Height);
			Graphics bitmapGraphics = Graphics.FromImage(bitmap);
			bitmapGraphics.CompositingMode = CompositingMode.SourceOver;
            bitmapGraphics.DrawImage(Image, 1, 1, bitmap.Width - 2, bitmap.Height - 2);
            g.DrawImage(bitmap, ImageRect);

			bitmap.Dispose();
			bitmapGraphics.Dispose();
		}

		public void Dispose()
		{
			// The cell disposes its image, so an image shared by several cells is disposed for all
			// of them.
			if (Image != null)
				Image.Dispose();
		}

		internal void PaintBorders(Graphics g)
		{
			if(showBorders)
			{
				// The border colour is the parent's foreground colour copied at construction,
				// unless ForegroundColor was set later.
				Pen pen = new Pen(foregroundColor);
				g.DrawRectangle(pen, Bounds);
				pen.Dispose();
			}
		}

		internal void DrawFocusRectangle(Graphics g)
		{			
			Rectangle bounds = Bounds;
			// One pixel narrower and shorter than Bounds.
			Rectangle rect = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1,
				bounds.Height - 1);
			Brush brush = new SolidBrush(_parent.FocusBrushColor);
			g.FillRectangle(brush, rect);
			brush.Dispose();
		}

		internal void DrawReverseRectangle(Graphics g)
		{
			Rectangle bounds = Bounds;
			Rectangle rect = new Rectangle(bounds.X, bounds.Y, bounds.Width - 1,
				bounds.Height - 1);
			// BackColor starts as Transparent, so reversal shows nothing until a colour is set.
			Brush brush = new SolidBrush(this.BackColor);
			g.FillRectangle(brush, rect);
			brush.Dispose();
		}

		private RectangleF _rectF;
		public RectangleF BoundsF
		{
			get { return _rectF; }
		}
		
		public void ResizeMe()
		{
			// The left edge is ColumnHeightSum of the previous column and the top is RowHeightSum
			// of the previous row, so cells in row or column 0 pass -1. The size comes from the
			// cell's own column and row. Call this again whenever the parent's sizes change, since
			// BoundsF is only updated here.
			_rectF = new RectangleF(Parent.ColumnHeightSum(Column-1), Parent.RowHeightSum(Row-1), Parent.ColumnWidth(Column), Parent.RowHeight(Row));
		}

		protected static Font defaultFont = new Font("Arial", 12f);

		public GridCell(int row, int col, IPerioGrid parent, byte toothNumber, Laterality lat, ToothSide side, Rallato.Perio.Common.Measure measurement)
		{
			_side = side;

			_row = row;
			_column = col;
			_parent = parent;
			// Needs row, column and parent set above; the fields below are assigned directly, so
			// no repaint is requested mid-construction.
			ResizeMe();
			backColor = Color.Transparent;
			foregroundColor = parent.ForegroundColor;
			font = parent.Font;
			showBorders = true;
			layout = GridCellLayout.Text;
			// Since the field was just set true, this setter sees a change and invalidates the new
			// cell's bounds on the parent.
			ShowBorders = false;
			SuperCell = null;
			_toothPosition = toothNumber;
			_laterality = lat;
			_measurement = measurement;

            if ( Font == null )
            {
                Font = defaultFont;
            }
        }
	}
}
