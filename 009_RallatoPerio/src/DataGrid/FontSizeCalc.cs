using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Perio.DataGrid
{
	/// <summary>
	/// Text-fitting helpers. All measuring goes through a Graphics created from a private Label.
	/// </summary>
	public class FontSizeCalc
    {
		private System.Windows.Forms.Label label1;

		public FontSizeCalc()
		{
			label1 = new System.Windows.Forms.Label();
		}

		/// <summary>
		/// This Function will let you know if certain string will fit into rectangle if orgFont is used.
		/// The Function finds out the proper sized font and compares the size to the rectangles size
		/// </summary>
		/// <param name="orgFont">
		/// Font used to write string</param>
		/// <param name="str">
		/// String to be written into rectangle
		/// </param>
		/// <param name="rect">
		/// Rectangle that has to fit string
		/// </param>
		/// <returns></returns>
		public bool WillStringFitInRectangle(Font orgFont, string str, Rectangle rect)
		{
			//  First get a rectangle that would fit the string and the orgFont.
			Rectangle fontRect = GetRectangleThatFitsFont(orgFont, str);
			//  Decide if the Width and Height of the fontRectangle are smaller or equal.
			//  to the rectangles width and Height
			if (fontRect.Height <= rect.Height && fontRect.Width <= rect.Width)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the proper sized rectangle that would perfrectly fits a string and a font
		/// </summary> 
		/// <param name="orgFont">
		/// Font used to write string
		/// </param>
		/// <param name="str">
		/// String to write with the specified font
		/// </param>
		/// <returns></returns>
		public Rectangle GetRectangleThatFitsFont(Font orgFont, string str)
		{
			using (Graphics graphics = label1.CreateGraphics())
			{
			// Adding .9999999 before truncating rounds the size up to whole pixels: 12.3 becomes
			// 13, an exact 12.0 stays 12.
			return new Rectangle(0, 0, (int)(graphics.MeasureString(str, orgFont).Width + .9999999), (int)(graphics.MeasureString(str, orgFont).Height + .9999999));
			}
			
		}

		/// <summary>
		/// Finds out the Maximum Size of a string given a font and a rectangle that want to perfectly fits the string
		/// </summary>
		/// <param name="orgFont">
		/// Font to use to write string
		/// </param>
		/// <param name="str">
		/// String to fit into the rectangle
		/// </param>
		/// <param name="rect">
		/// Rectangle that want to perfectly contain the string
		/// </param>
		/// <returns></returns>
		public float GetFontThatFitsRect(Font orgFont, string str, Rectangle rect)
		{
			// This Function loops through font sizes for a string. If it finds a font size that is LARGER than what will fit in the rectangle it will
			// return the largest font size that fits in the rectangle.
			
			int startingFontSize = (int)orgFont.Size;  
			// Only whole point sizes are tried: the start is truncated, so 9.75 starts at 9, and
			// growth stops at 50.
			int maxFontPossible = 50;  // Should not exceed 72
			int minFontAllowed =   0;
			float fontWillFit = 0;
			//  Here is where it tries a font to see if the rectangle is big enough
			//  lf it is, try a larger font, if not try a smaller font
			try
			{
				Font fontTTest = new Font(orgFont.Name, orgFont.Size, orgFont.Style);
				using (Graphics graphics = label1.CreateGraphics())
				{
				bool startingFontFits = false;
				// Fitting means strictly smaller in both directions; an exact match counts as not
				// fitting.
				if (rect.Width - graphics.MeasureString(str, fontTTest).Width > 0 )
				{
					if (rect.Height - graphics.MeasureString(str, fontTTest).Height > 0 )
					{
						startingFontFits = true;
						fontWillFit = startingFontSize; // We have to make sure the starting font fits
						// Grows one point at a time and keeps the last size that fit. Example:
						// start 10, 14 too big, gives 13. If 50 still fits, 50 is returned.
						for (int i = (startingFontSize + 1); i <= maxFontPossible; ++i)
						{
							fontTTest = new Font(orgFont.Name, i, orgFont.Style);
							if (!((rect.Width - graphics.MeasureString(str, fontTTest).Width > 0) && (rect.Height - graphics.MeasureString(str, fontTTest).Height > 0)))
							{
								fontWillFit = i - 1;
								break;
							}
							else
							{
								fontWillFit = i;
							}
						}
					}
				}
				if (!startingFontFits)
				{
					// Shrinks from one point below the start and stops at the first size that
					// fits. If none down to 1 fits, the result stays 0.
					for (int i = (startingFontSize - 1); i > minFontAllowed; --i)
					{
						fontTTest = new Font(orgFont.Name, i, orgFont.Style);
						if ((rect.Width - graphics.MeasureString(str, fontTTest).Width) > 0)
						{
							if ((rect.Height - graphics.MeasureString(str, fontTTest).Height) > 0)
							{
								fontWillFit = i;
								break;
							}
						}
					}
				}
				}
				// The result is never below 1, even when no size fits.
				if (fontWillFit < 1) fontWillFit = 1;
			}
            catch (Exception)
            {
				// Any exception while building fonts or measuring yields 8 instead of propagating.
				fontWillFit = 8; // If there is an exception we should return a reasonable default
            }
            return fontWillFit;
		}

		/// <summary>
		/// Finds out the Maximum Size of a string given a font and a rectangle that want to perfectly fits the string
		/// </summary>
		/// <param name="orgFont">
		/// Font to use to write string
		/// </param>
		/// <param name="str">
		/// String to fit into the rectangle
		/// </param>
		/// <param name="width">
		/// width of the rectangle that want to perfectly contain the string
		/// </param>
        /// <param name="height">
		/// height of the rectangle that wants to perfectly contain the string
        /// </param>
		/// <returns></returns>
		public float GetFontThatFitsRect(Font orgFont, string str, float width, float height)
		{
			// Delegates to the RectangleF overload, so fractional width and height are kept.
			RectangleF rectF = new RectangleF(0, 0, width, height);
			return GetFontThatFitsRect(orgFont, str, rectF);
		}	
	

		/// <summary>
		/// Finds out the Maximum Size of a string given a font and a rectangle that want to perfectly fits the string
		/// </summary>
		/// <param name="orgFont">
		/// Font to use to write string
		/// </param>
		/// <param name="str">
		/// String to fit into the rectangle
		/// </param>
		/// <param name="rectF">
		/// RectangleF that want to perfectly contain the string
		/// </param>
		/// <returns></returns>
		public float GetFontThatFitsRect(Font orgFont, string str, RectangleF rectF)
		{
			// This Function loops through font sizes for a string. If it finds a font size that is LARGER than what will fit in the rectangle it will
			// return the largest font size that fits in the rectangle.
			
			int startingFontSize = (int)orgFont.Size;  
			// Same search as the Rectangle overload, checked against float bounds.
			int maxFontPossible = 50;  // Should not exceed 72
			int minFontAllowed =   0;
			float fontWillFit = 0;
			//  Here is where it tries a font to see if the rectangle is big enough
			//  lf it is, try a larger font, if not try a smaller font
			try
			{
				Font fontTTest = new Font(orgFont.Name, orgFont.Size, orgFont.Style);
				using (Graphics graphics = label1.CreateGraphics())
				{
				bool startingFontFits = false;
				if (rectF.Width - graphics.MeasureString(str, fontTTest).Width > 0 )
				{
					if (rectF.Height - graphics.MeasureString(str, fontTTest).Height > 0 )
					{
						startingFontFits = true;
						fontWillFit = startingFontSize; // We have to make sure the starting font fits
						for (int i = (startingFontSize + 1); i <= maxFontPossible; ++i)
						{
							fontTTest = new Font(orgFont.Name, i, orgFont.Style);
							if (!((rectF.Width - graphics.MeasureString(str, fontTTest).Width > 0) && (rectF.Height - graphics.MeasureString(str, fontTTest).Height > 0)))
							{
								fontWillFit = i - 1;
								break;
							}
							else
							{
								fontWillFit = i;
							}
						}
					}
				}
				if (!startingFontFits)
				{
					for (int i = (startingFontSize - 1); i > minFontAllowed; --i)
					{
						fontTTest = new Font(orgFont.Name, i, orgFont.Style);
						if ((rectF.Width - graphics.MeasureString(str, fontTTest).Width) > 0)
						{
							if ((rectF.Height - graphics.MeasureString(str, fontTTest).Height) > 0)
							{
								fontWillFit = i;
								break;
							}
						}
					}
				}
				}
				if (fontWillFit < 1) fontWillFit = 1;
			}
            catch (Exception)
            {
				fontWillFit = 8; // If there is an exception we should return a reasonable default
            }
            return fontWillFit;
		}

	
    }
	
	
}
