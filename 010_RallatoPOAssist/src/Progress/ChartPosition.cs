/*
 * Dentition states, chart view scopes and dentition change requests, plus a callback type that
 * applies one change request to all teeth.
 */
using System;

namespace Rallato.POAssist.Progress
{
	/// <summary>
	/// Byte-backed, so every value must fit in 0 to 255.
	/// </summary>
	public enum EDentitionState : byte
	{
		Undefined = 0,
		Permanent = 1,
		Primary = 2,
		PermamentSuperNumerary = 3,
		PrimarySuperNumerary = 4
	}

	/// <summary>
	/// Values are grouped by tens: quadrants 1 to 4, arches 10 and 11, mouth sides 20 and 21, and
	/// full mouth 30. Tooth positions then count up from 41, so ToothPos32 is 72.
	/// </summary>
	public enum EChartViewFlavor : short
	{		// matches up with CDentition.DentitionIndex
		Undefined = 0,
		QuadrantUR = 1,
		QuadrantUL = 2,
		QuadrantLL = 3,
		QuadrantLR = 4,
		UpperArch = 10,
		LowerArch = 11,
		RightMouth = 20,
		LeftMouth = 21,
		FullMouth = 30,
		ToothPos1 = 41,
		ToothPos2,
		ToothPos3,
		ToothPos4,
		ToothPos5,
		ToothPos6,
		ToothPos7,
		ToothPos8,
		ToothPos9,
		ToothPos10,
		ToothPos11,
		ToothPos12,
		ToothPos13,
		ToothPos14,
		ToothPos15,
		ToothPos16,
		ToothPos17,
		ToothPos18,
		ToothPos19,
		ToothPos20,
		ToothPos21,
		ToothPos22,
		ToothPos23,
		ToothPos24,
		ToothPos25,
		ToothPos26,
		ToothPos27,
		ToothPos28,
		ToothPos29,
		ToothPos30,
		ToothPos31,
		ToothPos32,
	};

	public enum EDentitionChangeRequest
	{
		Undefined = 0,
		SetToPrimary = 1,
		SetToPermanent = 2,
		Toggle = 3,
	};

	public delegate void DentitionForAllTeeth(EDentitionChangeRequest eRequest);

}
