using System.Drawing;

namespace Rallato.Perio.Common
{
	/// <summary>
	/// Where a tooth image's six sites lie, in the pixels of the tooth image (40 wide, 100 high): the
	/// facial sites near the crown edge, the lingual ones below, left to right as the dentist sees them.
	/// Reversed Y values are for teeth drawn pointing the other way.
	/// </summary>
	public class PerioToothOffset
	{
		public const float ToothWidth = 40, ToothHeight = 100;
		private readonly float _facialY, _lingualY;

		public PerioToothOffset(float facialY, float lingualY)
		{
			_facialY = facialY;
			_lingualY = lingualY;
		}

		public float FacialLeftX { get { return ToothWidth * 0.2f; } }
		public float FacialCenterX { get { return ToothWidth * 0.5f; } }
		public float FacialRightX { get { return ToothWidth * 0.8f; } }
		public float LingualLeftX { get { return FacialLeftX; } }
		public float LingualCenterX { get { return FacialCenterX; } }
		public float LingualRightX { get { return FacialRightX; } }
		public float FacialLeftY { get { return _facialY; } }
		public float FacialCenterY { get { return _facialY; } }
		public float FacialRightY { get { return _facialY; } }
		public float LingualLeftY { get { return _lingualY; } }
		public float LingualCenterY { get { return _lingualY; } }
		public float LingualRightY { get { return _lingualY; } }
		public float LingualLeftYReversed { get { return ToothHeight - _lingualY; } }
		public float LingualCenterYReversed { get { return ToothHeight - _lingualY; } }
		public float LingualRightYReversed { get { return ToothHeight - _lingualY; } }

		public float GetXValue(SiteLocationDentistPOV site)
		{
			switch ((int)site % 3)
			{
				case 0: return FacialLeftX;
				case 1: return FacialCenterX;
				default: return FacialRightX;
			}
		}

		public float GetYValue(SiteLocationDentistPOV site, bool teethPointSameDirection)
		{
			if (site < SiteLocationDentistPOV.Site4)
				return _facialY;
			return teethPointSameDirection ? _lingualY : ToothHeight - _lingualY;
		}
	}

	/// <summary>The site offsets of every tooth of a view; all tooth images share one layout.</summary>
	public class PerioToothOffsetArray
	{
		private readonly PerioToothOffset _offset;

		public PerioToothOffsetArray(EPerioViewFlavor view) : this(view, 30, 70)
		{
		}

		protected PerioToothOffsetArray(EPerioViewFlavor view, float facialY, float lingualY)
		{
			_offset = new PerioToothOffset(facialY, lingualY);
		}

		public PerioToothOffset GetToothOffset(int tooth)
		{
			return _offset;
		}
	}

	/// <summary>Where the bleeding and suppuration marks go.</summary>
	public class PerioToothBloodOffsetArray : PerioToothOffsetArray
	{
		public PerioToothBloodOffsetArray(EPerioViewFlavor view) : base(view, 10, 90) { }
	}

	/// <summary>Where the furcation marks go.</summary>
	public class PerioToothFurcationOffsetArray : PerioToothOffsetArray
	{
		public PerioToothFurcationOffsetArray(EPerioViewFlavor view) : base(view, 45, 55) { }
	}

	/// <summary>The site offsets in the data view, where the teeth are drawn smaller.</summary>
	public class PerioToothDataOffsetArray : PerioToothOffsetArray
	{
		public PerioToothDataOffsetArray(EPerioViewFlavor view) : base(view, 25, 75) { }
	}

	public class PerioToothBloodDataOffsetArray : PerioToothOffsetArray
	{
		public PerioToothBloodDataOffsetArray(EPerioViewFlavor view) : base(view, 8, 92) { }
	}

	public class PerioToothFurcationDataOffsetArray : PerioToothOffsetArray
	{
		public PerioToothFurcationDataOffsetArray(EPerioViewFlavor view) : base(view, 45, 55) { }
	}

	/// <summary>How far from the tooth the mobility mark goes, above or below it.</summary>
	public class PerioToothMobilityArray
	{
		private readonly int _offset;

		public PerioToothMobilityArray(EPerioViewFlavor view) : this(view, 4)
		{
		}

		protected PerioToothMobilityArray(EPerioViewFlavor view, int offset)
		{
			_offset = offset;
		}

		public int GetYOffset(bool upper)
		{
			return upper ? -_offset : (int)PerioToothOffset.ToothHeight + _offset;
		}
	}

	public class PerioToothMobilityDataArray : PerioToothMobilityArray
	{
		public PerioToothMobilityDataArray(EPerioViewFlavor view) : base(view, 2) { }
	}

	/// <summary>Where the distal-center-mesial labels go.</summary>
	public class PerioDCMMCDArray : PerioToothMobilityArray
	{
		public PerioDCMMCDArray(EPerioViewFlavor view) : base(view, 12) { }
	}

	/// <summary>The rectangle of data under each arch in the data view, in tooth-image pixels.</summary>
	public class DataRectangleArray
	{
		public DataRectangleArray(EPerioViewFlavor view) { }
		public float Height { get { return 90; } }
		public float UpperYOffset { get { return -95; } }
		public float LowerYOffset { get { return PerioToothOffset.ToothHeight + 5; } }
	}

	/// <summary>The border of the data view, as the divisor of the window width.</summary>
	public class PerioDataBorderFactor
	{
		public PerioDataBorderFactor(EPerioViewFlavor view) { }
		public int DataViewFactor { get { return 40; } }
	}

	/// <summary>The facial/lingual title font, as the divisor of a data cell's width.</summary>
	public class PerioDataFacialLingualFontFactor
	{
		public PerioDataFacialLingualFontFactor(EPerioViewFlavor view) { }
		public float FacialLingualFontFactor { get { return 4; } }
	}

	/// <summary>How much the bleeding, suppuration, furcation and mobility marks are scaled.</summary>
	public class BitmapSizeFactors
	{
		public BitmapSizeFactors(EPerioViewFlavor view) { }
		public float Bleed { get { return 0.6f; } }
		public float Suppuration { get { return 0.6f; } }
		public float Bleed_Suppuration { get { return 0.6f; } }
		public float Furcation { get { return 0.8f; } }
		public float Mobility { get { return 1.5f; } }
	}

	/// <summary>What a chart paint draws besides the teeth.</summary>
	public class PaintOptions
	{
		public bool FillBackground = true;
		public bool DrawGingivalLines = true;
		public bool DrawNumberCircles = true;
		public Color NumberColor = Color.Black;
		public Color CenterLineColor = Color.Gray;
	}
}
