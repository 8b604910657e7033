/*
 * Sorts procedure containers by case visit number, placing visit 0 after all numbered visits, then
 * by date, then by tooth, then by ADA code.
 */
using System;
using System.Collections;

using Rallato.POAssist.Progress.Items;
using Rallato.PORep.TreatmentPlan;

namespace Rallato.POAssist.Progress.TxCases.Sorters
{
	/// <summary>
	/// Summary description for ProcedureVisitComparer.
	/// </summary>
	public class ProcedureVisitComparer : System.Collections.IComparer
	{
		public ProcedureVisitComparer()
		{
		}

		#region IComparer Members

		public int Compare (object x, object y)
		{
			ProcedureContainer tx = (ProcedureContainer)x;
			ProcedureContainer txy =(ProcedureContainer)y;

			//group the procedures by case visit
			short xVisit = tx.TxCaseVistNumber==0? (short)999:tx.TxCaseVistNumber;
			short yVisit = txy.TxCaseVistNumber==0? (short)999:txy.TxCaseVistNumber;


			int retVal =xVisit.CompareTo(yVisit);

			if (retVal==0)
			{
				//sort by date
				retVal = tx.Date.CompareTo(txy.Date);
				if(retVal==0)
				{

					//then by tooth
					string test1 = tx.ToothString;
					string test2 = txy.ToothString;

					// A single-digit tooth is padded with a leading space so that "8" sorts before
					// "12". Without padding, '8' > '1' would put it after.
					if (test1.Length==1 && Char.IsDigit(test1,0))
					{
						test1=" "+test1;
					}
					if (test2.Length==1 && Char.IsDigit(test2,0))
					{
						test2=" "+test2;
					}

					retVal = test1.CompareTo(test2);
					if (retVal==0)
					{
						//then by ada code
						retVal =tx.AdaCode.CompareTo(txy.AdaCode);
					}
				}
			}
			return retVal;
		}

		#endregion
	}
}
