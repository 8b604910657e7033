/*
 * Selects the patients of a practice by provider and name ranges, then gathers their treatment
 * cases, with filters that narrow cases by finance expiration, priority and status and narrow
 * procedures by create and entry dates. LoadPraticeCasesByFilter loads every small patient record
 * and passes them through FilterPatient. It hands the patients that remain to FilterCases, which
 * installs the case and procedure filters on each patient's TreatmentCases and keeps only those
 * that have cases. An optional abort dialog is reset with a step count, updated every fifth
 * patient and polled so the load can stop early. TxCaseStatusHistory wraps one saved case status
 * record.
 */
using System;
using System.Collections;

using Rallato.PORep.FamilyFile;
using Rallato.Persist;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist.Progress.TxCases
{
	/// <summary>
	/// Matches a treatment case against an inclusive finance expiration range and optional priority
	/// and status lists; a null or empty list puts no limit on that attribute.
	/// </summary>
	public class TxCaseFilter
	{
		Rallato.PORep.ECasePriority[] m_priorities;
		Rallato.PORep.ECaseStatus[] m_statuses; 

        /// <summary>
        /// These defaults are always overwritten by the constructor, so the range in use is exactly
        /// the one passed in.
        /// </summary>
        System.DateTime m_beginRange = System.DateTime.MinValue;
        System.DateTime m_endRange = System.DateTime.MaxValue;

        public TxCaseFilter(Rallato.PORep.ECasePriority[] priorities,
                            Rallato.PORep.ECaseStatus[] statuses,
                            DateTime beginFeeExpirationRange,
                            DateTime endFeeExpirateionRange)
		{
			m_priorities = priorities;
			m_statuses = statuses;

            m_beginRange = beginFeeExpirationRange;
            m_endRange = endFeeExpirateionRange;
		}

        /// <summary>
        /// The tests run in order, and the later ones are skipped once one fails. Example: a case
        /// with priority P passes a priority list {P, Q} but fails {Q}, and with an empty status
        /// list its status is not checked.
        /// </summary>
        public bool CaseInRange(TxCase txcase)
        {
            bool bRet = true;

            // only filter by finance plan expiration date
            if(txcase.FinanceExpirationDate < m_beginRange ||
               txcase.FinanceExpirationDate > m_endRange)
            {
                bRet = false;
            }

            if(bRet && m_priorities != null && m_priorities.Length > 0)
            {
                bool bMatches = false;
                // A linear scan that stops at the first equal priority.
                foreach(Rallato.PORep.ECasePriority ecp in m_priorities)
                {
                    if(txcase.Priority == ecp)
                    {
                        bMatches = true;
                        break;
                    }
                }
                
                if(!bMatches)
                {
                    bRet = false;
                }
            }

            if(bRet && m_statuses != null && m_statuses.Length > 0)
            {
                bool bMatches = false;
                foreach(Rallato.PORep.ECaseStatus ecs in m_statuses)
                {
                    if(txcase.Status == ecs)
                    {
                        bMatches = true;
                        break;
                    }
                }
                
                if(!bMatches)
                {
                    bRet = false;
                }
            }
            
            return bRet;
        }
    }

	/// <summary>
	/// A read-through wrapper over one case status record. Key, Status and CaseId are read-only
	/// here, while ModifiedDate and Comment write straight into the record.
	/// </summary>
	public class TxCaseStatusHistory : IDisposable, Rallato.PORep.IMetaDataCollection
	{
		Rallato.PORep.TreatmentPlan.TxCaseStatusRecord m_record;

		internal TxCaseStatusHistory(Rallato.PORep.TreatmentPlan.TxCaseStatusRecord record)
		{
			m_record = record;
		}

		/// <summary>
		/// Only drops the record reference; nothing is written or deleted.
		/// </summary>
		public void Dispose()
		{
			m_record = null;
		}

		/// <summary>
		/// Builds and saves a new status record. A wrapper is returned only when Save reports
		/// success; otherwise the result is null, so callers must check for null.
		/// </summary>
		static internal TxCaseStatusHistory CreateNewStatusHistoryRecord(int caseId,
			DateTime modifiedDate,
			Rallato.PORep.ECaseStatus estatus,
			string comment)
		{
			Rallato.PORep.TreatmentPlan.TxCaseStatusRecord record = new Rallato.PORep.TreatmentPlan.TxCaseStatusRecord();
			record.CaseId = caseId;
			record.ModifiedDate = modifiedDate;
			record.Comment = comment;
			record.Status = estatus;

			if(record.Save())
			{
				return new TxCaseStatusHistory(record);
			}
			else
			{
				return null;
			}
		}

		public int Key
		{
			get{ return m_record.CaseStatusId; }
		}

		public DateTime ModifiedDate
		{
			get{ return m_record.ModifiedDate;}
			set{ m_record.ModifiedDate = value; }
		}

		public Rallato.PORep.ECaseStatus Status
		{
			get{ return m_record.Status; }
		}

		public string Comment
		{
			get{ return m_record.Comment; }
			set{ m_record.Comment = value; }
		}

		public int CaseId
		{
			get{ return m_record.CaseId; }
		}

		public string StatusString
		{
			get
			{
				// The status enum's integer value is used as the index into the lookup table.
				return Rallato.PORep.TreatmentPlan.TxCaseStatusRecord.CaseStatusStrLookup[(int)Status];
			}
		}
		#region IMetaDataQueryEnabled Members

		/// <summary>
		/// Metadata queries are passed straight to the underlying record.
		/// </summary>
		public object QueryMetaData(Rallato.PORep.EMetaDataType type)
		{
			return m_record.QueryMetaData(type);
		}
		#endregion
	}

	/// <summary>
	/// Keeps procedures whose create date and entry date both fall inside their inclusive ranges.
	/// </summary>
	public class TxProcedureFilter
	{
        System.DateTime m_beginCreateRange = System.DateTime.MinValue;
        System.DateTime m_endCreateRange = System.DateTime.MaxValue;
        System.DateTime m_beginEntryRange = System.DateTime.MinValue;
        System.DateTime m_endEntryRange = System.DateTime.MaxValue;

		public TxProcedureFilter(
			System.DateTime beginRangeCreateDate, System.DateTime endRangeCreateDate,
			System.DateTime begingRangeEntryDate, System.DateTime endRangeEntryDate)
		{
			m_beginCreateRange = beginRangeCreateDate;
			m_endCreateRange = endRangeCreateDate;
            m_beginEntryRange = begingRangeEntryDate;
            m_endEntryRange = endRangeEntryDate;
		}

		/// <summary>
		/// Create dates are compared by calendar day only, so a procedure created late on the end
		/// day still passes. The entry date is compared with its full time value, so an entry made
		/// later on the end day than the end bound's time fails.
		/// </summary>
		public bool ProcedureInRange(POAssist.Progress.Items.ProcedureContainer procedure)
		{
			DateTime dt = procedure.CreateDate;
			if(dt.Date >= m_beginCreateRange.Date)
			{
				if(procedure.CreateDate.Date <= m_endCreateRange.Date)
				{
					if(procedure.Date>= m_beginEntryRange &&
						procedure.Date <= m_endEntryRange)
					{
						return true;
					}
				}
			}

			return false;
		}
	}



	/// <summary>
	/// Utility class to provide filtering and loading services for
	/// the entire treatment plan for a practice
	/// </summary>
	public class TxTreatmentPraticeLoader
	{
		/// <summary>
		/// Sets the progress granularity: the abort dialog gets one step per five patients. For
		/// example, 23 patients give 23 / 5 = 4 steps, with status updates at patients 5, 10, 15
		/// and 20.
		/// </summary>
		private const int m_patientModNum = 5;

		/// <summary>
		/// The constructor is private, so the class is used only through its static members.
		/// </summary>
		private TxTreatmentPraticeLoader()
		{}


		/// <summary>
		/// Loads all cases in practice via the provided filter
		/// </summary>
		/// <param name="txfilter"></param>
		/// <returns></returns>
		public static TreatmentCases[] LoadPraticeCasesByFilter(TxTreatmentPraticeFilter txfilter, IAbortDlg abortDlg)
		{
			// Every patient in the practice is loaded first; narrowing by provider and name
			// happens in memory in FilterPatient.
			EntityCollection patientCollection = SmallPatientRecord.LoadAll();

			if(abortDlg != null)
			{
				// This is integer division, so fewer than five patients reset the dialog with zero
				// steps.
				abortDlg.ResetAbortDlg(patientCollection.Count / m_patientModNum, 
					"Loading Patients");
			}

			ArrayList patientListNarrowed = FilterPatient(patientCollection, txfilter, abortDlg);

			// ToArray with the element type produces a typed TreatmentCases array; when no patient
			// qualifies it is zero-length.
			return (TreatmentCases[])FilterCases(patientListNarrowed, txfilter).ToArray(typeof(TreatmentCases));
		}



        /// <summary>
        /// Walks the patients in load order and keeps those inside every active bound. A bound is
        /// inactive when it is null, empty or the "&lt;ALL&gt;" placeholder. Provider ids are
        /// compared case-sensitively with the patient's primary provider, and names
        /// case-insensitively with Name_LFM. A value equal to a bound passes.
        /// </summary>
        private static ArrayList FilterPatient(EntityCollection patients, TxTreatmentPraticeFilter filter, IAbortDlg abortDlg)
        {
            ArrayList retList = new ArrayList();
            int count = 0;
            int patTotal = patients.Count;

            foreach(SmallPatientRecord sprecord in patients)
            {
                // user aborted
                if(abortDlg != null && abortDlg.UserAborted())
                {
                    // Aborting keeps the patients already accepted, so the caller still gets cases
                    // for a partial list.
                    break;
                }

                // When a dialog is present, count rises for every patient visited, whether or not
                // it is filtered out, so the status text counts all processed patients.
                if(abortDlg != null && ++count % m_patientModNum == 0)
                {
                    abortDlg.UpdateStatus(string.Format("Processing patient {0} of {1}",
                        count, patTotal));
                }

                // provider provided is not all place holder continue filter by provider
                if(filter.BeginProvider != null && filter.BeginProvider != "" &&
                    filter.BeginProvider != "<ALL>" &&
                    string.Compare(sprecord.PrimaryProviderId, filter.BeginProvider) == -1)
                {
                    continue;
                }
                if(filter.EndProvider != null && filter.EndProvider != "" &&
                    filter.EndProvider != "<ALL>" &&
                   string.Compare(sprecord.PrimaryProviderId, filter.EndProvider) == 1)
                {
                    continue;
                }
                // begin patient provided and it is not the all place holder continue with check
                if(filter.BeginPatientName != null && filter.BeginPatientName != "" &&
                    filter.BeginPatientName != "<ALL>" &&
                      string.Compare(sprecord.Name_LFM, filter.BeginPatientName, true) == -1)
                {
                    continue;
                }
                if(filter.EndPatientName != null && filter.EndPatientName != "" &&
                    filter.EndPatientName != "<ALL>" &&
                    string.Compare(sprecord.Name_LFM, filter.EndPatientName, true) == 1)
                {
                    continue;
                }

                // finally add patient to selected list
                retList.Add(new Patient(sprecord.PatientId));
            }

            return retList;
        }



		/// <summary>
		/// iterate thru patient list adding cases to treatment cases object for
		/// each patient
		/// </summary>
		static private ArrayList FilterCases(ArrayList patients, TxTreatmentPraticeFilter filter)
		{
			ArrayList tcasesCollection = new ArrayList();

			foreach(Patient ptn in patients)
			{
				// Both filters are set before AllCases is read, so they are already in place when
				// the cases are counted.
				ptn.Progress.TreatmentCases.CaseFilter = filter.CaseFilter;
				ptn.Progress.TreatmentCases.ProcedureFilter = filter.ProcedureFilter;

				// add treatment cases in only if there are cases....
				if(ptn.Progress.TreatmentCases.AllCases.Length > 0)
				{
					// The patient's TreatmentCases object itself is collected, carrying the
					// filters just set.
					tcasesCollection.Add(ptn.Progress.TreatmentCases);
				}
			}
			return tcasesCollection;
		}

	}

	/// <summary>
	/// A plain settings object passed to LoadPraticeCasesByFilter. The name and provider bounds
	/// accept null, empty or "&lt;ALL&gt;" to mean unbounded, and CaseFilter and ProcedureFilter
	/// are handed to each patient's TreatmentCases.
	/// </summary>
	public class TxTreatmentPraticeFilter
	{
		#region public_members
		public string BeginPatientName;
		public string EndPatientName;

		public string BeginProvider;
		public string EndProvider;
		
		/// <summary>
		/// does not apply to unit progress (at this time)
		/// </summary>
		public TxProcedureFilter ProcedureFilter;
		public TxCaseFilter CaseFilter;
		#endregion
	}
}
