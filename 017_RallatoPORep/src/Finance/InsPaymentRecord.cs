/*
 * Maps insurance payment rows onto the shared ledger columns and loads a patient's payments.
 */
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Finance
{
	/// <summary>
	/// An insurance payment for a patient.
	/// </summary>
	[TableMapping("InsPayment_dat")]
	public class InsPaymentRecord : LedgerEntryRecord
	{
		public static EntityCollection LoadByPatIdEx(Connection connection, int id)
		{
			// Rows come oldest first; a null connection gets a new one.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(InsPaymentRecord), "WHERE `PatId` = ? ORDER BY `Date`", id);
		}
	}
}
