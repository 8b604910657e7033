/*
 * Reads and inserts patient alert rows using SQL text built once in the static constructor from
 * DxTableName and AlertCol names. Both select methods fill a DataTable through ExecuteSelect, run
 * a NoteDataTableBinder bound on the AlertId column for the given clinic, and then set column
 * defaults and the primary key. Inserts go through AlertRowUpdater, which must store the new
 * identity in the row before it hands the row to the binder.
 */
using System;
using System.Data;

namespace Rallato.DBThunk
{
	public class SP_Alert : StoredProcBase
	{
		static readonly string SELECT_PATALERT_BYID;
		static readonly string SELECT_PATALERTS;
		static readonly string INSERT_PATALERT;
		/// <summary>
		/// Internal rather than private, so other classes in the assembly can reuse this
		/// per-patient count query.
		/// </summary>
		internal static readonly string COUNT_ALERTS_BYID;

		static SP_Alert()
		{
			// Setup all the sql statements that we'll use only once.
			SELECT_PATALERT_BYID = string.Format("Select * from {0} where {1} = ?",
				DxTableName.Alert, AlertCol.AlertId);
			SELECT_PATALERTS = string.Format("Select * from {0}",
				DxTableName.Alert, AlertCol.AlertId);

			// AlertId is absent from the column list; the database generates it and
			// AlertRowUpdater reads it back with GetIdentity.
			INSERT_PATALERT = string.Format("Insert into {0} ({1},{2},{3},{4},{5}) values (?,?,?,?,?)",
				DxTableName.Alert,
				AlertCol.PatientId,
				AlertCol.Description,
				AlertCol.DisplayAreas,
				AlertCol.ApptSymbol,
				AlertCol.Always);
			COUNT_ALERTS_BYID = string.Format("SELECT COUNT(*) AS Expr1 from {0} where {1} = ?",
             DxTableName.Alert, AlertCol.PatientId);
		}

		private SP_Alert()
		{ }


		#region Main `Select` statements for patient alerts

		public static int Sel_AlertCountByPatientId(long a_patientId, long a_clinicId)
		{
			IDbCommand cmd = CreateCommand(COUNT_ALERTS_BYID);
			IDbDataParameter idparam = AddParameter(cmd, AlertCol.PatientId, DbType.Int32, 1);
			idparam.Value = a_patientId;
			return ExecuteCount(cmd);
		}

		public static DataTable Sel_AlertById(long a_alertId, long a_clinicId)
		{
			IDbCommand cmd = CreateCommand(SELECT_PATALERT_BYID);
			IDbDataParameter idparam = AddParameter(cmd, AlertCol.AlertId, DbType.Int32, 1);
			idparam.Value = a_alertId;

			// The table name carries the id, e.g. alert 42 gives a DataTable named "Alert-42".
			string tblName = "Alert-" + a_alertId.ToString();
			DataTable theDataTable = ExecuteSelect(tblName, cmd);
			NoteDataTableBinder binder = new NoteDataTableBinder(theDataTable,
				ENoteRecFlavor.PatAlert, a_clinicId);
			binder.BindId(AlertCol.AlertId);
			binder.PerformSelect();

			Alerts_SetColumnDefaultsAndPrimaryKey(theDataTable);
			return theDataTable;
		}

		public static DataTable Sel_Alerts(long a_clinicId)
		{
			IDbCommand cmd = CreateCommand(SELECT_PATALERTS);
			DataTable theDataTable = ExecuteSelect("Alerts", cmd);
			NoteDataTableBinder binder = new NoteDataTableBinder(theDataTable,
				ENoteRecFlavor.PatAlert, a_clinicId);
			binder.BindId(AlertCol.AlertId);
			binder.PerformSelect();

			Alerts_SetColumnDefaultsAndPrimaryKey(theDataTable);
			return theDataTable;
		}

		/// <summary>
		/// Makes rows from NewRow start with 0 or an empty description instead of DBNull, including
		/// AlertId until an insert replaces it. Sets AlertId as the primary key so Rows.Find works
		/// by alert id. A table missing any named column throws, since the column indexer returns
		/// null for an unknown name.
		/// </summary>
		private static void Alerts_SetColumnDefaultsAndPrimaryKey(DataTable a_importTable)
		{
			DataColumn[] pk = new DataColumn[1];
			// Setup defaults.
			a_importTable.Columns[AlertCol.AlertId].DefaultValue = 0;
			a_importTable.Columns[AlertCol.PatientId].DefaultValue = 0;
			a_importTable.Columns[AlertCol.Description].DefaultValue = "";
			a_importTable.Columns[AlertCol.DisplayAreas].DefaultValue = 0;
			a_importTable.Columns[AlertCol.Always].DefaultValue = 0;
			a_importTable.Columns[AlertCol.Balance].DefaultValue = 0;
			a_importTable.Columns[AlertCol.ApptSymbol].DefaultValue = 0;
			// Setup Primary Keys.
			pk[0] = a_importTable.Columns[AlertCol.AlertId];
			a_importTable.PrimaryKey = pk;
		}


		#endregion

		#region Row updating

		/// <summary>
		/// The ? placeholders carry no names, so values are matched by position and parameters are
		/// added in the same order as the INSERT column list. Returns ExecuteNonQuery's
		/// affected-row count when a_insert is true and 0 otherwise; the binder step runs in both
		/// cases.
		/// </summary>
		private static int AlertRowUpdater(string a_command,
			DataRow a_row,
			long a_clinicId,
			bool a_insert)
		{
			IDbCommand cmd = CreateCommand(a_command);
			int retval = 0;

			IDbDataParameter patient = AddParameter(cmd,
				AlertCol.PatientId,
				DbType.Int32,
				1);
			IDbDataParameter description = AddParameter(cmd,
				AlertCol.Description,
				DbType.AnsiStringFixedLength,
				16);
			IDbDataParameter displayAreas = AddParameter(cmd,
				AlertCol.DisplayAreas,
				DbType.Int32,
				1);
			IDbDataParameter apptSymbol = AddParameter(cmd,
				AlertCol.ApptSymbol,
				DbType.Byte,
				1);
			IDbDataParameter always = AddParameter(cmd,
				AlertCol.Always,
				DbType.Byte,
				1);
			if (!a_insert)
			{
				IDbDataParameter id = AddParameter(cmd,
					AlertCol.AlertId,
					DbType.Int32,
					1);
			}

			// Insert requires a few extra steps
			if (a_insert)
			{
				// Setup the parameters
				patient.Value = a_row[AlertCol.PatientId];
				description.Value = a_row[AlertCol.Description];
				displayAreas.Value = a_row[AlertCol.DisplayAreas];
				apptSymbol.Value = a_row[AlertCol.ApptSymbol];
				always.Value = a_row[AlertCol.Always];

				// Execute the statement
				retval = ExecuteNonQuery(cmd);

				// Get and store off the identity
				a_row[AlertCol.AlertId] = StoredProcBase.GetIdentity();
			}

			// Update the Notes
			NoteDataTableBinder binder = new NoteDataTableBinder(a_row.Table,
				ENoteRecFlavor.PatAlert, a_clinicId);
			// The binder is keyed on AlertId, so on insert it sees the identity just stored in the
			// row rather than the column default of 0.
			binder.BindId(AlertCol.AlertId);

			// Performing the operation(s)
			if (a_insert)
			{
				binder.PerformOperation(a_row, NoteDataTableBinder.ApplyOperationType.Insert);
			}
			else
			{
				binder.PerformOperation(a_row, NoteDataTableBinder.ApplyOperationType.Update);
			}
			return retval;
		}
		/// <summary>
		/// Returns the affected-row count; the caller's row also has its AlertId overwritten with
		/// the generated identity.
		/// </summary>
		public static int Insert_AlertRow(DataRow a_row, long a_clinicId)
		{
			return AlertRowUpdater(INSERT_PATALERT, a_row, a_clinicId, true);
		}

		#endregion
	}
}
