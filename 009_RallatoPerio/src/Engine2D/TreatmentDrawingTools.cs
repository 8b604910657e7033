/*
 * Holds one set of GDI+ brushes and pens, all in one drawing color, in arrays indexed by the int
 * value of TreatmentFillType and TreatmentPenType. The constructor fills both arrays. GetBrush and
 * GetPen then hand out these shared objects, which remain owned by this class until Dispose
 * releases every one.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Rallato.Perio.Common;

namespace Rallato.Perio.Engine2D
{
	/// <summary>
	/// Summary description for TreatmentDrawingTools.
	/// </summary>
	public class TreatmentDrawingTools : IDisposable
	{
		/// <summary>
		/// One slot per fill type. Each fill type that CreateBrushes stores must cast to an index
		/// from 0 to 4. None gets no slot because GetBrush answers it before indexing.
		/// </summary>
		private Brush[] m_Brushes = new Brush[5];
		private Pen[] m_Pens = new Pen[2];

		public TreatmentDrawingTools(Color DrawColor)
		{
			CreateBrushes(DrawColor);
			CreatePens(DrawColor);
		}

		private void CreateBrushes(Color DrawColor)
		{
			//Create te different brushes.  
			m_Brushes[(int)TreatmentFillType.Hatched] = new HatchBrush(HatchStyle.BackwardDiagonal, DrawColor, Color.White);
			m_Brushes[(int)TreatmentFillType.Dotted] = new HatchBrush(HatchStyle.DottedDiamond, DrawColor, Color.White);
			m_Brushes[(int)TreatmentFillType.Solid] = new SolidBrush(DrawColor);
			m_Brushes[(int)TreatmentFillType.Erase] = new SolidBrush(Color.White);
			// An alpha of 50 out of 255 leaves the fill mostly transparent over whatever was drawn
			// beneath it.
			m_Brushes[(int)TreatmentFillType.SolidTranslucent] = new SolidBrush(Color.FromArgb(50, DrawColor));
		}

		private void CreatePens(Color DrawColor)
		{
			//Create the pens.
			m_Pens[(int)TreatmentPenType.Thick] = new Pen(DrawColor, 3);
			// Inset alignment draws the 3-pixel stroke inside the shape's outline instead of
			// centring it on the edge.
			m_Pens[(int)TreatmentPenType.Thick].Alignment = PenAlignment.Inset;
			m_Pens[(int)TreatmentPenType.Thin] = new Pen(DrawColor, 1);
			m_Pens[(int)TreatmentPenType.Thin].Alignment = PenAlignment.Inset;
		}

		public void ChangeColor(Color newColor)
		{
			CreateBrushes(newColor);
			CreatePens(newColor);
		}

		public Brush GetBrush(TreatmentFillType BrushType)
		{
			// None has no brush, so callers receive null and must skip any fill.
			if(BrushType == TreatmentFillType.None)
				return null;

			return m_Brushes[(int)BrushType];
		}

		public Pen GetPen(TreatmentPenType PenType)
		{
			return m_Pens[(int)PenType];
		}

		private void DestroyBrushes()
		{
			for(int n=0; n<m_Brushes.Length; n++)
			{
				m_Brushes[n].Dispose();
				m_Brushes[n] = null;
			}
		}
		
		private void DestroyPens()
		{
			for(int n=0; n<m_Pens.Length; n++)
			{
				m_Pens[n].Dispose();
				m_Pens[n] = null;
			}
		}

        #region IDisposable Members

        /// <summary>
        /// After this call every slot is null, so GetBrush and GetPen must not be used again.
        /// </summary>
        public void Dispose()
        {
            DestroyBrushes();
            DestroyPens();
        }

        #endregion
    }
}
