// Stand-in for Microsoft.Ink.Renderer (Tablet PC SDK): draws strokes onto a Graphics.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Microsoft.Ink
{
	public class Renderer
	{
		private readonly Matrix m_view = new Matrix();

		public void Scale(float scaleX, float scaleY)
		{
			m_view.Scale(scaleX, scaleY, MatrixOrder.Append);
		}

		public void SetViewTransform(Matrix viewTransform)
		{
			m_view.Reset();
			m_view.Multiply(viewTransform);
		}

		/// <summary>Points on the control as ink-space points, through the inverse of the view.</summary>
		internal Point[] ToInkSpace(Point[] points)
		{
			Matrix inverse = m_view.Clone();
			if (inverse.IsInvertible)
				inverse.Invert();
			inverse.TransformPoints(points);
			return points;
		}

		public void Draw(Graphics g, Strokes strokes)
		{
			GraphicsState state = g.Save();
			g.MultiplyTransform(m_view);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (Pen pen = new Pen(Color.Black, 2))
			{
				foreach (Stroke stroke in strokes)
				{
					if (stroke.Points.Length == 1)
						g.FillRectangle(Brushes.Black, stroke.Points[0].X, stroke.Points[0].Y, 1, 1);
					else if (stroke.Points.Length > 1)
						g.DrawLines(pen, stroke.Points);
				}
			}
			g.Restore(state);
		}
	}
}
