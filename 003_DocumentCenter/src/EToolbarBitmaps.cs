namespace DocumentCenter
{
	/// <summary>The places of the patient-flag and signature images in ToggleImagesSmall and ToggleImagesLarge.</summary>
	public enum EToolbarBitmaps
	{
		MedicalAlert,
		MedicalAlert_Unflagged,
		PatientAlerts,
		PatientAlerts_Unflagged,
		PatientPicture_Missing,
		Referral,
		Referral_Unflagged,
		Questionaire,
		Questionaire_Unflagged,
		HasSignature,
		No_Signature,
		No_Signature_Locked
	}
}
