/*
 * Draws a GroupBox with a rounded outline, a linear-gradient fill and a title bar on any of its
 * four sides, unless GroupBoxStyle is WindowsStyle, in which case the base GroupBox painting is
 * used. OnPaintBackground lays down the gradient first, then OnPaint draws the outline and hands
 * off to DrawGroupBarText for the title bar and its text. The appearance setters, apart from
 * UseBackgroundGradientInTitle, call Invalidate only when the value actually changes, so the next
 * paint uses the new value.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;


namespace Rallato.Controls
{
	public class RallatoGroupBox : System.Windows.Forms.GroupBox
	{
		private System.ComponentModel.IContainer components;
		private ETextOrientation _textOrientation = ETextOrientation.Top;
		private ERallatoBackgroundStyle _eStyle = ERallatoBackgroundStyle.PelneroStyle;						// Group box style, whether it's pelnero style or old school windows.
		private LinearGradientMode _linearGradientMode = LinearGradientMode.Vertical;
		private Color _titlebarColor = SystemColors.ControlDark;
		/// <summary>
		/// Pixel gap between a bottom title's text and the lower edge of the control.
		/// </summary>
		private const int TITLEBAR_PAD = 2;
		private Color _gradientColor1 = Color.FromArgb(209,209,209);
		private Color _gradientColor2 = Color.FromName("White");
		private bool _useBGGradientInTitle = false;

		public RallatoGroupBox() : base()
		{
			// Styles are set before InitializeComponent because it assigns a transparent
			// BackColor, which WinForms only accepts once SupportsTransparentBackColor is on.
			SetStyles();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void SetStyles()
		{
			// DoubleBuffer together with AllPaintingInWmPaint paints background and foreground
			// into one off-screen buffer to avoid flicker; UserPaint routes drawing through the
			// overrides below.
			SetStyle( ControlStyles.DoubleBuffer, true );
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			SetStyle( ControlStyles.UserPaint, true );
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );
		}

		[Description("Used to set the text orienation of the group box title.")]
		[Category("Appearance")]
		public ETextOrientation TextOrientation
		{
			get
			{
				return _textOrientation;
			}
			set
			{
				if ( _textOrientation != value )
				{
					_textOrientation = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance")]
		[Description("Used to determine weither group box has classic windows style or is in the pelnero style.")]
		public ERallatoBackgroundStyle GroupBoxStyle
		{
			get
			{
				return _eStyle;
			}
			set
			{
				if ( _eStyle != value )
				{
					_eStyle = value;
					Invalidate();
				}
			}
		}

		[Description("Determines the linear gradient mode.")]
		[Category("Appearance")]
		public LinearGradientMode LinearGradientMode
		{
			get
			{
				return _linearGradientMode;
			}
			set
			{
				if ( _linearGradientMode != value )
				{
					_linearGradientMode = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance")]
		[Description("Determines the color of the title bar.")]
		public Color TitleBarColor
		{
			get
			{
				return _titlebarColor;
			}
			set
			{
				if ( _titlebarColor != value )
				{
					_titlebarColor = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance")]
		[Description("First gradient color.")]
		public Color GradientColor1
		{
			get
			{
				return _gradientColor1;
			}
			set
			{
				if ( _gradientColor1 != value )
				{
					_gradientColor1 = value;
					Invalidate();
				}
			}
		}

		[Category("Appearance")]
		[Description("Second gradient color.")]
		public Color GradientColor2
		{
			get
			{
				return _gradientColor2;
			}
			set
			{
				if ( _gradientColor2 != value )
				{
					_gradientColor2 = value;
					Invalidate();
				}
			}
		}


		[Category("Appearance")]
		[Description("Probally doesn't need to exist anymore, setting titlecolor to transparent does the same thing.")]
		public bool UseBackgroundGradientInTitle
		{
			get
			{
				return _useBGGradientInTitle;
			}
			set
			{
				_useBGGradientInTitle = value;
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			// The outline uses Width - 1 and Height - 1 so the right and bottom edges fall on the
			// last visible pixel rather than just outside the client area.
			if ( _eStyle != ERallatoBackgroundStyle.WindowsStyle )
			{
				GraphicsExtender graphicsEx = new GraphicsExtender( pe.Graphics );
				graphicsEx.DrawRoundRectangle( SystemPens.ControlDarkDark, 0, 0, Width - 1, Height - 1, 5 );

				DrawGroupBarText( pe.Graphics, graphicsEx );
			}
			else
				base.OnPaint(pe);
		}

		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
			// The base background is painted first so a transparent BackColor shows the parent;
			// the gradient is then drawn over it, with its direction taken from ClientRectangle
			// and LinearGradientMode.
			base.OnPaintBackground(pevent);

			if ( _eStyle != ERallatoBackgroundStyle.WindowsStyle )
			{
				GraphicsExtender graphicsEx = new GraphicsExtender( pevent.Graphics );
				LinearGradientBrush brush = new LinearGradientBrush( ClientRectangle, GradientColor1, GradientColor2, LinearGradientMode );

				graphicsEx.FillRoundRectangle( brush, 0, 0, Width, Height, 5 );
				brush.Dispose();
			}
		}

		/// <summary>
		/// Draw the group box title text.
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="ge"></param>
		private void DrawGroupBarText(Graphics graphics, GraphicsExtender ge)
		{
			// With no text, or a control smaller than 8 pixels on either side, neither the title
			// bar nor the text is drawn.
			if (Text.Length == 0) 
				return;

			if ( Height < 8 || Width < 8) 
				return;

			// The whole control is the layout bound for measuring, so a long title wraps within
			// the box.
			SizeF maxSizePossible = new SizeF( Width, Height );

			// top left point of the text
			SizeF textSize;
			PointF startPoint;
			StringFormat format;
			Brush titleBarBrush = new SolidBrush(TitleBarColor);

			// Top and Bottom centre horizontal text across the width; every other value measures
			// and draws with DirectionVertical and centres the text down the height.
			switch ( _textOrientation )
			{
				case ETextOrientation.Top:
				case ETextOrientation.Bottom:
					format = new StringFormat();
					textSize = graphics.MeasureString( Text, Font, maxSizePossible, format );
					if ( _textOrientation == ETextOrientation.Bottom )
					{
						int barHeight = (int)(textSize.Height+4);
						
						// Example: Height 100 and text 60x14 in a 200-wide box give a start point
						// of (70, 84); the bar starts 2 pixels higher at 82 and is 18 pixels tall.
						startPoint = new PointF( (maxSizePossible.Width - textSize.Width)/2f, maxSizePossible.Height - textSize.Height - TITLEBAR_PAD );
						if ( !UseBackgroundGradientInTitle )
							ge.FillRoundRectangle( titleBarBrush, 1, startPoint.Y - 2, Width-2, barHeight, 4 );
					}
					else
					{
						// Example: a 200-wide box and text 60x14 put the text at (70, 2), over a
						// bar at (1, 1) that is 198 wide and 18 tall.
						startPoint = new PointF( (maxSizePossible.Width - textSize.Width)/2f, 2 );
						if ( !UseBackgroundGradientInTitle )
							ge.FillRoundRectangle( titleBarBrush, 1, 1, Width - 2, textSize.Height + 4, 4 );
					}
					break;
				default:
					format = new StringFormat( StringFormatFlags.DirectionVertical );
					textSize = graphics.MeasureString( Text, Font, maxSizePossible, format );
					if ( _textOrientation == ETextOrientation.Left )
					{
						int barWidth = (int)(textSize.Width+4);
						// Left: the text sits 2 pixels from the left edge, over a bar that is the
						// text width plus 4 and spans the height inside the 1-pixel border.
						startPoint = new PointF( 2, ( maxSizePossible.Height - textSize.Height )/2f );
						if ( !UseBackgroundGradientInTitle )
							ge.FillRoundRectangle( titleBarBrush, 1, 1, barWidth, Height - 2, 4 );
					}
				else
					{
						int barWidth = (int)(textSize.Width+4);
						// Right: with Width 200 and text 14 wide, the text starts at x 182 and the
						// 18-wide bar starts at x 182.
						startPoint = new PointF( maxSizePossible.Width - textSize.Width - 4, ( maxSizePossible.Height - textSize.Height )/2f );
						if ( !UseBackgroundGradientInTitle )
							ge.FillRoundRectangle( titleBarBrush, maxSizePossible.Width - barWidth, 1, barWidth, Height - 2, 4  );
					}
					break;
			}

			titleBarBrush.Dispose();
			Brush brush = new SolidBrush(ForeColor);

			// The same StringFormat used for measuring is passed here, so vertical titles are
			// drawn in the direction in which they were sized.
			graphics.DrawString( Text, Font, brush, startPoint, format );

			// release resources
			brush.Dispose();
		}

		private void RallatoGroupBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			OnDragDrop(e);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// RallatoGroupBox
			// 
			this.BackColor = Color.Transparent;
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.RallatoGroupBox_DragDrop);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
