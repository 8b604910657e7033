using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using Pelnero.Stubs.Printer;

namespace Rallato.crPrint
{
	/// <summary>
	/// Prints image pages, one image a page (letter size at 100 dpi), with an optional footer of the date, a
	/// labelled field and the page number.
	/// </summary>
	public class ImagePrint
	{
		private const int PageWidth = 850, PageHeight = 1100, Margin = 50, FooterHeight = 30;
		private readonly string m_date, m_field2Label, m_field2Value, m_printerName;
		private readonly bool m_includeFooters;

		public ImagePrint(string date, string field2Label, string field2Value, bool includeFooters, string printerName)
		{
			m_date = date;
			m_field2Label = field2Label;
			m_field2Value = field2Value;
			m_includeFooters = includeFooters;
			m_printerName = printerName;
		}

		/// <summary>
		/// shrinkOnly: images larger than the page are shrunk to fit and smaller ones keep their size; otherwise
		/// each is enlarged to fill the page. removeWhitespace: white borders are cut off first.
		/// </summary>
		public void SendImagesToPrinter(List<string> files, bool shrinkOnly, bool removeWhitespace)
		{
			for (int i = 0; i < files.Count; i++)
			{
				using (Bitmap image = new Bitmap(files[i]))
				using (Bitmap page = new Bitmap(PageWidth, PageHeight))
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Color.White);
					Rectangle source = removeWhitespace ? ContentBounds(image) : new Rectangle(0, 0, image.Width, image.Height);
					Rectangle area = new Rectangle(Margin, Margin, PageWidth - 2 * Margin, PageHeight - 2 * Margin - (m_includeFooters ? FooterHeight : 0));
					float scale = Math.Min((float)area.Width / source.Width, (float)area.Height / source.Height);
					if (shrinkOnly && scale > 1)
						scale = 1;
					g.InterpolationMode = InterpolationMode.HighQualityBicubic;
					g.DrawImage(image, new RectangleF(area.X, area.Y, source.Width * scale, source.Height * scale), source, GraphicsUnit.Pixel);
					if (m_includeFooters)
						DrawFooter(g, i + 1, files.Count);
					PrintedPages.Print(m_printerName, files[i], page);
				}
			}
		}

		private void DrawFooter(Graphics g, int pageNumber, int pageCount)
		{
			using (Font font = new Font(FontFamily.GenericSansSerif, 9))
			{
				RectangleF line = new RectangleF(Margin, PageHeight - Margin - FooterHeight + 10, PageWidth - 2 * Margin, FooterHeight - 10);
				g.DrawString(m_date, font, Brushes.Black, line, new StringFormat { Alignment = StringAlignment.Near });
				g.DrawString(m_field2Label + " " + m_field2Value, font, Brushes.Black, line, new StringFormat { Alignment = StringAlignment.Center });
				g.DrawString("Page " + pageNumber + " of " + pageCount, font, Brushes.Black, line, new StringFormat { Alignment = StringAlignment.Far });
			}
		}

		/// <summary>The smallest rectangle holding every pixel that is not white.</summary>
		private static Rectangle ContentBounds(Bitmap image)
		{
			int left = image.Width, top = image.Height, right = -1, bottom = -1;
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
				{
					Color c = image.GetPixel(x, y);
					if (c.A > 0 && (c.R < 250 || c.G < 250 || c.B < 250))
					{
						left = Math.Min(left, x);
						top = Math.Min(top, y);
						right = Math.Max(right, x);
						bottom = Math.Max(bottom, y);
					}
				}
			return right < 0 ? new Rectangle(0, 0, image.Width, image.Height) : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
		}
	}
}
