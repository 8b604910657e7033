/*
 * Loads the status history entries for one case and keeps them sorted newest first by
 * ModifiedDate, with Key breaking ties. The class acts as its own comparer for that sort. Dispose
 * disposes each entry before clearing the list.
 */
using System;
using System.Collections;

using Rallato.POAssist.POACollection;
using Rallato.PORep.TreatmentPlan;
using Rallato.Persist;

namespace Rallato.POAssist.Progress.TxCases
{
	/// <summary>
	/// Summary description for TxCaseStatusHistoryArray.
	/// </summary>
	internal class TxCaseStatusHistoryArray:StronglyTypedBaseArrayClass, IDisposable, IComparer
	{
		internal TxCaseStatusHistoryArray(TxCase txCase)
			:base(typeof (TxCaseStatusHistory))
		{
			EntityCollection allRecords=TxCaseStatusRecord.LoadByCaseId(txCase.CaseId);
			foreach(TxCaseStatusRecord rec in allRecords)
			{
				Add(new TxCaseStatusHistory(rec));
			}
			Resort();
		}

		#region IDisposable Members

		public void Dispose ()
		{
			foreach(TxCaseStatusHistory tch in m_array)
			{
				tch.Dispose();
			}
			m_array.Clear();
		}

		#endregion

		#region IComparer Members

		public int Compare (object x, object y)
		{
			TxCaseStatusHistory xRec =(TxCaseStatusHistory)x;
			TxCaseStatusHistory yRec =(TxCaseStatusHistory)y;

			// The arguments are passed as y then x, which reverses the order: later dates come
			// first, and for equal dates the larger Key comes first.
			int returnValue =DateTime.Compare(yRec.ModifiedDate,xRec.ModifiedDate);
			if (returnValue == 0)
			{
				returnValue = yRec.Key.CompareTo(xRec.Key);
			}
			return returnValue;
		}

		#endregion

		public void Resort()
		{
			// Sorts with this object's Compare method, giving the newest-first order.
			m_array.Sort(this);
		}

		// just to give us strong typing
		public TxCaseStatusHistory[] ToArray()
		{
			return (TxCaseStatusHistory[])m_array.ToArray(typeof(TxCaseStatusHistory));
		}
	}

}
