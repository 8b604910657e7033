namespace Rallato.DBThunk {
	/// <summary>
	/// Names of the practice database tables that the SP_ classes read and write.
	/// </summary>
	public sealed class DxTableName {
		private DxTableName() {}

		public static readonly string TcSetup	= "TcSetup";
		/// <summary>The punch table.</summary>
		public static readonly string TcAttach	= "TcAttach";
		/// <summary>The NOTES table.</summary>
		public static readonly string Note		= "Note";
		public static readonly string Alert		= "Alert";
		public static readonly string Insurance	= "Ins_dat";
		public static readonly string Insured	= "Insured_dat";
		public static readonly string Practice	= "Practice";
		public static readonly string Patient	= "Pat_dat";
		public static readonly string Address	= "Address_dat";
		/// <summary>The web sign-in is the web resource row of the WebSync settings.</summary>
		public static readonly string BridaToRsc	= "WebRsc_dat";
		public static readonly string BridaToPayments	= "BridaToPayments";
		public static readonly string BridaToPatUpd	= "BridaToPatUpd";
		public static readonly string BridaToReq	= "BridaToReq";
		public static readonly string BridaToPatients	= "BridaToPatients";
	}

	/// <summary>
	/// Columns of the time-clock setup table. Its provider column has the punch table's name,
	/// since both tables are selected and inserted by TCAttachCol.ProvId.
	/// </summary>
	public sealed class TCSetupCol {
		private TCSetupCol() {}

		public static readonly string ProvId		= TCAttachCol.ProvId;
		public static readonly string WorkWeekHr	= "WorkWeekHr";
		public static readonly string OverTimeRate	= "OverTimeRate";
		public static readonly string IncInReports	= "IncInReports";
		public static readonly string AutoPunchTime	= "AutoPunchTime";
		public static readonly string IsSalaried	= "IsSalaried";
		public static readonly string PayRate		= "PayRate";
	}

	/// <summary>
	/// Columns of the patient alert table.
	/// </summary>
	public sealed class AlertCol {
		private AlertCol() {}

		public static readonly string AlertId		= "AlertId";
		public static readonly string PatientId		= "PatientId";
		public static readonly string Description	= "Description";
		/// <summary>EAlertDisplayArea flags.</summary>
		public static readonly string DisplayAreas	= "DisplayAreas";
		public static readonly string ApptSymbol	= "ApptSymbol";
		public static readonly string Always		= "Always";
		public static readonly string Balance		= "Balance";
	}

	/// <summary>
	/// Columns of the carrier (Ins_dat) and insured (Insured_dat) tables.
	/// </summary>
	public sealed class InsCol {
		private InsCol() {}

		public static readonly string InsId			= "InsId";
		public static readonly string InsCoName		= "InsCoName";
		public static readonly string InsuredId		= "InsuredId";
		public static readonly string InsPlanId		= "InsPlanId";
		public static readonly string InsPartyId	= "InsPartyId";
	}

	/// <summary>
	/// Column ordinals of the rows that SP_Practice.Sel_Practice returns.
	/// </summary>
	public enum PracticeCol {
		PracticeId	= 0,
		BiomEnabled	= 1
	}

	public class RallatoExecption : System.Exception {
		public RallatoExecption(string a_message) : base(a_message) {}
	}
}
