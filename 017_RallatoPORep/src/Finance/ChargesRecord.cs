/*
 * Maps charge rows onto the shared ledger columns and loads a patient's charges.
 */
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Finance
{
	/// <summary>
	/// A charge of a patient.
	/// </summary>
	[TableMapping("Charges_dat")]
	public class ChargesRecord : LedgerEntryRecord
	{
		public static EntityCollection LoadByPatIdEx(Connection connection, int id)
		{
			// A null connection is replaced by a new one, and rows come oldest first.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(ChargesRecord), "WHERE `PatId` = ? ORDER BY `Date`", id);
		}
	}
}
