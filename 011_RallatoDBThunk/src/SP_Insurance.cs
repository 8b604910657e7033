using System;
using System.Data;
using System.Data.SqlClient;

namespace Rallato.DBThunk
{
	/// <summary>
	/// An Insurance Record Consists of a String (company name)
	///   Followed by an Int32 and perhaps one other entity.
	///   
	///   This class packages, in a Data Table, a selection of rows
	///   from the Insurance Table tailored to the needs of the 
	///   Forms.
	/// </summary>
	public sealed class SP_Insurance : StoredProcBase
	{
		/// <summary>
		/// The two-table join keeps only Insured rows whose plan id matches an Insurance row's id,
		/// so an insured entry with no matching plan returns no row at all.
		/// </summary>
		private static readonly string SELECT_INSURANCE_BYID = string.Format( "SELECT {0}, {1}, {2}, {3}, {4} " +
			 "FROM {5},{6} " +
					"WHERE {6}.{2} = ? " +
					"AND {6}.{3} = {5}.{0}"
				
			,  InsCol.InsId			// 0
			,  InsCol.InsCoName		//1
			,  InsCol.InsuredId		// 2
			,  InsCol.InsPlanId		//3
			,  InsCol.InsPartyId	//4
			,  DxTableName.Insurance	//5
			,  DxTableName.Insured	//6
            );

		public SP_Insurance()
		{
		}

		/// <summary>
		/// Get Data from Insured table, used to initialize a new edit form.
		/// </summary>
		public static DataTable Sel_InsuranceById( int a_insuredID, long a_ClinicId )
		{
			// The query has one positional placeholder, so exactly one parameter must be added;
			// the clinic id is not bound.
			IDbCommand l_iDbCommand = CreateCommand( SELECT_INSURANCE_BYID );

			IDbDataParameter l_iParm_NoteId = StoredProcBase.AddParameter( l_iDbCommand, 
				InsCol.InsuredId, 
				DbType.Int32, 
				1);

			l_iParm_NoteId.Value = a_insuredID;

			// The first argument names the result table, for example "Insurance-42" for insured id
			// 42.
			DataTable l_dataTable = StoredProcBase.ExecuteSelect( "Insurance-" + a_insuredID, l_iDbCommand );

			// Defaults apply only to rows added to the table later; rows already read keep their
			// database values.
			DXInsurance_SetColumnDefaults( l_dataTable );

			return l_dataTable;
		}

		/// <summary>
		/// Initialize with blanks/0 values
		/// </summary>
		private static void DXInsurance_SetColumnDefaults( DataTable a_InsuranceTable )
		{
			a_InsuranceTable.Columns[ InsCol.InsId ].DefaultValue			= 0;
			a_InsuranceTable.Columns[ InsCol.InsCoName ].DefaultValue		= "";
			a_InsuranceTable.Columns[ InsCol.InsPartyId ].DefaultValue		= 0;
			a_InsuranceTable.Columns[ InsCol.InsPlanId ].DefaultValue		= 0;
			a_InsuranceTable.Columns[ InsCol.InsuredId ].DefaultValue		= 0;

		}

	}
} // namespace
