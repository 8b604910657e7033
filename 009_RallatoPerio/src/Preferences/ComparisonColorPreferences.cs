/*
 * Keeps four comparison colors per instance, each starting as a copy of a shared static default.
 * The colors round-trip through a comma-separated string: the count 4, then each color as a
 * decimal integer built from its red, green and blue. Because every instance copies the defaults,
 * OverrideDefaultColor changes only that instance and leaves the statics alone.
 */
namespace Rallato.Perio.Preferences
{
	using System;
	using System.Collections;
	using System.Drawing;

	
	/// <summary>
	/// Summary description for ComparisonColorPreferences.
	/// </summary>
	public class ComparisonColorPreferences
	{
		private static ArrayList _defaultColors;
		private ArrayList _colors;

		static ComparisonColorPreferences()
		{
			_defaultColors = new ArrayList();
			// The defaults are created with alpha 0, which matches how parsed colors are rebuilt.
			_defaultColors.Add(Color.FromArgb(0,128,128,0));
			_defaultColors.Add(Color.FromArgb(0,128,128,128));
			_defaultColors.Add(Color.FromArgb(0,0,128,128));
			_defaultColors.Add(Color.FromArgb(0,128,0,128));
		}

		public ComparisonColorPreferences()
		{
			_colors = new ArrayList();

			ArrayList defaultColors = ComparisonColorPreferences._defaultColors;
			foreach (Color color in defaultColors)
			{
				_colors.Add(color);
			}
		}


		/// <summary>
		/// Length always returns 4, whatever the list holds.
		/// </summary>
		public int Length
		{
			get
			{
				return 4;
			}
		}

		public Color this[int index]
		{
			get
			{
				return (Color)_colors[index];
			}
		}

		public void OverrideDefaultColor(int index, Color newColor)
		{
			// An index outside 0 to 3 makes the ArrayList throw ArgumentOutOfRangeException.
			_colors[index] = newColor;
		}

		private string formatColor(Color color)
		{
			// Packs a color as R × 65536 + G × 256 + B and drops alpha. For example, (128, 128, 0)
			// becomes 8421376.
			string colorValue = ((int)(color.B + color.G*256 + color.R*256*256)).ToString();
			return colorValue;
		}

		
		public string GetResourceString()
		{
			string value = "{0}" + ",{1}" +
				",{2}" + ",{3}" + ",{4}";

			string resource = string.Format(value, Length, 
				formatColor(this[0]), formatColor(this[1]),
				formatColor(this[2]), formatColor(this[3]));

			return resource;
		}

		
		public void InitializeValuesFromResourceString(string values)
		{
			string[] valueArray = values.Split(',');
			// Only the count field is checked. With fewer than five fields an
			// IndexOutOfRangeException occurs, and a non-numeric field makes int.Parse throw
			// FormatException.
			if (valueArray[0] != "4")
			{
				throw new Exception("Expecting four Comparison Colors. Got " + valueArray[0]);
			}
			int colorArgb = int.Parse(valueArray[1]);
			// This reverses formatColor, and any bits above the low 24 are ignored. For example,
			// 8421376 gives red 128, green 128 and blue 0.
			int red = (colorArgb & 0x00FF0000)>>16;
			int green = (colorArgb & 0x0000FF00)>>8;
			int blue = (colorArgb & 0x000000FF);

			_colors[0] = Color.FromArgb(0,red,green,blue);

			colorArgb = int.Parse(valueArray[2]);
			red = (colorArgb & 0x00FF0000)>>16;
			green = (colorArgb & 0x0000FF00)>>8;
			blue = (colorArgb & 0x000000FF);

			_colors[1] = Color.FromArgb(0,red,green,blue);

			colorArgb = int.Parse(valueArray[3]);
			red = (colorArgb & 0x00FF0000)>>16;
			green = (colorArgb & 0x0000FF00)>>8;
			blue = (colorArgb & 0x000000FF);

			_colors[2] = Color.FromArgb(0,red,green,blue);

			colorArgb = int.Parse(valueArray[4]);
			red = (colorArgb & 0x00FF0000)>>16;
			green = (colorArgb & 0x0000FF00)>>8;
			blue = (colorArgb & 0x000000FF);

			_colors[3] = Color.FromArgb(0,red,green,blue);
		}
	}
}
