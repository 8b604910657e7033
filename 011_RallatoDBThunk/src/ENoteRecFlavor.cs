/*
 * Lists note record kinds as byte-sized codes. The numbering has gaps (16 jumps to 34), and the
 * last three names are aliases that share the values of Patient, Guarantor and Clinical.
 */
namespace Rallato.DBThunk {
	public enum ENoteRecFlavor:byte {
		 Undefined		= 0,
		 Procedure		= 1, 
		 Appointment	= 2, 
		 Patient   		= 3, 
		 ProcedureCode	= 4,
		 InsurancePlan	= 5, 
		 Clinical		= 6, 
		 Dunning			= 7, 
		 Statement		= 8, 
		 Recall			= 9, 
		 PaymentPlan	= 10,
		 InsuranceClaim = 11,
		 Perio			= 12,
		 AutoChart		= 13,
		 Walkout			= 14,
		 Resource			= 15,
		 Guarantor		= 16,
		 Rx				= 34,
		 RxSignature	= 35,
		 PatAlert			= 38,
		 DCenterDocument= 41,
		 ElectricAttachment = 42,
		 WebUpdate		= 46,
		 /// <summary>
		 /// SP_TimeClock passes this value (51) as the note type when it loads time clock notes.
		 /// </summary>
		 TimeClockNote  = 51,
		 ENRFpat		= Patient,
		 ENRFacc		= Guarantor,
		 ENRFcln		= Clinical,
	};
}
