using System;
using System.Data;

namespace Rallato.DBThunk
{
	/// <summary>
	/// Columns in NOTES table.
	/// &nbsp;
	/// </summary>
	public sealed class NoteCol
	{
		/// <summary>
		/// These strings double as SQL column names and as DataTable column names, so renaming one
		/// changes both the queries and the row lookups.
		/// </summary>
		public static readonly string Type		= "Type";
		public static readonly string	NoteId	= "NoteId";
		public static readonly string	Date		= "Date";
		public static readonly string	Text		= "Text";
	}


	/// <summary>
	/// <pre>NOTES Table Access.
	///
	///Each individual stored proc access a single definite table,
	///or a limited set.  This procedure limits its access to only 
	///the Notes table.
	///
	///The NOTES table is used to save the text of various kinds of 
	///notes in the parotid system.  The class can only be 
	///instantiated internally.   The classs contains
	///only static methods, no member fields.
	///
	///NOTES table has four columns; NoteId ( int ), Type (byte), 
	///Date ( DateTime ), Text ( char [] ).
	///
	///The note id is kept for ease of reference, and the type determines
	///which form this belongs to.  Some types correspond to more than
	///one form.</pre>
	///&nbsp;
	/// </summary>

	public class SP_Note : StoredProcBase
	{
		#region Stored Procedure Declarations  ... Alpha Order


		/// <summary>
		/// Placeholders are positional, so parameters must be added in the order the columns appear
		/// in the WHERE clause.
		/// </summary>
		internal static readonly string SELECT_NOTE_BYTYPEANDID		= string.Format( 
										 "Select * from {0} " + 
											"WHERE {1} = ? and {2} = ?"
			,  DxTableName.Note, NoteCol.Type, NoteCol.NoteId );

		internal static readonly string SELECT_NOTE_BYWHOLEKEY		= string.Format(
											"Select * FROM {0} " + 
											"WHERE {1} = ? AND {2} = ? AND {3} = ?"
				,  DxTableName.Note, NoteCol.Type, NoteCol.NoteId, NoteCol.Date );

		internal static readonly string SELECT_NOTETEXT_BYWHOLEKEY =  string.Format(
											"Select {1} FROM {0} " +
											"WHERE {2} = ? AND {3} = ? AND {4} = ?"
				,  DxTableName.Note, NoteCol.Text, 
										NoteCol.Type, NoteCol.NoteId, NoteCol.Date );

		/// <summary>
		/// Parameter order here is Text, Type, NoteId; callers must add the text parameter first.
		/// </summary>
		internal static readonly string INSERT_NOTE_BYTYPEANDID	= string.Format(
											"Insert into {0} ({1},{2},{3} ) VALUES ( ?,?,? )"
				, DxTableName.Note, NoteCol.Text, 
									NoteCol.Type, NoteCol.NoteId );

		/// <summary>
		/// Parameter order is Text, Type, NoteId, Date, which matches the four-argument single-note
		/// helper.
		/// </summary>
		internal static readonly string INSERT_NOTE_BYWHOLEKEY	= string.Format(
											"Insert into {0} ({1},{2},{3}, {4} ) VALUES ( ?,?,?,? )"
				, DxTableName.Note, NoteCol.Text, 
									NoteCol.Type, NoteCol.NoteId, NoteCol.Date );

		internal static readonly string DELETE_NOTE_BYWHOLEKEY	= string.Format(
											"Delete from {0} " + 
											"WHERE {1} = ? and {2}= ? and {3} = ?"
				,  DxTableName.Note, NoteCol.Type, NoteCol.NoteId, NoteCol.Date );

		internal static readonly string DELETE_NOTE_BYTYPEANDID	= string.Format(
											"Delete from {0} " + 
											"WHERE {1} = ? and {2}= ?"
				,  DxTableName.Note, NoteCol.Type, NoteCol.NoteId );

		internal static readonly string UPDATE_NOTETEXT_BYWHOLEKEY = string.Format(
											"Update {0} SET {1} = ? " + 
											"WHERE {2} = ? AND {3} = ? AND {4} = ?"
				,  DxTableName.Note, NoteCol.Text, 
									NoteCol.Type, NoteCol.NoteId, NoteCol.Date );

		/// <summary>
		/// Matching on type and id only, this updates every dated row that shares them.
		/// </summary>
		internal static readonly string UPDATE_NOTETEXT_BYTYPEANDID = string.Format(
											"Update {0} SET {1} = ? WHERE {2} = ? AND {3} = ?"
				,  DxTableName.Note, NoteCol.Text, 
										NoteCol.Type, NoteCol.NoteId );

		/// <summary>
		/// The count queries back the existence checks made before each insert, update and delete.
		/// </summary>
		internal static readonly string COUNT_NOTES_BYWHOLEKEY = string.Format(
								  "SELECT COUNT(*) AS Expr1 FROM {0} " + 
										"WHERE ({1} = ?) AND ({2}= ?) and ({3} = ?)"
				,  DxTableName.Note, NoteCol.Type, NoteCol.NoteId, NoteCol.Date );


		internal static readonly string COUNT_NOTES_BYTYPEANDID = string.Format(
								  "SELECT COUNT(*) AS Expr1 FROM {0} " + 
										"WHERE ({1} = ?) AND ({2}= ?)"
				,  DxTableName.Note, NoteCol.Type, NoteCol.NoteId );


		#endregion	
 
		#region 		 Constructor

		private SP_Note()
		{
			
		}

		#endregion
		#region 			 Selection by Keys, Whole and Partial

		/// <summary>
		/// Get the number of notes for a particular note type and note Id,
		/// and a date.
		/// &nbsp;
		/// </summary>
		/// <param name="a_etype">Y 1st KEy</param>
		/// <param name="a_noteId">Y 2nd key</param>
		/// <param name="a_date">Y 3rd</param>
		/// <returns></returns>
		public static int Sel_GetNoteCount( ENoteRecFlavor a_etype, long a_noteId, DateTime a_date )
		{
			// The count command binds type, id and date in the same order as its WHERE clause.
			int				l_nTmp = 0;
			IDbCommand		l_iDbCommand = CreateCommand( COUNT_NOTES_BYWHOLEKEY );
			IDbDataParameter	l_param;

			l_param				= StoredProcBase.AddParameter( l_iDbCommand,
											NoteCol.Type, 
											DbType.Byte, 1 );
			l_param.Value		= a_etype;
			//
			l_param				= StoredProcBase.AddParameter( l_iDbCommand,
											NoteCol.NoteId, 
											DbType.Int32, 1 );
			l_param.Value		= a_noteId;
			//
			l_param				= StoredProcBase.AddParameter( l_iDbCommand,
											NoteCol.Date, 
											DbType.DateTime, 1 );
			l_param.Value		= a_date;

			l_nTmp				= StoredProcBase.ExecuteCount( l_iDbCommand );

			return l_nTmp;
		}


		/// <summary>
		/// Get the number of Notes with matching Note Type and Note Id ( No date
		/// responsibility ).
		/// &nbsp;
		/// </summary>
		/// <param name="a_etype">Y note type</param>
		/// <param name="a_noteId">Y note id</param>
		/// <returns></returns>
		public static int Sel_GetNoteCount( ENoteRecFlavor a_etype, long a_noteId )
		{
			int	l_nTmp = 0;
			//
			// Count Only,
			//
			IDbCommand		l_iDbCommand = CreateCommand( COUNT_NOTES_BYTYPEANDID );
			IDbDataParameter	l_param;

			l_param					= StoredProcBase.AddParameter( l_iDbCommand,
											NoteCol.Type, DbType.Byte, 1 );
			l_param.Value		= a_etype;

			l_param				= StoredProcBase.AddParameter( l_iDbCommand,
											NoteCol.NoteId, DbType.Int32, 1 );
			l_param.Value		= a_noteId;

			l_nTmp					= StoredProcBase.ExecuteCount( l_iDbCommand );
			//
			return l_nTmp;
		}


		/// <summary>
		/// Given a Note type and Note ID, get all matching rows from the NOTES 
		/// table, return in a table with default column values set.
		/// &nbsp;
		/// </summary>
		public static DataTable Sel_NoteByTypeAndId( ENoteRecFlavor a_etype, long a_noteId, 
						long a_clinicId )
		{
			// Parameters are added in WHERE order, type then id; the values are set afterwards.
			IDbCommand l_iDbCommand = CreateCommand( SELECT_NOTE_BYTYPEANDID );
			IDbDataParameter l_iParm_NoteType = StoredProcBase.AddParameter( l_iDbCommand,
											NoteCol.Type, 
											DbType.Byte, 1 );
			IDbDataParameter l_iParam_NoteId	= StoredProcBase.AddParameter( l_iDbCommand,
											NoteCol.NoteId, 
											DbType.Int32, 1 );
			l_iParm_NoteType.Value = a_etype;
			l_iParam_NoteId.Value  = a_noteId;
			
			// The table is named from the key, for example "Note-" plus the type, "-7" for id 7.
			DataTable l_dataTable = StoredProcBase.ExecuteSelect( "Note-" + 
				a_etype+"-"+a_noteId, l_iDbCommand );

			// The primary key is NoteId plus Type without Date, so a result holding two dated rows
			// for the same type and id cannot take this key.
			Notes_SetColumnDefaultsAndPrimaryKey( l_dataTable );
			//
			return l_dataTable;
		}


		/// <summary>
		/// Get all records from the NOTES table, that match the key,
		/// Note Id, Note Type, and Date.  This is the whole key.
		/// &nbsp;
		/// </summary>
		public static DataTable Sel_NoteByWholeKey( ENoteRecFlavor a_etype, 
			long a_noteId, DateTime a_date, long a_clinicId )
		{
			IDbCommand l_iDbCommand = CreateCommand( SELECT_NOTE_BYWHOLEKEY );
			IDbDataParameter l_iParm_NoteType = StoredProcBase.AddParameter( l_iDbCommand,
											NoteCol.Type, 
											DbType.Byte, 1 );
			IDbDataParameter l_iParam_NoteId	= StoredProcBase.AddParameter( l_iDbCommand,
											NoteCol.NoteId, 
											DbType.Int32, 1 );
			// This third parameter binds the date placeholder; only its position matters to the
			// positional query.
			IDbDataParameter l_iParam_NoteDate = StoredProcBase.AddParameter( l_iDbCommand,
											NoteCol.NoteId, 
											DbType.DateTime, 1 );
			l_iParm_NoteType.Value = a_etype;
			l_iParam_NoteId.Value  = a_noteId;
			l_iParam_NoteDate.Value= a_date;

			// The date part uses the short date pattern of the current culture.
			DataTable l_dataTable = StoredProcBase.ExecuteSelect( 
				"Note-" + a_etype.ToString() + "-" + a_noteId.ToString() + "-" + a_date.ToString("d"), 
				l_iDbCommand );

			Notes_SetColumnDefaultsAndPrimaryKey( l_dataTable );

			return l_dataTable;
		}

		#endregion
		#region 				Insert/Update/Delete

		/// <summary>
		/// Take all information in a standard format table, and insert it 
		/// into the Note table.
		/// Improbable that Ins will find conflicts with Unique constraint,
		/// nor that it is suitable for inserting a single record.  
		/// &nbsp;
		/// </summary>
		/// <param name="a_table">Y Table with data</param>
		/// <returns>N Rows affected.</returns>
		public static int Insert_NoteTable( DataTable a_table, long a_clinicId )
		{
			// All four parameters are created without values; ExecuteInsert receives the table and
			// the command together.
			return NoteTableUpdater( INSERT_NOTE_BYWHOLEKEY, a_table, a_clinicId, true );
		}

		/// <summary>
		/// Insert a note if no note exists with the same type and id.
		/// No date or time is specified.
		/// &nbsp; 
		/// </summary>
		/// <param name="a_noteFlavor">Y Type of Note</param>
		/// <param name="a_noteId">Y Id for the note</param>
		/// <param name="a_noteText">Y Text</param>
		/// <returns>T if successful</returns>
		public static bool Insert_SingleNote( ENoteRecFlavor a_noteFlavor, int a_noteId, string a_noteText, long a_clinicId )
		{
			bool	l_bTmp			= false;
			long	l_noteId			= a_noteId;

			// The existence check and the insert run as two separate commands, so another writer
			// can insert between them.
			if ( Sel_GetNoteCount( a_noteFlavor, l_noteId ) == 0 )
			{
				// The date passed here is not bound: the no-date helper with text adds only text,
				// type and id.
				l_bTmp = SingleNote_NonQuery( INSERT_NOTE_BYTYPEANDID, 
						a_noteFlavor, a_noteId, DateTime.Today, a_noteText, a_clinicId );
			}

			return l_bTmp;
		}


		/// <summary>
		/// Insert a single note, a full key specified including date.
		/// &nbsp;
		/// </summary>
		/// <param name="a_noteFlavor">Y Type of Note</param>
		/// <param name="a_noteId">Y Id for the note</param>
		/// <param name="a_date">Y Date of Note</param>
		/// <param name="a_noteText">Y Text</param>
		/// <returns>T if successful</returns>
		public static bool Insert_SingleNote( ENoteRecFlavor a_noteFlavor, 
						int a_noteId, DateTime a_date, string a_noteText, long a_clinicId )
		{
			bool	l_bTmp			= false;

			if ( Sel_GetNoteCount( a_noteFlavor, (long)a_noteId, a_date ) == 0 )
			{
				l_bTmp = SingleNote_NonQuery( INSERT_NOTE_BYWHOLEKEY, 
						a_noteFlavor, a_noteId, a_date, a_noteText, a_clinicId  );
			}

			return l_bTmp;
		}

		/// <summary>
		/// Delete a single note, only full keys, no text comparison.
		/// &nbsp;
		/// </summary>
		public static bool Delete_SingleNote( ENoteRecFlavor a_noteFlavor, int a_noteId, long a_clinicId  )
		{
			bool	l_bTmp			= false;

			// Existence is tested on type and id, ignoring the date.
			if ( Sel_GetNoteCount( a_noteFlavor, a_noteId ) != 0 )
			{
				// This three-argument overload binds only type and id, so every dated row that
				// shares them is deleted.
				l_bTmp = SingleNote_NonQuery( DELETE_NOTE_BYTYPEANDID, 
						a_noteFlavor, a_noteId, a_clinicId  );
			}

			return l_bTmp;
		}

		/// <summary>
		/// Delete a single note, full key with date provided.  No text 
		/// comparison required.
		/// &nbsp;
		/// </summary>
		/// <param name="a_noteFlavor">Y Type</param>
		/// <param name="a_noteId">Y Id</param>
		/// <param name="a_date">Y Date</param>
		/// <returns></returns>
		public static bool Delete_SingleNote( ENoteRecFlavor a_noteFlavor, 
								int a_noteId, DateTime a_date, long a_clinicId )
		{
			bool	l_bTmp			= false;

			if ( Sel_GetNoteCount( a_noteFlavor, (long)a_noteId, a_date ) != 0 )
			{
				l_bTmp = SingleNote_NonQuery( DELETE_NOTE_BYWHOLEKEY, 
					a_noteFlavor, a_noteId, a_date, a_clinicId  );
			}

			return l_bTmp;
		}

		/// <summary>
		/// Update a note with full key, including the Date.  
		/// &nbsp;
		/// </summary>
		public static bool Update_SingleNoteText(ENoteRecFlavor a_noteFlavor, 
					int a_noteId, DateTime a_date, string a_noteText, long a_clinicId )
		{
			bool	l_bTmp			= false;

			// Returns false without touching the database when no row has the full key.
			if ( Sel_GetNoteCount( a_noteFlavor, (long)a_noteId, a_date ) != 0 )
			{
				l_bTmp = SingleNote_NonQuery( UPDATE_NOTETEXT_BYWHOLEKEY,
					a_noteFlavor, a_noteId, a_date, a_noteText, a_clinicId  );
			}

			return l_bTmp;
		}


		/// <summary>
		/// Update a Note with partial key, Note Flavor and Id only.
		/// &nbsp;
		/// </summary>
		public static bool Update_SingleNoteText(ENoteRecFlavor a_noteFlavor, 
														int a_noteId, string a_noteText, long a_clinicId  )
		{
			bool	l_bTmp			= false;

			if ( Sel_GetNoteCount( a_noteFlavor, (long)a_noteId ) != 0 )
			{
				l_bTmp = SingleNote_NonQuery( UPDATE_NOTETEXT_BYTYPEANDID,
					a_noteFlavor, a_noteId, a_noteText, a_clinicId  );
			}

			return l_bTmp;
		}

		#endregion
		#region				Selection of a Specific Result


		/// <summary>
		/// Secial routine for getting a single note from Notes, by Type and Id.
		/// Ignore all dates and times.
		/// &nbsp;
		/// </summary>
		/// <param name="a_noteFlavor">Y Note Type</param>
		/// <param name="a_noteId">Y Note ID</param>
		/// <returns>Single string or null if no match</returns>
		public static string Select_SingleNoteText( ENoteRecFlavor a_noteFlavor, int a_noteId, long a_clinicId )
		{
			string l_stringRet = null;

			// With several dated rows for this type and id, only the first returned row is read.
			DataTable	l_dataTable = Sel_NoteByTypeAndId( a_noteFlavor, a_noteId, a_clinicId ); 

			// Returns null when no row matches and an empty string when the row's text is NULL, so
			// callers can tell the two apart.
			if ( l_dataTable.Rows.Count != 0 )
			{
				if ( l_dataTable.Rows[0].IsNull( NoteCol.Text ) )
				{
					l_stringRet = "";
				}
				else
				{
					l_stringRet = (string)l_dataTable.Rows[0][NoteCol.Text];
				}
			}

			return l_stringRet;
		}


		/// <summary>
		/// Given a single unique key, select the matching Note from an NOTES
		/// table.
		/// &nbsp;
		/// </summary>
		public static string Select_SingleNoteText( ENoteRecFlavor a_noteFlavor, int a_noteId, 
						DateTime a_date, long a_clinicId )
		{
			string l_stringTmp = null;

			DataTable	l_dataTable = Sel_NoteByWholeKey( 
				a_noteFlavor, a_noteId, a_date, a_clinicId ); 

			if ( l_dataTable.Rows.Count != 0 )
			{
				if ( l_dataTable.Rows[0].IsNull( NoteCol.Text ) )
				{
					l_stringTmp = "";
				}
				else
				{
					l_stringTmp = (string)l_dataTable.Rows[0][NoteCol.Text];
				}
			}

			return l_stringTmp;
		}

		
		#endregion
		#region Private, for DB Interaction

		/// <summary>
		/// For Single Note operations, no date supplied, with or withoug note text.
		/// &nbsp;
		/// </summary>
		///<returns></returns>
		private static bool SingleNote_NonQuery( string a_SqlCommandText, 
								ENoteRecFlavor a_noteFlavor, int a_noteId, long a_clinicId  )
		{
			bool		l_bTmp		= false;
			IDbCommand	l_iDbCommand = CreateCommand( a_SqlCommandText );

			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.Type, 
				DbType.Byte, 1 ).Value = a_noteFlavor;

			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.NoteId, 
				DbType.Int32, 1 ).Value = a_noteId;

			if ( StoredProcBase.ExecuteNonQuery( l_iDbCommand ) != 0 )
			{
				l_bTmp = true;
			}

			return l_bTmp;
			
		}

		/// <summary>
		/// For Single Note operations, no note text, with date supplied.
		/// &nbsp;
		/// </summary>
		private static bool SingleNote_NonQuery( string a_SqlCommandText, 
								ENoteRecFlavor a_noteFlavor, 
								int a_noteId, DateTime a_date, long a_clinicId  )
		{
			bool		l_bTmp		= false;
			IDbCommand	l_iDbCommand = CreateCommand( a_SqlCommandText );

			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.Type, 
				DbType.Byte, 1 ).Value = a_noteFlavor;

			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.NoteId, 
				DbType.Int32, 1 ).Value = a_noteId;

			StoredProcBase.AddParameter( l_iDbCommand,
				 NoteCol.Date, 
				DbType.DateTime, 1 ).Value = a_date;

			if ( StoredProcBase.ExecuteNonQuery( l_iDbCommand ) != 0 )
			{
				l_bTmp = true;
			}

			return l_bTmp;
			
		}

		/// <summary>
		/// For Single Note operations, with note text, no date.
		/// &nbsp;
		/// </summary>
		/// <returns></returns>
		private static bool SingleNote_NonQuery( string a_SqlCommandText, 
					ENoteRecFlavor a_noteFlavor, 
					int a_noteId, string a_note, long a_clinicId )
		{
			bool		l_bTmp		= false;
			IDbCommand	l_iDbCommand = CreateCommand( a_SqlCommandText );

			// Text is added first to match the placeholder order of the insert and update
			// statements that put Text first.
			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.Text, 
				DbType.AnsiStringFixedLength, 4000 ).Value = a_note;

			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.Type, 
				DbType.Byte, 1 ).Value = a_noteFlavor;

			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.NoteId, 
				DbType.Int32, 1 ).Value = a_noteId;

			if ( StoredProcBase.ExecuteNonQuery( l_iDbCommand ) != 0 )
			{
				l_bTmp = true;
			}

			return l_bTmp;
			
		}

		/// <summary>
		/// For Single Note operations, with date and note text specified, return true if any
		/// rows in the database as affected, otherwise return false.
		/// &nbsp;
		/// </summary>
		private static bool SingleNote_NonQuery( string a_SqlCommandText, 
					ENoteRecFlavor a_noteFlavor, 
					int a_noteId, DateTime a_date, string a_note, long a_clinicId  )
		{
			bool		l_bTmp		= false;

			IDbCommand	l_iDbCommand = CreateCommand( a_SqlCommandText );

			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.Text, 
				DbType.AnsiStringFixedLength, 4000 ).Value = a_note;

			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.Type, 
				DbType.Byte, 1 ).Value = a_noteFlavor;

			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.NoteId, 
				DbType.Int32, 1 ).Value = a_noteId;

			StoredProcBase.AddParameter( l_iDbCommand, 
				NoteCol.Date, 
				DbType.DateTime, 1 ).Value = a_date;

			// True means at least one row was affected; zero affected rows gives false rather than
			// an exception.
			if ( StoredProcBase.ExecuteNonQuery( l_iDbCommand ) != 0 )
			{
				l_bTmp = true;
			}

			return l_bTmp;
			
		}

		#endregion

		#region Private, set default values and primary key of the resulting table

		/// <summary>
		/// Called from Sel_Note...() on the selected table.
		/// Sets default values and Primary Key to the input data table.
		/// &nbsp;
		/// </summary>
		private static void Notes_SetColumnDefaultsAndPrimaryKey( DataTable a_importTable )
		{
			DataColumn[] l_keys = new DataColumn[ 2 ];

			// Set the default values
			//
			a_importTable.Columns[ NoteCol.Type	].DefaultValue		= 0;			// in Enum table.
			a_importTable.Columns[ NoteCol.Text ].DefaultValue		= "";			
			a_importTable.Columns[ NoteCol.NoteId ].DefaultValue		= 0;			
			// DateTime.Today is taken once, when this method runs, not when a row is added.
			a_importTable.Columns[ NoteCol.Date ].DefaultValue		= DateTime.Today;

			// Set the primary key
			//
			l_keys[0]						= a_importTable.Columns[ NoteCol.NoteId ];
			l_keys[1]						= a_importTable.Columns[ NoteCol.Type ];

			a_importTable.PrimaryKey	= l_keys;

		}


		#endregion
		#region Private generic additional support for the SP_API to be used in the future

		private static int NoteTableUpdater( string a_command, DataTable a_table, 
						long a_clinicId, bool a_insert )
		{
			IDbCommand l_iDbCommand = StoredProcBase.CreateCommand( a_command );
			StoredProcBase.AddParameter( l_iDbCommand, NoteCol.Text,	DbType.AnsiStringFixedLength, 4000 );
			StoredProcBase.AddParameter( l_iDbCommand, NoteCol.Type,	DbType.Byte, 1 );
			StoredProcBase.AddParameter( l_iDbCommand, NoteCol.NoteId,	DbType.Int32, 1);
			StoredProcBase.AddParameter( l_iDbCommand, NoteCol.Date,	DbType.DateTime, 1);
			
			// Only inserts are carried out; any other request returns 0 rows without running.
			if ( a_insert )
			{
				 return	StoredProcBase.ExecuteInsert(  a_table, l_iDbCommand );
			}
			else
			{
				return 0;
			}
		}

		#endregion
	}
} // namespace
