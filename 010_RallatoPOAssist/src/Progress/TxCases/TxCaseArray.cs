/*
 * Holds a patient's TxCase objects, loaded from case records by patient id. It keeps them sorted
 * with TxCaseComparer and hands out typed arrays, optionally filtered by a TxCaseFilter. The empty
 * constructor gives scratch lists for building results, as in AlternateCaseSet.Cases.
 */
using System;
using System.Collections;

using Rallato.POAssist.POACollection;
using Rallato.POAssist.Progress.TxCases.Sorters;
using Rallato.PORep.TreatmentPlan;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.POAssist.Progress.TxCases
{
	/// <summary>
	/// This is the only object that knows how to load TxCase objects
	/// </summary>
	internal class TxCaseArray:StronglyTypedBaseArrayClass, IDisposable
	{
		internal TxCaseArray():base(typeof(TxCase)){}
		
		internal TxCaseArray(TreatmentCases treatmentCases)
			:base(typeof(TxCase))
		{
			foreach(TxCaseRecord currRec in TxCaseRecord.LoadByPatientId(treatmentCases.Progress.Patient.PatientId))
			{
				Add(new TxCase(treatmentCases,currRec));
			}
			// Sorted once after loading. TreatmentCases also calls Resort each time it makes sure
			// the cases are loaded.
			Resort();
		}


		#region IDisposable Members

		public void Dispose ()
		{
			m_array.Clear();
		}

		#endregion

		internal void Resort()
		{
			m_array.Sort(new TxCaseComparer());
		}

		// just to give us strong typing
		internal TxCase[] ToArray()
		{
			return (TxCase[])m_array.ToArray(typeof(TxCase));
		}

		internal TxCase[] ToArray(TxCaseFilter filter)
		{
			ArrayList filteredCases=new ArrayList();
			foreach (TxCase txCase in m_array)
			{
				// A null filter lets every case through.
				if (filter==null || filter.CaseInRange(txCase))
				{
					filteredCases.Add(txCase);
				}
			}
			return (TxCase[])filteredCases.ToArray(typeof(TxCase));
		}
	}
}
