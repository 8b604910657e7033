namespace Rallato.Shared.Nondb
{
	/// <summary>What the chart paints on a tooth.</summary>
	public class PaintType
	{
		/// <summary>The pits and cusps that a surface paint can cover.</summary>
		[System.Flags]
		public enum PaintSurfMaskFlags
		{
			None = 0,
			MesialPit = 0x1,
			DistalPit = 0x2,
			MesiobuccalCusp = 0x4,
			MesiobuccalPit = 0x8,
			MesiolingualCusp = 0x10,
			MesiolingualPit = 0x20,
			DistobuccalCusp = 0x40,
			DistobuccalPit = 0x80,
			DistolingualCusp = 0x100,
			DistolingualPit = 0x200
		}
	}
}
