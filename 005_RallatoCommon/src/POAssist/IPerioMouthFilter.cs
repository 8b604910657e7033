/*
 * Queries a mouth's teeth by short tooth position. It gives a yes or no check for each condition,
 * such as extracted, hidden, crowned or implant, and MostRecentToothState returns an
 * EPerioToothState. ToDate is settable.
 */
using System;

namespace Rallato.Common.POAssist
{
	public interface IPerioMouthFilter
	{
		bool ToothIsExtracted(short toothPosition);
		bool ToothIsHidden(short toothPosition);
		bool ToothHasCrown(short toothPosition);
		bool ToothHasDenture(short toothPosition);
		bool ToothIsImplant(short toothPosition);
		bool ToothIsImpactedMesial(short toothPosition);
		bool ToothIsImpactedDistal(short toothPosition);
		bool ToothIsPontic(short toothPosition);
 		bool ToothIsUnerupted(short toothPosition);
		DateTime ToDate {get; set;}
		EPerioToothState MostRecentToothState(short toothPosition);
	}
}
