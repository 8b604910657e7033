/*
 * Supplies the grid's drawing colors from a data-entry preferences object. That object starts as a
 * default set and can be replaced through the Preferences setter or InjectVisualPreferences. A
 * static helper also builds a Color from alpha, hue, saturation and brightness.
 */
using System;
using System.Drawing;
using Rallato.Perio.Common;
using Rallato.Perio.Preferences;

namespace Rallato.Perio.DataGrid
{
	/// <summary>
	/// PerioGridColors
	/// </summary>
	public class PerioGridColors : IPerioGridColors
	{
		IDataEntryPreferences preferences;

		/// <summary>
		/// Starts with defaults so every color getter works before any preferences are injected.
		/// </summary>
		public PerioGridColors()
		{
			this.preferences = new DefaultDataEntryPreferences();
		}		

		public IDataEntryPreferences Preferences
		{
			get
			{
				return preferences;
			}
			set
			{
				preferences = value;
			}
		}

		/// <summary>
		/// Unlike the Preferences setter, this refuses null with an exception.
		/// </summary>
		public void InjectVisualPreferences(IDataEntryPreferences prefs)
		{
			if( null == prefs )
			{
				throw new Exception(
						"must not inject null preferences.");
			}
			this.Preferences = prefs;
		}

		/// <summary>
        /// ColorFromAhsb
		/// </summary>
		public static Color ColorFromAhsb( int a, float h, float s, float b )
		{
			// Alpha must be 0-255, hue 0-360, and saturation and brightness 0-1; anything outside
			// throws ArgumentOutOfRangeException before any conversion.
			if( 0 > a || 255 < a )
			{
				throw new ArgumentOutOfRangeException("a", a, "InvalidAlpha");
			}

			if( 0.0 > h || 360.0 < h )
			{
				throw new ArgumentOutOfRangeException("h", h, "InvalidHue");
			}

			if( 0.0 > s || 1.0 < s )
			{
				throw new ArgumentOutOfRangeException("s", s, "InvalidSaturation");
			}

			if( 0.0 > b || 1.0 < b )
			{
				throw new ArgumentOutOfRangeException("b", b, "InvalidBrightness");
			}

			// Zero saturation gives a gray whose three channels all equal brightness scaled to
			// 255, e.g. b=0.5 gives 128.
			if( 0.0 == s )
			{
				return Color.FromArgb(a, 
					Convert.ToInt32(b * 0xff), 
					Convert.ToInt32(b * 0xff), 
					Convert.ToInt32(b * 0xff));
			}

			float _r;
			float _g;
			float _b;
			if( 0.5 < b )
			{
				_r = b - b * s + s;
				_b = b + b * s - s;
			}
			else
			{
				_r = b + b * s;
				_b = b - b * s;
			}

			// i is the 60-degree sector of the hue. Hues from 300 up are shifted down by 360 so
			// that 360 itself lands on red, and h becomes the position inside the sector used to
			// interpolate _g.
			int i = (int)Math.Floor(h / 60);
			if( 300 <= h ) h -= 360;
			h /= 60;
			h -= 2 * (float)Math.Floor(((i + 1.0) % 6.0) / 2.0);

			if( 0 == i % 2 )
			{
				_g = h * (_r - _b) + _b;
			}
			else
			{
				_g = _b - h * (_r - _b);
			}

			int red = Convert.ToInt32(_r * 0xff);
			int green = Convert.ToInt32(_g * 0xff);
			int blue = Convert.ToInt32(_b * 0xff);
			// The sector decides which channel gets the strong, middle and weak level. Example
			// h=120, s=1, b=0.5: _r=1, _b=0, i=2, h reduces to 0, _g=0, and case 2 yields (0, 255,
			// 0).
			switch( i )
			{
				case 1: return Color.FromArgb(a, green, red, blue);
				case 2: return Color.FromArgb(a, blue, red, green);
				case 3: return Color.FromArgb(a, blue, green, red);
				case 4: return Color.FromArgb(a, green, blue, red);
				case 5: return Color.FromArgb(a, red, blue, green);
				default: return Color.FromArgb(a, red, green, blue);
			}
		}

		public Color BackgroundStartColor
		{
			get { return preferences.BackgroundStartColor; }
		}

		public Color BackgroundEndColor
		{
			get { return preferences.BackgroundEndColor; }
		}

		public Color DataBackgroundStartColor
		{
			get { return preferences.DE_DataBackgroundStartColor; }
		}

		public Color DataBackgroundEndColor
		{
			get { return preferences.DE_DataBackgroundEndColor; }
		}

		public Color ToothNumbersColor
		{
			get { return preferences.ToothNumbersColor; }
		}

		public Color DataLabelColor
		{
			get { return preferences.DE_DataLabelColor; }
		}

		public Color DataColor
		{
			get { return preferences.DE_DataColor; }
		}

		public Color DataFromOldExamColor
		{
			get { return preferences.DE_DataFromOldExamColor; }
		}

		public Color RedFlagColor
		{
			get { return preferences.DE_RedFlagColor; }
		}

		public Color RedFlagForOldExamColor
		{
			get { return preferences.DE_RedFlagForOldExamColor; }
		}

		public Color SelectedDataColor
		{
			get { return preferences.DE_SelectedDataColor; }
		}

		public Color SelectedFocusColor
		{
			get { return preferences.DE_SelectedFocusColor; }
		}
	}
}
