using System;
using System.Data;

namespace Rallato.DBThunk
{
	/// <summary>
	/// Binding to a particular row in a DataTable, for perspicuous
	///The parotid system uses simple database for storing 'Notes'.  
	///Notes consist of a particular type, a particular Id a Date, and
	///1-N lines of text.
	///&nbsp;
	/// </summary>
	internal class NoteDataTableBinder
	{
		//
		// m_dataTable is the dataTable object instantiated externally.
		//
		private DataTable		m_dataTable;

		//
		// Column name for the note Identifier  is COMPULSORY !!
		// Column name for the note DATE is OPTIONAL, might be null
		private string			m_noteIdColName;
		/// <summary>
		/// Stays null until BindDate is called; a null value makes every row use the id-only
		/// operations.
		/// </summary>
		private string			m_noteDateColName;
		private ENoteRecFlavor	m_enoteType;

		private long			m_clinicId;

		//
		// A default name for the text column if not specified
		//
		internal static readonly string DEFAULT_NOTE_TEXT_COLNAME = "NoteText";

		//
		// The four Operations
		//
		internal	enum	ApplyOperationType : byte
		{
			Insert = 0,
			Update = 1,
			Select = 2,
			Delete = 3
		}


		#region Constructor/Destructor/

		/// <summary>
		/// Construct with a data table, Note Flavor, DataColumn in which to place the text 
		/// (insert, select default),
		/// DataColumn for Id and Date
		/// &nbsp;
		/// </summary>
		internal NoteDataTableBinder( DataTable a_table, 
										ENoteRecFlavor a_enoteType, 
										long a_clinicId )
		{
			//
			// Add the designated text column if not already there.
			//
			if ( !a_table.Columns.Contains( DEFAULT_NOTE_TEXT_COLNAME) )
			{
				// The text column is added to the caller's table itself, so the caller sees the
				// change.
				a_table.Columns.Add( DEFAULT_NOTE_TEXT_COLNAME, 
					Type.GetType("System.String") );
			}
			//
			// Bind members
			//
			m_dataTable	= a_table;		
			m_enoteType	= a_enoteType;

			m_clinicId	= a_clinicId;
			
		}


		#endregion ////////////////////////////////////



		#region Internal provided interface, bindings, and Perform OPeration on a single row or all rows.

		/// <summary>
		/// Let the class know the name of the Id column.
		/// ID is COMPULSORY  for all Note operations, Date is not necessary, and might 
		/// challenge your default column type assertions.
		/// &nbsp;
		/// </summary>
		/// <param name="a_idColumnName">Column name for note Id</param>
		internal void BindId( string a_idColumnName )
		{
			m_noteIdColName	= a_idColumnName;
		}


		/// <summary>
		/// Let the class know the name of the Date column. 
		/// ID is COMPULSORY  for all Note operations, Date is not necessary, and might 
		/// challenge your default column type assertions.
		/// &nbsp;
		/// </summary>
		/// <param name="a_dateColumnName">Name of Date Column.</param>
		internal void BindDate( string a_dateColumnName )
		{
			m_noteDateColName	= a_dateColumnName;
		}

		#endregion /////////////////////////////////////


		//
		// Select, Insert, Update, Delete All rows in a data table.
		//
       
		#region Operations, ALL operations on the table

		/// <summary>
		/// Apply the note operation to all rows in the table.  The date column can be null,
		/// but the Id column is
		/// compulsory.  Return the total number of rows affected.
		/// &nbsp;
		/// </summary>
		internal int PerformSelect()
		{
			return PerformOperation( ApplyOperationType.Select );
		}

		/// <summary>
		/// Apply the note operation to all rows in the table.  The date column can be null,
		/// but the Id column is
		/// compulsory.  Return the total number of rows affected.
		/// &nbsp;
		/// </summary>
		internal int PerformInsert()
		{
			return PerformOperation( ApplyOperationType.Insert );
		}

		/// <summary>
		/// Apply the note operation to all rows in the table.  The date column can be null,
		/// but the Id column is
		/// compulsory.  Return the total number of rows affected.
		/// &nbsp;
		/// </summary>
		internal int PerformDelete()
		{
			return PerformOperation( ApplyOperationType.Delete );
		}

		/// <summary>
		/// Apply the note operation to all rows in the table.  The date column can be null,
		/// but the Id column is
		/// compulsory.  Return the total number of rows affected.
		/// &nbsp;
		/// </summary>
		internal int PerformUpdate()
		{
			return PerformOperation( ApplyOperationType.Update );
		}

		#endregion  ///////////////////////////////////

		#region Operations for individual rows

		/// <summary>
		/// Note Operations return int.
		/// internal factor for all the other operations on all rows.
		/// &nbsp;
		/// </summary>
		private int PerformOperation( ApplyOperationType l_eop )
		{
			int			l_count		= 0;

			// Each row runs its own existence check and command, so a table of N rows issues about
			// 2N database round trips.
			foreach( DataRow l_rowTmp in m_dataTable.Rows )
			{
				if ( PerformOperation( l_rowTmp, l_eop ) )
				{
					l_count++;
				}
			}
			//
			// Select operations as result in changes to all rows.  AcceptChanges so its
			// not a wholesale Insert, since all rows have been marked 'changed' by those
			// selects.
			//
			if ( l_eop == ApplyOperationType.Select )
			{
				// Select writes text into every row, so without AcceptChanges every row would
				// count as modified at the next save.
				m_dataTable.AcceptChanges();
			}

			return l_count;
		}


		/// <summary>
		/// Apply the note opereration to the text of the data table,
		/// useful for data tables with many note records in them.
		/// &nbsp;
		/// </summary>
		internal bool PerformOperation( DataRow l_row, 
											ApplyOperationType l_eop )
		{
			bool					l_bTmp		= false;
			string					l_note;
			// Read only when a date was found; the zero tick value is never sent.
			System.DateTime			l_date		= new DateTime(0);
			bool					l_bHasDate; 

			// Test for the readiness of the argument
			//
			if ( l_row.IsNull( m_noteIdColName ) )
			{
				//
				// Leave before activation
				//
				return l_bTmp;
			}
			//
			// Do we have an argument to go on (ID not null)
			//
			int l_lTmp = (int)l_row[m_noteIdColName];

			// An id of 0 is treated as "no note" and the row is skipped.
			if ( 0 == l_lTmp )
			{
				//
				// We can't accept this data
				//
				return l_bTmp;
			}

			//
			// Test for the use of a DATE column
			//
			if ( m_noteDateColName != null && !l_row.IsNull( m_noteDateColName )  )
			{	
				l_bHasDate	= true;
				l_date		= (DateTime)l_row[m_noteDateColName];
			}
			else
			{
				l_bHasDate	= false;
			}



			//
			// Branch Values (dispatcher open code)
			//
			switch ( l_eop )
			{

			//
			// Delete
			//
			case ( ApplyOperationType.Delete ):
				//
				// ID+DATE KEYS
				//
				if ( l_bHasDate )
				{
					if ( SP_Note.Delete_SingleNote( m_enoteType, 
													l_lTmp, l_date, m_clinicId ) )
					{
						l_bTmp	= true;
					}
				}
				else
				{
					// ID ONLY
					if ( SP_Note.Delete_SingleNote( m_enoteType, 
													l_lTmp, m_clinicId ) )
					{
						l_bTmp			= true;
					}
				}

				break;

			//
			// Insert
			//
			case ( ApplyOperationType.Insert ):

				// A null text is not inserted; an empty string still is.
				if ( l_row.IsNull( DEFAULT_NOTE_TEXT_COLNAME ) )
				{
					//
					// We can't insert a null note
					return false;
				}
				l_note = (string)l_row[DEFAULT_NOTE_TEXT_COLNAME];

				if ( l_bHasDate )
				{
					if ( SP_Note.Insert_SingleNote( m_enoteType, l_lTmp, l_date, l_note, m_clinicId ) )
					{
						l_bTmp			= true;
					}
				}
				else
				{
					if ( SP_Note.Insert_SingleNote( m_enoteType, l_lTmp, l_note, m_clinicId ) )
					{
						l_bTmp		= true;
					}
				}
					
				break;

			//
			// Select
			//
			case ( ApplyOperationType.Select ):
				if ( l_bHasDate )
				{
					//
					// ID and DATES
					//
					l_note = SP_Note.Select_SingleNoteText( m_enoteType, 
															l_lTmp, l_date, m_clinicId );
				}
				else
				{
					//
					// ID ONLY
					//
					l_note = SP_Note.Select_SingleNoteText( m_enoteType, 
															l_lTmp, m_clinicId );
				}

				// Null means no database row, so the text is cleared to DBNull and the row is not
				// counted.
				if ( l_note == null )
				{
					//
					// No row, rows aren't Changed if not any to change
					//
					l_row[DEFAULT_NOTE_TEXT_COLNAME] = System.DBNull.Value;
				}
				else
				{
					//
					// Change the row to reflect the new DataBase value
					//
					l_row[DEFAULT_NOTE_TEXT_COLNAME] = l_note;
					l_bTmp					= true;
				}
				break;

			//
			// UPDATE
			//
			case ( ApplyOperationType.Update ):

				// Empty text deletes the note instead of storing a blank.
				if (  !l_row.IsNull(DEFAULT_NOTE_TEXT_COLNAME) 
					&& (string)l_row[DEFAULT_NOTE_TEXT_COLNAME] == "" )
				{
					//
					// Of course, making the DB table clean by deleting this note
					//
					if ( l_bHasDate )
					{
						//
						// ID+DATE KEYS
						//
						if ( SP_Note.Delete_SingleNote( m_enoteType, 
														l_lTmp, l_date, m_clinicId ) )
						{
							l_bTmp	= true;
						}
					}
					else
					{
						// ID ONLY
						if ( SP_Note.Delete_SingleNote( m_enoteType, 
														l_lTmp, m_clinicId ) )
						{
							l_bTmp			= true;
						}
					}
				}
				else
				{ 
					
					// Corrective action if row is not null
					//
					if ( l_row.IsNull( DEFAULT_NOTE_TEXT_COLNAME ) )
					{
						//
						// We can't update with a null note
						return false;
					}
					if ( l_bHasDate )
					{
						if ( SP_Note.Update_SingleNoteText( m_enoteType, 
														l_lTmp, l_date, 
														(string)l_row[DEFAULT_NOTE_TEXT_COLNAME], 
														m_clinicId ) )
						{
							l_bTmp			= true;
						}
					}
					else
					{
						// With no date this updates every dated row that shares the type and id.
						if ( SP_Note.Update_SingleNoteText( m_enoteType, 
															l_lTmp, 
															(string)l_row[DEFAULT_NOTE_TEXT_COLNAME], 
															m_clinicId ) )
						{
							l_bTmp		= true;
						}
					}
				} 

				break;

			}

			return l_bTmp;
		}

		#endregion

	} // class NoteDataTableBinder
}
