namespace Rallato.Perio.Preferences
{
	using System;
	using System.Text;

	/// <summary>
	/// Keeps track of which PaintTypes should be used when displaying the graphical chart.
	/// </summary>
	public class GraphicalChartPaintTypes
	{
		/// <summary>
		/// Paint type values are used as array indexes, so each must lie in 0..499.
		/// </summary>
		private int numberOfPaintTypes = 500;
		private bool[] _hasPaintType;

		/// <summary>
		/// Initializes an instance of the GraphicalChartPaintType class.
		/// </summary>
		public GraphicalChartPaintTypes()
		{
			_hasPaintType = new bool[numberOfPaintTypes];
			ResetAllToFalse();
		}

		/// <summary>
		/// Sets all paint types to false (not visible).
		/// </summary>
		private void ResetAllToFalse()
		{
			for (int i=0; i<numberOfPaintTypes; i++)
			{
				_hasPaintType[i] = false;
			}
		}


        public String GetAllPaintTypesAsString()
        {
            StringBuilder paintBuilder = new StringBuilder();
            int index = 0;
			foreach(bool hasPaintType in _hasPaintType)
			{
				if (hasPaintType)
				{
					// Writes the indexes of enabled types, e.g. types 3 and 17 give "3,17".
					paintBuilder.AppendFormat("{0},", index.ToString());
				}
				index++;
            } // end foreach

            String paintTypes = paintBuilder.ToString();
			paintTypes = paintTypes.TrimEnd(',');
			return paintTypes;
        } // end GetAllPaintTypesAsString


        public void SetAllPaintTypesFromString(String values)
        {
            // Loading replaces the whole set; any type absent from the string becomes false.
            ResetAllToFalse();
			values = values.TrimEnd(',');
            String[] paintTypes = values.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (String paintType in paintTypes)
            {
                // A non-numeric entry throws FormatException and an index outside 0..499 throws
                // IndexOutOfRangeException, leaving earlier entries set.
                _hasPaintType[Int32.Parse(paintType)] = true;
            } // end foreach
        } // end SetAllPaintTypesFromString
	}
}
