using System;
using System.Data;

namespace Rallato.DBThunk
{
	/// <summary>
	/// Practice table access. Its columns come back in PracticeCol order.
	/// </summary>
	public sealed class SP_Practice : StoredProcBase
	{
		private static readonly string SELECT_PRACTICE = string.Format("SELECT PracticeId, BiomEnabled FROM {0} ORDER BY PracticeId",
			DxTableName.Practice);

		private SP_Practice()
		{
		}

		/// <summary>
		/// The practice rows; like every SP_ call, the clinic id is not bound.
		/// </summary>
		public static DataTable Sel_Practice(long a_ClinicId)
		{
			return ExecuteSelect("Practice", CreateCommand(SELECT_PRACTICE));
		}
	}
}
