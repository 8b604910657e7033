/*
 * Reads and writes provider time clock data using SQL text that the static constructor builds
 * once, with ? placeholders bound in the order the parameters are added. Setup rows come back with
 * column defaults, so new rows start filled in. Punch rows for a provider and date range get, in
 * this order, defaults and a provider-plus-date primary key, a Note column merged from separate
 * note records, and a hidden Total column. The order matters because the note merge needs that
 * key. Setup inserts and updates share one updater, which binds the same seven parameters for both
 * statements.
 */
using System;
using System.Data;

namespace Rallato.DBThunk {
  public sealed class SP_TimeClock : StoredProcBase {

    /// <summary>
    /// All members are static, so the constructor is private and no instances are made.
    /// </summary>
    private SP_TimeClock() {}

    #region Select Methods
    /// <summary>
    /// Gets one Setup record based on Provider Code.
    /// </summary>
    /// <param name="a_ProviderId"></param>
    /// <param name="a_ClinicId">Is required to keep the stored procedures consitent</param>
    /// <returns></returns>
		public static DataTable Sel_TCSetupById(string a_ProviderId, long a_ClinicId) {
			IDbCommand command = CreateCommand(m_TimeClockSetupForProvider);
			// The single ? in the select takes the provider id, declared as a fixed-length ANSI
			// string with 4 passed as the size argument.
			IDbDataParameter param1 = AddParameter(command, TCSetupCol.ProvId, DbType.AnsiStringFixedLength, 4);
			param1.Value = a_ProviderId;

			DataTable attachTable = ExecuteSelect( a_ProviderId, command );
			// These defaults fill rows later created with NewRow, not the fetched rows. For
			// example, a new setup row starts with 40 work-week hours, overtime rate 150, pay rate
			// 0, not salaried, included in reports, and the requested provider id.
			attachTable.Columns[TCSetupCol.AutoPunchTime].DefaultValue = new TimeSpan(0,0,0);
			attachTable.Columns[TCSetupCol.PayRate].DefaultValue = 0;
			attachTable.Columns[TCSetupCol.ProvId].DefaultValue = a_ProviderId;
			attachTable.Columns[TCSetupCol.IsSalaried].DefaultValue = false;
			attachTable.Columns[TCSetupCol.IncInReports].DefaultValue = true;
			attachTable.Columns[TCSetupCol.OverTimeRate].DefaultValue = 150;
			attachTable.Columns[TCSetupCol.WorkWeekHr].DefaultValue = 40;
			// AcceptChanges leaves the returned table with no pending changes, so only edits the
			// caller makes afterward show up as changes.
			attachTable.AcceptChanges();

			return attachTable;
		}
    /// <summary>
    /// Gets everybody's time clock setup record.
    /// </summary>
    /// <param name="a_ClinicId">Is required to keep the stored procedures consitent</param>
    /// <returns></returns>
		public static DataTable Sel_AllSetupRecords(long a_ClinicId) {
			// Unlike Sel_TCSetupById, this applies no column defaults, so rows added to the
			// returned table start as DBNull unless the caller fills them.
			IDbCommand command = CreateCommand(m_AllTimeClockSetup);

			return ExecuteSelect("All Time Clock Setup Records", command);
		}
    /// <summary>
    /// Gets Time punches based on Provider code and Date Range
    /// </summary>
    /// <param name="a_ProviderId">Doctor NameId</param>
    /// <param name="a_StartDate">Start of the date range for the punches that we need come back</param>
    /// <param name="a_EndDate">End of the date range</param>
    /// <param name="a_ClinicId">Is required to keep the stored procedures consitent</param>
    /// <returns></returns>
		public static DataTable Sel_ProvPunchByDateRange( string a_ProviderId, DateTime a_StartDate, DateTime a_EndDate, long a_ClinicId ) {
			IDbCommand command = CreateCommand(m_TimePunchForProviderByDateRange);
			// The ? markers are positional, so values bind in the order these parameters are
			// added: provider, then start date, then end date.
			IDbDataParameter param0 = AddParameter(command, TCAttachCol.ProvId, DbType.AnsiStringFixedLength, 4);
			IDbDataParameter param1 = AddParameter(command, TCAttachCol.Date, DbType.DateTime, 1);
			IDbDataParameter param2 = AddParameter(command, TCAttachCol.Date, DbType.DateTime, 1);
			param0.Value = a_ProviderId;
			param1.Value = a_StartDate;
			param2.Value = a_EndDate;

			DataTable attachTable = ExecuteSelect( a_ProviderId + " Time punches " + a_StartDate.ToString("d") + "-" + a_EndDate.ToString("d"), command );

			// Keep this order: the primary key set here lets TCAttach_AddNoteColumns call
			// Rows.Find, which throws when a table has no key.
			TCAttach_SetColumnDefaultsAndPrimaryKey( attachTable, a_ProviderId );
			TCAttach_AddNoteColumns( attachTable, a_ProviderId, a_StartDate, a_EndDate, a_ClinicId );

			// Add in a hidden text field so the User Interface can add in some static text. (Clean name in the UI)
			DataColumn dc = new DataColumn( TCAttachCol.Total, Type.GetType("System.String"), "", MappingType.Hidden );
			attachTable.Columns.Add( dc );
			// This also turns the note-only rows added by the merge from Added to Unchanged, so
			// the returned table reports no pending changes.
			attachTable.AcceptChanges();

			return attachTable;
		}
		/// <summary>
		/// Fetches the provider's time clock notes in the date range and copies each note's text
		/// into the punch row for the same date. When the provider has no punches that day, it adds
		/// a row with empty punches. The primary key must already be set.
		/// </summary>
		private static void TCAttach_AddNoteColumns( DataTable a_AttachTable, string a_ProviderId, DateTime a_StartDate, DateTime a_EndDate, long a_ClinicId ) {
			IDbCommand command = CreateCommand(m_SelectTimePunchNoteForDateRange);
			IDbDataParameter param0 = AddParameter(command, NoteCol.Type, DbType.Byte, 1);
			IDbDataParameter param1 = AddParameter(command, NoteCol.NoteId, DbType.Int32, 1);
			IDbDataParameter param2 = AddParameter(command, NoteCol.Date, DbType.DateTime, 1);
			IDbDataParameter param3 = AddParameter(command, NoteCol.Date, DbType.DateTime, 1);
			// Notes are selected by type TimeClockNote (51), by the provider id turned into a
			// number by ConvertProviderIdToLong, and by an inclusive date range. The order matches
			// the four ? in m_SelectTimePunchNoteForDateRange.
			param0.Value = ENoteRecFlavor.TimeClockNote;
			param1.Value = ConvertProviderIdToLong(a_ProviderId);
			param2.Value = a_StartDate;
			param3.Value = a_EndDate;


			DataTable noteTable = ExecuteSelect( "Temp Note Table", command );

			// Rows created after this point, including the ones this loop adds, start with an
			// empty string Note instead of DBNull.
			DataColumn dc = a_AttachTable.Columns.Add( TCAttachCol.Note, Type.GetType("System.String") );
			dc.DefaultValue = "";

			foreach( DataRow noteRow in noteTable.Rows ) {
				object[] cols = new object[2];
				DataRow row = null;
				// The cast expects the note's Text to hold a string; a DBNull there throws
				// InvalidCastException.
				string val = (string) noteRow[NoteCol.Text];

				// Key values follow the order of the primary key columns: provider id first, then
				// date.
				cols[0] = a_ProviderId;
				cols[1] = noteRow[NoteCol.Date];

				row = a_AttachTable.Rows.Find( cols );
				// If there is no punch row for that date, this adds one holding only the date;
				// ProvId, the zero times and types, and the empty note come from column defaults.
				// For example, a note on a day with no punches yields a row with all 16 times at
				// 00:00:00 plus the note text.
				if( row == null) {
					row = a_AttachTable.NewRow();
					row[TCAttachCol.Date] = noteRow[NoteCol.Date];
					a_AttachTable.Rows.Add(row);
				}

				// Empty text leaves the row's note as it was. Two notes on the same date land in
				// the same row, and the later non-empty one wins.
				if( val.Length > 0 )
					row[TCAttachCol.Note] = val;

			}
		}
		/// <summary>
		/// Gives every punch slot a zero default and makes (provider id, punch date) the key, so
		/// each provider has at most one row per date. Setting the key throws if the fetched rows
		/// already repeat a provider and date.
		/// </summary>
		private static void TCAttach_SetColumnDefaultsAndPrimaryKey( DataTable a_AttachTable, string a_ProviderId ) {
			// Zero ticks, which is 00:00:00.
			TimeSpan span = new TimeSpan(0);
			DataColumn[] primaryKey = new DataColumn[2];

			a_AttachTable.Columns[ TCAttachCol.ProvId ].DefaultValue = a_ProviderId;

			// Set up everything that we need to build a C# Add Method
			a_AttachTable.Columns[ TCAttachCol.Time1 ].DefaultValue = span; 
			a_AttachTable.Columns[ TCAttachCol.Time2 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time3 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time4 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time5 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time6 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time7 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time8 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time9 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time10 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time11 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time12 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time13 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time14 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time15 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Time16 ].DefaultValue = span;
			a_AttachTable.Columns[ TCAttachCol.Type1 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type2 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type3 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type4 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type5 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type6 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type7 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type8 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type9 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type10 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type11 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type12 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type13 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type14 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type15 ].DefaultValue = 0;
			a_AttachTable.Columns[ TCAttachCol.Type16 ].DefaultValue = 0;

			// Set up all the fields for an array of columns that will be our primary
			//	key for the table.
			primaryKey[0] = a_AttachTable.Columns[ TCAttachCol.ProvId ];
			primaryKey[1] = a_AttachTable.Columns[ TCAttachCol.Date ];
			a_AttachTable.PrimaryKey = primaryKey;
		}
    #endregion

		/// <summary>
		/// Update and insert share SetupTableUpdater; the flag must match the statement because it
		/// chooses between ExecuteInsert and ExecuteUpdate.
		/// </summary>
		public static int Update_SetupTable( DataTable a_Table, long a_ClinicId ) {
			return SetupTableUpdater( m_TimeClockSetupUpdate, false, a_Table, a_ClinicId );
	  }
		public static int Insert_SetupTable( DataTable a_Table, long a_ClinicId ) {
			return SetupTableUpdater( m_TimeClockSetupInsert, true, a_Table, a_ClinicId );
	  }
		private static int SetupTableUpdater( string a_Command, bool bRunInsert, DataTable a_Table, long a_ClinicId ) {
			IDbCommand command = CreateCommand(a_Command);

			// Both statements take their seven ? in this same order: the six setting columns, then
			// provider id last (the WHERE key for UPDATE, the last VALUES slot for INSERT).
			// Reordering these calls would bind values to the wrong columns.
			AddParameter(command, TCSetupCol.WorkWeekHr, DbType.Int32, 1);
			AddParameter(command, TCSetupCol.OverTimeRate, DbType.Int32, 1);
			AddParameter(command, TCSetupCol.IncInReports, DbType.Boolean, 1);
			AddParameter(command, TCSetupCol.AutoPunchTime, DbType.Time, 1);
			AddParameter(command, TCSetupCol.IsSalaried, DbType.Boolean, 1);
			AddParameter(command, TCSetupCol.PayRate, DbType.Decimal, 1);
			AddParameter(command, TCSetupCol.ProvId, DbType.AnsiStringFixedLength, 4);

			if( bRunInsert )
				return ExecuteInsert( a_Table, command );

			return ExecuteUpdate( a_Table, command );
	  }

		public static int Update_AttachTable( DataTable a_UpdateTable, long a_ClinicId ) {
			IDbCommand command = CreateCommand("Foo");

			return ExecuteUpdate( a_UpdateTable, command );

		}

		/// <summary>
		/// Set only by the static constructor below; being readonly, they cannot change after the
		/// type is initialized.
		/// </summary>
		private static readonly string m_AllTimeClockSetup;
		private static readonly string m_TimeClockSetupForProvider;
		private static readonly string m_TimePunchForProviderByDateRange;
		private static readonly string m_SelectTimePunchNoteForDateRange;

		private static readonly string m_TimeClockSetupUpdate;
		private static readonly string m_TimeClockSetupInsert;

		#region Formatting for SQL statements
		/// <summary>
		/// Runs once before the class is first used and fills every SQL text from the table and
		/// column name constants.
		/// </summary>
		static SP_TimeClock() {
			m_AllTimeClockSetup = string.Format("SELECT * FROM {0}",	DxTableName.TcSetup);

			m_TimeClockSetupForProvider = string.Format( "SELECT * FROM {0} WHERE {1} = ?",
				DxTableName.TcSetup,
				TCAttachCol.ProvId);

			// Both bounds are inclusive (>= and <=): a range of the 1st to the 7th returns punch
			// dates from the 1st through the 7th.
			m_TimePunchForProviderByDateRange = string.Format( "SELECT * FROM {0} WHERE {1} = ? AND {2} >= ? AND {2} <= ?",
				DxTableName.TcAttach,
					TCAttachCol.ProvId,
					TCAttachCol.Date );

			m_SelectTimePunchNoteForDateRange = string.Format( "SELECT * FROM {0} WHERE {1} = ? AND {2} = ? AND {3} >= ? AND {3} <= ?",
				DxTableName.Note,
				NoteCol.Type,
				NoteCol.NoteId,
				NoteCol.Date );

			// Six SET values, then the WHERE provider id, in the parameter order SetupTableUpdater
			// uses.
			m_TimeClockSetupUpdate = string.Format( "UPDATE {0} SET {1} = ? , {2} = ? , {3} = ? , {4} = ? , {5} = ? , {6} = ? WHERE {7} = ?",
				DxTableName.TcSetup,
				TCSetupCol.WorkWeekHr,
				TCSetupCol.OverTimeRate,
				TCSetupCol.IncInReports,
				TCSetupCol.AutoPunchTime,
				TCSetupCol.IsSalaried,
				TCSetupCol.PayRate,
				TCSetupCol.ProvId );

			// The column list matches the parameter order in SetupTableUpdater, with provider id
			// in the seventh slot.
			m_TimeClockSetupInsert = string.Format( "INSERT INTO {0} ({1}, {2}, {3}, {4}, {5}, {6}, {7}) VALUES ( ?,?,?,?,?,?,? )",
				DxTableName.TcSetup,
				TCSetupCol.WorkWeekHr,
				TCSetupCol.OverTimeRate,
				TCSetupCol.IncInReports,
				TCSetupCol.AutoPunchTime,
				TCSetupCol.IsSalaried,
				TCSetupCol.PayRate,
				TCAttachCol.ProvId);

		}
		#endregion
	}
}
