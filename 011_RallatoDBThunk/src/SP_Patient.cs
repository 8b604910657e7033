/*
 * Maps patient and address column names, selects those rows by id through StoredProcBase's
 * SelectById, and adds a formatted-name column to patient rows. Sel_PatientRowById narrows the
 * patient table to its first row. AddFormatColumn.Name reads the first, last and middle name
 * columns that PatCol names.
 */
using System;
using System.Data;

namespace Rallato.DBThunk
{
	/// <summary>Columns of the patient table (Pat_dat).</summary>
	public sealed class PatCol
	{
		private PatCol() {}

		public static readonly string PatId		= "PatId";
		public static readonly string AddressId	= "AddressId";
		public static readonly string FirstName	= "FirstName";
		public static readonly string LastName	= "LastName";
		/// <summary>
		/// Initial names the MiddleName column, which both AddFormatColumn.Name and the WebSync
		/// patient insert and update use for the middle part of the name.
		/// </summary>
		public static readonly string Initial	= "MiddleName";
		public static readonly string PrefName	= "PreferredName";
		public static readonly string Title		= "Title";
		public static readonly string SSN		= "SSN";
		public static readonly string Email		= "Email";
		public static readonly string Fax		= "Fax";
		public static readonly string WorkPhone	= "WorkPhone";
		public static readonly string WkExt		= "WorkExt";
		public static readonly string Pager		= "Pager";
		public static readonly string OtherPhone	= "OtherPhone";
		/// <summary>The patient's primary provider.</summary>
		public static readonly string ProvId1	= "PrimProviderId";
	}

	/// <summary>Columns of the address table (Address_dat).</summary>
	public sealed class AddressCol
	{
		private AddressCol() {}

		public static readonly string AddressId	= "AddressId";
		public static readonly string Street	= "Street";
		public static readonly string Street2	= "Street2";
		public static readonly string City		= "City";
		public static readonly string State		= "State";
		public static readonly string Zip		= "Zip";
		public static readonly string Phone		= "Phone";
	}

	/// <summary>Patient rows by id.</summary>
	public sealed class SP_Patient : StoredProcBase
	{
		private SP_Patient()
		{
		}

		public static DataTable Sel_PatientById(int a_patId, long a_ClinicId)
		{
			return SelectById(DxTableName.Patient, PatCol.PatId, a_patId);
		}

		/// <summary>The patient's row, or null when no patient has the id.</summary>
		public static DataRow Sel_PatientRowById(int a_patId, long a_ClinicId)
		{
			DataTable table = Sel_PatientById(a_patId, a_ClinicId);
			// When more than one row matches the id, only the first is returned.
			return table.Rows.Count > 0 ? table.Rows[0] : null;
		}
	}

	/// <summary>Address rows by id.</summary>
	public sealed class SP_Address : StoredProcBase
	{
		private SP_Address()
		{
		}

		public static DataTable Sel_AddressById(int a_addressId, long a_ClinicId)
		{
			return SelectById(DxTableName.Address, AddressCol.AddressId, a_addressId);
		}
	}

	/// <summary>
	/// Adds to a table of patient rows a text column holding each row's name laid out in a
	/// chosen format.
	/// </summary>
	public sealed class AddFormatColumn
	{
		public static readonly string FormattedNameColumn = "FormattedName";

		private AddFormatColumn() {}

		public static void Name(ENameFormat a_format, DataTable a_table)
		{
			// The column is added only when it is missing, so calling Name again on the same table
			// overwrites the earlier names in place.
			if (!a_table.Columns.Contains(FormattedNameColumn))
				a_table.Columns.Add(FormattedNameColumn, typeof(string));
			foreach (DataRow row in a_table.Rows)
			{
				// Each row needs the FirstName, LastName and MiddleName columns; a DBNull value
				// reads as an empty string.
				string first = row[PatCol.FirstName].ToString().Trim();
				string last = row[PatCol.LastName].ToString().Trim();
				string middle = row[PatCol.Initial].ToString().Trim();
				string name;
				switch (a_format)
				{
					case ENameFormat.EFirstLastMiddle:
						// First Last Middle with the ends trimmed: Ann, Lee and no middle name
						// give "Ann Lee"; an empty last name leaves two spaces inside the result.
						name = (first + " " + last + " " + middle).Trim();
						break;
					case ENameFormat.FIRST_L_INITIAL:
						// First name and last initial, as in "Ann L."; with no last name the
						// result is just "Ann".
						name = last.Length > 0 ? first + " " + last.Substring(0, 1) + "." : first;
						break;
					default:
						// Any other format gives Last, First Middle: "Lee, Ann Q", or "Lee, Ann"
						// when there is no middle name.
						name = (last + ", " + first + " " + middle).Trim();
						break;
				}
				row[FormattedNameColumn] = name;
			}
		}
	}
}
