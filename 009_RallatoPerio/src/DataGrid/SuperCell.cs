/*
 * Represents a rectangular block of the parent grid's cells, addressed in local row and column
 * coordinates that the indexer maps onto the parent. ResizeMe resizes every covered cell and then
 * derives, from the corner cells, the block's float and integer bounds, an off-screen bitmap and a
 * square text area; the constructor calls it last. Paint chooses a routine from Layout: a filled
 * background with centered text, a circled tooth number, or an aspect-fitted image. The Text,
 * color, font and Layout setters invalidate the block's bounds on the parent only when the value
 * actually changes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Rallato.Perio.Common;
using Rallato.Shared.Nondb;

namespace Rallato.Perio.DataGrid
{
	public class SuperCell : IPerioSuperCell
	{
		private Image image;
		private int alpha;
		private int textAlpha = 0xff;
		private ISuperCellParent parent;
		private int startRow;
		private int startCol;
		private int endRow;
		private int endCol;
		private GridCellLayout layout;
		private string text;
		private Color foreColor;
		private Font font;
		private Font numberFont;
		private StringFormat drawFormat;
		/// <summary>
		/// StringRect is the square around a tooth number, and m_RectF and m_Rect hold the block's
		/// bounds. ResizeMe sets all three, and PaintCircledText moves StringRect only temporarily.
		/// </summary>
		private RectangleF StringRect;
		private RectangleF m_RectF;
		private Rectangle m_Rect;
		/// <summary>
		/// Off-screen bitmap that PaintImage reuses while its size still matches the bounds.
		/// </summary>
		private Bitmap m_Bmp;
		public bool ShowBorder;
		private byte _toothPosition;
		private ToothSide _side;
		private bool m_UseInternationalToothNumbering = false;

		/// <summary>
		/// international equivalents in tooth number 
		/// index values: U.S. Tooth Numbering, 
		/// value at that index: International value.
		/// </summary>
		private byte[] _internationalToothNumbers = new byte [] {
			0, 18, 17, 16, 15, 14, 13, 12, 11, 21, 22, 23, 24, 25, 26, 27, 28, 38, 37, 36, 35, 34, 33, 32, 31, 41, 42, 43, 44, 45, 46, 47, 48 } ;

		public SuperCell( ISuperCellParent container,
								int startR, 
								int startC, 
								int endR, 
								int endC)
		{
			// Negative corners and inverted ranges are rejected; a single cell, with start equal
			// to end, is allowed.
			if(startR < 0 || startC < 0 || endR < 0 || endC < 0)
			{
				throw new Exception("Out of bounds in SuperCell constructor");
			}
			if(endR < startR)
			{
				throw new Exception(
						"SuperCell must have positive row size.");
			}
			if(endC < startC)
			{
				throw new Exception(
						"SuperCell must have positive column size.");
			}
			parent = container;
			startRow = startR;
			startCol = startC;
			endRow = endR;
			endCol = endC;
			foreColor = parent.ForeColor;
			font = parent.Font;
			numberFont = parent.NumberFont;
			Text = "";
			ShowBorder = true;

			//if this is true, then it is not US; use the international numbering scheme
			if (System.Globalization.RegionInfo.CurrentRegion.Name != "US" || 
				RegFuncs.GetAppSettingsInt("General","IntlToothNum",0) == 1)
				UseInternationalToothNumbering = true;
			else
				UseInternationalToothNumbering = false;

			drawFormat = new StringFormat();
			drawFormat.Alignment = StringAlignment.Center;
			drawFormat.LineAlignment = StringAlignment.Center;
			drawFormat.FormatFlags = StringFormatFlags.NoWrap;
			ResizeMe();
		}
		
		/// <summary>
		/// Centers the square StringRect in the block and nudges it up 4 pixels for numbers above
		/// 16, down 4 otherwise. It then draws the circle and draws the number one pixel further
		/// right and down. Text must hold an integer, since Int32.Parse throws otherwise. The
		/// position is restored at the end so each paint starts from the square ResizeMe produced.
		/// </summary>
		private void PaintCircledText(Graphics g)
		{
			float origX = StringRect.X;
			float origY = StringRect.Y;
			Color pen = GetNumberColor();
			StringRect.X = BoundsF.X + BoundsF.Width / 2 - StringRect.Width / 2;
			StringRect.Y = BoundsF.Y + BoundsF.Height / 2 - StringRect.Height / 2;
			byte val = (byte)Int32.Parse(Text);
			if(val > 16) // we need to move up the teeth slightly
			{
				StringRect.Y -= 4;
			}
			else // move tooth number slightly down.
			{
				StringRect.Y += 4;
			}
			g.SmoothingMode = SmoothingMode.HighQuality;
			Pen drawPen = new Pen(pen,1.5f); 
			g.DrawEllipse(drawPen,StringRect);

			drawPen.Dispose();

			StringRect.X += 1;
			StringRect.Y +=1;
			SolidBrush drawBrush = new SolidBrush(pen);

			// With international numbering, values up to 32 are translated through the table;
			// larger values print Text unchanged.
			if(UseInternationalToothNumbering && val <= 32)
			{
				g.DrawString(
					_internationalToothNumbers[val].ToString(),
					numberFont, 
					drawBrush , 
					StringRect, 
					drawFormat);
			}
			else
			{
				g.DrawString(
					Text, 
					numberFont, 
					drawBrush , 
					StringRect, 
					drawFormat);
			}

			StringRect.X = origX;
			StringRect.Y = origY;

			drawBrush.Dispose();
		}

		/// <summary>
		/// The parent must be a PerioGrid, because the cast throws otherwise; without visual
		/// preferences a fixed default color is used.
		/// </summary>
		private Color GetNumberColor()
		{
			Color pen;
			if(((PerioGrid)parent).VisualPreferences != null)
			{
				pen = ((PerioGrid)parent).VisualPreferences.DataEntryPrefs.ToothNumbersColor;
			}
			else
			{
				pen = Color.FromArgb(74, 176, 238);
			}
			return pen;
		}
		internal void Paint(Graphics g)
		{
			// ShowImage and ShowImageWithText both use PaintImage; any layout not listed throws.
			switch(layout)
			{
				case GridCellLayout.ShowCellBitmap:
				{
					PaintBackground(g);
					break;
				}
				case GridCellLayout.CenteredStringCircled:
				{
					PaintCircledText(g);
					break;
				}
				case GridCellLayout.ShowImage:
				{
					PaintImage(g);
					break;
				}
				case GridCellLayout.ShowImageWithText:
				{
					PaintImage(g);
					break;
				}
				default:
				{
					throw new Exception("nyi");
				}
			}
		}

		internal void PaintBorders(Graphics g)
		{
			if(ShowBorder)
			{
				Pen pen = SystemPens.ControlText;
				g.DrawRectangle(pen, Bounds);
			}
		}
		/// <summary>
		/// Summary of PaintBackground
		/// </summary>
		/// <param name="g">Graphics</param>
		internal void PaintBackground(Graphics g)
		{
			// Empty bounds are skipped because a Bitmap cannot be created with a zero or negative
			// size.
			Rectangle bounds = Bounds;
			if(bounds.Width <= 0 || bounds.Height <= 0)
			{
				return;
			}
			Bitmap bmp = new Bitmap(Bounds.Width, Bounds.Height);
			Graphics tg = Graphics.FromImage(bmp);
			SolidBrush bgBrush;
			// Without visual preferences the fill is the parent's back color at this cell's Alpha.
			// With them it is the data background end color, which ignores Alpha.
			if(((PerioGrid)parent).VisualPreferences == null)
			{
				bgBrush = new SolidBrush(Color.FromArgb(Alpha, Parent.BackColor));
			}
			else
			{
				//if the preferences are injected from the customizer, draw like normal.
				bgBrush = new SolidBrush(((PerioGrid)parent).VisualPreferences.DataEntryPrefs.DE_DataBackgroundEndColor);
			}

			// SourceCopy writes the fill's alpha straight into the bitmap instead of blending it
			// with the bitmap's blank pixels.
			tg.CompositingMode = CompositingMode.SourceCopy;
			tg.FillRectangle(bgBrush, 0, 0, bmp.Width, bmp.Height);
			PaintText(tg);

			g.DrawImage(bmp, Bounds);
			bmp.Dispose();
			tg.Dispose();
			bgBrush.Dispose();			
		}
		/// <summary>
		/// Summary of PaintText
		/// </summary>
		/// <param name="g">Graphics</param>
		internal void PaintText( Graphics g)
		{
			// Draws at the origin because g is the off-screen bitmap, not the grid; TextAlpha sets
			// the text's opacity.
			SolidBrush brush = new SolidBrush(Color.FromArgb(TextAlpha, ForeColor));
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			g.DrawString(
				Text, 
				Font, 
				brush,
				new RectangleF(0,0,BoundsF.Width,BoundsF.Height),
				sf);
			brush.Dispose();
			sf.Dispose();
		}
		/// <summary>
		/// Summary of PaintImage
		/// </summary>
		/// <param name="g">Graphics</param>
		internal void PaintImage(Graphics g)
		{
			if((int)BoundsF.Width <= 0 || (int)BoundsF.Height <= 0)
			{
				return;
			}
			// The cached bitmap is rebuilt only when the truncated bounds size changes.
			if(m_Bmp == null || m_Bmp.Size.Width != (int)BoundsF.Width || m_Bmp.Size.Height != (int)BoundsF.Height)
			{
				m_Bmp = new Bitmap((int)BoundsF.Width, (int)BoundsF.Height);
			}
			Graphics tg = Graphics.FromImage(m_Bmp);
			tg.FillRectangle( new SolidBrush(Color.Transparent), 0, 0, m_Bmp.Width, m_Bmp.Height);
			if(layout == GridCellLayout.ShowImageWithText || layout == GridCellLayout.ShowImage)
			{
				if(Image!=null)
				{
					tg.CompositingMode = CompositingMode.SourceCopy;
					// The image is first stretched over the whole bitmap, and the bitmap is then
					// drawn into ImageRect, so the final picture takes ImageRect's aspect-fitted
					// size.
					tg.DrawImage(Image, 0, 0, m_Bmp.Width, m_Bmp.Height);
				}
				g.DrawImage(m_Bmp, this.ImageRect);
			}
			tg.Dispose();
		}	

		public ISuperCellParent Parent
		{
			get { return parent; }
		}
		
		public int StartRow
		{
			get { return startRow; }
		}
		
		public int StartColumn
		{
			get { return startCol; }
		}
		
		public int EndRow
		{
			get { return endRow; }
		}
		
		public int EndColumn
		{
			get { return endCol; }
		}
		
		public Image Image
		{
			get { return image; }
			// Unlike Text or Layout, changing Image does not invalidate the parent.
			set 
			{ 
				if( image != value )
				{
					image = value; 
				}
			}
		}

		[System.ComponentModel.DefaultValue(0)]
		public int Alpha
		{
			get { return alpha; }
			// Values are clamped, so 300 becomes 255 and -5 becomes 0.
			set 
			{
				if( value > 255 ) value = 255;
				if( value < 0 ) value = 0;
				alpha = value;
			}
		}

		[System.ComponentModel.DefaultValue(255)]
		public int TextAlpha
		{
			get { return textAlpha; }
			set 
			{
				if( value < 0 ) value = 0;
				if (value >255 ) value = 255;
				textAlpha = value;
			}
		}
		[System.ComponentModel.DefaultValue(GridCellLayout.NormalText)]
		public GridCellLayout Layout
		{
			get { return layout; }
			set
			{
				if( layout != value )
				{
					layout = value;
					Parent.Invalidate(Bounds);
				}
			}
		}

		public string Text
		{
			get { return text; }
			set { if( text != value ) { text = value; Parent.Invalidate(Bounds); } }
		}

		public Color ForeColor
		{
			get { return foreColor; }
			set { if( foreColor != value ){ foreColor = value; Parent.Invalidate(Bounds); } }
		}

		public Font Font
		{
			get { return font; }
			set 
			{ if( font != value )
			  { font = value; Parent.Invalidate(Bounds); } }
		}
		
		public Font NumberFont
		{
			get { return numberFont; }
			set 
			{ 
				if( numberFont != value )
				{ 
					numberFont = value; Parent.Invalidate(Bounds); 
				} 
			}
		}

		/// <summary>
		/// Fits the image inside BoundsF, keeping its aspect ratio, and centers it. Example: bounds
		/// 100x50 (aspect 2) and a 40x40 image (aspect 1) give height 50, width 50 and an offset of
		/// 25 from the left. Without an image the rectangle is empty.
		/// </summary>
		public RectangleF ImageRect
		{
			get
			{
				float x;
				float y;
				float width;
				float height;

				if(Image != null)
				{				
					RectangleF bounds = BoundsF;
					float boundsAspect = bounds.Width / bounds.Height;
					float imageAspect = (float)Image.Width / (float)image.Height;
			 
					// If the image aspect ratio is bigger than the bounds, then need to autosize by width
					if (imageAspect >= boundsAspect)
					{
						width = bounds.Width;
						height = width / imageAspect;
					}
					else
					{
						// autosize by height
						height = bounds.Height;
						width = height * imageAspect;
					}

					// Center the image within the bounds
					x = bounds.X + (bounds.Width - width) / 2;
					y = bounds.Y + (bounds.Height - height) / 2;
			 
					RectangleF returnBounds = new RectangleF(x, y, width, height);
			 
					return returnBounds;
				}
				return new RectangleF(0, 0, 0, 0);
			}
		}
		
		public RectangleF BoundsF
		{
			get { return m_RectF; }
		}

		public Rectangle Bounds
		{
			get 
			{
				return m_Rect; 
			}
		}

		/// <summary>
		/// Maps local coordinates onto the parent grid. For example, local (1, 2) in a block
		/// starting at row 3, column 4 is parent cell (4, 6); indices outside Height or Width
		/// throw.
		/// </summary>
		public IGridCell this[int row, int col]
		{
			get
			{
				if(StartRow < 0)
				{
					throw new Exception("start row < 0");
				}
				if(row < 0
						|| col < 0
						|| row >= Height
						|| col >= Width)
				{
					throw new Exception("out of range"
							+ " Row: "
							+ row
							+ " Col:"
							+ col
						);
				}
				IGridCell result;
				result = Parent[StartRow + row, StartColumn + col];
				return result;
			}
		}

		/// <summary>
		/// Both ends are inclusive, so columns 2 to 4 give a width of 3.
		/// </summary>
		public int Width
		{
			get
			{
				return endCol - startCol + 1;
			}
		}
		
		public int Height
		{
			get
			{
				return endRow - StartRow + 1;
			}
		}

		public byte ToothPosition
		{
			get
			{
				return _toothPosition;
			}
			set { _toothPosition = value; }
		}

		public ToothSide Side
		{
			get
			{
				return _side;
			}
			set { _side = value; }
		}

		/// <summary>
		/// Searches only the first column for the cell whose Measurement matches and returns its
		/// local row, or -1 when none does.
		/// </summary>
		public int RowForMeasurement(Measure measurement)
		{
			for(int r = 0; r < Height; r++)
			{
				IGridCell cell = this[r, 0];
				if(cell.Measurement == measurement)
				{
					return r;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Searches only the first row by laterality and returns -1 when no column matches.
		/// </summary>
		public int ColForLaterality(Laterality laterality)
		{
			for(int c = 0; c < Width; c++)
			{
				IGridCell cell = this[0, c];
				if(cell.Lateralness == laterality)
				{
					return c;
				}
			}
			return -1;
		}

		public bool UseInternationalToothNumbering
		{
			get { return m_UseInternationalToothNumbering; }
			set {m_UseInternationalToothNumbering = value; } 			 
		}

		/// <summary>
		/// Cells are resized first because the block's bounds are taken from its top-left and
		/// bottom-right cells. The number font is assigned to the field directly, so no
		/// invalidation happens here.
		/// </summary>
		public void ResizeMe()
		{
			for(int i = 0; i < Height; i++)
			{
				for(int j = 0; j < Width; j++)
				{
					this[i,j].ResizeMe();	
				}
			}
			this.numberFont = this.parent.NumberFont;
			if(Width > 0 && Height > 0)
			{
				RectangleF topLeftBounds = this[0,0].BoundsF;
				RectangleF bottomRightBounds = this[Height - 1, Width - 1].BoundsF;
				m_RectF = RectangleF.FromLTRB(topLeftBounds.X, 
					topLeftBounds.Y,
					bottomRightBounds.Right,
					bottomRightBounds.Bottom);
			}
			else 
			{
				m_RectF = new RectangleF(0,0,0,0);
			}
			// Integer bounds truncate each edge of the float rectangle, e.g. 10.7 becomes 10.
			m_Rect = Rectangle.FromLTRB((int)m_RectF.X, (int)m_RectF.Y, (int)m_RectF.Right, (int)m_RectF.Bottom);
			if(Bounds.Width > 0 && Bounds.Height > 0)
				m_Bmp = new Bitmap(Bounds.Width, Bounds.Height);
			// StringRect becomes a square at the block's top-left corner with side equal to the
			// shorter dimension, e.g. 30x50 bounds give 30x30; PaintCircledText centers it later.
			StringRect = BoundsF;
			if(BoundsF.Height > BoundsF.Width)
			{
				StringRect.Height = StringRect.Width;
			}
			else 
			{
				StringRect.Width = StringRect.Height;
			}
		}
	}
}
