using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Rallato.Perio.Common;
using Rallato.Perio.ExamComparison;


namespace Rallato.Perio.Engine2D
{
	/// <summary>
	/// This control is used solely for the Exam Comparison report and inherits from PerioTeethBase.
	/// In order to meet the requirements of this report, changes have be made to all of the preexisting functions
	/// in PerioTeethBase so that this control would accurately depict the teeth in the graph.
	/// 
	/// The changes made:
	///		-Changing drawing label lines to draw from the sure.svg's coords as opposed to their own hardcoded coords
	///		-Changing/Adding functions to allow for control over what display options date is chosen to paint
	///		-Adding bool properties to turn off and on specific aspects of the graph
	///		-Adding/Changing many things to enable virtual drawing to bitmaps
	/// </summary>
	public class Rallato2DPerioTeethControlForExamComparison : Rallato2DPerioTeethBase
	{
		#region member variables
		//These variables will be used to store the graphing data and designate whether or not to show them
		protected IGraphicalPerioData graphicalPerioData1 = null;
		protected IGraphicalPerioData graphicalPerioData2 = null;
		protected IGraphicalPerioData graphicalPerioData3 = null;
		protected IGraphicalPerioData graphicalPerioData4 = null;
		protected IGraphicalPerioData graphicalPerioData5 = null;
		protected bool m_ShowData1 = true;
		protected bool m_ShowData2 = true;
		protected bool m_ShowData3 = false;
		protected bool m_ShowData4 = false;
		protected bool m_ShowData5 = false;

		protected bool m_ShowMucogingivalJunction = true;
		protected bool m_ShowFurcation = true;
		protected bool m_ShowMobility = true;

		//This will be used to designate which of the display options dates to pull the perio data from
		protected int m_DisplayOptionDateIndex;
		protected DateTime m_DisplayDate;

		//Specifies whether or not to draw the white image backround
		protected bool m_ExcludeBackground = false;

		//this is used to get some data from outside control
		protected IComparisonGraph m_ComparisonGraph = null;

		private PerioToothMobilityDataArray m_ptmda;
		private PerioToothOffsetArray m_ptoa;
		private PerioToothBloodOffsetArray m_ptboa;
		private PerioToothMobilityArray m_ptma;
		private PerioToothFurcationOffsetArray m_ptfo;
		#endregion


		#region member functions
		/// <summary>
		/// If this constructor is used then the only thing that differs from the default constructor
		/// is thet MyComparisonGraph will be initialized.
		/// </summary>
		/// <param name="aDataView"></param>
		/// <param name="perioChartForm"></param>
		public Rallato2DPerioTeethControlForExamComparison(bool aDataView, IPerioChartForm perioChartForm) : base()
		{

			InitializeComponent();
			// perioChartForm must be a ComparisonGraph, or this cast throws before Init runs.
			MyComparisonGraph = (ComparisonGraph)perioChartForm;
			OnViewDataChanged += new ViewDataChangedEventHandler(ViewDataChanged);
			Init(aDataView);
		}//calling the other Init

		 /// <summary>
		 /// We only really pass in m_DataView.  The rest of this is similar to the standard
		 /// method.
		 /// </summary>
		 /// <param name="aDataView"></param>
		protected override void Init(bool aDataView)
		{
			//Specify the size of the bars representing the gingival lines
			m_DataView = aDataView;
			if (m_DataView)
			{
				m_GingivalLineSize = 14;
			}
			else
			{
				m_GingivalLineSize = 21;
			}
			/*On Exam Comparison we make no use of any of the other perioViews*/
			m_PerioView = EPerioViewFlavor.ExamComparison_Graph;

			//Load the teeth images and tooth collection
			OnViewDataChanged();
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			EToothSets tempToothSet = 0;
			// The tooth set stays 0 unless the comparison graph, its view and VP are all present.
			if (MyComparisonGraph != null && MyComparisonGraph.ExamComparisonView != null && VP != null)
			{
				tempToothSet = VP.ToothStyle;
			}
			m_CurrentToothSet = tempToothSet;
			m_ImplantImages = new ArrayList();
			this.InitTeeth();
			SetTeethImageSet(tempToothSet);
			SetImplantImages();

			// Visual preferences are assigned to all 32 teeth only when the comparison view and
			// its preference data exist.
			for (short i = 0; i < 32; i++)
			{
				if (MyComparisonGraph != null && MyComparisonGraph.ExamComparisonView != null && MyComparisonGraph.ExamComparisonView.VisualPreferenceData != null)
				{
					m_ToothCollection[i].ToothVisualPreferences = VP;
				}
			}
		}


		private void InitializeComponent()
		{
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Name = "Rallato2DTeethControl";
			this.Resize += new System.EventHandler(Teeth2DControl_Resize);
		}


		/// <summary>
		/// If we have some sorting to do.
		/// </summary>
		protected override void ViewDataChanged()
		{
			//Specify the size of the bars representing the gingival lines
			if (m_DataView)
			{
				m_GingivalLineSize = 14;
			}
			else
			{
				m_GingivalLineSize = 21;
			}
			// Create Mobility data array
			m_ptmda = new PerioToothMobilityDataArray(m_PerioView);
			// Create border factor data
			m_pdbf = new PerioDataBorderFactor(m_PerioView);
			// Overrides the 14/21 choice just made above, so every view uses 21 once the view data
			// is rebuilt; the arrays below are all keyed by m_PerioView.
			m_GingivalLineSize = 21;
			// Create View

			// Offset
			m_ptoa = new PerioToothOffsetArray(m_PerioView);
			// Blood
			m_ptboa = new PerioToothBloodOffsetArray(m_PerioView);
			// Mobility
			m_ptma = new PerioToothMobilityArray(m_PerioView);
			// Furcation
			m_ptfo = new PerioToothFurcationOffsetArray(m_PerioView);
			// Bitmap factors
			m_bsf = new BitmapSizeFactors(m_PerioView);
		}

		/// <summary>
		/// used to clone this instance of the object into a bitmap to be printed
		/// </summary>
		/// <returns>bitmap of this instance of the object, if null something went wrong</returns>
		public Bitmap CloneCurrentView(bool excludeBackground, int newWidth, int newHeight)
		{
			// Renders into a new 300 dpi bitmap. The white fill uses the control's own size, but
			// PaintToBitmap clears the bitmap to white again anyway.
			Bitmap bmp = null;
			m_VirtualClientSize.Width = newWidth;
			m_VirtualClientSize.Height = newHeight;
			m_ExcludeBackground = excludeBackground;
			try
			{
				bmp = new Bitmap(newWidth, newHeight);
				bmp.SetResolution(300, 300);
				using (Graphics g = Graphics.FromImage(bmp))
				{
					//first we need to wipe out the current graph and draw in a white background because if we use a transparent background
					//then whatever is under this report graph will be seen and thats ugly, not for the customer
					if (excludeBackground)
					{
						using (SolidBrush whiteSB = new SolidBrush(Color.White))
						{
							RectangleF rectangle = new RectangleF(0, 0, this.Width, this.Height);
							g.FillRectangle(whiteSB, rectangle);
						}
					}
					PaintToBitmap(bmp);
				}
			}
			finally
			{
				// m_ExcludeBackground is reset even if painting throws. PaintToBitmap also sets it
				// to true internally.
				m_ExcludeBackground = false;
			}
			return bmp;
		}

		#region Reporting

		//added in for the comparison report these are similiar to the ones above, just renamed and changed to remove dependancies
		//on certain values in preferences.data.

		public bool ShowData1
		{
			get
			{
				return m_ShowData1;
			}
			set
			{
				m_ShowData1 = value;
			}
		}

		public bool ShowData2
		{
			get
			{
				return m_ShowData2;
			}
			set
			{
				m_ShowData2 = value;
			}
		}

		public bool ShowData3
		{
			get
			{
				return m_ShowData3;
			}
			set
			{
				m_ShowData3 = value;
			}
		}

		public bool ShowData4
		{
			get
			{
				return m_ShowData4;
			}
			set
			{
				m_ShowData4 = value;
			}
		}

		public bool ShowData5
		{
			get
			{
				return m_ShowData5;
			}
			set
			{
				m_ShowData5 = value;
			}
		}
        
		public bool ShowMucogingivalJunction
		{
			get
			{
				return m_ShowMucogingivalJunction;
			}
			set
			{
				m_ShowMucogingivalJunction = value;
			}
		}

		public bool ShowBleeding
		{
			get
			{
				return m_ShowBleeding;
			}
			set
			{
				m_ShowBleeding = value;
			}
		}

		public bool ShowSuppuration
		{
			get
			{
				return m_ShowSuppuration;
			}
			set
			{
				m_ShowSuppuration = value;
			}
		}

		public bool ShowFurcation
		{
			get
			{
				return m_ShowFurcation;
			}
			set
			{
				m_ShowFurcation = value;
			}
		}

		public bool ShowMobility
		{
			get
			{
				return m_ShowMobility;
			}
			set
			{
				m_ShowMobility = value;
			}
		}

		public bool ShowProbeDepth
		{
			get
			{
				return m_ShowProbeDepth;
			}
			set
			{
				m_ShowProbeDepth = value;
			}
		}

		public int DisplayOptionDateIndex
		{
			get{ return m_DisplayOptionDateIndex; }
			set{ m_DisplayOptionDateIndex = value; }
		}
		//used by the arch graph
		public DateTime DisplayDate
		{
			get{ return m_DisplayDate; }
			set{ m_DisplayDate = value; }
		}
		//needed for geeting some data from a control within this dlg
		public IComparisonGraph MyComparisonGraph
		{
			get{ return m_ComparisonGraph; }
			set{ m_ComparisonGraph = value; }
		}

		#endregion


		private void DrawBackground(Graphics WindowGraphics, PointF[] pnt)
		{
			IVisualPreferences vp = VP;
			if (!m_ExcludeBackground)
			{
				if (VP.GradientOnBackground)
				{
					LinearGradientBrush br = null;
					try
					{
						//
						// Draw the gradient bitmap
						//
						Point clientPoint = this.ClientRectangle.Location;
						Rectangle clientRect = new Rectangle(clientPoint, this.ClientRectangle.Size);
						m_Matrix.TransformPoints(pnt);

						if (ControlHorizontalStyle.Lower != m_HorizontalStyle)
						{
							// Upper or full view: the gradient runs from the top of the client
							// area down to the transformed origin, and the brush tiles flipped
							// below that point.
							clientRect.Height = (int)pnt[0].Y - clientRect.Top + 1;
							br = new LinearGradientBrush(clientRect, vp.GetColor(ColorPreference.ExamComparison_UpperGingivaColor), vp.GetColor(ColorPreference.ExamComparison_LowerGingivaColor), LinearGradientMode.Vertical);
						}
						else
						{
							clientRect.Height = clientRect.Bottom - (int)pnt[0].Y + 1;
							clientRect.Y = (int)pnt[0].Y - clientRect.Height;
							br = new LinearGradientBrush(clientRect, vp.GetColor(ColorPreference.ExamComparison_UpperGingivaColor), vp.GetColor(ColorPreference.ExamComparison_LowerGingivaColor), LinearGradientMode.Vertical);
						}
						br.WrapMode = WrapMode.TileFlipXY;

						WindowGraphics.FillRectangle(br, this.ClientRectangle);
					}
					finally
					{
						br.Dispose();
					}
				}
				else
				{
					//
					// Fill in the background with the color specified
					// in preferences.
					//
					Point clientPoint = this.ClientRectangle.Location;
					RectangleF clientRectangle = new RectangleF(clientPoint, this.ClientRectangle.Size);
					using (SolidBrush gradientSB = new SolidBrush(vp.GetColor(ColorPreference.ExamComparison_UpperGingivaColor)))
					{
						WindowGraphics.FillRectangle(gradientSB, this.ClientRectangle);
						gradientSB.Color = vp.GetColor(ColorPreference.ExamComparison_LowerGingivaColor);
						// The lower-gingiva colour fills the band between layout Y -720 and 690
						// after transformation.
						pnt[0].Y = -720;
						pnt[1].Y = 690;
						m_Matrix.TransformPoints(pnt);
						clientRectangle.Y = pnt[0].Y;
						clientRectangle.Height = pnt[1].Y - pnt[0].Y;
						WindowGraphics.FillRectangle(gradientSB, clientRectangle);
					}
				}
			}
		}

		private void DrawCenterLine(Graphics WindowGraphics, PointF[] pnt)
		{
			IVisualPreferences vp = VP;
			Pen BlackPen = new Pen(Color.Black, 1.5f);

			m_Matrix.TransformPoints(pnt);
			Rectangle rectClient = this.ClientRectangle;
			// The centre line spans 20% to 80% of the width on screen, with fading end pieces. In
			// virtual drawing it spans 5% to 95% of the visible clip.
			float ClientWidth = rectClient.Width - this.ClientRectangle.Left;
			pnt[0].X = ClientWidth * 0.2f;
			pnt[1].X = ClientWidth * 0.8f;
			WindowGraphics.DrawLine(BlackPen, pnt[0], pnt[1]);

			RectangleF leftRect = new RectangleF();
			leftRect.X = ClientWidth * 0.05f;
			leftRect.Width = ClientWidth * 0.15f;
			leftRect.Y = pnt[1].Y;
			leftRect.Height = 1;
			if (!m_VirtualDraw)
			{
				LinearGradientBrush leftLGB = new LinearGradientBrush(leftRect, vp.GetColor(ColorPreference.ExamComparison_LowerGingivaColor), Color.Black, LinearGradientMode.Horizontal);
				try
				{
					WindowGraphics.FillRectangle(leftLGB, leftRect);
					leftRect.X = ClientWidth * 0.8f;
					leftLGB.Dispose();
					leftLGB = new LinearGradientBrush(leftRect, Color.Black, vp.GetColor(ColorPreference.ExamComparison_LowerGingivaColor), LinearGradientMode.Horizontal);
					WindowGraphics.FillRectangle(leftLGB, leftRect);
				}
				finally
				{
					leftLGB.Dispose();
				}
			}
			else
			{
				using (Pen BlackMedPen = new Pen(Brushes.Black, 2.0f))
				{
					ClientWidth = WindowGraphics.VisibleClipBounds.Width;
					pnt[0].X = ClientWidth * 0.05f;
					pnt[1].X = ClientWidth * 0.95f;
					WindowGraphics.DrawLine(BlackMedPen, pnt[0], pnt[1]);
				}
			}
		}

		/// <summary>
		/// Used to draw the legend
		/// </summary>
		/// <param name="WindowGraphics"></param>
		/// <param name="pnt"></param>
		private void DrawLegend(Graphics WindowGraphics, PointF[] pnt)
		{
			IVisualPreferences vp = VP;
			//
			// Draw left indicator
			//

			// Get the font size
			float fontSize = m_ToothWindowSize.Width / 4;
			if (fontSize < 1)
				fontSize = 1;
			else if (fontSize > 15)
				fontSize = 15;

			Color colorToUse = Color.Black;
			if (!m_VirtualDraw)
			{
				colorToUse = vp.GetColor(ColorPreference.ExamComparison_LegendColor);
			}
			using (SolidBrush blackSB = new SolidBrush(colorToUse))
			{
				using (Font R = new Font("Arial", fontSize, FontStyle.Bold))
				using (StringFormat format = new StringFormat())
				{
					if (!m_VirtualDraw)
					{
						pnt[0].X = this.ClientRectangle.Left;
						pnt[1].X = this.ClientRectangle.Right;
					}


					//
					// If this is the facial or lingual view, don't draw
					// one of the L, R designations so that it will not
					// be in the wayof the label lines.
					//

					format.Alignment = StringAlignment.Near;
					format.LineAlignment = StringAlignment.Center;

					if ((m_PerioView != EPerioViewFlavor.Final_FacialView) &&
						(m_PerioView != EPerioViewFlavor.Final_LingualView))
					{
						WindowGraphics.DrawString("R", R, blackSB, pnt[0], format);
					}

					format.FormatFlags = StringFormatFlags.DirectionRightToLeft;

					if ((m_PerioView != EPerioViewFlavor.Final_UpperFacial) &&
						(m_PerioView != EPerioViewFlavor.Final_LowerFacial))
					{
						WindowGraphics.DrawString("L", R, blackSB, pnt[1], format);
					}
				}

				// Get the font size
				fontSize = m_ToothWindowSize.Width / 10;
				if (fontSize < 1)
					fontSize = 1;
				else if (!m_VirtualDraw && fontSize > 12)
					fontSize = 12;
				else if (m_VirtualDraw && fontSize > 6)
					fontSize = 6;

				using (Font R = new Font("Arial", fontSize, FontStyle.Bold))
				{
					//
					// Draw lingual region
					//
					pnt[0].X = -2400;
					pnt[0].Y = -100;
					pnt[1].X = -2400;
					pnt[1].Y = 100;

					m_Matrix.TransformPoints(pnt);

					if (m_VirtualDraw)
					{
						pnt[0].X = 0;
						pnt[1].X = pnt[0].X;
					}
					else
					{
						pnt[0].X = this.ClientRectangle.Left;
						pnt[1].X = pnt[0].X;
					}

					using (StringFormat format = new StringFormat())
					{
						// Left graphics
						if (!m_DataView)
						{
							format.Alignment = StringAlignment.Near;
							format.LineAlignment = StringAlignment.Center;

							WindowGraphics.DrawString("LINGUAL", R, blackSB, pnt[0], format);
							WindowGraphics.DrawString("LINGUAL", R, blackSB, pnt[1], format);

							// Right graphics
							format.Alignment = StringAlignment.Far;

							if (m_VirtualDraw)
							{
								pnt[0].X = m_VirtualClientSize.Width - 1;
								pnt[1].X = pnt[0].X;
							}
							else
							{
								pnt[0].X = this.ClientRectangle.Right;
								pnt[1].X = pnt[0].X;
							}
							WindowGraphics.DrawString("LINGUAL", R, blackSB, pnt[0], format);
							WindowGraphics.DrawString("LINGUAL", R, blackSB, pnt[1], format);
						}

						//facial
						pnt[0].X = -2400;
						pnt[0].Y = -1250;
						pnt[1].X = 2400;
						pnt[1].Y = 1250;

						m_Matrix.TransformPoints(pnt);

						if (m_VirtualDraw)
						{
							pnt[0].X = 0;
							pnt[1].X = pnt[0].X;
						}
						else
						{
							pnt[0].X = this.ClientRectangle.Left;
							pnt[1].X = pnt[0].X;
						}

						if (!m_DataView)
						{
							// Left graphics
							format.Alignment = StringAlignment.Near;
							WindowGraphics.DrawString("FACIAL", R, blackSB, pnt[0], format);
							WindowGraphics.DrawString("FACIAL", R, blackSB, pnt[1], format);

							// Right graphics
							format.Alignment = StringAlignment.Far;

							if (m_VirtualDraw)
							{
								pnt[0].X = m_VirtualClientSize.Width - 1;
								pnt[1].X = pnt[0].X;
							}
							else
							{
								pnt[0].X = this.ClientRectangle.Right;
								pnt[1].X = pnt[0].X;
							}

							WindowGraphics.DrawString("FACIAL", R, blackSB, pnt[0], format);
							WindowGraphics.DrawString("FACIAL", R, blackSB, pnt[1], format);
						}
					}
				}
			}
		}

		/// <summary>
		/// Draw the gingival lines which are the lines that represent
		/// the gums.
		/// </summary>
		/// <param name="WindowGraphics"></param>
		/// <param name="pnt"></param>
		private void DrawGingivalLines(Graphics WindowGraphics, PointF[] pnt)
		{
			IVisualPreferences vp = VP;
			int starting;
			if (m_DataView)
			{
				starting = 1022;
			}
			else
			{
				starting = 910;
			}
			int level = starting;
			int curPen = 1;

			// Draws lines every 2*m_GingivalLineSize units from the start level up to 1225. Each
			// arch gets a line at level and its mirror at 1350 - level. With size 21 starting at
			// 910, that gives 8 levels.
			while (level < 1225)
			{
				// For virtual drawing this black 2px pen is kept; otherwise it is replaced by a
				// preference-coloured pen.
				Pen GingivalLine = new Pen(Color.Black, 2);
				if (!m_VirtualDraw)
				{
					Color GingColor = vp.ExamComparisonPrefs.EC_GingivaLinesColor;
					switch (curPen)
					{
						default:
							GingivalLine = new Pen(GingColor, 1.5f);
							break;
						// The fifth and later lines fade through lower alpha values. Passes beyond
						// eight fall back to the default opaque pen.
						case 5:
							GingivalLine = new Pen(Color.FromArgb(0xB2, GingColor.R, GingColor.G, GingColor.B), 1.5f);
							break;
						case 6:
							GingivalLine = new Pen(Color.FromArgb(0x8C, GingColor.R, GingColor.G, GingColor.B), 1.5f);
							break;
						case 7:
							GingivalLine = new Pen(Color.FromArgb(0x63, GingColor.R, GingColor.G, GingColor.B), 1.5f);
							break;
						case 8:
							GingivalLine = new Pen(Color.FromArgb(0x44, GingColor.R, GingColor.G, GingColor.B), 1.5f);
							break;
					}
				}

				//
				// Draw when not upper
				//
				if (m_HorizontalStyle != ControlHorizontalStyle.Upper)
				{
					pnt[0].X = -2400;
					pnt[0].Y = level;
					pnt[1].X = -2400;
					pnt[1].Y = level;
					m_Matrix.TransformPoints(pnt);
					pnt[0].X = WindowGraphics.VisibleClipBounds.Left;
					pnt[1].X = WindowGraphics.VisibleClipBounds.Right;
					WindowGraphics.DrawLine(GingivalLine, pnt[0], pnt[1]);

					pnt[0].X = -2400;
					pnt[0].Y = -level + 1350;
					pnt[1].X = -2400;
					pnt[1].Y = -level + 1350;
					m_Matrix.TransformPoints(pnt);
					pnt[0].X = WindowGraphics.VisibleClipBounds.Left;
					pnt[1].X = WindowGraphics.VisibleClipBounds.Right;
					WindowGraphics.DrawLine(GingivalLine, pnt[0], pnt[1]);
				}

				//
				// Draw when not lower
				//
				if (m_HorizontalStyle != ControlHorizontalStyle.Lower)
				{
					pnt[0].X = -2400;
					pnt[0].Y = -level;
					pnt[1].X = -2400;
					pnt[1].Y = -level;
					m_Matrix.TransformPoints(pnt);
					pnt[0].X = WindowGraphics.VisibleClipBounds.Left;
					pnt[1].X = WindowGraphics.VisibleClipBounds.Right;
					WindowGraphics.DrawLine(GingivalLine, pnt[0], pnt[1]);

					pnt[0].X = -2400;
					pnt[0].Y = level - 1350;
					pnt[1].X = -2400;
					pnt[1].Y = level - 1350;
					m_Matrix.TransformPoints(pnt);
					pnt[0].X = WindowGraphics.VisibleClipBounds.Left;
					pnt[1].X = WindowGraphics.VisibleClipBounds.Right;
					WindowGraphics.DrawLine(GingivalLine, pnt[0], pnt[1]);
				}

				GingivalLine.Dispose();

				level += (m_GingivalLineSize * 2);
				curPen++;
			}
		}

		private void PaintBackground(Graphics WindowGraphics)
		{
			// Shared two-point buffer. Each drawing step sets it in layout units and then
			// transforms it through m_Matrix, and the order below depends on what each step leaves
			// in it.
			PointF[] pnt = { new PointF(0, 0), new PointF(0, 0) };

			try
			{
				// Runs first on the zeroed buffer, so the gradient height comes from the
				// transformed origin.
				DrawBackground(WindowGraphics, pnt);
				pnt[0].X = -1440;
				pnt[0].Y = 0;
				pnt[1].X = 1440;
				pnt[1].Y = 0;
				DrawCenterLine(WindowGraphics, pnt);

				if (m_VirtualDraw)
				{
					pnt[0].X = 0;
					pnt[1].X = m_VirtualClientSize.Width - 1;
				}
				else
				{
					pnt[0].X = WindowGraphics.VisibleClipBounds.Left;
					pnt[1].X = WindowGraphics.VisibleClipBounds.Right;
				}
				if(VP.ShowLeftRightLegend)
					DrawLegend(WindowGraphics, pnt);

				// Initialize transformation rectangles
				pnt[0].X = -2400;
                //this sets the base gingiva line level in the bitmap
				pnt[0].Y = 910;
				pnt[1].X = -2400;
				pnt[1].Y = 910 + m_GingivalLineSize;
				m_Matrix.TransformPoints(pnt);
				m_TransGingivalLineSize = pnt[1].Y - pnt[0].Y;

				if (VP.ShowGingivaLines)
				{
					DrawGingivalLines(WindowGraphics, pnt);
				}
			}
			catch
			{
			}
		}

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			PaintBackground(pevent.Graphics);
		}


		/// <summary>
		/// Draws the region on the the facial side of the teeth, upper & lower
		/// Capable of drawing line regions between font and rear, using the atStart and atEnd
		/// parameters
		/// </summary>
		/// <param name="atStart"></param>
		/// <param name="atEnd"></param>
		/// <param name="lastPoint"></param>
		/// <param name="tooth"></param>
		/// <param name="xTrans"></param>
		/// <param name="pto"></param>
		/// <param name="pnt"></param>
		/// <param name="linePen"></param>
		/// <param name="left"></param>
		/// <param name="center"></param>
		/// <param name="right"></param>
		/// <param name="WindowGraphics"></param>
		/// <param name="negative"></param>
		/// <param name="drawProbeDepth">Are we drawing the PD now</param>
		/// <param name="toothNumber"></param>
		/// <param name="mjLeft"></param>
		/// <param name="mjCenter"></param>
		/// <param name="mjRight"></param>
		/// <param name="inputCheck"></param>
		/// <param name="haveLastPoint"></param>
		/// <param name="pocketDepthSB"></param>
		/// <param name="redLimitSB"></param>
		private void DrawFacialLine(bool atStart, bool atEnd, ref PointF lastPoint, ref PerioTooth2D tooth, float xTrans, ref PerioToothOffset pto, ref PointF[] pnt, ref Pen linePen, int left, int center, int right, Graphics WindowGraphics, bool negative, bool drawProbeDepth, int toothNumber, int mjLeft, int mjCenter, int mjRight, bool inputCheck, ref bool haveLastPoint /* by ref cause 3D*/, SolidBrush pocketDepthSB, SolidBrush redLimitSB)
		{
			// Draws one side of a tooth in three segments, left, centre and right. A site value of
			// -100 means no data and is treated as 0 before it is negated. After that first step
			// the later "!= -100" checks always pass, so inputCheck no longer hides any segment.
			float TextWidthOffset = 10 * xTrans;
			if (left == -100)
			{
				mjLeft = 0;
				left = 0;
			}
			if (center == -100)
			{
				center = 0;
				mjCenter = 0;
			}
			if (right == -100)
			{
				right = 0;
				mjRight = 0;
			}
			if (negative)
			{
				if (left != -100)
				{
					left = -left;
					mjLeft = -mjLeft;
				}
				if (center != -100)
				{
					center = -center;
					mjCenter = -mjCenter;
				}
				if (right != -100)
				{
					right = -right;
					mjRight = -mjRight;
				}
			}

            //Set the pnt values in the following methods to the png bitmaps pixel locations
			if (!atStart)
			{
				if (haveLastPoint)
				{
					pnt[0].X = lastPoint.X;
					pnt[0].Y = lastPoint.Y;
				}
				else
				{
					pnt[0].X = tooth.Left;
					// When the line has no stored point yet, it starts from the tooth's left edge
					// at the Site1 height, so the first segment is flat.
					pnt[0].Y = tooth.Top + (xTrans * pto.GetYValue(SiteLocationDentistPOV.Site1, VP.TeethPointSameDirection) + (left + mjLeft) * m_TransGingivalLineSize);
				}				
			}
			else
			{
				pnt[0].X = tooth.Left;
				pnt[0].Y = tooth.Top + (xTrans * pto.GetYValue(SiteLocationDentistPOV.Site1, VP.TeethPointSameDirection) + (left + mjLeft) * m_TransGingivalLineSize);
			}
			// Offsets are in layout units scaled by xTrans. Each site value moves the point by one
			// transformed gingival step; for example, 3 with a step of 2.5 px gives 7.5 px.
			pnt[1].X = tooth.Left + xTrans * pto.FacialLeftX;
			pnt[1].Y = tooth.Top + xTrans * pto.FacialLeftY + (left + mjLeft) * m_TransGingivalLineSize;
			if ((inputCheck && left != -100) || !inputCheck)
			{
				WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
			}

			if (drawProbeDepth)
			{
				if (left != -100)
				{
					DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.Site1, pnt[1].X, pnt[1].Y, TextWidthOffset, negative, pocketDepthSB, redLimitSB);
				}
				else
				{
					pnt[1].Y = tooth.Top + xTrans * pto.FacialLeftY + (mjLeft) * m_TransGingivalLineSize;
					DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.Site1, pnt[1].X, pnt[1].Y, TextWidthOffset, negative, pocketDepthSB, redLimitSB);
				}
			}

			//
			// MID FACIAL
			//
			pnt[0].X = pnt[1].X;
			pnt[0].Y = pnt[1].Y;
			pnt[1].X = tooth.Left + xTrans * pto.FacialCenterX;
			pnt[1].Y = tooth.Top + xTrans * pto.FacialCenterY + (center + mjCenter) * m_TransGingivalLineSize;
			if ((inputCheck && left != -100 && center != -100) || !inputCheck)
			{
				WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
			}

			if (drawProbeDepth)
			{
				if (center != -100)
				{
					DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.Site2, pnt[1].X, pnt[1].Y, TextWidthOffset, negative, pocketDepthSB, redLimitSB);
				}
				else
				{
					pnt[1].Y = tooth.Top + xTrans * pto.FacialCenterY + (mjCenter) * m_TransGingivalLineSize;
					DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.Site2, pnt[1].X, pnt[1].Y, TextWidthOffset, negative, pocketDepthSB, redLimitSB);
				}
			}

			//
			// RIGHT SIDE
			//
			pnt[0].X = pnt[1].X;
			pnt[0].Y = pnt[1].Y;
			pnt[1].X = tooth.Left + xTrans * pto.FacialRightX;
			pnt[1].Y = tooth.Top + xTrans * pto.FacialRightY + (right + mjRight) * m_TransGingivalLineSize;
			if ((inputCheck && center != -100 && right != -100) || !inputCheck)
			{
				// The right end is kept as lastPoint so the next tooth's line starts here.
				// haveLastPoint is cleared only when the right site is missing.
				lastPoint.X = pnt[1].X;
				lastPoint.Y = pnt[1].Y;
				haveLastPoint = true;
				WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
			}
			else if (right != -100)
			{
				lastPoint.X = pnt[1].X;
				lastPoint.Y = pnt[1].Y;
				haveLastPoint = true;
			}
			else
			{
				haveLastPoint = false;
			}

			if (drawProbeDepth)
			{
				if (right != -100)
				{
					DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.Site3, pnt[1].X, pnt[1].Y, TextWidthOffset, negative, pocketDepthSB, redLimitSB);
				}
				else
				{
					pnt[1].Y = tooth.Top + xTrans * pto.FacialRightY + (mjRight) * m_TransGingivalLineSize;
					DrawPocketDepth(WindowGraphics, toothNumber, SiteLocationDentistPOV.Site3, pnt[1].X, pnt[1].Y, TextWidthOffset, negative, pocketDepthSB, redLimitSB);
				}
			}

			if ((inputCheck && right != -100) || !inputCheck)
			{
				// Only the last tooth in the range extends the line flat to its right edge.
				if (atEnd)
				{
					pnt[0].X = pnt[1].X;
					pnt[0].Y = pnt[1].Y;
					pnt[1].X = tooth.Left + tooth.Width;
					WindowGraphics.DrawLine(linePen, pnt[0], pnt[1]);
				}
			}
		}

		/// <summary>
		/// Draw the pocket depth area of the teeth, placing a block at the measurements
		/// Will draw a block below or above the teeth, depending on the negative setting
		/// </summary>
		/// <param name="WindowGraphics"></param>
		/// <param name="toothNumber"></param>
		/// <param name="site"></param>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="xOffset"></param>
		/// <param name="negative"></param>
		/// <param name="pocketDepthSB"></param>
		/// <param name="redLimitSB"></param>
		protected override void DrawPocketDepth(Graphics WindowGraphics, int toothNumber, SiteLocationDentistPOV site, float x, float y, float xOffset, bool negative, SolidBrush pocketDepthSB, SolidBrush redLimitSB)
		{
			float blockTop;
			int Depth = -100;

			//
			// Get depth
			//
			Depth = ((IReportGraphicalPerioData)graphicalPerioData1).GetPocketDepth(toothNumber, site);

			//
			// Draw pocket within bounds
			//
			if ((Depth != -100) && (VP != null))
			{
				//
				// Do red flag draw.
				//
				if ((Depth >= VP.ProbingDepthRedFlagLimit) && (VP.HasProbingDepthRedFlagLimit))
				{
					//
					// Draw debth in red limit color if entire measure is in red limit
					//
					if (VP.ShowEntireMeasurementInRedFlagColor)
					{
						float bottom = Depth * m_TransGingivalLineSize;
						if (negative)
						{
							// On the negative side the block grows upward from y; otherwise it
							// grows downward.
							WindowGraphics.FillRectangle(redLimitSB, (x - xOffset), y - bottom, xOffset * 2, bottom);
						}
						else
						{
							WindowGraphics.FillRectangle(redLimitSB, (x - xOffset), y, xOffset * 2, bottom);
						}
						return;
					}
					//
					// Otherwise we need to draw two blocks, a top one and a bottom one
					//
					else
					{
						// The normal block covers limit-1 steps and the red block covers the rest.
						// For example, with limit 5 and depth 7, 4 steps are drawn normal and 3
						// red.
						blockTop = (VP.ProbingDepthRedFlagLimit - 1) * m_TransGingivalLineSize;
						if (negative)
						{
							WindowGraphics.FillRectangle(pocketDepthSB, (x - xOffset), y - blockTop, xOffset * 2, blockTop);
						}
						else
						{
							WindowGraphics.FillRectangle(pocketDepthSB, (x - xOffset), y, xOffset * 2, blockTop);
						}
						float timesPastFlagLimit = Depth - (VP.ProbingDepthRedFlagLimit - 1);
						float bottom = timesPastFlagLimit * m_TransGingivalLineSize;
						if (negative)
						{
							WindowGraphics.FillRectangle(redLimitSB, (x - xOffset), y - (blockTop + bottom), xOffset * 2, bottom);
						}
						else
						{
							WindowGraphics.FillRectangle(redLimitSB, (x - xOffset), y + blockTop, xOffset * 2, bottom);
						}
						return;
					}
				}
				//
				// If not a flag draw
				//
				else
				{
					blockTop = Depth * m_TransGingivalLineSize;
					//
					// For the top block draw a simple block downwards
					//
					if (negative)
					{
						WindowGraphics.FillRectangle(pocketDepthSB, (x - xOffset), y - blockTop, xOffset * 2, blockTop);
					}
					//
					// For the lower block draw the block upwards
					//
					else
					{
						WindowGraphics.FillRectangle(pocketDepthSB, (x - xOffset), y, xOffset * 2, blockTop);
					}
				}
			}
		}

		/// <summary>
		/// Paints the per-tooth lines and marks for one arch. With subtractIndex the tooth is
		/// toothOffset - i, otherwise i + toothOffset; i runs from start to end inclusive. The
		/// colour points are local, so a line never joins across two calls.
		/// </summary>
		private void PaintPerioRange(int start, int end, int toothOffset, bool subtractIndex, bool subOffset, Graphics WindowGraphics, int mouthAdjustment, bool bottomRow)
		{
			bool blackline = true;
			bool redLine = true;
			bool blueline = true;
			bool orangeline = true;
			bool purpleline = true;
			bool mjredLine = true;

			PerioTooth2D tooth;
			PerioToothOffset pto;
			PerioToothOffset blood;
			PerioToothOffset furcationOffset;
			PointF[] pnt = { new PointF(0, 0), new PointF(0, 0) };

			PointF blackPFMucoFacial = new PointF(0, 0);
			PointF blackPFMucoLingual = new PointF(0, 0);
			PointF redPFMucoFacial = new PointF(0, 0);
			PointF redPFMucoLingual = new PointF(0, 0);
			PointF bluePFMucoFacial = new PointF(0, 0);
			PointF bluePFMucoLingual = new PointF(0, 0);
			PointF orangePFMucoFacial = new PointF(0, 0);
			PointF orangePFMucoLingual = new PointF(0, 0);
			PointF purplePFMucoFacial = new PointF(0, 0);
			PointF purplePFMucoLingual = new PointF(0, 0);
			PointF mjblackPFMucoFacial = new PointF(0, 0);
			PointF mjblackPFMucoLingual = new PointF(0, 0);

			//scaling factor for the arch graph used ot shrink special bitmaps
			float perioScaleFactor = (float)m_TeethRect.Width / 4608f;
			
			int mobilityOffset;
			if(m_DataView)
			{
				mobilityOffset = m_ptmda.GetYOffset(!subOffset);
			}
			else
			{
				mobilityOffset = m_ptma.GetYOffset(!subOffset);
			}

			//added so that we have display preferences

			if(VP != null)
			{
                Pen blackPen = null;
                Pen redPen = null;
                Pen bluePen = null;
                Pen orangePen = null;
                Pen purplePen = null;
                SolidBrush PDSB = null;
                SolidBrush RedFlagSB = null;
                Pen RedFlagPen = null;
                Pen MGJPen = null;
                try
				{
					if(m_VirtualDraw)
					{
						blackPen = new Pen(VP.ExamComparisonPrefs.EC_FirstColor, 4.0f);
						redPen = new Pen(VP.ExamComparisonPrefs.EC_SecondColor, 4.0f);
						bluePen = new Pen(VP.ExamComparisonPrefs.EC_ThirdColor, 4.0f);
						orangePen = new Pen(VP.ExamComparisonPrefs.EC_FourthColor, 4.0f);
						purplePen = new Pen(VP.ExamComparisonPrefs.EC_FifthColor, 4.0f);
						MGJPen = new Pen(VP.ExamComparisonPrefs.EC_MGJColor, 4.0f);
					}
					else
					{
						blackPen = new Pen(VP.ExamComparisonPrefs.EC_FirstColor);
						redPen = new Pen(VP.ExamComparisonPrefs.EC_SecondColor);
						bluePen = new Pen(VP.ExamComparisonPrefs.EC_ThirdColor);
						orangePen = new Pen(VP.ExamComparisonPrefs.EC_FourthColor);
						purplePen = new Pen(VP.ExamComparisonPrefs.EC_FifthColor);
						MGJPen = new Pen(VP.ExamComparisonPrefs.EC_MGJColor, 1.75f);
					}
					PDSB = new SolidBrush(VP.GraphicalChartPrefs.GC_PDColor);
					RedFlagSB = new SolidBrush(VP.ExamComparisonPrefs.EC_RedFlagColor);
					RedFlagPen = new Pen(VP.ExamComparisonPrefs.EC_RedFlagColor);
					int realTooth;
					for (int i = start; i <= end; i++)
					{
						if (subtractIndex)
						{
							realTooth = (toothOffset - i);
							m_ToothCollection[realTooth].ToothVisualPreferences = VP;
							tooth = ((PerioTooth2D)m_ToothCollection[realTooth]);
						}
						else
						{
							realTooth = (i + toothOffset);
							m_ToothCollection[realTooth].ToothVisualPreferences = VP;
							tooth = ((PerioTooth2D)m_ToothCollection[realTooth]);
						}
						if (subOffset)
						{
							pto = (PerioToothOffset)m_ptoa.GetToothOffset(toothOffset - (i + mouthAdjustment));
							blood = m_ptboa.GetToothOffset(toothOffset - (i + mouthAdjustment));
							furcationOffset = m_ptfo.GetToothOffset(toothOffset - (i + mouthAdjustment));
						}
						else
						{
							pto = (PerioToothOffset)m_ptoa.GetToothOffset(i);
							blood = m_ptboa.GetToothOffset(i);
							furcationOffset = m_ptfo.GetToothOffset(i);
						}

						//used later to draw the appropriate data in the arch graph
						ToothSide side = ToothSide.Buccal;
						Laterality laterality = Laterality.Mesial;
						// Tooth numbers passed to the graph data are 1-based, so realTooth 0
						// becomes tooth 1.
						byte toothValue = (byte)(realTooth + 1); //+1

                        /*Used for the TOOTH GRAPHING AREA ADDITIONS ACCORDING TO PREFERENCES */
						for (int curgraph = 1; curgraph <= 5; curgraph++)
						{
							Measure mjDataType   = Measure.GraphicalMucoGingivalJuntionSite1;
							DateTime datetoUse   = MyComparisonGraph.ExamComparisonView.GetDate(curgraph);
							MouthQuadrant quad   = MouthQuadrant.OralCavity;
							Measure dataType;
							if (m_ShowGingivalMargin)
								dataType = Measure.GraphicalRecessionSite1;
							else
								dataType = Measure.GraphicalClinicalAttachmentLevelSite1;

							// Each of the five dates keeps its own facial and lingual last point.
							// It is copied in here and written back after drawing, so that date's
							// line carries on from the previous tooth.
							PointF decidingPFFacial = blackPFMucoFacial;
							PointF decidingPFLingual = blackPFMucoLingual;
							Pen PenUsed = null;
                            
							bool visibleSubgraph = true;
							switch (curgraph)
							{
								case 1:
									PenUsed = blackPen;
									break;
								case 2:
									PenUsed = redPen;
									decidingPFFacial = redPFMucoFacial;
									decidingPFLingual = redPFMucoLingual;
									break;
								case 3:
									PenUsed = bluePen;
									decidingPFFacial = bluePFMucoFacial;
									decidingPFLingual = bluePFMucoLingual;
									// Dates 1 and 2 are drawn whenever a pen exists. Only dates 3
									// to 5 check their ShowData flag here.
									if (!m_ShowData3) visibleSubgraph = false;
									break;
								case 4:
									PenUsed = orangePen;
									decidingPFFacial = orangePFMucoFacial;
									decidingPFLingual = orangePFMucoLingual;
									if (!m_ShowData4) visibleSubgraph = false;
									break;
								case 5:
									PenUsed = purplePen;
									decidingPFLingual = purplePFMucoLingual;
									decidingPFFacial = purplePFMucoFacial;
									if (!m_ShowData5) visibleSubgraph = false;
									break;
							}

                            /*Used for the ARCH GRAPH ADDITIONS ACCORDING TO PREFERENCES */
							if (visibleSubgraph)
							{
								if (m_ShowGingivalMargin)
								{
									side = ToothSide.Buccal;
									// The facial line is drawn with negative set on the upper row
									// (!bottomRow) and the lingual line on the bottom row, so the
									// values are mirrored to match the arch.
									DrawFacialLine(i == start, i == end, ref decidingPFFacial, ref tooth, perioScaleFactor, ref pto, ref pnt, ref PenUsed, MyComparisonGraph.GraphData.GetSiteData(datetoUse, dataType, toothValue, quad, side, 
										Laterality.Mesial), MyComparisonGraph.GraphData.GetSiteData(datetoUse, dataType, toothValue, quad, side, Laterality.Middle), MyComparisonGraph.GraphData.GetSiteData(datetoUse, dataType, toothValue, quad, side, 
										Laterality.Distal), WindowGraphics, !bottomRow, false, toothValue, MyComparisonGraph.GraphData.GetSiteData(datetoUse, mjDataType, toothValue, quad, 
											side, Laterality.Mesial), MyComparisonGraph.GraphData.GetSiteData(datetoUse, mjDataType, toothValue, quad, side, Laterality.Middle), MyComparisonGraph.GraphData.GetSiteData(datetoUse, 
												mjDataType, toothValue, quad, side, Laterality.Distal), true, ref blueline, PDSB, RedFlagSB);
									side = ToothSide.Lingual;
									DrawLingualLine(i == start, i == end, ref decidingPFLingual, ref tooth, perioScaleFactor, ref pto, ref pnt, ref PenUsed, MyComparisonGraph.GraphData.GetSiteData(datetoUse, 
										dataType, toothValue, quad, side, Laterality.Mesial), MyComparisonGraph.GraphData.GetSiteData(datetoUse, dataType, toothValue, quad, side, Laterality.Middle), MyComparisonGraph.GraphData.GetSiteData(datetoUse, 
											dataType, toothValue, quad, side, Laterality.Distal), WindowGraphics, bottomRow, false, toothValue, MyComparisonGraph.GraphData.GetSiteData(datetoUse, mjDataType, 
												toothValue, quad, side, Laterality.Mesial), MyComparisonGraph.GraphData.GetSiteData(datetoUse, mjDataType, toothValue, quad, side, Laterality.Middle), MyComparisonGraph.GraphData.GetSiteData(datetoUse, 
													mjDataType, toothValue, quad, side, Laterality.Distal), true , ref mjredLine, PDSB, RedFlagSB);
								}
								else if (m_ShowClinicalAttachmentLevel)
								{
									side = ToothSide.Buccal;
									DrawFacialLine(i == start, i == end, ref decidingPFFacial, ref tooth, perioScaleFactor, ref pto, ref pnt, ref PenUsed, MyComparisonGraph.GraphData.GetSiteData(datetoUse, dataType, toothValue, quad, side, Laterality.Mesial), MyComparisonGraph.GraphData.GetSiteData(datetoUse, dataType, toothValue, quad, side, Laterality.Middle), MyComparisonGraph.GraphData.GetSiteData(datetoUse, dataType, toothValue, quad, side, Laterality.Distal), WindowGraphics, !bottomRow, false, toothValue, MyComparisonGraph.GraphData.GetSiteData(datetoUse, mjDataType, toothValue, quad, side, Laterality.Mesial), MyComparisonGraph.GraphData.GetSiteData(datetoUse, mjDataType, toothValue, quad, side, Laterality.Middle), MyComparisonGraph.GraphData.GetSiteData(datetoUse, mjDataType, toothValue, quad, side, Laterality.Distal), true, ref redLine, PDSB, RedFlagSB);
									side = ToothSide.Lingual;
									DrawLingualLine(i == start, i == end, ref decidingPFLingual, ref tooth, perioScaleFactor, ref pto, ref pnt, ref PenUsed, MyComparisonGraph.GraphData.GetSiteData(datetoUse, dataType, toothValue, quad, side, Laterality.Mesial), MyComparisonGraph.GraphData.GetSiteData(datetoUse, dataType, toothValue, quad, side, Laterality.Middle), MyComparisonGraph.GraphData.GetSiteData(datetoUse, dataType, toothValue, quad, side, Laterality.Distal), WindowGraphics, bottomRow, false, (int)realTooth + 1, MyComparisonGraph.GraphData.GetSiteData(datetoUse, mjDataType, toothValue, quad, side, Laterality.Mesial), MyComparisonGraph.GraphData.GetSiteData(datetoUse, mjDataType, toothValue, quad, side, Laterality.Middle), MyComparisonGraph.GraphData.GetSiteData(datetoUse, mjDataType, toothValue, quad, side, Laterality.Distal), true, ref purpleline, PDSB, RedFlagSB);
								}
							}//end new if

							//set the corresponding point to its new value
							switch (curgraph)
							{
								case 1:
									blackPFMucoFacial = decidingPFFacial;
									blackPFMucoLingual = decidingPFLingual;
									break;
								case 2:
									redPFMucoFacial = decidingPFFacial;
									redPFMucoLingual = decidingPFLingual;
									break;
								case 3:
									bluePFMucoFacial = decidingPFFacial;
									bluePFMucoLingual = decidingPFLingual;
									break;
								case 4:
									orangePFMucoFacial = decidingPFFacial;
									orangePFMucoLingual = decidingPFLingual;
									break;
								case 5:
									purplePFMucoFacial = decidingPFFacial;
									purplePFMucoLingual = decidingPFLingual;
									break;
							}
                        }//end for(int curgraph = 1; curgraph <= 5; curgraph++)

                        /*Used for the MGJ AREA ADDITIONS ACCORDING TO PREFERENCES */
						if (m_ShowMucogingivalJunction)
						{
							side = ToothSide.Buccal;
							// The MGJ line passes zero MGJ offsets and inputCheck false, so it
							// draws every segment even where a site reads -100.
							DrawFacialLine(i == start, i == end, ref mjblackPFMucoFacial, ref tooth, perioScaleFactor, ref pto, ref pnt, ref MGJPen, MyComparisonGraph.GraphData.GetSiteData(DisplayDate, Measure.GraphicalMucoGingivalJuntionSite1, (byte)(realTooth + 1), MouthQuadrant.OralCavity, 
								side, Laterality.Mesial), MyComparisonGraph.GraphData.GetSiteData(DisplayDate, Measure.GraphicalMucoGingivalJuntionSite1, (byte)(realTooth + 1), MouthQuadrant.OralCavity, side, Laterality.Middle), MyComparisonGraph.GraphData.GetSiteData(DisplayDate, 
									Measure.GraphicalMucoGingivalJuntionSite1, (byte)(realTooth + 1), MouthQuadrant.OralCavity, side, Laterality.Distal), WindowGraphics, !bottomRow, false, (int)realTooth + 1, 0, 0, 0, false, ref blackline, PDSB, RedFlagSB);
							side = ToothSide.Lingual;
							DrawLingualLine(i == start, i == end, ref mjblackPFMucoLingual, ref tooth, perioScaleFactor, ref pto, ref pnt, ref MGJPen, MyComparisonGraph.GraphData.GetSiteData(DisplayDate, Measure.GraphicalMucoGingivalJuntionSite1, (byte)(realTooth + 1), 
								MouthQuadrant.OralCavity, side, Laterality.Mesial), MyComparisonGraph.GraphData.GetSiteData(DisplayDate, Measure.GraphicalMucoGingivalJuntionSite1, (byte)(realTooth + 1), MouthQuadrant.OralCavity, side, Laterality.Middle), MyComparisonGraph.GraphData.GetSiteData(DisplayDate, Measure.GraphicalMucoGingivalJuntionSite1, 
									(byte)(realTooth + 1), MouthQuadrant.OralCavity, side, Laterality.Distal), WindowGraphics, bottomRow, false, (int)realTooth + 1, 0, 0, 0, false, ref orangeline, PDSB, RedFlagSB);
						}


						/*Used for the TOOTH GRAPHING AREA ADDITIONS ACCORDING TO PREFERENCES */
						for (int bleedSupp = (int)SiteLocationDentistPOV.Site1; bleedSupp <= (int)SiteLocationDentistPOV.Site6; bleedSupp++)
						{
							if (bleedSupp <= (int)SiteLocationDentistPOV.Site3)
							{
								side = ToothSide.Buccal;
							}
							else
							{
								side = ToothSide.Lingual;
							}

							if (bleedSupp == (int)SiteLocationDentistPOV.Site1 || bleedSupp == (int)SiteLocationDentistPOV.Site4)
							{
								laterality = Laterality.Mesial;
							}
							else if (bleedSupp == (int)SiteLocationDentistPOV.Site2 || bleedSupp == (int)SiteLocationDentistPOV.Site5)
							{
								laterality = Laterality.Middle;
							}
							else //site 6 & site 3
							{
								laterality = Laterality.Distal;
							}
							//scale to size
							Image bloodDrop;

							float scaleMult = GetBitmapForBleedingSuppuration(MyComparisonGraph.GraphData.GetSiteData(DisplayDate, Measure.GraphicalBleedingSite1, toothValue, MouthQuadrant.OralCavity, side, laterality) > 0 ? true : false,
																			  MyComparisonGraph.GraphData.GetSiteData(DisplayDate, Measure.GraphicalSuppurationSite1, toothValue, MouthQuadrant.OralCavity, side, laterality) > 0 ? true : false,
																			  out bloodDrop);
							// A null image or a non-positive scale means there is no bleeding or
							// suppuration mark for this site.
							if (bloodDrop != null && scaleMult > 0)
							{
								float drpWidth = perioScaleFactor * bloodDrop.Width * scaleMult;
								WindowGraphics.DrawImage(bloodDrop,
                                    tooth.Left + perioScaleFactor * blood.GetXValue((SiteLocationDentistPOV)bleedSupp) - drpWidth/2,
                                    tooth.Top + perioScaleFactor * blood.GetYValue((SiteLocationDentistPOV)bleedSupp, VP.TeethPointSameDirection),
                                    drpWidth,
                                    perioScaleFactor * bloodDrop.Height * scaleMult );
							}

							if (furcationOffset != null && !MyComparisonGraph.GraphData.SiteIsBlank(DisplayDate, Measure.GraphicalFurcationSite1, toothValue, MouthQuadrant.OralCavity, side, laterality) && furcationOffset.GetXValue((SiteLocationDentistPOV)bleedSupp) > 0 && m_ShowFurcation)
							{
								Image tmDrop = GetBitmapForFurcation(MyComparisonGraph.GraphData.GetSiteData(DisplayDate, Measure.GraphicalFurcationSite1, toothValue, MouthQuadrant.OralCavity, side, laterality));
								if (tmDrop != null)
								{
									float drpHeight = perioScaleFactor * tmDrop.Height * m_bsf.Furcation;
									// A negative height flips the furcation image. That happens
									// for lingual sites on teeth 0-15 and for buccal sites on
									// teeth 16-31.
									if ((bleedSupp >= (int)SiteLocationDentistPOV.Site4 && bleedSupp <= (int)SiteLocationDentistPOV.Site6 && 
										  realTooth < 16) ||
										  (bleedSupp >= (int)SiteLocationDentistPOV.Site1 && bleedSupp <= (int)SiteLocationDentistPOV.Site3 &&
										  realTooth >= 16))
									{
										drpHeight *= -1;
									}
									
									float drpWidth = perioScaleFactor * tmDrop.Width * m_bsf.Furcation;
									WindowGraphics.DrawImage(tmDrop, tooth.Left + perioScaleFactor * furcationOffset.GetXValue((SiteLocationDentistPOV)bleedSupp) - drpWidth/2,
										tooth.Top + perioScaleFactor * furcationOffset.GetYValue((SiteLocationDentistPOV)bleedSupp, VP.TeethPointSameDirection),
										drpWidth,
										drpHeight);

								}
							}														
						}

						/*Used for the TOOTH GRAPHING AREA ADDITIONS ACCORDING TO PREFERENCES */
						if (m_ShowMobility)
						{
							//draw mobilit bitmap here
							Image tmDrop = GetBitmapForMobility(MyComparisonGraph.GraphData.GetSiteData(DisplayDate, Measure.GraphicalMobility, toothValue, MouthQuadrant.OralCavity, side, laterality));
							if (tmDrop != null)
							{
								float drpWidth = perioScaleFactor * tmDrop.Width * m_bsf.Mobility;
								// Mobility is centred horizontally on the lingual centre of the
								// blood offsets, with its height taken from the row's mobility
								// offset.
								WindowGraphics.DrawImage(tmDrop, tooth.Left + perioScaleFactor * blood.LingualCenterX - drpWidth/2, tooth.Top + perioScaleFactor * mobilityOffset,
									drpWidth,
									perioScaleFactor * tmDrop.Height * m_bsf.Mobility);

							}
						}
					}
					/***********************************
					 * All drawing is now complete 
					 * ********************************/

				}
				finally
				{
					// These disposes run only after every pen and brush was created. If a
					// constructor above throws, the later ones are still null here.
					blackPen.Dispose();
					redPen.Dispose();
					bluePen.Dispose();
					orangePen.Dispose();
					purplePen.Dispose();
					RedFlagPen.Dispose(); 
					MGJPen.Dispose();
					PDSB.Dispose();
					RedFlagSB.Dispose();
				}
			}
		}

		private void PaintPerio(Graphics WindowGraphics)
		{
			EPerioViewFlavor perioflavor = m_PerioView;
			switch (perioflavor)
			{
				case EPerioViewFlavor.ExamComparison_Graph :
					// Upper arch: teeth 0..15 in order, offsets looked up by the same index i.
					PaintPerioRange(0, 15, 0, false, false, WindowGraphics, 0, false);
					// Lower arch: realTooth = 31 - i walks 31 down to 16, while the offset arrays
					// are read at 31 - (i + 0), so the offset index matches the tooth index.
					PaintPerioRange(0, 15, 31, true, true, WindowGraphics, 0, true);
					//bottom right subtract i from 31 = +1 to 16
					//bottom left get the inverse 
					break;
			}
		}

		private void PaintTeeth(Graphics WindowGraphics)
		{
			for (int i = 0; i < 32; i++)
			{
				if (m_ToothCollection[i] != null && VP != null && MyComparisonGraph != null && MyComparisonGraph.GraphData != null)
				{
					m_ToothCollection[i].ToothVisualPreferences = VP;
					m_ToothCollection[i].DrawTooth(WindowGraphics, m_VirtualDraw, MyComparisonGraph.GraphData.InternationalNumbers, VP.ExamComparisonPrefs);
				}
			}
			PaintPerio(WindowGraphics);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// PaintMouth runs before the teeth are drawn on every paint.
			PaintMouth(); //for compatibility with the non-comparison version

			PaintTeeth(e.Graphics);
		}



		/// <summary>
		/// This is used to paint to a certain bitmap, its not this controls graphics
		/// it is a bitmap for printing...
		/// </summary>
		/// <param name="bmp"></param>
		/// <returns></returns>
		/// <summary>The comparison chart selects no teeth, so nothing follows a selection change.</summary>
		internal override void OnSelectionChanged()
		{
		}

		public bool PaintToBitmap(Bitmap bmp)
		{
			// Virtual mode and the virtual size are saved and restored, so the on-screen control
			// paints normally afterwards. The control's Location and Size are not restored.
			bool origVD = m_VirtualDraw;
			Size origVCS = m_VirtualClientSize;
			m_VirtualDraw = true;
			try
			{
				m_ExcludeBackground = true; //because we need to use a transparent background back up previous setting and clear it

				//size and position the minicontrol for bitmap creation
				this.Location = new Point(0,0);
				// Sizing the control to the bitmap makes ClientRectangle and the teeth layout
				// match the output before ResizeTeethWindows runs.
				this.Size = bmp.Size;
				m_VirtualClientSize = bmp.Size;
				ResizeTeethWindows();

				using (Graphics WindowGraphics = Graphics.FromImage(bmp))
				{
					// Clears to white first, so with the background skipped the printed graph has
					// a white backdrop instead of transparent pixels.
					WindowGraphics.Clear(Color.White);
                    PaintBackground(WindowGraphics);
					PaintTeeth(WindowGraphics);
				}
			}
			finally
			{
				//reset control
				m_VirtualDraw = origVD;
				m_VirtualClientSize = origVCS;
				ResizeTeethWindows();
			}
			return true;
		}




		#endregion
	}
}
