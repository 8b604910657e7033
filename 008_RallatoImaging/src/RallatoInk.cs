using System.Drawing;
using Microsoft.Ink;

namespace Rallato.Imaging
{
	/// <summary>
	/// Represents a Microsoft Ink object on the Tablet PC
	/// </summary>
	public class RallatoInk
	{
		/// <summary>
		/// These constants are the reference width and height of the ink coordinate space when
		/// drawing for a chart.
		/// </summary>
		private const float CHART_INKOVERLAY_SCALINGFACTOR_WIDTH = 244;
		private const float CHART_INKOVERLAY_SCALINGFACTOR_HEIGHT = 368;
		private System.Drawing.Image	m_image;
		private Microsoft.Ink.Ink		m_ink;

		public RallatoInk(Microsoft.Ink.Ink ink, System.Drawing.Image image)
		{
			m_image = image;
			m_ink = ink;
		}
		/// <summary>
		/// Draws the ink object on the image 
		/// </summary>
		public System.Drawing.Image GetOverlaidImage(bool forChart)
		{
			if (m_image == null || m_ink == null)
				return null;

			// The strokes are drawn onto a clone, so the stored image is never modified.
			System.Drawing.Image org_Img = (System.Drawing.Image)(m_image.Clone());
			int w = org_Img.Size.Width;
			int h = org_Img.Size.Height;

			Graphics g = Graphics.FromImage(org_Img);

			Microsoft.Ink.Renderer renderer = new Microsoft.Ink.Renderer();

			//if forChart is true, then we need to scale the ink data
			//as the Tablet PC screen is different than the chart screen
			if (forChart)
			{
				// Example: for a 488x736 image, the scale is 2x2 for both axes.
				float	scalePWidth		= w/CHART_INKOVERLAY_SCALINGFACTOR_WIDTH,
						scalePHeight	= h/CHART_INKOVERLAY_SCALINGFACTOR_HEIGHT;
				renderer.Scale(scalePWidth, scalePHeight);
			}
			renderer.Draw(g, m_ink.Strokes);

			g.Dispose();

			return org_Img;
		}
		public byte[] GetOverlayImageBytes(bool forChart)
		{
			if (m_image == null || m_ink == null)
				return null;

			byte[] outBytes = null;

			System.Drawing.Image img = GetOverlaidImage(forChart);

			//now read the image into memory
			outBytes = new byte[img.Width * img.Height];

			System.Drawing.ImageConverter c = new System.Drawing.ImageConverter();
			// ImageConverter serialises the overlaid image to encoded file bytes, not to raw
			// pixels.
			outBytes = (byte[]) c.ConvertTo(img, outBytes.GetType());

			return outBytes;
		}
	}
}
