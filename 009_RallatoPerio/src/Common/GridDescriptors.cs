namespace Rallato.Perio.Common
{
	/// <summary>A row or column of the data-entry grid: its number and its starting size, fixed or shared out.</summary>
	public abstract class GridLineDescriptor
	{
		protected readonly int _number;
		protected readonly float _initialSize;
		private readonly bool _constantSize;

		protected GridLineDescriptor(int number, bool constantSize, float initialSize)
		{
			_number = number;
			_constantSize = constantSize;
			_initialSize = initialSize;
		}

		public bool ConstantSize { get { return _constantSize; } }
	}

	/// <summary>
	/// A row of the data-entry grid. Each arch has 20 rows: a letters row, the four numeric rows
	/// of the first side (gingival, facial, distal, mesial from the tooth outward), seven rows of
	/// tooth-wide data and tooth numbers, the four numeric rows of the other side in reverse, and
	/// four letters rows. The upper arch shows its labial side first, the lower arch its lingual.
	/// </summary>
	public class RowDescriptor : GridLineDescriptor
	{
		public const int NumRows = 40;
		private const int RowsPerArch = 20;
		private const int FirstNumericRow = 1;
		private const int SecondNumericRow = 12;

		public RowDescriptor(int rowNumber, bool constantSize, float initialHeight)
			: base(rowNumber, constantSize, initialHeight)
		{
		}

		public int RowNumber { get { return _number; } }
		public float InitialHeight { get { return _initialSize; } }

		private static int MeasureIndex(Measure measure)
		{
			switch (measure)
			{
				case Measure.Gingival: return 0;
				case Measure.Facial: return 1;
				case Measure.Distal: return 2;
				case Measure.Mesial: return 3;
				default: return 0;
			}
		}

		public static int ComputeRowNumber(Measure measure, ToothSide side, byte toothPosition)
		{
			bool upper = toothPosition <= 16;
			bool firstSide = upper ? side == ToothSide.Labial : side == ToothSide.Lingual;
			int arch = upper ? 0 : RowsPerArch;
			int index = MeasureIndex(measure);
			return arch + (firstSide ? FirstNumericRow + index : SecondNumericRow + 3 - index);
		}

		public static RowDescriptor[] Rows
		{
			get
			{
				RowDescriptor[] rows = new RowDescriptor[NumRows];
				for (int i = 0; i < NumRows; i++)
					rows[i] = new RowDescriptor(i, false, 20);
				return rows;
			}
		}
	}

	/// <summary>
	/// A column of the data-entry grid: the labels, then three sites for each of the 16 tooth places
	/// of an arch, from the dentist's left to right (teeth 1-16 above, 32-17 below). A tooth's
	/// lateralities are as the dentist sees them: mesial on the left, distal on the right (the
	/// legacy record swaps them for the teeth of the patient's left, as its furcation keys show).
	/// </summary>
	public class ColumnDescriptor : GridLineDescriptor
	{
		public const int NumColumns = 49;

		public ColumnDescriptor(int columnNumber, bool constantSize, float initialWidth)
			: base(columnNumber, constantSize, initialWidth)
		{
		}

		public int ColumnNumber { get { return _number; } }
		public float InitialWidth { get { return _initialSize; } }

		public static int ComputeColumnNumber(Laterality laterality, byte toothPosition)
		{
			int place = toothPosition <= 16 ? toothPosition - 1 : 32 - toothPosition;
			return 1 + place * 3 + (int)laterality;
		}

		public static ColumnDescriptor[] Columns
		{
			get
			{
				ColumnDescriptor[] columns = new ColumnDescriptor[NumColumns];
				columns[0] = new ColumnDescriptor(0, true, 90);
				for (int i = 1; i < NumColumns; i++)
					columns[i] = new ColumnDescriptor(i, false, 16);
				return columns;
			}
		}
	}
}
