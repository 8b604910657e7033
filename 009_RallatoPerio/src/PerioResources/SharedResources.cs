using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Rallato.Common.Perio.Dialogs;
using Rallato.Perio.Common;

namespace Rallato.PerioResources
{
	/// <summary>A set of tooth images, one per tooth image id; the images are blank placeholders.</summary>
	public class RallatoToothBmpSet : IRallatoToothImageSet
	{
		private EToothSets _set;
		private bool _dataView;

		public RallatoToothBmpSet(EToothSets set)
		{
			_set = set;
		}

		public EToothSets ToothSet
		{
			get { return _set; }
		}

		/// <summary>The data view draws the teeth smaller, under their data.</summary>
		public bool DataView
		{
			get { return _dataView; }
			set { _dataView = value; }
		}

		public void DrawTooth(int internalToothNumber, int toothImageId, Graphics graphics, Matrix matrix,
			bool teethGoSameDirection, bool paint, Color paintColor)
		{
			if (_set == EToothSets.NoToothSet)
				return;
			Matrix saved = graphics.Transform;
			graphics.MultiplyTransform(matrix);
			graphics.DrawImage(SharedResources.ToothImage(), 0, 0);
			graphics.Transform = saved;
		}
	}

	/// <summary>
	/// The images Perio draws with: tooth image sets, implants, and the bleeding, suppuration,
	/// furcation, mobility and comparison marks. All are blank placeholders of the sizes drawn.
	/// </summary>
	public static class SharedResources
	{
		private static Bitmap Blank(int width, int height)
		{
			return new Bitmap(width, height);
		}

		internal static Bitmap ToothImage() { return Blank((int)PerioToothOffset.ToothWidth, (int)PerioToothOffset.ToothHeight); }

		public static RallatoToothBmpSet GetToothSet(EToothSets set)
		{
			return new RallatoToothBmpSet(set);
		}

		/// <summary>Fills the list with the four implant images: upper and lower, each with and without a crown.</summary>
		public static void GetImplantBmpSet(ref ArrayList images)
		{
			images.Clear();
			for (int i = 0; i < 4; i++)
				images.Add(Blank(48, 142));
		}

		public static Image Bleeding() { return Blank(16, 16); }
		public static Image Suppuration() { return Blank(16, 16); }
		public static Image Bleed_Sup() { return Blank(16, 16); }
		public static Image F1() { return Blank(16, 16); }
		public static Image F2() { return Blank(16, 16); }
		public static Image F3() { return Blank(16, 16); }
		public static Image F4() { return Blank(16, 16); }
		public static Image Mobility1() { return Blank(16, 16); }
		public static Image Mobility2() { return Blank(16, 16); }
		public static Image Mobility3() { return Blank(16, 16); }
		public static Image Mobility4() { return Blank(16, 16); }
		public static Image Green_Up() { return Blank(16, 16); }
		public static Image Green_Up_Light() { return Blank(16, 16); }
		public static Image Red_Dwn() { return Blank(16, 16); }
		public static Image Red_Dwn_Light() { return Blank(16, 16); }
		public static Image Appearance5() { return Blank(16, 16); }
	}
}
