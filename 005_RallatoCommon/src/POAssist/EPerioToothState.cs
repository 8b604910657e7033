/*
 * Tooth states with Normal at zero. Each later name aliases an earlier member, so Present equals
 * Normal and ImplantOnly equals ImplantAndCrown.
 */
namespace Rallato.Common.POAssist {
	public enum EPerioToothState
	{
	  Normal = 0,
	  Extracted,
	  Unerupted,
	  Pontic,
	  Implant,
	  Crown,
		ImplantAndCrown,
	  ImpactedDistal,
	  ImpactedMesial,

	  Present = Normal,
	  Missing = Extracted,
	  ImplantOnly = ImplantAndCrown,
	  UneruptedTooth = Unerupted,
	  MissingTooth = Extracted,
	  ImpactedMesialTooth = ImpactedMesial,
	  ImpactedDistalTooth = ImpactedDistal,
	  ImplantCrown = ImplantAndCrown
	}
}
