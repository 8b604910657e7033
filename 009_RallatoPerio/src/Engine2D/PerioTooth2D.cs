/*
 * Draws one tooth on the 2D perio chart: its number badge, its base image from the parent
 * control's image sets, and any treatment marks layered on top. A window ID passed to the
 * constructor fixes the tooth's quadrant, arch and side, and selects the mirroring that
 * GenerateMatrix builds into m_Matrix. Every geometry setter rebuilds m_Matrix, and all drawing
 * goes through it to map fixed image coordinates into m_PaintRect. Subclasses implement DrawTooth,
 * and DrawTooth2 gives them a fixed order: number, then base image unless the tooth is removed,
 * then treatments. Treatment drawing casts Parent to Rallato2DPerioTeethBase to reach m_Images,
 * DataView and DrawImplant.
 */
using System;
using Rallato.PORep;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Rallato.Perio.Common;

namespace Rallato.Perio.Engine2D
{	
	/// <summary>
	/// Base class for a tooth drawn on the 2D perio chart.
	/// </summary>
	public abstract class PerioTooth2D
	{
		/// <summary>A site value that marks a site the tooth does not have.</summary>
		public const int TOOTH_POSITION_NOT_APPLICABLE = -99;

		/// <summary>
		/// Screen rectangle the tooth is painted into, in parent coordinates; it starts at 1x1 so
		/// the scale factors in GenerateMatrix are not zero before a size is set.
		/// </summary>
		protected RectangleF m_PaintRect = new RectangleF(0,0,1,1);
		protected short m_ToothWindowID;
		/// <summary>
		/// Maps tooth-image coordinates into m_PaintRect; GenerateMatrix rebuilds it, and
		/// DrawToothTreatments, Transform and the image sets all draw through it.
		/// </summary>
		protected Matrix m_Matrix;
		protected UserControl m_Parent;
	    
	    protected ToothPositionArch m_Arch;
	    
		/// <summary>
		/// Holds ITreatment items; DrawToothTreatments draws only those that are ToothTreatment or
		/// UneruptedTreatment and passes over any other type.
		/// </summary>
		protected ArrayList m_ToothTreatments = new ArrayList();

		protected bool m_ToothRemoved = false;
	    
	    protected bool m_Unerupted = false;
	    
	    private IVisualPreferences m_Pref;
	    protected ToothPositionQuad m_Quad = new ToothPositionQuad();
	    
	    protected bool m_Visible = true;
	    
	    protected bool m_bSelected = false;

		/// <summary>
		/// Font for the "U" mark drawn for an UneruptedTreatment; it is created once per tooth and
		/// reused on every paint.
		/// </summary>
		private Font uneruptedFont = new Font("Arial", 18f, FontStyle.Bold);
	    
		/// <summary>
		/// Abstract DrawTooth
		/// </summary>
		public abstract void DrawTooth(System.Drawing.Graphics WindowGraphics, bool virtualDraw,
			UIToothNumberingSystem toothNumSystem, IGraphPreferences prefs);

		/// <summary>
		/// Each geometry setter here and below writes m_PaintRect and then calls GenerateMatrix, so
		/// later drawing uses the new placement; writing the rectangle field directly would leave
		/// the matrix stale.
		/// </summary>
		public SizeF Size
		{
			get
			{
				return m_PaintRect.Size;
			}
			set
			{
				m_PaintRect.Size = value;
				GenerateMatrix();
			}
		}

		public UserControl Parent
		{
			get
			{
				return m_Parent;
			}
			set
			{
				m_Parent = value;
			}
		}

		public ToothPositionArch Arch
		{
			get
			{
				return m_Arch;
			}
		}

		public bool ToothRemoved 
		{
			get
			{
				return m_ToothRemoved;
			}
			set
			{
				m_ToothRemoved = value;
			} 
		}

        public bool Unerupted
        {
	        get
	        {
                return m_Unerupted;
	        }
            set
            {
                m_Unerupted = value;
            }
        }
	    
        public IVisualPreferences ToothVisualPreferences
        {
			get
			{
				return m_Pref;
			}
			set
			{
				m_Pref = value;
			}
        }
	    
        public ToothPositionQuad Quad
        {
	      get
	      {
                return m_Quad;
	      }
        }

		public PointF Location
		{
			get
			{
				return m_PaintRect.Location;
			}
			set
			{
				m_PaintRect.Location = value;
				GenerateMatrix();

			}
		}
		
		public float Left
		{
			get
			{
				return m_PaintRect.Left;
			}
			set
			{
				m_PaintRect.X = value;
				GenerateMatrix();
			}			
		}
		
		public float Top
		{
			get
			{
				return m_PaintRect.Top;
			}
			set
			{
				m_PaintRect.Y = value;
				GenerateMatrix();
			}						
		}
		
		public float Width
		{
			get
			{
				return m_PaintRect.Width;
			}
			set
			{
				m_PaintRect.Width = value;
				GenerateMatrix();
			}			
		}
		
		public float Height
		{
			get
			{
				return m_PaintRect.Height;
			}
			set
			{
				m_PaintRect.Height = value;
				GenerateMatrix();
			}						
		}

		public RectangleF ToothRectangleF
		{
			get
			{
				return m_PaintRect;
			}
		}

		/// <summary>
		/// Integer copy of m_PaintRect used for invalidation; each cast truncates toward zero, so
		/// 10.7 becomes 10 and the fractional part of the size is dropped.
		/// </summary>
		public Rectangle ToothRectangle
		{
			get
			{
				return new Rectangle((int) m_PaintRect.X, (int) m_PaintRect.Y, (int) m_PaintRect.Width, (int) m_PaintRect.Height);
			}
		}
		
		public bool Selected
		{
			get
			{
				return m_bSelected;
			}
			set
			{
				// Repaint is requested only when the value really changes, so setting the same
				// selection again does not invalidate the control.
				if (m_bSelected != value)
				{
					m_bSelected = value;
		  
					if (m_Parent != null)
						m_Parent.Invalidate(this.ToothRectangle);
				}
			}  
		}

		private ToothPositionSide m_Side;
		
		public ToothPositionSide Side
		{
			get
			{
				return m_Side;
			}
	    }
		
		public bool Visible
		{
			get
			{
				return m_Visible;
			}
			set
			{
				// Unlike Selected, this always invalidates the tooth's area, even when the value
				// is unchanged.
				m_Visible = value;
				
				if (m_Parent != null)
				{
					m_Parent.Invalidate(this.ToothRectangle);
				}
			}
		}
		
		/// <summary>
		/// Converts the window ID with ToothWindowIdConvert; the drawing code treats -1 as a tooth
		/// with no number and uses 1 to 32 as chart positions.
		/// </summary>
		public short InternalToothNumber
		{
			get
			{
				return (short) ToothWindowIdConvert.To(m_ToothWindowID);
			}
		}

		public short ToothWindowID
		{
		    get { return this.m_ToothWindowID; }
		}
		
		protected void GenerateMatrix()
		{
			// Reset first because Scale and Translate are appended to whatever the matrix already
			// holds. The branches mirror the image by quadrant: IDs 0-7 flip both axes, 8-15 flip
			// only Y, 16-23 flip neither, 24 and up flip only X. Each branch scales the 72 by 376
			// image space to the rectangle, then moves image x=0 to the horizontal centre.
			// Example: a 72x376 rect at (0,0) with ID 10 gives scale (1,-1) and translate
			// (36,360), so image point (0,0) lands at (36,360).
			m_Matrix.Reset();
			//scale tooth image to draw size
			//translate to top left corner of draw area
			if (m_ToothWindowID < 8)
			{
				m_Matrix.Scale(-m_PaintRect.Width/72f, -m_PaintRect.Height/376f, MatrixOrder.Append);
				m_Matrix.Translate(m_PaintRect.Left + m_PaintRect.Width/2,m_PaintRect.Height*360f/376f + m_PaintRect.Top, MatrixOrder.Append);
			}
			else if (m_ToothWindowID < 16)
			{
				m_Matrix.Scale(m_PaintRect.Width/72f, -m_PaintRect.Height/376f, MatrixOrder.Append);
				m_Matrix.Translate(m_PaintRect.Left + m_PaintRect.Width/2,m_PaintRect.Height*360f/376f + m_PaintRect.Top, MatrixOrder.Append);
			}
			else if (m_ToothWindowID < 24)
			{
				m_Matrix.Scale(m_PaintRect.Width/72f, m_PaintRect.Height/376f, MatrixOrder.Append);
				// Lower teeth are not flipped vertically, so the image's y origin is placed 16/376
				// of the height below the top instead of 360/376.
				m_Matrix.Translate(m_PaintRect.Left + m_PaintRect.Width/2, m_PaintRect.Height*16f/376f + m_PaintRect.Top, MatrixOrder.Append);
			}
			else
			{
				m_Matrix.Scale(-m_PaintRect.Width/72f, m_PaintRect.Height/376f, MatrixOrder.Append);
				m_Matrix.Translate(m_PaintRect.Left + m_PaintRect.Width/2,m_PaintRect.Height*16f/376f + m_PaintRect.Top, MatrixOrder.Append);
			}
		}

		/// <summary>
		/// This constructor leaves the window ID at 0 and does not call GenerateMatrix, so the
		/// matrix stays identity until a geometry setter runs.
		/// </summary>
		public PerioTooth2D() 
		{
			m_Matrix = new Matrix();
		}
		
		/// <summary>
		/// PerioTooth2D constructor
		/// </summary>
		/// <param name="ToothWindowID">Tooth number in PerioExam window system</param>
		public PerioTooth2D(short ToothWindowID)
		{
			m_ToothWindowID = ToothWindowID;
			m_Matrix = new Matrix();
			// The matrix is built here from the default 1x1 rectangle; it is rebuilt when Location
			// or Size is set later.
			GenerateMatrix();
			
			// IDs 8 to 23 count as the Left side and all others as Right, so the side follows the
			// same ID bands that set the mirroring in GenerateMatrix.
			if((m_ToothWindowID >= 8) && (m_ToothWindowID < 24))
			{
				m_Side = ToothPositionSide.Left;
			}
			else
			{
				m_Side = ToothPositionSide.Right;
			}
		    

			// IDs below 16 are Upper, which matches the Y flip GenerateMatrix applies to the first
			// two bands.
			if (m_ToothWindowID < 16)
			{
				m_Arch = ToothPositionArch.Upper;
			}
			else
			{
				m_Arch = ToothPositionArch.Lower;
			}
			
			// Quadrant bands of eight IDs each: 0-7 UR, 8-15 UL, 16-23 LL, and 24 and higher LR.
			if(m_ToothWindowID < 8)
			{
				 m_Quad = ToothPositionQuad.UR;
			}
			else if(m_ToothWindowID < 16)
			{
				 m_Quad = ToothPositionQuad.UL;
			}
			else if(m_ToothWindowID < 24)
			{
				 m_Quad = ToothPositionQuad.LL;
			}
			else
			{
				 m_Quad = ToothPositionQuad.LR;
			}
		}

		/// <summary>
		/// adds a tooth treatment to be drawn with tooth
		/// </summary>
		/// <param name="ToothData">instance of ToothTreatment</param>
		public void AddToothTreatment(ITreatment ToothData)
		{
			// Treatments are appended in call order and drawn in that order, so a later treatment
			// paints over an earlier one; duplicates are kept.
			m_ToothTreatments.Add(ToothData);
		}

		/// <summary>
		/// gets tooth image id
		/// </summary>
		public int GetToothImageId()
		{
			// using PerioExam numbering system
			int[] tImageId = new int[] 
									   {
										   7, //#1
										   6, //#2
										   5, //#3
										   4, //#4
										   3, //#5
										   2, //#6
										   1, //#7
										   0, //#8

										   0, //#9
										   1, //#10
										   2, //#11
										   3, //#12
										   4, //#13
										   5, //#14
										   6, //#15
										   7, //#16
										   8, //#17
										   9, //#18
										   10, //#19
										   11, //#20
										   12, //#21
										   13, //#22
										   14, //#23
										   15, //#24

										   15, //#25
										   14, //#26
										   13, //#27
										   12, //#28
										   11, //#29
										   10, //#30
										   9, //#31
										   8, //#32

										   20, //#33
										   19, //#34
										   18, //#35
										   17, //#36

										   16, //#37
										   16, //#38
										   17, //#39
										   18, //#40

										   19, //#41
										   20, //#42
										   21, //#43
										   22, //#44
										   23, //#45
										   24, //#46
										   25, //#47
										   25, //#48
										   24, //#49
										   23, //#50
										   22, //#51
										   21 //#52
									   };
			
			// A tooth without a number (-1) gets image 26. Otherwise the number is 1-based and the
			// table is indexed from 0; opposite teeth share images that the matrix mirrors, for
			// example #1 and #16 both give 7 and #8 and #9 both give 0.
			if (this.InternalToothNumber == -1)
				{return 26;}
			else
				{return tImageId[(this.InternalToothNumber - 1)];}
		}
		
	    /// <summary>
	    /// Fallback used only when no visual preferences are set; the table has 33 entries with
	    /// index 0 unused, so only numbers 1 to 32 are covered.
	    /// </summary>
	    private string GetToothNumberString(int toothNum, UIToothNumberingSystem toothNumSystem)
	    {
	        		
	        		
					// using PerioExam numbering system
					// 0th index is unused
					int[] numbers = new int[] {
						0,  //#undef
						18, //#1
						17, //#2
						16, //#3
						15, //#4
						14, //#5
						13, //#6
						12, //#7
						11, //#8
						21, //#9
						22, //#10
						23, //#11
						24, //#12
						25, //#13
						26, //#14
						27, //#15
						28, //#16
						38, //#17
						37, //#18
						36, //#19
						35, //#20
						34, //#21
						33, //#22
						32, //#23
						31, //#24
						41, //#25
						42, //#26
						43, //#27
						44, //#28
						45, //#29
						46, //#30
						47, //#31
						48};//#32

                // Only the International system reads the table, for example 9 gives 21 and 25
                // gives 41; every other system prints the internal number unchanged.
                if(toothNumSystem == UIToothNumberingSystem.International)
                    return numbers[toothNum].ToString();
                else
                    return toothNum.ToString();
	    }
	    
	    /// <summary>
	    /// Maps a paint type to its single bit in the preferences PaintTypes mask; any type not
	    /// listed here returns 0.
	    /// </summary>
	    private int TranslatePaintTypeEnum(EPaintType type)
	    {
	        int constant = 0;
	        
	        // Example: E_PAINT_CROWN returns 4, so a mask of 6 (bits 2 and 4) shows crowns and
	        // hides hatched marks, which use bit 1.
	        switch(type)
	        {

				case EPaintType.E_PAINT_PONTIC:
					constant = 8;
					break;
				case EPaintType.E_PAINT_VENEER:
					constant = 16;
					break;
				case EPaintType.E_PAINT_BRIDGE:
					constant = 32;
					break;
				case EPaintType.E_PAINT_MOBILITY:
					constant = 64;
					break;
				case EPaintType.E_PAINT_SEALANT:
					constant = 128;
					break;
				case EPaintType.E_PAINT_DENTURE:
					constant = 256;
					break;
				case EPaintType.E_PAINT_HATCHED:
					constant = 1;
					break;
				case EPaintType.E_PAINT_OUTLINED:
					constant = 2;
					break;
				case EPaintType.E_PAINT_CROWN:
					constant = 4;
					break;
				case EPaintType.E_PAINT_CIRCLE:
					constant = 512;
					break;
				case EPaintType.E_PAINT_TRANSLUCENT:
					constant = 1024;
					break;
				case EPaintType.E_PAINT_IGNORE:
					constant = 2048;
					break;
				case EPaintType.E_PAINT_SQUARE:
					constant = 4096;
					break;
				case EPaintType.E_PAINT_CIRCLE_OUTLINE:
					constant = 8192;
					break;
				case EPaintType.E_PAINT_ROOT:
					constant = 16384;
					break;
				case EPaintType.E_PAINT_UNERUPTED:
					constant = 4194304;
					break;
				case EPaintType.E_PAINT_ARROW_RIGHT:
					constant = 32768;
					break;
				case EPaintType.E_PAINT_ARROW_LEFT:
					constant = 65536;
					break;
				case EPaintType.E_PAINT_IMPLANT_MULTIPLE:
					constant = 262144;
					break;
				case EPaintType.E_PAINT_IMPLANT_SINGLE:
					constant = 131072;
					break;
				case EPaintType.E_PAINT_FURCATION_BURL:
					constant = 524288;
					break;
				case EPaintType.E_PAINT_FURCATION_LEVEL_1:
					constant = 1048576;
					break;
				case EPaintType.E_PAINT_FURCATION_CASP:
					constant = 2097152;
					break;
	        }
	        return constant;
	    }
		
		/// <summary>
		/// draws all tooth treatments that are stored in m_ToothTreatments
		/// </summary>
        public void DrawToothTreatments(System.Drawing.Graphics WindowGraphics)
        {
			//don't do anything if there are no treatments
	        if (m_ToothTreatments.Count == 0) { return; }

	        GraphicsState state = WindowGraphics.Save();

	        // Only chart positions 1 to 32 are drawn, because the per-tooth furcation tables below
	        // are indexed by position and have no entries beyond that.
	        if(!(this.InternalToothNumber >= 1 && this.InternalToothNumber <= 32))
	            return;
	        
	        // The first pair of points only measures the treatment box size in screen units; the
	        // second pair sets where the box sits.
	        PointF[] rcPaint = new PointF[2];
	        
	        //transform end points to drawing area
	        //top left and bottom right
	        rcPaint[0] = new PointF(0,0);
			// Parent is cast without a null check. Drawing treatments requires Parent to be set
			// and to be a Rallato2DPerioTeethBase, otherwise this throws.
			if(((Rallato2DPerioTeethBase)Parent).DataView == true)
			{
				// DataView uses a smaller reference box in image units than the normal view.
				rcPaint[1] = new PointF(32,96);
			}
			else
			{
				rcPaint[1] = new PointF(48,142);
			}
			
			// Math.Abs below is needed because mirrored quadrants have negative scale factors, so
			// the transformed end points can come out in either order.
			this.m_Matrix.TransformPoints(rcPaint);

	        //width and height of treatments
			float width = Math.Abs(rcPaint[1].X-rcPaint[0].X);
			float height = Math.Abs(rcPaint[1].Y-rcPaint[0].Y);

            // These image points set the box position; their horizontal spread matches the width
            // of the reference box measured above, centred on image x=0.
            if(((Rallato2DPerioTeethBase)Parent).DataView == true)
            {
                rcPaint[0].X = -16;
                rcPaint[0].Y = 219;
                rcPaint[1].X = 16;
                rcPaint[1].Y = 314;
            }
            else
            {
			    rcPaint[0].X = -24;
			    rcPaint[0].Y = 177;
			    rcPaint[1].X = 24;
			    rcPaint[1].Y = 323;
            }

			// Example with a 72x376 rect at (0,0), ID 10 and DataView off: (0,0) and (48,142) map
			// to (36,360) and (84,218), so width is 48 and height is 142. Then (-24,177) and
			// (24,323) map to (12,183) and (60,37), which gives button (12,37,48,142).
			this.m_Matrix.TransformPoints(rcPaint);
			// Math.Min picks the top-left corner whatever the mirroring, so the rectangle never
			// ends up with its origin at the bottom or right edge.
			Rectangle button = new Rectangle((int)Math.Min(rcPaint[0].X,rcPaint[1].X), (int)Math.Min(rcPaint[0].Y,rcPaint[1].Y),(int)width,(int)height);
						
			// Blue is used only when no visual preferences are set; otherwise the chart preference
			// colour applies to every treatment mark.
			Color PaintTypesColor = Color.Blue;
			if(m_Pref != null)
			{
				PaintTypesColor = m_Pref.GraphicalChartPrefs.GC_PaintTypesColor;
			}
			
			for (int i=0; i<m_ToothTreatments.Count; i++) 
			{
			    //get next treatment
         		if(m_ToothTreatments[i] is ToothTreatment)
				{
					ToothTreatment treatment = (ToothTreatment)m_ToothTreatments[i];

					// With no preferences every treatment is drawn; with preferences a treatment
					// is drawn only if its bit is set in PaintTypes, and types with no bit (0) are
					// always hidden.
					bool IsTreatmentVisible = true;
					
					if(m_Pref != null)
					{
						int visiblePaint = TranslatePaintTypeEnum(treatment.PaintType);

						if((m_Pref.PaintTypes & visiblePaint) == 0)
							IsTreatmentVisible = false;
					}
						
					if(IsTreatmentVisible == false)
						continue;
						
				    // This first switch adds three horizontal bars for six paint types; the second
				    // switch below then adds image overlays, so bridge, pontic, veneer, denture,
				    // mobility and sealant can get both.
				    switch(treatment.PaintType)
			        {
			            case EPaintType.E_PAINT_BRIDGE:
			            case EPaintType.E_PAINT_PONTIC:
			            case EPaintType.E_PAINT_VENEER:
					    {
					        //lines reach beyond the tooth on both sides
					        int extension = (int)(button.Width * 0.28);

					        // Bars overhang the box by 28% of its width on each side and are
					        // spaced 7% of its height apart. Example: button 48x142 gives
					        // extension 13 and spacing 9.
					        int lineSpacing = (int)(button.Height * 0.07);

					        int offset;

					        // Upper teeth (1-16) get their bars near the bottom of the box and
					        // lower teeth near the top. With button top 37 and bottom 179, an
					        // upper tooth's bars sit at 152, 161 and 170.
					        if(this.InternalToothNumber <= 16)
					        {
					            offset = button.Bottom - (3 * lineSpacing);
					        }
					        else
					        {
					            offset = button.Top + lineSpacing;
					        }

					        //draw three lines
					        WindowGraphics.DrawLine(new Pen(PaintTypesColor, 2), button.Left - extension, offset, button.Right + extension, offset);
					        WindowGraphics.DrawLine(new Pen(PaintTypesColor, 2), button.Left - extension, offset+lineSpacing, button.Right + extension, offset+lineSpacing);
					        WindowGraphics.DrawLine(new Pen(PaintTypesColor, 2), button.Left - extension, offset+(2*lineSpacing), button.Right + extension, offset+(2*lineSpacing));
					    }
					    break;
			            case EPaintType.E_PAINT_DENTURE:
			            case EPaintType.E_PAINT_MOBILITY:
			            case EPaintType.E_PAINT_SEALANT:
					    {
					        //lines reach beyond the tooth on both sides
					        int extension = (int)(button.Width * 0.28);

					        int lineSpacing = (int)(button.Height * 0.07);

					        int offset;

					        if(this.InternalToothNumber <= 16)
					        {
					            offset = button.Bottom - (3 * lineSpacing);
					        }
					        else
					        {
					            offset = button.Top + lineSpacing;
					        }

					        //draw three lines
					        WindowGraphics.DrawLine(new Pen(PaintTypesColor, 2), button.Left - extension, offset, button.Right + extension, offset);
					        WindowGraphics.DrawLine(new Pen(PaintTypesColor, 2), button.Left - extension, offset+lineSpacing, button.Right + extension, offset+lineSpacing);
					        WindowGraphics.DrawLine(new Pen(PaintTypesColor, 2), button.Left - extension, offset+(2*lineSpacing), button.Right + extension, offset+(2*lineSpacing));
					    }
					    break;
                    }

				    // The overlays draw another tooth image from a parent image set through the
				    // same matrix and image ID, tinted in the preference colour; the overlay call
				    // is skipped if Parent or m_Images is null.
				    switch(treatment.PaintType)
			        {
			            case EPaintType.E_PAINT_CROWN:
					    Rallato2DPerioTeethBase parent = (Rallato2DPerioTeethBase) Parent;
    						
						if(Parent != null && parent.m_Images != null)
						{
							parent.m_Images.Crown75TeethSet.DrawTooth(this.InternalToothNumber, this.GetToothImageId(), WindowGraphics,this.m_Matrix, this.TeethGoSameDirection, true, PaintTypesColor);
						}
						break;
			            case EPaintType.E_PAINT_OUTLINED:
					    Rallato2DPerioTeethBase parent31 = (Rallato2DPerioTeethBase) Parent;
    						
						if(Parent != null && parent31.m_Images != null)
						{
							parent31.m_Images.Outlined75TeethSet.DrawTooth(this.InternalToothNumber, this.GetToothImageId(), WindowGraphics,this.m_Matrix, this.TeethGoSameDirection, true, PaintTypesColor);
						}
						
						break;
			            case EPaintType.E_PAINT_HATCHED:
					    Rallato2DPerioTeethBase parent32 = (Rallato2DPerioTeethBase) Parent;
    						
						if(Parent != null && parent32.m_Images != null)
						{
							parent32.m_Images.Hatched75TeethSet.DrawTooth(this.InternalToothNumber, this.GetToothImageId(), WindowGraphics,this.m_Matrix, this.TeethGoSameDirection, true, PaintTypesColor);
						}
						break;
			            case EPaintType.E_PAINT_IGNORE:
			            case EPaintType.E_PAINT_BRIDGE:
			            case EPaintType.E_PAINT_DENTURE:
			            case EPaintType.E_PAINT_ROOT:
					    Rallato2DPerioTeethBase parent35 = (Rallato2DPerioTeethBase) Parent;
    						
						if(Parent != null && parent35.m_Images != null)
						{
							parent35.m_Images.CrownTeethSet.DrawTooth(this.InternalToothNumber, this.GetToothImageId(), WindowGraphics,this.m_Matrix, this.TeethGoSameDirection, true, PaintTypesColor);
						}
						break;
			            case EPaintType.E_PAINT_TRANSLUCENT:
			            case EPaintType.E_PAINT_VENEER:
			            case EPaintType.E_PAINT_SEALANT:
			            case EPaintType.E_PAINT_CIRCLE_OUTLINE:
					    Rallato2DPerioTeethBase parent36 = (Rallato2DPerioTeethBase) Parent;
    						
						if(Parent != null && parent36.m_Images != null)
						{
							parent36.m_Images.OutlinedTeethSet.DrawTooth(this.InternalToothNumber, this.GetToothImageId(), WindowGraphics,this.m_Matrix, this.TeethGoSameDirection, true, PaintTypesColor);
						}
						break;
			            case EPaintType.E_PAINT_CIRCLE:
			            case EPaintType.E_PAINT_PONTIC:
			            case EPaintType.E_PAINT_MOBILITY:
			            case EPaintType.E_PAINT_SQUARE:
					    Rallato2DPerioTeethBase parent37 = (Rallato2DPerioTeethBase) Parent;
    						
						if(Parent != null && parent37.m_Images != null)
						{
							parent37.m_Images.HatchedTeethSet.DrawTooth(this.InternalToothNumber, this.GetToothImageId(), WindowGraphics, m_Matrix, this.TeethGoSameDirection, true, PaintTypesColor);
						}
						break;
						
			            // Circle drawn on the button box with a horizontal shaft through its
			            // middle; the arrowhead is two 7-pixel strokes meeting 3 pixels inside the
			            // edge.
			            case EPaintType.E_PAINT_ARROW_RIGHT:
						{
						    //draw a circle around tooth with an arrow through it
					      int offset = button.Height/2 + button.Top;
					        Pen p = new Pen(PaintTypesColor, 2);
					        
					        WindowGraphics.DrawEllipse(p, button);
					        
					        // Positions 9 to 24 put the head on the right and all others on the
					        // left, so the arrow points the same way relative to the mirrored
					        // tooth image.
					        if((this.InternalToothNumber > 8) && (this.InternalToothNumber < 25))
					        {
					            WindowGraphics.DrawLine(p, button.Left + 3, offset, button.Right - 3, offset);
					            WindowGraphics.DrawLine(p, button.Right - 10, offset - 7, button.Right - 3, offset);
					            WindowGraphics.DrawLine(p, button.Right - 10, offset + 7, button.Right - 3, offset);
					        }
					        else
					        {
					            WindowGraphics.DrawLine(p, button.Left + 3, offset, button.Right - 3, offset);
					            WindowGraphics.DrawLine(p, button.Left + 10, offset - 7, button.Left + 3, offset);
					            WindowGraphics.DrawLine(p, button.Left + 10, offset + 7, button.Left + 3, offset);
					        }
					    }
					    break;
			            case EPaintType.E_PAINT_ARROW_LEFT:
						{
						    //draw a circle around tooth with an arrow through it
					      int offset = button.Height/2 + button.Top;
					        Pen p = new Pen(PaintTypesColor, 2);
					        
					        WindowGraphics.DrawEllipse(p, button);
					        
					        // E_PAINT_ARROW_LEFT uses the opposite heads from E_PAINT_ARROW_RIGHT
					        // for the same range of positions.
					        if((this.InternalToothNumber > 8) && (this.InternalToothNumber < 25))
					        {
					            WindowGraphics.DrawLine(p, button.Left + 3, offset, button.Right - 3, offset);
					            WindowGraphics.DrawLine(p, button.Left + 10, offset - 7, button.Left + 3, offset);
					            WindowGraphics.DrawLine(p, button.Left + 10, offset + 7, button.Left + 3, offset);
					        }
					        else
					        {
					            WindowGraphics.DrawLine(p, button.Left + 3, offset, button.Right - 3, offset);
					            WindowGraphics.DrawLine(p, button.Right - 10, offset - 7, button.Right - 3, offset);
					            WindowGraphics.DrawLine(p, button.Right - 10, offset + 7, button.Right - 3, offset);
					        }
					    }
					    break;
			            // Implants are drawn by the parent control; multiple and single implants
			            // differ only in the first argument passed, 0 or 2.
			            case EPaintType.E_PAINT_IMPLANT_MULTIPLE:
					    ((Rallato2DPerioTeethBase)Parent).DrawImplant(0, this.InternalToothNumber, WindowGraphics, m_Matrix, this.TeethGoSameDirection, true, PaintTypesColor);
					    break;
			            case EPaintType.E_PAINT_IMPLANT_SINGLE:
					    ((Rallato2DPerioTeethBase)Parent).DrawImplant(2, this.InternalToothNumber, WindowGraphics, m_Matrix, this.TeethGoSameDirection, true, PaintTypesColor);
					    break;
			            case EPaintType.E_PAINT_FURCATION_BURL:
			            {
					      // Columns are at 35%, 50% and 65% of the box width. Upper teeth use rows
					      // from 55% to 90% of its height and lower teeth rows from 15% to 50%.
					      // Example: button top 37 and height 142 give BottomOffset 129 and
					      // BottomBottomOffset 164.
					      int offsetRight = (int)(button.Left+(button.Width*.5));
					        
							int offsetLeft = (int)(button.Left+(button.Width*.35));
							int offsetRightNotTooth = (int)(button.Left+(button.Width*.65));
							
							int BottomOffset        = (int)(button.Top+(button.Height*.65));
							int MiddleBottomOffset  = (int)(button.Top+(button.Height*.60));
							int TopBottomOffset     = (int)(button.Top+(button.Height*.55));
							
							int BottomBottomOffset        = (int)(button.Top+(button.Height*.9));
							int MiddleBottomBottomOffset  = (int)(button.Top+(button.Height*.85));
							int TopBottomBottomOffset     = (int)(button.Top+(button.Height*.8));
							
							int BottomTopOffset        = (int)(button.Top+(button.Height*.15));
							int MiddleBottomTopOffset  = (int)(button.Top+(button.Height*.2));
							int TopBottomTopOffset     = (int)(button.Top+(button.Height*.25));
							int BotomTopBottomOffset   = (int)(button.Top+(button.Height*.4));
							int MiddleBottomTopBottomOffset  = (int)(button.Top+(button.Height*.45));
							int TopBottomTopBottomOffset     = (int)(button.Top+(button.Height*.5));

							//four points per tooth: first line, second line
							Point[] pnt = new Point[128] 
							{
							   new Point(offsetLeft, BottomOffset),
							   new Point(offsetLeft, BottomBottomOffset),
							   new Point(offsetRightNotTooth, BottomOffset),
							   new Point(offsetRightNotTooth, BottomBottomOffset),
							   
							   new Point(offsetLeft, BottomOffset),
							   new Point(offsetLeft, BottomBottomOffset),
							   new Point(offsetRightNotTooth, BottomOffset),
							   new Point(offsetRightNotTooth, BottomBottomOffset),

							   new Point(offsetLeft, BottomOffset),
							   new Point(offsetLeft, BottomBottomOffset),
							   new Point(offsetRightNotTooth, BottomOffset),
							   new Point(offsetRightNotTooth, BottomBottomOffset),

							   new Point(offsetRight, MiddleBottomOffset),
							   new Point(offsetRight, MiddleBottomBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),
							   
							   new Point(offsetRight, MiddleBottomOffset),
							   new Point(offsetRight, MiddleBottomBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, MiddleBottomOffset),
							   new Point(offsetRight, MiddleBottomBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, MiddleBottomOffset),
							   new Point(offsetRight, MiddleBottomBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),
							   
							   new Point(offsetRight, TopBottomOffset),
							   new Point(offsetRight, TopBottomBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),
							   
							   new Point(offsetRight, TopBottomOffset),
							   new Point(offsetRight, TopBottomBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),
							   
							   new Point(offsetRight, MiddleBottomOffset),
							   new Point(offsetRight, MiddleBottomBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),
							   
							   new Point(offsetRight, MiddleBottomOffset),
							   new Point(offsetRight, MiddleBottomBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, MiddleBottomOffset),
							   new Point(offsetRight, MiddleBottomBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, MiddleBottomOffset),
							   new Point(offsetRight, MiddleBottomBottomOffset),
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetLeft, BottomOffset),
							   new Point(offsetLeft, BottomBottomOffset),
							   new Point(offsetRightNotTooth, BottomOffset),
							   new Point(offsetRightNotTooth, BottomBottomOffset),

							   new Point(offsetLeft, BottomOffset),
							   new Point(offsetLeft, BottomBottomOffset),
							   new Point(offsetRightNotTooth, BottomOffset),
							   new Point(offsetRightNotTooth, BottomBottomOffset),

							   new Point(offsetLeft, BottomOffset),
							   new Point(offsetLeft, BottomBottomOffset),
							   new Point(offsetRightNotTooth, BottomOffset),
							   new Point(offsetRightNotTooth, BottomBottomOffset),

							   new Point(offsetLeft, BottomTopOffset),  //vert left up
							   new Point(offsetLeft, BotomTopBottomOffset), //vert left down
							   new Point(offsetRightNotTooth, BottomTopOffset),//vert right up
							   new Point(offsetRightNotTooth, BotomTopBottomOffset),//vert right down
							   
							   new Point(offsetLeft, BottomTopOffset),  //vert left up
							   new Point(offsetLeft, BotomTopBottomOffset), //vert left down
							   new Point(offsetRightNotTooth, BottomTopOffset),//vert right up
							   new Point(offsetRightNotTooth, BotomTopBottomOffset),//vert right down

							   new Point(offsetLeft, BottomTopOffset),  //vert left up
							   new Point(offsetLeft, BotomTopBottomOffset), //vert left down
							   new Point(offsetRightNotTooth, BottomTopOffset),//vert right up
							   new Point(offsetRightNotTooth, BotomTopBottomOffset),//vert right down
							   
							   new Point(offsetRight, MiddleBottomTopOffset),
							   new Point(offsetRight, MiddleBottomTopBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),
							   
							   new Point(offsetRight, MiddleBottomTopOffset),
							   new Point(offsetRight, MiddleBottomTopBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),
							   
							   new Point(offsetRight, MiddleBottomTopOffset),
							   new Point(offsetRight, MiddleBottomTopBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, MiddleBottomTopOffset),
							   new Point(offsetRight, MiddleBottomTopBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, TopBottomTopOffset),
							   new Point(offsetRight, TopBottomTopBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, TopBottomTopOffset),
							   new Point(offsetRight, TopBottomTopBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, MiddleBottomTopOffset),
							   new Point(offsetRight, MiddleBottomTopBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, MiddleBottomTopOffset),
							   new Point(offsetRight, MiddleBottomTopBottomOffset), 
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, MiddleBottomTopOffset),
							   new Point(offsetRight, MiddleBottomTopBottomOffset),
							   new Point(0,0),
							   new Point(0,0),

							   new Point(offsetRight, MiddleBottomTopOffset),
							   new Point(offsetRight, MiddleBottomTopBottomOffset),
							   new Point(0,0),
							   new Point(0,0),
							   
							   new Point(offsetLeft, BottomTopOffset),  //vert left up
							   new Point(offsetLeft, BotomTopBottomOffset), //vert left down
							   new Point(offsetRightNotTooth, BottomTopOffset),//vert right up
							   new Point(offsetRightNotTooth, BotomTopBottomOffset),//vert right down
							   
							   new Point(offsetLeft, BottomTopOffset),  //vert left up
							   new Point(offsetLeft, BotomTopBottomOffset), //vert left down
							   new Point(offsetRightNotTooth, BottomTopOffset),//vert right up
							   new Point(offsetRightNotTooth, BotomTopBottomOffset),//vert right down

							   new Point(offsetLeft, BottomTopOffset),  //vert left up
							   new Point(offsetLeft, BotomTopBottomOffset), //vert left down
							   new Point(offsetRightNotTooth, BottomTopOffset),//vert right up
							   new Point(offsetRightNotTooth, BotomTopBottomOffset)//vert right down
							};
                                                        
                            // The table holds four points per position, 128 for 32 teeth;
                            // positions with one line have (0,0) placeholders in their last two
                            // slots, which are never read because only the listed positions draw a
                            // second line.
                            bool drawSecondLine = false;
                            
                            switch(this.InternalToothNumber)
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 14:
                                case 15:
                                case 16:
                                case 17:
                                case 18:
                                case 19:
                                case 30:
                                case 31:
                                case 32:
                                    drawSecondLine = true;
                                break;
                            }
                            
                            // Position n reads slots (n-1)*4 and (n-1)*4+1; for n=14 that is slots
                            // 52 and 53, which give the left vertical line, and slots 54 and 55
                            // give the right one.
                            WindowGraphics.DrawLine(new Pen(PaintTypesColor, 2), pnt[(this.InternalToothNumber-1)*4], pnt[((this.InternalToothNumber-1)*4) +1]);
                            
                            if(drawSecondLine == true)
                                WindowGraphics.DrawLine(new Pen(PaintTypesColor, 2), pnt[((this.InternalToothNumber-1)*4)+2], pnt[((this.InternalToothNumber-1)*4) +3]);
			            }
					    break;	            

			            case EPaintType.E_PAINT_FURCATION_LEVEL_1:
			            {
					      // Both x values are the box centre, so level-1 furcation is always a
					      // single vertical stroke, drawn with a 4-pixel pen, thicker than the
					      // burl lines.
					      int offsetRight3 = (int)(button.Left+(button.Width*.5));
					        
							int offsetLeft3 = (int)(button.Left+(button.Width*.5));
							
							int TopOffset       = (int)(button.Top+(button.Height*.65));
							int MiddleTopOffset = (int)(button.Top+(button.Height*.6));
							int BottomTopOffset  = (int)(button.Top+(button.Height*.55));

							int TopBottomOffset       = (int)(button.Top+(button.Height*.85));
							int MiddleBottomOffset = (int)(button.Top+(button.Height*.80));
							int BottomBottomOffset  = (int)(button.Top+(button.Height*.75));
							
							int TopTopOffset        = (int)(button.Top+(button.Height*.15));
							int MiddleTopTopOffset  = (int)(button.Top+(button.Height*.2));
							int BottomTopTopOffset     = (int)(button.Top+(button.Height*.25));
							int TopTopBottomOffset        = (int)(button.Top+(button.Height*.35));
							int MiddleTopTopBottomOffset  = (int)(button.Top+(button.Height*.40));
							int BottomTopTopBottomOffset     = (int)(button.Top+(button.Height*.45));
							
							//two points per tooth
							Point[] pnt3 = new Point[64] 
							{
							   new Point(offsetLeft3, TopOffset),
							   new Point(offsetLeft3, TopBottomOffset),
							   
							   new Point(offsetLeft3, TopOffset),
							   new Point(offsetLeft3, TopBottomOffset),
							   
							   new Point(offsetLeft3, TopOffset),
							   new Point(offsetLeft3, TopBottomOffset),
							   
							   new Point(offsetRight3, MiddleTopOffset),
							   new Point(offsetRight3, MiddleBottomOffset),
							   
							   new Point(offsetRight3, MiddleTopOffset),
							   new Point(offsetRight3, MiddleBottomOffset),
							   
							   new Point(offsetRight3, MiddleTopOffset),
							   new Point(offsetRight3, MiddleBottomOffset),

							   new Point(offsetRight3, MiddleTopOffset),
							   new Point(offsetRight3, MiddleBottomOffset),

							   new Point(offsetRight3, BottomTopOffset),
							   new Point(offsetRight3, BottomBottomOffset),
							   
							   new Point(offsetRight3, BottomTopOffset),
							   new Point(offsetRight3, BottomBottomOffset),
							   
							   new Point(offsetRight3, MiddleTopOffset),
							   new Point(offsetRight3, MiddleBottomOffset),
							   
							   new Point(offsetRight3, MiddleTopOffset),
							   new Point(offsetRight3, MiddleBottomOffset),
							   
							   new Point(offsetRight3, MiddleTopOffset),
							   new Point(offsetRight3, MiddleBottomOffset),

							   new Point(offsetRight3, MiddleTopOffset),
							   new Point(offsetRight3, MiddleBottomOffset),

							   new Point(offsetLeft3, TopOffset),
							   new Point(offsetLeft3, TopBottomOffset),

							   new Point(offsetLeft3, TopOffset),
							   new Point(offsetLeft3, TopBottomOffset),

							   new Point(offsetLeft3, TopOffset),
							   new Point(offsetLeft3, TopBottomOffset),

							   new Point(offsetLeft3, TopTopOffset),
							   new Point(offsetLeft3, TopTopBottomOffset),

							   new Point(offsetLeft3, TopTopOffset),
							   new Point(offsetLeft3, TopTopBottomOffset),

							   new Point(offsetLeft3, TopTopOffset),
							   new Point(offsetLeft3, TopTopBottomOffset),

							   new Point(offsetRight3, MiddleTopTopOffset),
							   new Point(offsetRight3, MiddleTopTopBottomOffset),

							   new Point(offsetRight3, MiddleTopTopOffset),
							   new Point(offsetRight3, MiddleTopTopBottomOffset),

							   new Point(offsetRight3, BottomTopTopOffset),
							   new Point(offsetRight3, BottomTopTopBottomOffset),

							   new Point(offsetRight3, BottomTopTopOffset),
							   new Point(offsetRight3, BottomTopTopBottomOffset),

							   new Point(offsetRight3, BottomTopTopOffset),
							   new Point(offsetRight3, BottomTopTopBottomOffset),

							   new Point(offsetRight3, BottomTopTopOffset),
							   new Point(offsetRight3, BottomTopTopBottomOffset),

							   new Point(offsetRight3, BottomTopTopOffset),
							   new Point(offsetRight3, BottomTopTopBottomOffset),

							   new Point(offsetRight3, BottomTopTopOffset),
							   new Point(offsetRight3, BottomTopTopBottomOffset),

							   new Point(offsetRight3, MiddleTopTopOffset),
							   new Point(offsetRight3, MiddleTopTopBottomOffset),

							   new Point(offsetRight3, MiddleTopTopOffset),
							   new Point(offsetRight3, MiddleTopTopBottomOffset),

							   new Point(offsetLeft3, TopTopOffset),
							   new Point(offsetLeft3, TopTopBottomOffset),

							   new Point(offsetLeft3, TopTopOffset),
							   new Point(offsetLeft3, TopTopBottomOffset),

							   new Point(offsetLeft3, TopTopOffset),
							   new Point(offsetLeft3, TopTopBottomOffset)
							};
                            
                            // The table holds two points per position, 64 for 32 teeth; position n
                            // reads slots (n-1)*2 and (n-1)*2+1, so n=20 uses slots 38 and 39.
                            WindowGraphics.DrawLine(new Pen(PaintTypesColor, 4), pnt3[(this.InternalToothNumber-1)*2], pnt3[((this.InternalToothNumber-1)*2) +1]);
			            }
					        break;
					        
			            default:
                        break;					        
                }
				}
                else if (m_ToothTreatments[i] is UneruptedTreatment)
                {
                    // "U" is measured in the shared font so it can be centred horizontally on the
                    // button.
                    SizeF textSize = WindowGraphics.MeasureString("U", uneruptedFont);
                    int textWidth = (int)textSize.Width;
                    int textHeight = (int)WindowGraphics.MeasureString("U", uneruptedFont).Height;
                    int xOffset = (button.Width - textWidth) / 2;
                    // Integer division keeps this gap small: a button 142 high with 27-pixel text
                    // gives (142-27)/20 = 5 pixels.
                    int yOffset = (button.Height - textHeight) / 20;
                    Rectangle xRect2;
                    // Upper teeth get the "U" just below the button and lower teeth just above it,
                    // on the same side as the bar marks.
                    if (InternalToothNumber <= 16)
                    {
                        xRect2 = new Rectangle(button.Left + xOffset, button.Bottom + yOffset, textWidth, textHeight);
                    }
                    else
                    {
                        xRect2 = new Rectangle(button.Left + xOffset, button.Top - textHeight - yOffset, textWidth, textHeight);
                    }

                    WindowGraphics.DrawString("U", uneruptedFont, new SolidBrush(PaintTypesColor), xRect2);

                }
			}
	        // Puts back the Graphics state saved before the loop, so changes made while drawing
	        // treatments do not carry over to later drawing.
	        WindowGraphics.Restore(state);
        }
		
		/// <summary>
		/// removes all tooth treatments
		/// </summary>
		public void ClearToothTreatments()
		{
			// Only removes the stored treatments; no repaint is requested here.
			m_ToothTreatments.Clear();
		}
		
		/// <summary>
		/// transforms the specified points and builds the tooth number rectangle of the tooth's width and of the height given by NumberStringSize, placed at the transformed Y coordinate of the first point
		/// </summary>
		/// <param name="NumberStringSize">This parameter defines the height of the rectangle.</param>
		/// <param name="pnt">An array of System::Drawing::PointF with at least one point; it is transformed in place.</param> 
		/// <returns>Rectangle after transformation</returns>
		protected RectangleF Transform(SizeF NumberStringSize, PointF[] pnt)
		{
		    RectangleF xRect = new RectangleF();
		    
			m_Matrix.TransformPoints(pnt);
			
			// Only the first point's transformed Y is used. For upper teeth the rectangle hangs
			// below that Y, for lower teeth it ends at it. The rectangle always spans the full
			// tooth width.
			if (m_ToothWindowID < 16)
			{
				xRect.X = m_PaintRect.Left;
				xRect.Y = pnt[0].Y;
				xRect.Width = m_PaintRect.Width;
				xRect.Height = NumberStringSize.Height;
			}
			else
			{
				xRect.X = m_PaintRect.Left;
				xRect.Y = pnt[0].Y - NumberStringSize.Height;
				xRect.Width = m_PaintRect.Width;
				xRect.Height = NumberStringSize.Height;
			}

		    return xRect;
		}

		/// <summary>
		/// Draws the tooth number inside a circle next to the tooth
		/// </summary>
		/// <param name="WindowGraphics">The graphics object to draw to, positioned to the operating document.</param>
		protected void DrawToothNumber(Color prefColor, int InternalToothNum, PointF[] pnt, UIToothNumberingSystem toothNumSystem, bool virtualDraw, System.Drawing.Graphics WindowGraphics)
		{
		   RectangleF xRect = new RectangleF();

		    // Font size follows tooth width, a fifth of it with a minimum of 1: a 72-wide tooth
		    // gets 14.4 points. Off-screen drawing always uses 12.
		    float iFontSize = this.m_PaintRect.Width / 5;
		    if(iFontSize < 1) iFontSize = 1;

		    if(virtualDraw)
		        iFontSize = 12;
		        
			Font xFont = new System.Drawing.Font("Arial",iFontSize, System.Drawing.FontStyle.Bold);
			String iNumberString = this.GetNumberString(InternalToothNum, toothNumSystem);
			
		    // The text "44" is measured instead of the real number so every badge has the same
		    // size, whatever digits the tooth shows.
		    SizeF NumberStringSize = WindowGraphics.MeasureString("44", xFont);
		    
		   // Image point (0,350) sets where the badge sits. With a 72x376 rect at (0,0) it maps to
		   // y=10 for ID 10 and to y=366 for ID 20; Transform then places the rectangle below or
		   // above that y.
		   pnt[0].X = 0;
		    pnt[0].Y = 350;

		    pnt[1].X = 0;
		    pnt[1].Y = 0;

		    xRect = Transform(NumberStringSize, pnt);

			WindowGraphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

		    if(InternalToothNum != -1)
		    {
		        Pen p;
				if(virtualDraw == false)
				{
					// Colour (255,255,254) is what GetToothNumberColor returns without
					// preferences, and it is replaced here by (75,174,235); off-screen drawing
					// always uses black.
					if(prefColor != Color.FromArgb(255,255,254))
						p = new Pen(prefColor, 1.5f);
					else
						p = new Pen(Color.FromArgb(75,174,235), 1.5f);
				}
				else
					p = new Pen(Color.Black, 2);
				
			    NumberStringSize = WindowGraphics.MeasureString("44", xFont);
			    
				// Circle diameter is the larger side of the measured "44" plus 3, capped at 60
				// when drawing off screen, so the circle encloses the text whether it is wider or
				// taller.
				float NumberSize = Math.Max(NumberStringSize.Width, NumberStringSize.Height) + 3;
				
				if(virtualDraw) NumberSize = Math.Min(NumberSize, 60);

				// The circle is centred on the number rectangle, shifted half a pixel left and one
				// pixel up to line up with the centred text.
				PointF drawCenter = new PointF(xRect.X + (xRect.Width/2), xRect.Y + (xRect.Height/2));

				WindowGraphics.DrawEllipse(p, drawCenter.X - 0.5f - (NumberSize/2), drawCenter.Y - 1 - (NumberSize / 2), NumberSize, NumberSize);
				
				p.Dispose();
		    }
		    
		    SolidBrush xNumberBrush;
		    // The number text follows the same colour rules as the circle; it is also drawn for -1
		    // (as "*"), and only the circle is skipped.
		    if(virtualDraw == false && prefColor != Color.FromArgb(255,255,254))
				xNumberBrush = new SolidBrush(prefColor);
		    else
				xNumberBrush = new SolidBrush(virtualDraw ? Color.Black : Color.FromArgb(75,174,235));
	  		
			// Centring both ways inside xRect puts the text at the circle's centre, since both use
			// the same rectangle.
			StringFormat sf = new StringFormat( );                                                     
			sf.Alignment = StringAlignment.Center;                                                       
			sf.LineAlignment = StringAlignment.Center;   

			WindowGraphics.DrawString(iNumberString, xFont, xNumberBrush, xRect, sf);
			
			xFont.Dispose();
			xNumberBrush.Dispose();
		}
		
		private String GetNumberString(int InternalToothNum, UIToothNumberingSystem toothNumSystem)
		{
			String iNumberString;
		    
		    // -1 shows "*"; otherwise preferences format the number when present, and the built-in
		    // table is used only when they are absent.
		    if(InternalToothNum != -1)
		    {
		        if(this.m_Pref != null)
		            iNumberString = m_Pref.GetToothNum(InternalToothNum, toothNumSystem);
		        else
		            iNumberString = GetToothNumberString(InternalToothNum, toothNumSystem);
		    }
		    else
		        iNumberString = "*";
		        
		    return iNumberString;
		}
		
		/// <summary>
		/// returns the color used for the tooth number
		/// </summary>
		protected Color GetToothNumberColor(IGraphPreferences prefs)
		{
			Color xToothNumberColor;

 			// The m_Pref field is what decides here, while the colour itself is read from the
 			// prefs argument; without m_Pref the (255,255,254) value is returned and
 			// DrawToothNumber swaps it for its own colour.
 			if (this.m_Pref != null) 
			{
				xToothNumberColor = prefs.ToothNumbersColor;
			}
			else
				xToothNumberColor = Color.FromArgb(255, 255, 254);

		    return xToothNumberColor;
		}

		/// <summary>
		/// Declared for subclasses; nothing in this class reads or writes it.
		/// </summary>
		protected IGraphPreferences GraphicalPreferences;

		/// <summary>
		/// conditionally draws tooth number, tooth image and tooth treatments
		/// </summary>
		/// <param name="prefs">Graph preferences used for the tooth number color.</param>
		/// <param name="toothNumSystem">Tooth numbering system.</param>
		/// <param name="virtualDraw">True when drawing off screen.</param>
		/// <param name="WindowGraphics">A System::Drawing::Graphics object representing the current window graphics.</param>
		protected void DrawTooth2(IGraphPreferences prefs, UIToothNumberingSystem toothNumSystem, bool virtualDraw, System.Drawing.Graphics WindowGraphics)
		{
			int InternalToothNum = ToothWindowIdConvert.To(this.m_ToothWindowID);

			PointF[] pnt = new PointF[2];
			pnt[0] = new PointF(0,0);
			pnt[1] = new PointF(0,0);

			// A hidden tooth draws nothing at all, including its number and treatments.
			if(m_Visible == false)
				return;

			// Off-screen drawing forces black, so the preference colour is read only for on-screen
			// drawing.
			Color prefColor = virtualDraw ? Color.Black : GetToothNumberColor(prefs);
			this.DrawToothNumber(prefColor, InternalToothNum, pnt, toothNumSystem, virtualDraw, WindowGraphics);
			
			// A removed tooth keeps its number and treatment marks but loses the base image; the
			// base image uses a black tint and an overlay flag of false, unlike the treatment
			// overlays.
			if(m_ToothRemoved == false)
			{
				Rallato2DPerioTeethBase parent = (Rallato2DPerioTeethBase)Parent;
				
				if(Parent != null && parent.m_Images != null)
				{
					parent.m_Images.TeethSet.DrawTooth(InternalToothNum, this.GetToothImageId(), WindowGraphics, this.m_Matrix, this.TeethGoSameDirection, false, Color.Black);
				}
			}
			
			// Treatments are drawn last so they paint over the number and the base image.
			DrawToothTreatments(WindowGraphics);
		}
		/// <summary>
		/// Passed to every image-set and implant draw call; without visual preferences it is false.
		/// </summary>
		private bool TeethGoSameDirection
		{
			get
			{
				if(m_Pref != null)
					return m_Pref.TeethPointSameDirection;
				else
					return false;
	    	}
		}
	}
}
