/*
 * Defines the name-format choices, the alert display areas as single-bit flags, and a shared
 * message string.
 */
namespace Rallato.DBThunk {
#region enum ENameFormat
	public enum ENameFormat  {
		/// <summary>
		/// Zero is what an unset ENameFormat field holds, so it is marked Invalid.
		/// </summary>
		Invalid					= 0,
		ProvFirstMiddleLast		= 1,
		ProvLastFirstMiddle		= 2,
		ProvLastFirstMiddleTitle = 3,
		ProvIdLastFirstMiddle	= 4,
		ProvIdLastFirstMiddleTitle = 5,
		RxPatientFirstMiddleLast = 6,
		PatientLastFirstMiddle	= 7,
		PatientLastFrist		= 8,
		EFirstLastMiddle		= 9,
		FIRST_L_INITIAL			= 10,
	};
#endregion


#region enum EAlertDisplayArea
	/// <summary>
	/// Each area is its own bit, from 0x1 up to 0x200000, so several can be combined with bitwise
	/// OR. For example, AutoDial | ContCare = 0x3, and (value &amp; Presenter) != 0 tests for one
	/// area.
	/// </summary>
	public enum EAlertDisplayArea {
		AutoDial			= 0X00000001,
		ContCare			= 0X00000002,
		CreateInsClaim		= 0X00000004,
		CreateAppointment		= 0X00000008,
		DocumentCenter		= 0X00000010,
		EditAppointment		= 0X00000020,
		EditInsClaim		= 0X00000040,
		EnterPayment		= 0X00000080,
		Labcase			= 0X00000100,
		FamilyFile			= 0X00000200,
		LedgerModule			= 0X00000400,
		OfficeJournal		= 0X00000800,
		PatientChart		= 0X00001000,
		PatientAgreement		= 0X00002000,
		Prescriptions		= 0X00004000,
		Presenter			= 0X00008000,
		QuickLetters		= 0X00010000,
		SendMessage			= 0X00020000,
		PaTreatmentPlan		= 0X00040000,
		BridaTo				= 0X00080000,
		PerioLetters		= 0x00100000,
		SendReferrals		= 0x00200000,
	}
#endregion


	/// <summary>
	/// The protected constructor and abstract modifier keep this from being created directly;
	/// callers read UnsupportedNameFormat through the class name.
	/// </summary>
	public abstract class ThunkStrTable {
		protected ThunkStrTable() {}

		public static readonly string UnsupportedNameFormat = "Unsupported Name Format Requested";
	}
}
