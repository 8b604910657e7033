/*
 * Converts opacity, hue, saturation and brightness into a System.Drawing.Color. It first derives
 * the largest and smallest channel values, then the middle one from where the hue falls inside its
 * 60-degree sextant, and finally orders the three channels by sextant.
 */
namespace Rallato.Perio.Preferences
{
	using System;
	using System.Drawing;
	
	public class ColorConverter
	{
		public ColorConverter()
		{
		}

		/// <summary>
		/// Returns a System.Drawing.Color given HSB values.
		/// </summary>
		/// <param name="a">Opacity (0-255)</param>
		/// <param name="h">Hue (0-360)</param>
		/// <param name="s">Saturation (0-1) Also known as the Chroma.</param>
		/// <param name="b">Brightness (0-1) Also known as the Value.</param>
		/// <remarks>
		/// The algorithm for conversion is based on 
		/// http://msdn.microsoft.com/workshop/browser/mshtml/reference/properties/hue.asp
		/// </remarks>
		/// <returns></returns>
		public static Color ColorFromAhsb(int a, float h, float s, float b)
		{
			// All four ranges are inclusive, so h = 360 and s = 1 are both accepted.
			if (0 > a || 255 < a) {
				throw new ArgumentOutOfRangeException("a", a, "InvalidAlpha");
			}
			if (0f > h || 360f < h) {
				throw new ArgumentOutOfRangeException("h", h, "InvalidHue");
			}
			if (0f > s || 1f < s) {
				throw new ArgumentOutOfRangeException("s", s, "InvalidSaturation");
			}
			if (0f > b || 1f < b) {
				throw new ArgumentOutOfRangeException("b", b, "InvalidBrightness");
			}

			// Zero saturation gives a grey. For example, b = 0.5 gives 0.5 × 255 = 127.5, which
			// Convert.ToInt32 rounds to 128 on every channel.
			if (0f == s) 
			{
				return Color.FromArgb(a, Convert.ToInt32(b*255), Convert.ToInt32(b*255), Convert.ToInt32(b*255));
			}

			float fMax, fMid, fMin;
			int iSextant, iMax, iMid, iMin;

			// Example: b = 0.5 and s = 1 take the else branch, which gives fMax = 1 and fMin = 0.
			if (0.5 < b) 
			{
				fMax = b - (b*s) + s;
				fMin = b + (b*s) - s;
			}
			else 
			{
				fMax = b + (b*s);
				fMin = b - (b*s);
			}

			iSextant = (int)Math.Floor(h/60f);
			if (300f <= h) 
			{
				h -= 360f;
			}
			h /= 60f;
			// This shifts h to an offset within its sextant. For h = 120: the sextant is 2, h
			// becomes 2 − 2 × floor(3/2) = 0, and because the sextant is even, fMid = fMin. With b
			// = 0.5 and s = 1, case 2 then returns (0, 255, 0).
			h -= 2f * (float)Math.Floor(((iSextant+1f)%6f)/2f);
			if (0 == iSextant % 2) 
			{
				fMid = h * (fMax - fMin) + fMin;
			}
			else 
			{
				fMid = fMin - (h * (fMax - fMin));
			}

			iMax = Convert.ToInt32(fMax*255);
			iMid = Convert.ToInt32(fMid*255);
			iMin = Convert.ToInt32(fMin*255);

			// The default case covers sextant 0, and also sextant 6, which only h = 360 produces.
			switch (iSextant) 
			{
				case 1:
					return Color.FromArgb(a, iMid, iMax, iMin);
				case 2:
					return Color.FromArgb(a, iMin, iMax, iMid);
				case 3:
					return Color.FromArgb(a, iMin, iMid, iMax);
				case 4:
					return Color.FromArgb(a, iMid, iMin, iMax);
				case 5:
					return Color.FromArgb(a, iMax, iMin, iMid);
				default:
					return Color.FromArgb(a, iMax, iMid, iMin);
			}
		}
	}
}
