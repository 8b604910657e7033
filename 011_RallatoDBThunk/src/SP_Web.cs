/*
 * Holds the column-name strings for the patient web tables, one sealed class per table. Each
 * member is a static readonly string used as a DataTable column key, the way AlertCol names are
 * used in SP_Alert. A mistyped name therefore fails at compile time rather than surfacing as a
 * missing column at run time.
 */
namespace Rallato.DBThunk
{
	#region Table/Column Definitions

	/// <summary>Defines the Pat-Web column names used with `DataTables`.</summary>
	public sealed class BridaToPatientsCol
	{
		/// <summary>
		/// These are static readonly fields, not const, so their values are read at run time and
		/// other assemblies pick up a changed name without being recompiled.
		/// </summary>
		public static readonly string PatId					= "PatId";
		public static readonly string PatConsentDate		= "PatConsentDate";
		public static readonly string PatPWDate				= "PatPWDate";
		/// <summary>
		/// The field name ends in ID but the string is "PatUserId"; DataTable column lookups try an
		/// exact match first and then fall back to a case-insensitive one.
		/// </summary>
		public static readonly string PatUserID				= "PatUserId";
		public static readonly string PatPW					= "PatPW";
		public static readonly string PatEmail				= "PatEmail";
		public static readonly string PatSendEmail			= "PatSendEmail";
		public static readonly string PatSendApptReminders	= "PatSendApptReminders";
		public static readonly string PatSendRecallReminders= "PatSendRecallReminders";
		public static readonly string PatSendBillState		= "PatSendBillState";
		public static readonly string PatSendTP				= "PatSendTP";
		public static readonly string PatSendAppt			= "PatSendAppt";
		public static readonly string PatSendAccount		= "PatSendAccount";
		public static readonly string PatSendRef			= "PatSendRef";
		/// <summary>
		/// Here IdentId maps to "WebRequestId", unlike the IdentId fields of the request and
		/// payment classes, which map to "IdentID"; code moving between these classes must not
		/// assume the same column text.
		/// </summary>
		public static readonly string IdentId				= "WebRequestId";
	}

	/// <summary>
	/// Column names for a table of ID, UserID and Password values; each string matches its field
	/// name exactly.
	/// </summary>
	public sealed class BridaToRscCol
	{
		#region Public Names
		public static readonly string ID = "ID";
		public static readonly string UserID = "UserID";
		public static readonly string Password = "Password";
		#endregion
	}
	/// <summary>Names for Pat-Web Updates</summary>
	public sealed class BridaToPatUpdCol
	{
		#region Public Names
		public static readonly string Id = "ID";
		public static readonly string PatId= "PatID";
		public static readonly string Submitted = "Submitted";
		public static readonly string LastName = "LastName";
		public static readonly string FirstName = "FirstName";
		/// <summary>
		/// Field Initial reads column "MI", so search for the field rather than the string when
		/// renaming.
		/// </summary>
		public static readonly string Initial = "MI";
		public static readonly string PrefName = "PrefName";
		public static readonly string Title = "Title";
		public static readonly string Street = "Street";
		public static readonly string Street2 = "Street2";
		public static readonly string City = "City";
		public static readonly string State = "State";
		public static readonly string Zip = "Zip";
		public static readonly string EMail = "EMail";
		public static readonly string Phone = "Phone";
		public static readonly string WkPhone = "WkPhone";
		public static readonly string WkExt = "WkExt";
		public static readonly string Fax = "Fax";
		public static readonly string Pager = "Pager";
		public static readonly string OtherPhone = "OtherPhone";
		public static readonly string EmpName = "EmpName";
		public static readonly string EmpPhone = "EmpPhone";
		public static readonly string PInsSub = "PInsSub";
		public static readonly string PInsPlan = "PInsPlan";
		public static readonly string SInsSub = "SInsSub";
		public static readonly string SInsPlan = "SInsPlan";
		public static readonly string PMedInsSub = "PMedInsSub";
		public static readonly string PMedInsPlan = "PMedInsPlan";
		public static readonly string SMedInsSub = "SMedInsSub";
		public static readonly string SMedInsPlan = "SMedInsPlan";
		/// <summary>
		/// Taken from NoteDataTableBinder rather than written out, so this column always carries
		/// the same name the binder uses for note text and the two cannot drift apart.
		/// </summary>
		public static readonly string UpdateNote = NoteDataTableBinder.DEFAULT_NOTE_TEXT_COLNAME;
		#endregion
	}

	/// <summary>Names for Pat-Web Requests</summary>
	public sealed class BridaToReqCol
	{
		#region Public Names
		public static readonly string Id = "ID";
		public static readonly string Requested = "Requested";
		public static readonly string LastName = "LastName";
		public static readonly string FirstName = "FirstName";
		public static readonly string Initial = "MI";
		public static readonly string PrefName = "PrefName";
		public static readonly string Street = "Street";
		public static readonly string Street2 = "Street2";
		public static readonly string City = "City";
		public static readonly string State = "State";
		public static readonly string Zip = "Zip";
		public static readonly string EMail = "EMail";
		public static readonly string Phone = "Phone";
		public static readonly string SSN = "SSN";
		public static readonly string Username = "Username";
		public static readonly string Password = "Password";
		public static readonly string IdentId = "IdentID";
		#endregion
	}

	/// <summary>Names for Pat-Web Payments</summary>
	public sealed class BridaToPaymentsCol
	{
		#region Public Names
		public static readonly string Id = "ID";
		public static readonly string PatId= "PatID";
		public static readonly string Approved = "Approved";
		public static readonly string PaymentType = "PaymentType";
		public static readonly string Name = "Name";
		public static readonly string Number = "Number";
		public static readonly string CheckNumber = "CheckNumber";
		public static readonly string CardType = "CardType";
		public static readonly string ExpireDate = "ExpireDate";
		public static readonly string Status = "Status";
		public static readonly string Amount = "Amount";
		public static readonly string IdentId = "IdentID";
		#endregion
	}
	#endregion
}
