/*
 * Builds the in-memory list of alternate case sets for a patient's loaded cases, querying link
 * records case by case over one connection. Case ids already covered by a set are remembered, so
 * each link record reached yields one AlternateCaseSet. Only the first record returned for a case
 * is used.
 */
using System;
using System.Collections;

using Rallato.POAssist.POACollection;
using Rallato.PORep.TreatmentPlan;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.POAssist.Progress.TxCases
{
	internal class AlternateCaseSetArray:StronglyTypedBaseArrayClass
	{
		internal AlternateCaseSetArray(TreatmentCases treamentcases,TxCaseArray items)
			:base(typeof(AlternateCaseSet))
		{
			ArrayList allItems = new ArrayList();
			Manager manager = new Manager();
			Connection conn = manager.CreateConnection();
			foreach(TxCase temp in items)
			{
				// Example: a set links cases 5 and 9. Loading for case 5 records both ids, so case
				// 9 does not load the same set a second time.
				if (!allItems.Contains(temp.CaseId))
				{
					EntityCollection collect=TxCaseCaseLinkRecord.LoadByCaseId(conn,temp.CaseId);
					if (collect.Count>0)
					{
						TxCaseCaseLinkRecord groupRecord = (TxCaseCaseLinkRecord) collect[0];
					
						//get all the cases specified in the group record
						if (groupRecord.TxCaseId1 != 0) allItems.Add(groupRecord.TxCaseId1);
						if (groupRecord.TxCaseId2 != 0) allItems.Add(groupRecord.TxCaseId2);
						if (groupRecord.TxCaseId3 != 0) allItems.Add(groupRecord.TxCaseId3);
						if (groupRecord.TxCaseId4 != 0) allItems.Add(groupRecord.TxCaseId4);

						Add(new AlternateCaseSet(treamentcases, groupRecord));
					}
				}
			}
		}

		// just to give us strong typing
		public AlternateCaseSet[] ToArray()
		{
			// Copies the backing list into a typed array.
			return (AlternateCaseSet[])m_array.ToArray(typeof(AlternateCaseSet));
		}
	}
}
