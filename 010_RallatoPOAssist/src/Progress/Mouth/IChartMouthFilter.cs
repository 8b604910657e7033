using System;
namespace Rallato.POAssist.Progress.Mouth
{
	/// <summary>
	/// Interface to expose the filtering of the chart mouth object.
	/// </summary>
	public interface IChartMouthFilter:IPOAssist,IPOAssistInfoChanged,IPOAssistInfoChanging
	{
		/// <summary>
		/// Returns all the teeth for the chart mouth given the FilterMask and ToDate.
		/// </summary>
		ToothCollection AllTeeth{get;}
		/// <summary>
		/// Returns teeth in the upper left quadrant according to the FilterMask and ToDate.
		/// </summary>
		ToothCollection UpperLeftQuadrant{get;}
		/// <summary>
		/// Returns teeth in the upper right quadrant according to the FilterMask and ToDate.
		/// </summary>
		ToothCollection UpperRightQuadrant{get;}
		/// <summary>
		/// Returns teeth in the lower left quadrant according to the FilterMask and ToDate.
		/// </summary>
		ToothCollection LowerLeftQuadrant{get;}
		/// <summary>
		/// Returns teeth in the lower right quadrant according to the FilterMask and ToDate.
		/// </summary>
		ToothCollection LowerRightQuadrant{get;}
		/// <summary>
		/// Returns teeth in the upper arch according to the FilterMask and ToDate.
		/// </summary>
		ToothCollection UpperArch{get;}
		/// <summary>
		/// Returns teeth in the lower arch according to the FilterMask and ToDate.
		/// </summary>
		ToothCollection LowerArch{get;}
		/// <summary>
		/// Returns the lower and upper teeth on the right side and arch, according to the FilterMask and ToDate.
		/// </summary>
		ToothCollection RightTeeth{get;}
		/// <summary>
		/// Returns the lower and upper teeth on the left side and arch, according to the FilterMask and ToDate.
		/// </summary>
		ToothCollection LeftTeeth{get;}
		/// <summary>
		/// The owner of this instance of a mouth.
		/// </summary>
		Patient Patient{get;}
		/// <summary>
		/// Sets the cut off date for using/viewing this instance of the mouth.
		/// </summary>
		System.DateTime ToDate{get;set;}
	}

	/// <summary>
	/// A read-only view of one tooth's state. It is internal, so only this assembly can implement
	/// or use it. It has getters only, so callers cannot change a tooth through it.
	/// </summary>
	internal interface IToothState
	{
		/// <summary>
		/// The flags below are independent booleans. Nothing here stops several from being true at
		/// once, such as Extracted and Crown.
		/// </summary>
		bool Extracted{get;}
		bool Crown{get;}
		bool Implant{get;}
		bool ImpactedMesial{get;}
		bool ImpactedDistal{get;}
		bool Pontic{get;}
		bool RetainerCrown{get;}
		bool Unerupted{get;}
		bool Hidden{get;}
		/// <summary>
		/// A single enum value rather than a flag, so a tooth reports exactly one dentition state
		/// at a time.
		/// </summary>
		EDentitionState DentitionState{get;}
	}
}
