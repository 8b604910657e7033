using Rallato.Perio.Common;

namespace Rallato.Perio.Database
{
	/// <summary>
	/// Byte layout of legacy exam data. There are 1728 bytes, i.e. 32 teeth of 54 bytes each. Each
	/// tooth has a header followed by two 18-byte sides.
	/// </summary>
	public class LegacyExamDataPerioRecordInfo
	{
		public LegacyExamDataPerioRecordInfo()
		{
		}

		// ExamData bytes 0:1727
		public const int ExamDataSize = 1728;

		// Notes bytes 0:13 
		public const int NotesDataSize = 14;


		// ToothDataOffset within ExamDataBlock
		protected const int ToothNumOffset	= 0;
		protected const int ToothTypeOffset	= 1;
		protected const int ToothCodeOffset = 2;
		protected const int MobilityOffset = 6;
		protected const int FGradeOffset = 7;
		protected const int PlaqueOffset = 11;
		protected const int BoneLossOffset = 12;
		/// <summary>
		/// Tooth header bytes 0..17 come first. Side one runs from 18 to 35 and side two from 36 to
		/// 53.
		/// </summary>
		protected const int FirstSideOffset = 18;
		protected const int SecondSideOffset = 36;
		protected const byte GingivalMarginPlusOffset = 21;

		// size of ToothDataSide in the ExamData byte block
		protected const int toothSideDataSize = 18;

		// size of tooth data including both sides in ExamData byte block
		protected const int toothDataSize	= 54;


		/// <summary>
		/// Tooth numbers are 1-based. Tooth 3 gives 54 × 2 = 108, while tooth 0 would give -54.
		/// </summary>
		protected static int ToothOffset( byte toothNumber )
		{
			return toothDataSize * (toothNumber-1);
		}


		/// <summary>
		/// Tooth 3: the first side starts at 108 + 18 = 126 and the second side at 108 + 36 = 144.
		/// Any value other than First is treated as the second side.
		/// </summary>
		protected static int ToothSideOffset( byte toothNumber, ToothSide side )
		{
			int toothOffset = LegacyExamDataPerioRecordInfo.ToothOffset( toothNumber );
			if ( side == ToothSide.First )
			{
				return toothOffset + toothSideDataSize;
			}
			else
			{
				return toothOffset + SecondSideOffset;
			}
		}
	}
}
