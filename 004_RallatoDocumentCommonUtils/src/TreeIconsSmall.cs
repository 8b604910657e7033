namespace Rallato.Document.CommonUtils
{
	internal partial class TreeIconsSmall
	{
		/// <summary>The places of the tree icons in the image list loaded from these resources.</summary>
		internal enum Images
		{
			PatientOpen,
			PatientClosed,
			ProviderMale,
			ProviderFemale,
			Employer,
			ReferredByEntity,
			ReferredToEntity,
			Carrier,
			MedicalCarrier,
			Category,
			CategoryOpen,
			LockedAndSigned,
			Lock,
			Unlocked,
			Document,
			EmployerAdditional,
			ProviderAdditional,
			CarrierAdditional,
			ReferredByAdditional,
			ReferredToAdditional,
			MedicalCarrierAdditional
		}
	}
}
