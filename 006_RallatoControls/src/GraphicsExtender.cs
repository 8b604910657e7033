/*
 * Draws and fills rounded rectangles on the Graphics given at construction. Both public methods
 * build the outline with RoundRectangle, then stroke or fill it and dispose of the path. Each
 * corner is a quarter arc whose diameter is twice the radius, capped at the shorter side, and a
 * zero or negative diameter gives a plain rectangle.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Rallato.Controls
{
	/// <summary>Draws and fills rectangles with rounded corners on a Graphics.</summary>
	public class GraphicsExtender
	{
		private readonly Graphics m_graphics;

		public GraphicsExtender(Graphics graphics)
		{
			m_graphics = graphics;
		}

		private static GraphicsPath RoundRectangle(float x, float y, float width, float height, float radius)
		{
			GraphicsPath path = new GraphicsPath();
			// Example: width 10, height 40 and radius 8 give a diameter of min(16, 10) = 10, so
			// the two short ends become half circles.
			float diameter = System.Math.Min(radius * 2, System.Math.Min(width, height));
			if (diameter <= 0)
			{
				path.AddRectangle(new RectangleF(x, y, width, height));
				return path;
			}
			path.AddArc(x, y, diameter, diameter, 180, 90);
			path.AddArc(x + width - diameter, y, diameter, diameter, 270, 90);
			path.AddArc(x + width - diameter, y + height - diameter, diameter, diameter, 0, 90);
			path.AddArc(x, y + height - diameter, diameter, diameter, 90, 90);
			path.CloseFigure();
			return path;
		}

		public void DrawRoundRectangle(Pen pen, float x, float y, float width, float height, float radius)
		{
			using (GraphicsPath path = RoundRectangle(x, y, width, height, radius))
				m_graphics.DrawPath(pen, path);
		}

		public void FillRoundRectangle(Brush brush, float x, float y, float width, float height, float radius)
		{
			using (GraphicsPath path = RoundRectangle(x, y, width, height, radius))
				m_graphics.FillPath(brush, path);
		}
	}
}
