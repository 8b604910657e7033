namespace Rallato.Perio.Preferences
{
	using System;
	using System.Drawing;

	/// <summary>
	/// The GraphicalDisplayColors class represents the objects that are the same color and the colors
	/// that they are.  It is used to customize the gum and root colors (what objects the gum and root
	/// represent) and to set the individual colors of the gum and of the root.
	/// </summary>
	public class GraphicalDisplayColors
	{
		/// <summary>
		/// Must equal the number of ColorTypes members, since each member's value indexes _colors.
		/// </summary>
		public const int numberOfColors = 9;

		/// <summary>
		/// colorTypes is an enumeration of the 9 colors that can be used to change the gum and/or root color.
		/// </summary>
		public enum ColorTypes : int
		{
			/// <summary>
			/// gingivalMargin represents the gum line color.  By default it is tied to the gum color.
			/// </summary>
			gingivalMargin,
			/// <summary>
			/// clinicalAttachmentLevel represents the CAL line color.  By default it is tied to the gum color.
			/// </summary>
			clinicalAttachmentLevel,
			/// <summary>
			/// mucogingivalJunction represents the MGJ line color.  By default it is tied to the gum color.
			/// </summary>
			mucogingivalJunction,
			/// <summary>
			/// bleeding represents the color of bleeding.  By default it is tied to the gum color.
			/// </summary>
			bleeding,
			/// <summary>
			/// supperation represents the color of supperation.  By default it is tied to the gum color.
			/// </summary>
			supperation,
			/// <summary>
			/// normal represents the color of the gum when there are no line items recorded.   By default it
			/// is tied to the gum color.
			/// </summary>
			normal,
			/// <summary>
			/// lowProbeDepth represents the color of the gum when the pocket is below the low probe depth
			/// amount specified.  By default it is tied to the gum color.
			/// </summary>
			lowProbeDepth,
			/// <summary>
			/// hiProbeDepth represents the color of the gum when the pocket is above the high probe depth
			/// amount specified.  By default it is tied to the gum color.
			/// </summary>
			hiProbeDepth,
			/// <summary>
			/// root represents the color of the root above the attatchment level.  By default it
			/// is tied to the root color.
			/// </summary>
			root
		}

		private Color[] _colors;

		/// <summary>
		/// Initializes an instance of the GraphicalDisplayColors class.
		/// </summary>
		public GraphicalDisplayColors()
		{
			// All entries start as Color.Empty until assigned.
			_colors = new Color[numberOfColors];
		}

		/// <summary>
		/// The this indexer allows arrays like operations on the GraphicalDisplayColors class.  It gets and set
		/// a Color for the index provided for the color.
		/// </summary>
		public Color this[GraphicalDisplayColors.ColorTypes colorIndex]
		{
			get
			{
				return (_colors[(int)colorIndex]);
			}

			set
			{
				_colors[(int)colorIndex] = value;
			}
		}

		/// <summary>
		/// The GetColorKeyName method is used to get the registry text string which represents one
		/// of the colors.
		/// </summary>
		/// <param name="colorIndex">ColorIndex is an enumeration that specifies which of the colors you are getting
		/// the registry color key for.</param>
		/// <returns>A string representing the Key to the registry specifiying the color is returned.</returns>
		public String GetColorKeyName(GraphicalDisplayColors.ColorTypes colorIndex)
		{
			int keyNumber = (int) colorIndex;
			// Key names follow enum order, e.g. root (value 8) gives "Color8", so reordering
			// ColorTypes changes stored keys.
			return ("Color" + keyNumber.ToString());
		}

	}
}
