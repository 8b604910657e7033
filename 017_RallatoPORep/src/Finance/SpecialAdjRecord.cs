/*
 * Maps special adjustment rows onto the shared ledger columns and loads a patient's adjustments.
 */
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Finance
{
	/// <summary>
	/// A special adjustment of a patient.
	/// </summary>
	[TableMapping("SpecialAdj_dat")]
	public class SpecialAdjRecord : LedgerEntryRecord
	{
		public static EntityCollection LoadByPatIdEx(Connection connection, int id)
		{
			// Rows come oldest first; a null connection gets a new one.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(SpecialAdjRecord), "WHERE `PatId` = ? ORDER BY `Date`", id);
		}
	}
}
