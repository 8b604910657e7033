/*
 * Orders treatment cases by Position, with Description breaking ties. TxCaseArray.Resort uses it,
 * so AllCases comes back in this order.
 */
namespace Rallato.POAssist.Progress.TxCases.Sorters
{
	public class TxCaseComparer:System.Collections.IComparer
	{
		public TxCaseComparer(){}
		#region IComparer Members

		public int Compare (object x, object y)
		{
			TxCase case1 = (TxCase)x;
			TxCase case2 = (TxCase)y;
			
			int retVal = case1.Position.CompareTo(case2.Position);
			if(retVal == 0)
			{
				retVal =case1.Description.CompareTo(case2.Description);
			}
			return retVal;
		}

		#endregion


	}
}
