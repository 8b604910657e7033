using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.IO;
using Rallato.PORep.Chart;
using Rallato.Perio.Common;

namespace Rallato.Perio.Engine2D
{
	/// <summary>
	/// Summary description for PaintPolygon.
	/// </summary>
	internal class PaintPolygon : IPaintShape
	{
		private Point[] m_Points;
		private TreatmentFillType m_FillType;

		/// <summary>
		/// Reads a 16-bit point count followed by that many X,Y pairs of 32-bit integers; a zero
		/// count gives an empty point array.
		/// </summary>
		public PaintPolygon(BinaryReader dataReader, TreatmentFillType FillType)
		{
			Int16 nPoints = dataReader.ReadInt16();
			m_FillType = FillType;
			m_Points = new Point[nPoints];
			for(int n=0; n<nPoints; n++)
			{
				m_Points[n] = new Point(dataReader.ReadInt32(),dataReader.ReadInt32());
			}
		}

		#region IPaintShape Members

		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			// Fill happens before outline so the outline stays visible on top of the fill.
			if(m_FillType != TreatmentFillType.None)
				g.FillPolygon(DrawBrush, m_Points);
			// Translucent fills get no outline; the zero check is the same test as None in the
			// fill step above.
			if(m_FillType != 0 && m_FillType != TreatmentFillType.SolidTranslucent )
				g.DrawPolygon(DrawPen, m_Points);
		}

		#endregion
	}

	/// <summary>
	/// Summary description for PaintPolyline.
	/// </summary>
	internal class PaintPolyline : IPaintShape
	{
		private Point[] m_Points;

		public PaintPolyline(BinaryReader dataReader)
		{
			Int16 nPoints = dataReader.ReadInt16();
			m_Points = new Point[nPoints];
			for(int n=0; n<nPoints; n++)
			{
				m_Points[n] = new Point(dataReader.ReadInt32(),dataReader.ReadInt32());
			}
		}

		public PaintPolyline(Point[] Points)
		{
			m_Points = Points;
		}

		#region IPaintShape Members

		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			g.DrawLines(DrawPen, m_Points);
		}

		#endregion
	}

	/// <summary>
	/// Summary description for PaintCircle.
	/// </summary>
	internal class PaintCircle : IPaintShape
	{
		private Rectangle m_BoundingRect;
		private TreatmentFillType m_FillType;

		/// <summary>
		/// Reads two corners as 32-bit X,Y pairs; for example (10,20) and (50,70) give a 40 by 50
		/// bounding box.
		/// </summary>
		public PaintCircle(BinaryReader dataReader, TreatmentFillType FillType)
		{
			m_FillType = FillType;
			Point UpperLeft = new Point(dataReader.ReadInt32(),dataReader.ReadInt32());
			Point LowerRight = new Point(dataReader.ReadInt32(),dataReader.ReadInt32());
			m_BoundingRect = new Rectangle(UpperLeft.X,UpperLeft.Y,LowerRight.X-UpperLeft.X,LowerRight.Y-UpperLeft.Y);
		}

		#region IPaintShape Members

		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			if(m_FillType != TreatmentFillType.None)
				g.FillEllipse(DrawBrush, m_BoundingRect);
			if(m_FillType != 0 && m_FillType != TreatmentFillType.SolidTranslucent)
				g.DrawEllipse(DrawPen, m_BoundingRect);
		}

		#endregion
	}

	/// <summary>
	/// Summary description for PaintColor.
	/// </summary>
	internal class PaintColor : IPaintShape
	{
		private Color m_Color;

		public PaintColor(BinaryReader dataReader)
		{
			// Reads red, green and blue bytes in that order; the colour is fully opaque.
			m_Color = Color.FromArgb((int)dataReader.ReadByte(), (int)dataReader.ReadByte(), (int)dataReader.ReadByte());
		}

		public PaintColor(Color NewColor)
		{
			m_Color = NewColor;
		}

		public Color NewColor
		{
			get{return m_Color;}
			set{m_Color = value;}
		}

		#region IPaintShape Members

		/// <summary>
		/// Drawing is left empty because ToothTreatment swaps its pen and brush when it meets this
		/// command.
		/// </summary>
		public void Draw(Graphics g, Pen DrawPen, Brush DrawBrush)
		{
			//color command is handled 1 level up.
		}

		#endregion
	}

	/// <summary>
	/// Summary description for ToothTreatment.
	/// </summary>
	internal class ToothTreatment : ITreatment
	{
		private TreatmentFillType m_FillType;
		private TreatmentPenType m_PenType;
		private Pen m_CurrentPen;
		private Brush m_CurrentBrush;
		private TreatmentDrawingTools m_DrawingTools;
		Rallato.PORep.EPaintType m_TreatmentType;

		public ToothTreatment(TreatmentFillType FillType, TreatmentPenType PenType, TreatmentDrawingTools DrawTools, Paint2dRecord PaintData, Rallato.PORep.EPaintType TreatmentType)
		{
			m_PaintShapes = new ArrayList();
			m_FillType = FillType;
			m_PenType = PenType;
			m_DrawingTools = DrawTools;
			m_TreatmentType = TreatmentType;
			byte CmdType;

			// Only the first DataSize bytes of Data are read, so any padding beyond that count is
			// ignored.
			MemoryStream dataMemoryStream = new MemoryStream(PaintData.Data,0,(int)PaintData.DataSize,false,false);
			BinaryReader dataReader = new BinaryReader(dataMemoryStream);

			// CmdCount, not the stream length, decides how many commands are read; each command
			// starts with a one-byte type code.
			for(int n=0; n<PaintData.CmdCount; n++)
			{
				CmdType = dataReader.ReadByte();
				// An unknown command type is skipped without reading its operands, so the reader
				// falls out of step with every command after it.
				switch((PaintCommandType)CmdType)
				{
					case PaintCommandType.Polygon:
						m_PaintShapes.Add(new PaintPolygon(dataReader,m_FillType));
						break;
					case PaintCommandType.PolyLine:
						m_PaintShapes.Add(new PaintPolyline(dataReader));
						break;
					case PaintCommandType.Circle:
						m_PaintShapes.Add(new PaintCircle(dataReader,m_FillType));
						break;
					case PaintCommandType.Color:
						m_PaintShapes.Add(new PaintColor(dataReader));
						break;

				}
			}
		}

		private ArrayList m_PaintShapes;

		#region ITreatment Members

		public void Draw(Graphics WinGraphics)
		{
			bool bNewColor = false;
			// The starting pen and brush belong to the shared drawing tools and must not be
			// disposed here; bNewColor tracks whether the current pair is one this method created.
			m_CurrentPen = m_DrawingTools.GetPen(m_PenType);
			m_CurrentBrush = m_DrawingTools.GetBrush(m_FillType);
			foreach(IPaintShape thisShape in m_PaintShapes)
			{
				if(thisShape is PaintColor)
				{
					if(bNewColor)
					{
						// Only the pen and brush made by an earlier colour command are released,
						// never the shared ones.
						m_CurrentPen.Dispose();
						m_CurrentBrush.Dispose();
					}
					m_CurrentPen = new Pen((thisShape as PaintColor).NewColor);
					m_CurrentBrush = new SolidBrush((thisShape as PaintColor).NewColor);
					bNewColor = true;
				}
				else
				{
					// Shapes use whatever colour was last set, so the order of commands in the
					// stored data matters.
					thisShape.Draw(WinGraphics, m_CurrentPen, m_CurrentBrush);
				}
			}
			// Releases the last pen and brush created by a colour command once drawing ends.
			if(bNewColor)
			{
				m_CurrentPen.Dispose();
				m_CurrentBrush.Dispose();
			}
		}

		#endregion

		#region ITreatment Members


		public Rallato.PORep.EPaintType PaintType
		{
			get
			{
				return m_TreatmentType;
			}
		}

		#endregion
	}

	/// <summary>
	/// Summary description for BridgeLinesTreatment.
	/// </summary>
	internal class BridgeLinesTreatment : ITreatment
	{
		private TreatmentPenType m_PenType;
		private BridgeLinesType m_LinesType;
		private TreatmentDrawingTools m_DrawingTools;

		public BridgeLinesTreatment(TreatmentPenType PenType, TreatmentDrawingTools DrawTools, BridgeLinesType LinesType)
		{
			m_PenType = PenType;
			m_DrawingTools = DrawTools;
			m_LinesType = LinesType;
		}

		#region ITreatment Members

		public void Draw(Graphics WinGraphics)
		{
			// Four horizontal lines 10 units apart, from y 140 to 170, run 36 units to the left of
			// the tooth origin for the mesial side.
			if(m_LinesType == BridgeLinesType.Mesial || m_LinesType == BridgeLinesType.Both)
			{
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 140, -36, 140);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 150, -36, 150);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 160, -36, 160);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 170, -36, 170);
			}

			if(m_LinesType == BridgeLinesType.Distal || m_LinesType == BridgeLinesType.Both)
			{
				// The distal lines mirror the mesial ones, running 36 units to the right.
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 140, 36, 140);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 150, 36, 150);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 160, 36, 160);
				WinGraphics.DrawLine(m_DrawingTools.GetPen(m_PenType), 0, 170, 36, 170);
			}
		}

		#endregion
	}
	
	/// <summary>
	/// Summary description for LetterTreatment.
	/// </summary>
	internal class LetterTreatment : ITreatment
	{
		private char m_TreatmentChar;
		private TreatmentDrawingTools m_DrawingTools;
		private Point[] m_BoundingPoints = new Point[2];

		public LetterTreatment(TreatmentDrawingTools DrawTools, char c, Point UpperLeft, Point LowerRight)
		{
			m_DrawingTools = DrawTools;
			m_BoundingPoints[0] = UpperLeft;
			m_BoundingPoints[1] = LowerRight;
			m_TreatmentChar = c;
		}

		#region ITreatment Members

		public void Draw(Graphics WinGraphics)
		{
			//We need to draw the text with a font size so that the text fills the rectangle that is provided.
			//We know the font size in terms of the rectangle of the tooth so we need to do some transform magic
			//to determine the box in terms of the window.  But the rotation still needs to be applied in case
			//the tooth has been rotated by the user.				

			float ScaleFactor;
			GraphicsState State;				//used to save the state of the graphics device temporarily while setting up the text.
			// The graphics state is saved so that clearing the transform below can be undone at
			// the end.
			State = WinGraphics.Save();

			//find the current rectangle in transformed space.
			Point[] BoundingPoints = new Point[2];
			BoundingPoints[0] = new Point(m_BoundingPoints[0].X, m_BoundingPoints[0].Y);
			BoundingPoints[1] = new Point(m_BoundingPoints[1].X, m_BoundingPoints[1].Y);
			// Transform returns a copy of the matrix, so this maps the corners into window space
			// without changing the graphics object.
			WinGraphics.Transform.TransformPoints(BoundingPoints);
			// Min and Abs keep width and height positive when rotation or flipping swaps the
			// corners.
			Rectangle CurrentBoundingRect = new Rectangle(Math.Min(BoundingPoints[0].X,BoundingPoints[1].X), Math.Min(BoundingPoints[0].Y,BoundingPoints[1].Y), Math.Abs(BoundingPoints[1].X - BoundingPoints[0].X), Math.Abs(BoundingPoints[1].Y - BoundingPoints[0].Y));

			//Remove the scaling and rotation that has been applied to the window graphics.
			WinGraphics.Transform = new Matrix();

			//Set up the nominal font
			Font ScalingFont = new Font("Arial", 15, FontStyle.Bold);
			StringFormat MyFormat = new StringFormat();
			MyFormat.Alignment = StringAlignment.Center;
			MyFormat.LineAlignment = StringAlignment.Center;

			//Resize the font to fill the bounding rect
			SizeF TestSize = WinGraphics.MeasureString(m_TreatmentChar.ToString(), ScalingFont);
			// The font size grows in proportion to the box height; for example, a 60-pixel box
			// where a 15-point glyph measures 20 pixels gives 45 points.
			ScaleFactor = 15 * CurrentBoundingRect.Height/TestSize.Height;
			// Keeps the size at least one point so a very small or collapsed box still yields a
			// usable font.
			if(ScaleFactor < 1)
				ScaleFactor = 1;
			ScalingFont.Dispose();
			ScalingFont = new Font("Arial", ScaleFactor, FontStyle.Bold);
			
			//Draw the string
			WinGraphics.DrawString(m_TreatmentChar.ToString(), ScalingFont, m_DrawingTools.GetBrush(TreatmentFillType.Solid),CurrentBoundingRect,MyFormat);
			ScalingFont.Dispose();
			// Brings back the tooth transform that was cleared for text drawing.
			WinGraphics.Restore(State);	//we applied transformations to the window above restore them
		}

		#endregion
	}

	/// <summary>
	/// Summary description for SealantTreatment.
	/// </summary>
	internal class SealantTreatment : LetterTreatment
	{
		/// <summary>
		/// The box runs from (-20,65) to (20,115) in tooth coordinates, 40 wide and 50 high.
		/// </summary>
		public SealantTreatment(TreatmentDrawingTools DrawTools):base(DrawTools, 'S', new Point(-20,65), new Point(20, 115))
		{
		}

	}

	/// <summary>
	/// Summary description for WatchTreatment.
	/// </summary>
	internal class WatchTreatment : LetterTreatment
	{
		/// <summary>
		/// The box runs from (-20,280) to (20,320) in tooth coordinates, 40 by 40.
		/// </summary>
		public WatchTreatment(TreatmentDrawingTools DrawTools):base(DrawTools, 'W', new Point(-20,280), new Point(20, 320))
		{
		}

	}

	/// <summary>
	/// Summary description for UneruptedTreatment.
	/// </summary>
	internal class UneruptedTreatment : LetterTreatment
	{
		public UneruptedTreatment(TreatmentDrawingTools DrawTools):base(DrawTools, 'U', new Point(-20,65), new Point(20, 115))
		{
		}

	}
}
