using System;
using System.Data;

namespace Rallato.DBThunk
{
	/// <summary>
	/// The WebSync tables: the web sign-in (BridaToRscCol), and what the WebSync downloads for the
	/// practice to review: payments (BridaToPaymentsCol), patients' updates of their records
	/// (BridaToPatUpdCol) and requests for new web accounts (BridaToReqCol).
	/// </summary>
	public sealed class SP_BridaTo : StoredProcBase
	{
		private static readonly string SELECT_RSC = string.Format("SELECT {0}, {1}, {2} FROM {3} ORDER BY {0}",
			BridaToRscCol.ID, BridaToRscCol.UserID, BridaToRscCol.Password, DxTableName.BridaToRsc);
		private static readonly string SELECT_PAYMENTS = string.Format("SELECT * FROM {0} ORDER BY {1}",
			DxTableName.BridaToPayments, BridaToPaymentsCol.Id);
		private static readonly string DELETE_PAYMENT = string.Format("DELETE FROM {0} WHERE {1} = ?",
			DxTableName.BridaToPayments, BridaToPaymentsCol.Id);

		private static readonly string UPDATE_PATIENT = string.Format(
			"UPDATE {0} SET {1} = ?, {2} = ?, {3} = ?, {4} = ?, {5} = ?, {6} = ?, {7} = ?, {8} = ?, {9} = ?, {10} = ?, {11} = ? WHERE {12} = ?",
			DxTableName.Patient, PatCol.FirstName, PatCol.LastName, PatCol.Initial, PatCol.Title, PatCol.PrefName, PatCol.Fax,
			PatCol.WorkPhone, PatCol.WkExt, PatCol.Pager, PatCol.OtherPhone, PatCol.Email, PatCol.PatId);
		private static readonly string UPDATE_ADDRESS = string.Format(
			"UPDATE {0} SET {1} = ?, {2} = ?, {3} = ?, {4} = ?, {5} = ?, {6} = ? WHERE {7} = ?",
			DxTableName.Address, AddressCol.Street, AddressCol.Street2, AddressCol.City, AddressCol.State, AddressCol.Zip,
			AddressCol.Phone, AddressCol.AddressId);
		private static readonly string INSERT_ADDRESS = string.Format(
			"INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}) VALUES (?, ?, ?, ?, ?, ?)",
			DxTableName.Address, AddressCol.Street, AddressCol.Street2, AddressCol.City, AddressCol.State, AddressCol.Zip,
			AddressCol.Phone);
		private static readonly string INSERT_PATIENT = string.Format(
			"INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}, {7}, IsGuarantor) VALUES (?, ?, ?, ?, ?, ?, ?, 1)",
			DxTableName.Patient, PatCol.FirstName, PatCol.LastName, PatCol.Initial, PatCol.PrefName, PatCol.SSN, PatCol.Email,
			PatCol.AddressId);
		private static readonly string SET_GUARANTOR = string.Format("UPDATE {0} SET GuarantorId = ?, FamilyId = ? WHERE {1} = ?",
			DxTableName.Patient, PatCol.PatId);
		private static readonly string INSERT_WEB_PATIENT = string.Format(
			"INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}) VALUES (?, ?, ?, ?, ?, ?)",
			DxTableName.BridaToPatients, BridaToPatientsCol.PatId, BridaToPatientsCol.PatUserID, BridaToPatientsCol.PatPW,
			BridaToPatientsCol.PatEmail, BridaToPatientsCol.PatConsentDate, BridaToPatientsCol.IdentId);

		private SP_BridaTo()
		{
		}

		/// <summary>The pending requests for new web accounts.</summary>
		public static DataTable Sel_BridaToAccountRequests(long a_ClinicId)
		{
			return SelectAll(DxTableName.BridaToReq, BridaToReqCol.Id);
		}

		/// <summary>The pending updates patients made to their records on the web.</summary>
		public static DataTable Sel_BridaToPatientUpdates(long a_ClinicId)
		{
			return SelectAll(DxTableName.BridaToPatUpd, BridaToPatUpdCol.Id);
		}

		public static int Delete_AccountRequest(int a_id, long a_ClinicId)
		{
			return DeleteById(DxTableName.BridaToReq, BridaToReqCol.Id, a_id);
		}

		public static int Delete_PatientUpdate(int a_id, long a_ClinicId)
		{
			return DeleteById(DxTableName.BridaToPatUpd, BridaToPatUpdCol.Id, a_id);
		}

		/// <summary>
		/// Adds downloaded rows to one of the WebSync tables; each column of the rows must be a
		/// column of that table. Returns the rows added.
		/// </summary>
		public static int Insert_WebRows(string a_table, DataTable a_rows)
		{
			string[] columns = new string[a_rows.Columns.Count];
			string[] markers = new string[columns.Length];
			for (int i = 0; i < columns.Length; i++)
			{
				columns[i] = "`" + a_rows.Columns[i].ColumnName.Replace("`", "") + "`";
				markers[i] = "?";
			}
			IDbCommand cmd = CreateCommand(string.Format("INSERT INTO {0} ({1}) VALUES ({2})", a_table,
				string.Join(", ", columns), string.Join(", ", markers)));
			foreach (DataColumn column in a_rows.Columns)
				AddParameter(cmd, column.ColumnName, DbType.String, 255);
			int rows = 0;
			foreach (DataRow row in a_rows.Rows)
			{
				for (int i = 0; i < columns.Length; i++)
					((IDbDataParameter)cmd.Parameters[i]).Value = row[i];
				rows += ExecuteNonQuery(cmd);
			}
			return rows;
		}

		/// <summary>Writes a reviewed update into the patient's record and address.</summary>
		public static void Update_PatientFromUpdate(DataRow a_update, int a_patId, int a_addressId)
		{
			Run(UPDATE_PATIENT, a_update, BridaToPatUpdCol.FirstName, BridaToPatUpdCol.LastName, BridaToPatUpdCol.Initial,
				BridaToPatUpdCol.Title, BridaToPatUpdCol.PrefName, BridaToPatUpdCol.Fax, BridaToPatUpdCol.WkPhone,
				BridaToPatUpdCol.WkExt, BridaToPatUpdCol.Pager, BridaToPatUpdCol.OtherPhone, BridaToPatUpdCol.EMail, a_patId);
			if (a_addressId != 0)
				Run(UPDATE_ADDRESS, a_update, BridaToPatUpdCol.Street, BridaToPatUpdCol.Street2, BridaToPatUpdCol.City,
					BridaToPatUpdCol.State, BridaToPatUpdCol.Zip, BridaToPatUpdCol.Phone, a_addressId);
		}

		/// <summary>
		/// Makes a new patient, its own guarantor, from an accepted account request, and gives it
		/// the requested web account, which keeps the request's web id. Returns the new patient's id.
		/// </summary>
		public static int Insert_PatientFromRequest(DataRow a_request)
		{
			Run(INSERT_ADDRESS, a_request, BridaToReqCol.Street, BridaToReqCol.Street2, BridaToReqCol.City, BridaToReqCol.State,
				BridaToReqCol.Zip, BridaToReqCol.Phone);
			int addressId = GetIdentity();
			Run(INSERT_PATIENT, a_request, BridaToReqCol.FirstName, BridaToReqCol.LastName, BridaToReqCol.Initial,
				BridaToReqCol.PrefName, BridaToReqCol.SSN, BridaToReqCol.EMail, addressId);
			int patId = GetIdentity();
			Run(SET_GUARANTOR, null, patId, patId, patId);
			Run(INSERT_WEB_PATIENT, a_request, patId, BridaToReqCol.Username, BridaToReqCol.Password, BridaToReqCol.EMail, DateTime.Now,
				BridaToReqCol.IdentId);
			return patId;
		}

		/// <summary>Runs the command with these values; a string value names a column of the row.</summary>
		private static void Run(string a_sql, DataRow a_row, params object[] a_values)
		{
			IDbCommand cmd = CreateCommand(a_sql);
			foreach (object value in a_values)
			{
				string column = value as string;
				AddParameter(cmd, column ?? "", DbType.Object, 0).Value = column != null ? a_row[column] : value;
			}
			ExecuteNonQuery(cmd);
		}

		private static DataTable SelectAll(string a_table, string a_key)
		{
			return ExecuteSelect(a_table, CreateCommand(string.Format("SELECT * FROM {0} ORDER BY {1}", a_table, a_key)));
		}

		private static int DeleteById(string a_table, string a_key, int a_id)
		{
			IDbCommand cmd = CreateCommand(string.Format("DELETE FROM {0} WHERE {1} = ?", a_table, a_key));
			AddParameter(cmd, a_key, DbType.Int32, 4).Value = a_id;
			return ExecuteNonQuery(cmd);
		}

		public static DataTable Sel_BridaToRsc()
		{
			return ExecuteSelect("BridaToRsc", CreateCommand(SELECT_RSC));
		}

		/// <summary>Every downloaded payment not yet posted or removed.</summary>
		public static DataTable Sel_BridaToPatientPayments(long a_ClinicId)
		{
			return ExecuteSelect("BridaToPayments", CreateCommand(SELECT_PAYMENTS));
		}

		public static DataTable Sel_BridaToPatientPayments(int a_paymentId, long a_ClinicId)
		{
			return SelectById(DxTableName.BridaToPayments, BridaToPaymentsCol.Id, a_paymentId);
		}

		/// <summary>Deletes the table's payments from the database; returns the rows deleted.</summary>
		public static int Delete_PatientPaymentTable(DataTable a_table, long a_ClinicId)
		{
			IDbCommand cmd = CreateCommand(DELETE_PAYMENT);
			IDbDataParameter id = AddParameter(cmd, BridaToPaymentsCol.Id, DbType.Int32, 4);
			int rows = 0;
			foreach (DataRow row in a_table.Rows)
			{
				id.Value = row[BridaToPaymentsCol.Id];
				rows += ExecuteNonQuery(cmd);
			}
			return rows;
		}
	}
}
