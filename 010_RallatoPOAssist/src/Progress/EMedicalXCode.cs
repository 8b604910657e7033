namespace Rallato.POAssist.Progress
{
	/// <summary>
	/// Medical cross coding state.
	/// </summary>
	public enum EMedicalXCode : int
	{
		/// <summary>
		/// No medical cross coding state.
		/// </summary>
		None = 0,
		/// <summary>
		/// Medical insurance.
		/// </summary>
		MedicalInsurance = 1,
		/// <summary>
		/// A cross code exists.
		/// </summary>
		XCodeExists = 2,
		/// <summary>
		/// A medical claim exists.
		/// </summary>
		MedicalClaimExists = 3
	}
}
