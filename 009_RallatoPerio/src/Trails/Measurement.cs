using Rallato.Perio.Common;

namespace Rallato.Perio.Trails
{
	/// <summary>
	/// One step of a path, stored as its legacy number: 1-3 probing depth, 4-6 the obsolete letters,
	/// 7-9 gingival margin, 10-12 attachment level, 13-15 mucogingival junction; within each three,
	/// the first, middle and last site of the tooth.
	/// </summary>
	public class Measurement : IMeasurement
	{
		private static readonly Measure[] Measures = new Measure[] { Measure.ProbingDepth, Measure.ProbingDepth,
			Measure.GingivalMargin, Measure.ClinicalAttachmentLevel, Measure.MucogingivalJunction };

		private int _legacyPathNumber;

		public Measurement()
		{
		}

		public int LegacyPathNumber
		{
			get { return _legacyPathNumber; }
			set { _legacyPathNumber = value; }
		}

		public Measure Measuring
		{
			get { return Measures[((_legacyPathNumber - 1) / 3) % Measures.Length]; }
		}

		public Laterality Position
		{
			get { return (Laterality)((_legacyPathNumber - 1) % 3); }
		}
	}
}
