/*
 * Wraps one stored treatment case record and keeps the case, its procedures and its alternate-case
 * links consistent as a case is created, reordered, re-statused or deleted. The multi-step
 * operations suspend events on the owning TreatmentCases collection, write through DbAdd, DbUpdate
 * or DbDelete, and then resume events. Those three methods validate first and call OnInfoChanged
 * on success. Procedures belong to a case through their TxCaseId and are gathered on demand from
 * the progress item lists rather than stored here. Status history and presenter items are loaded
 * lazily and cached. Case order lives in a spaced Position value, so a case can usually be slotted
 * between neighbours without renumbering the others.
 */
using System;
using Rallato.Common;
using Rallato.PORep;
using Rallato.PORep.TreatmentPlan;
using Rallato.POAssist.Progress.Items;
using Rallato.XMLEngine;

#pragma warning disable CS1591

namespace Rallato.POAssist.Progress.TxCases
{
    /// <summary>
    /// A case holds no procedure list of its own. Membership is computed from each procedure's
    /// TxCaseId, and the default case also claims planned procedures whose TxCaseId is still 0.
    /// </summary>
    public class TxCase : IDisposable, IDBAware
    {
        public const int TXCASE_DESCRIPT_LEN = 50;
        /// <summary>
        /// Gap between neighbouring Position values. Positions are handed out as 10, 20, 30, ...,
        /// so MoveAfter can place a case at a neighbour's Position + 1 without touching the other
        /// cases until a gap is used up.
        /// </summary>
        const short PLACEMENTSPACER = 10;

        #region common data members

        /// <summary>
        /// Backing record for the properties here. Setters write into it, and the Db methods
        /// persist it.
        /// </summary>
        private TxCaseRecord m_record;
        /// <summary>
        /// Owning collection. It supplies the progress data, the patient, alternate-set lookups and
        /// the event suspension used by the multi-step operations.
        /// </summary>
        private TreatmentCases m_treatmentsPointer;
        /// <summary>
        /// Status history cache, null until StatusHistory or MostRecentStatusHistoryRecord first
        /// builds it.
        /// </summary>
        private TxCaseStatusHistoryArray m_caseStatusHistory;
        /// <summary>
        /// Presenter items cache, null until the TxPresenterItems getter first parses it from the
        /// record's XML.
        /// </summary>
        private TxPresenterItems m_presenterItems;
        #endregion

        #region constructors

        /// <summary>
        /// Wraps an existing record without saving anything. CreateBrandNewCase builds a fresh
        /// record and calls DbAdd separately.
        /// </summary>
        internal TxCase(TreatmentCases cases, TxCaseRecord baseRecord)
            : base()
        {
            m_record = baseRecord;
            m_treatmentsPointer = cases;
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Drops only the record and collection references. The cached history and presenter items
        /// are left in place.
        /// </summary>
        public void Dispose()
        {
            m_record = null;
            m_treatmentsPointer = null;
        }
        #endregion

        #region public properities

        public TxCaseRecord TxCaseRecord
        {
            get { return m_record; }
        }

        public int CaseId
        {
            get { return m_record.TxCaseId; }
        }

        public int PatientId
        {
            get { return m_record.PatientId; }
        }

        /// <summary>
        /// This setter and the other setters change the in-memory record only. Nothing reaches the
        /// database until DbUpdate runs.
        /// </summary>
        public ECasePriority Priority
        {
            get { return m_record.Priority; }
            set { m_record.Priority = value; }
        }

        public ECaseStatus Status
        {
            get { return m_record.Status; }
        }

        public string StatusString
        {
            // Uses the status's numeric value as an index into the lookup table.
            get { return TxCaseStatusRecord.CaseStatusStrLookup[(short)Status]; }
        }

        public string Description
        {
            get { return m_record.Description; }
            set { m_record.Description = value; }
        }

        public DateTime CreateDate
        {
            get { return m_record.CreateDate; }
        }

        public short FinanceDescId
        {
            get { return m_record.FinanceDescId; }
            set { m_record.FinanceDescId = value; }
        }

        public DateTime FinanceExpirationDate
        {
            get { return m_record.FinanceExpDate; }
            set { m_record.FinanceExpDate = value; }
        }

        public short Position
        {
            get { return m_record.Position; }
            set { m_record.Position = value; }
        }

        public string Note
        {
            get { return m_record.Note; }
            set { m_record.Note = value; }
        }

        public bool IsDefaultCase
        {
            get { return m_record.IsDefault; }
        }

        /// <summary>
        /// Changes the flag in memory only. A later DbUpdate is needed for it to persist.
        /// </summary>
        internal void SetDefaultFlag(bool flag)
        {
            m_record.IsDefault = flag;
        }

        public string MostRecentHistoryStatusString
        {
            // Reports the newest history entry's status and modification date, for example
            // "Accepted: " followed by its short date. With no history it falls back to the
            // current status and the creation date.
            get
            {
                string statusString;
                if (MostRecentStatusHistoryRecord != null)
                {
                    // Read three times through the property, which builds the history cache on the
                    // first read if needed.
                    statusString = MostRecentStatusHistoryRecord.StatusString + ": " + MostRecentStatusHistoryRecord.ModifiedDate.ToShortDateString();
                }
                else
                {
                    statusString = StatusString + ": " + CreateDate.ToShortDateString();
                }
                return statusString;
            }
        }

        public bool CanBeDefault
        {
            // Cases that are already rejected, completed, accepted or presented never qualify.
            // Within an alternate set only the recommended member qualifies, and a case outside
            // any set always does.
            get
            {
                if (Status == ECaseStatus.Rejected ||
                    Status == ECaseStatus.Completed ||
                    Status == ECaseStatus.Accepted ||
                    Status == ECaseStatus.Presented
                    )
                    return false;

                if (AlternateCaseSet != null)
                {
                    if (IsRecommended)
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
        }

        public TreatmentCases TreamentCases
        {
            get
            {
                return m_treatmentsPointer;
            }
        }

        public TxPresenterItems TxPresenterItems
        {
            get
            {
                // Parsed once from the stored XML. If parsing yields null, an empty collection is
                // cached instead, so this getter never returns null.
                if (m_presenterItems == null)
                {
                    m_presenterItems = TxPresenterItems.GenernateFromXML(m_record.PresentationItemsXML);
                    if (m_presenterItems == null)
                    {
                        m_presenterItems = new TxPresenterItems();
                    }
                }
                return m_presenterItems;
            }
        }

        private string TxPresenterItemsXML
        {
            // Serializes the presenter items, creating them from the record first if needed. A
            // serialization error is logged and the empty string is returned instead of throwing.
            get
            {
                string localXML = "";
                try
                {
                    XLMGenerator generator = new XLMGenerator();
                    localXML = generator.ToXML(TxPresenterItems);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error generating presentation Items xml :" + e.Message);
                }
                return localXML;
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Points every procedure of the case at the given referral, zeroes its amount and saves
        /// it. A failed save or an exception makes the result false, but saves already made are not
        /// undone here. The referral activities are launched afterwards whether or not the updates
        /// succeeded. Events are resumed outside the try, so they are restored after an exception
        /// too.
        /// </summary>
        public bool ReferCaseProcedures(Rallato.Common.Referral.EProviderReferralType referralType, int referralId)
        {
            bool bRetVal = true;

            m_treatmentsPointer.SuspendEvents();
            try
            {
                // Each item is cast to ProcedureContainer. A different type throws and is reported
                // as false.
                foreach (IProgressItemContainer pic in this.AllProcedures)
                {
                    ProcedureContainer pro = (ProcedureContainer)pic;
                    pro.ReferralType = referralType;
                    pro.ReferralId = referralId;
                    pro.Amount = 0;

                    // Saved against the patient from the owning progress data. Both Success and
                    // SuccessWithInfo count as saved.
                    DBOpResult opResult = pro.DbUpdate(m_treatmentsPointer.Progress.Patient);
                    if (opResult.Result != EDBResult.Success && opResult.Result != EDBResult.SuccessWithInfo)
                    {
                        bRetVal = false;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error setting case referrals: " + e.Message);
                bRetVal = false;
            }

            Rallato.Shared.Legacy.ReferralFuncs.LaunchCreateReferralActs(
                PatientId,
                (byte)Rallato.Shared.Legacy.EReferralSetupMethod.TreatmentPlanUpdate,
                referralId,
                Rallato.Shared.Legacy.LegacyFuncs.ConvertToRallatoDate(DateTime.Now)
            );

            m_treatmentsPointer.ResumeEvents();
            return bRetVal;
        }

        /// <summary>
        /// Builds and saves a new Proposed case for the patient, records its first history entry
        /// and moves it in front of insertBefore, or to the front when insertBefore is null.
        /// Returns null unless DbAdd reports plain Success, and also when any step throws.
        /// </summary>
        internal static TxCase CreateBrandNewCase(TreatmentCases treatment, string description, DateTime financeExpDate, TxTemplateNameRecord noteRecord,
            string comment, TxCase insertBefore)
        {
            TxCase txCase = new TxCase(treatment, new TxCaseRecord());

            treatment.SuspendEvents();
            try
            {
                txCase.m_record.PatientId = treatment.Progress.Patient.PatientId;
                txCase.m_record.Priority = ECasePriority.Normal;
                txCase.m_record.Description = description;
                txCase.m_record.CreateDate = DateTime.Now;
                txCase.m_record.FinanceDescId = 0;
                txCase.m_record.FinanceExpDate = financeExpDate;
                // Temporary position. MoveBefore below replaces it once the case is in the
                // collection.
                txCase.m_record.Position = PLACEMENTSPACER;
                txCase.m_record.IsDefault = false;
                txCase.m_record.Status = ECaseStatus.Proposed;

                // An optional note template supplies the initial note text.
                if (noteRecord != null)
                {
                    NotesTxTemplateRecord nt_rec = new NotesTxTemplateRecord((int)noteRecord.NoteTemplateId);
                    txCase.m_record.Note = nt_rec.Text;
                }

                // DbAdd also puts the case into the collection, which MoveBefore needs in order to
                // find it. Events are resumed here because this path returns early.
                if (txCase.DbAdd().Result != EDBResult.Success)
                {
                    treatment.ResumeEvents();
                    return null;
                }
                // Uses the creation time as the history date, so the first entry matches
                // CreateDate.
                txCase.AddNewHistoryStatusNode(comment, txCase.CreateDate, ECaseStatus.Proposed);
                txCase.MoveBefore(insertBefore);
            }
            catch (Exception e)
            {
                txCase = null;
                Console.WriteLine("Error unable to create the new treatementcase: " + e.Message);
            }
            treatment.ResumeEvents();
            return txCase;
        }

        public bool IsRecommended
        {
            // A case outside any alternate set counts as recommended. Inside a set, only the set's
            // RecomendedCase does, compared by CaseId.
            get
            {
                AlternateCaseSet altSet = AlternateCaseSet;
                if (altSet != null)
                {
                    if (altSet.RecomendedCase != null &&
                         altSet.RecomendedCase.CaseId == this.CaseId)
                    {
                        return true;
                    }
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Collects the members of this case's alternate set that have the given status; the scan
        /// does not skip this case itself. Returns an empty array when the case is in no set.
        /// </summary>
        public TxCase[] FindAlternateCaseWithStatusOf(ECaseStatus estatus)
        {
            TxCaseArray casesWithStatusEstatus = new TxCaseArray();

            AlternateCaseSet alt = m_treatmentsPointer.FindAlternativeCaseSet(this);
            if (alt != null)
            {
                foreach (TxCase currentCase in alt.Cases)
                {
                    if (currentCase.Status == estatus)
                    {
                        casesWithStatusEstatus.Add(currentCase);
                    }
                }
            }
            return casesWithStatusEstatus.ToArray();
        }

        /// <summary>
        /// A completed case is locked, and so is any member of a set that already has a completed
        /// case. A move to Accepted is also refused when some set member is already Accepted, and
        /// that includes this case itself, since the scan does not exclude it. The reason is left
        /// empty when the change is allowed.
        /// </summary>
        public bool IsStatusChangeLegal(ECaseStatus estatus, out string reason)
        {
            bool legal = true;
            reason = "";

            if (Status == ECaseStatus.Completed)
            {
                legal = false;
                reason = "The selected Case has been set to 'Completed' and cannot be changed.";
            }
            else
            {
                // Checked before the target status, so a completed sibling blocks every change,
                // including a change to Rejected.
                Rallato.POAssist.Progress.TxCases.TxCase[] otherVarientSet = FindAlternateCaseWithStatusOf(ECaseStatus.Completed);
                if (otherVarientSet.Length > 0)
                {
                    legal = false;
                    reason = "The selected Case is an alternate to a Case that has already been set to 'Completed'.\n"
                           + "In order to update the status of the selected Case, it must first be unlinked from the completed Case.";
                }
                else if (estatus == ECaseStatus.Accepted)
                {
                    if (FindAlternateCaseWithStatusOf(ECaseStatus.Accepted).Length > 0)
                    {
                        legal = false;
                        reason = "The selected Case is an alternate to a Case that has already been set to 'Completed'.\n"
                               + "In order to update the status of the selected Case, it must first be unlinked from the completed Case.";
                    }
                }
            }
            return legal;
        }

        /// <summary>
        /// Applies a status after IsStatusChangeLegal approves it. Accepting or completing a case
        /// inside an alternate set rejects each other member through a recursive call and makes
        /// this case the recommended one; the recursion goes no deeper, since Rejected does not
        /// enter that loop. The record is then saved and the procedures' chart status adjusted.
        /// History entries are written only if the save succeeded. An illegal change returns
        /// GenericOperationFailure with the reason in AdditionalInfoText.
        /// </summary>
        public DBOpResult ChangeCaseStatus(ECaseStatus estatus, string comment, DateTime date)
        {
            DBOpResult rc = new DBOpResult();
            rc.Result = EDBResult.GenericOperationFailure;

            // DbUpdate writes only dirty records, so forcing Dirty makes a same-status call still
            // save the record.
            if (estatus == Status)
            {
                m_record.Dirty = true;
            }

            m_treatmentsPointer.SuspendEvents();
            try
            {
                // Captured before any change, because the assignment below and
                // AddNewHistoryStatusNode both overwrite Status.
                ECaseStatus currentStatus = Status;

                string reason;
                if (IsStatusChangeLegal(estatus, out reason))
                {
                    string rejectedAlternates = "";
                    // The cascade runs before this case's own status is saved, so the siblings'
                    // rejections are written first.
                    if (AlternateCaseSet != null)
                    {
                        if (estatus == ECaseStatus.Accepted ||
                           estatus == ECaseStatus.Completed)
                        {
                            foreach (TxCase alternateCase in AlternateCaseSet.Cases)
                            {
                                if (alternateCase != this)
                                {
                                    // For example, accepting case 'A' gives each sibling the
                                    // comment "Case Rejected as a result of Accepted linked Case
                                    // 'A'.".
                                    string description = "Case Rejected as a result of " + estatus + " linked Case '" + Description + "'.";
                                    if (AlternateCaseSet.RecomendedCase == alternateCase)
                                    {
                                        description += "  This Case was originally marked as recommended.";
                                    }
                                    alternateCase.ChangeCaseStatus(ECaseStatus.Rejected, description, date);
                                    if (rejectedAlternates.Length > 0)
                                    {
                                        rejectedAlternates += ", ";
                                    }
                                    rejectedAlternates += "'" + alternateCase.Description + "'";
                                }
                            }
                        }
                    }
                    // Records whether this call moved the recommendation, so the history comment
                    // can note that the case was not originally recommended.
                    bool markedRecommende = false;
                    if (AlternateCaseSet != null)
                    {
                        // The recommendation moves only on Accepted or Completed, and only when
                        // this case did not already hold it.
                        if (AlternateCaseSet.RecomendedCase != this)
                        {
                            if (estatus == ECaseStatus.Completed ||
                                estatus == ECaseStatus.Accepted)
                            {
                                AlternateCaseSet.SetRecomended(this);
                                markedRecommende = true;
                            }
                        }
                    }

                    m_record.Status = estatus;
                    rc = DbUpdate();
                    // Rejected moves the case's planned procedures to txPlannedChanged, and
                    // Completed moves them to txProposed. Leaving Rejected for any other status
                    // restores txPlanned.
                    if (estatus == ECaseStatus.Rejected)
                    {
                        UpdateChartStatusForTxProcedures(EChartStatus.txPlannedChanged);
                    }
                    else if (estatus == ECaseStatus.Completed)
                    {
                        UpdateChartStatusForTxProcedures(EChartStatus.txProposed);
                    }
                    else if (currentStatus != Status && currentStatus == ECaseStatus.Rejected)
                    {
                        UpdateChartStatusForTxProcedures(EChartStatus.txPlanned);
                    }

                    if (rc.Result == EDBResult.Success || rc.Result == EDBResult.SuccessWithInfo)
                    {
                        // Completing a case that was never accepted first writes an Accepted
                        // history entry. That call also sets the record's status to Accepted, and
                        // the final AddNewHistoryStatusNode below sets it back to the requested
                        // status, so this order must be kept.
                        if (currentStatus != ECaseStatus.Accepted && estatus == ECaseStatus.Completed)
                        {
                            AddNewHistoryStatusNode("Case Accepted as a result of marking it as Completed.", date, ECaseStatus.Accepted);
                        }
                        if (markedRecommende)
                        {
                            comment += "  This Case was not originally recommended.";
                        }
                        if (estatus == ECaseStatus.Accepted)
                        {
                            // rejectedAlternates is a comma-separated list such as 'B', 'C'. It is
                            // empty when no alternates were rejected.
                            comment += "  Case Accepted, with the following linked Case(s) marked as 'Rejected':" + rejectedAlternates + ".";
                        }
                        AddNewHistoryStatusNode(comment, date, estatus);
                    }
                }
                else
                {
                    rc.Result = EDBResult.GenericOperationFailure;
                    rc.AdditionalInfoText = reason;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error unable to complete change of cases status:" + e.Message);
                rc.Result = EDBResult.GenericOperationFailure;
            }
            m_treatmentsPointer.ResumeEvents();
            return rc;
        }

        /// <summary>
        /// Creates the history record and appends it to the cached history only if that cache is
        /// already loaded. It then stores the given status on the case record and saves it. Returns
        /// GenericOperationFailure when the history record could not be created.
        /// </summary>
        private DBOpResult AddNewHistoryStatusNode(string comment, DateTime time, ECaseStatus status)
        {
            DBOpResult rc = new DBOpResult(EDBResult.GenericOperationFailure);
            TxCaseStatusHistory newNode = TxCaseStatusHistory.CreateNewStatusHistoryRecord(CaseId, time, status, comment);
            if (newNode != null)
            {
                if (m_caseStatusHistory != null)
                {
                    m_caseStatusHistory.Add(newNode);
                    // MostRecentStatusHistoryRecord reads index 0, so the list's sort order
                    // decides which entry counts as newest.
                    m_caseStatusHistory.Resort();
                }
                m_record.Status = status;
                rc = DbUpdate();
            }
            return rc;
        }

        /// <summary>
        /// The history list is built once from this case and reused. Later entries reach it through
        /// AddNewHistoryStatusNode.
        /// </summary>
        public TxCaseStatusHistory[] StatusHistory
        {
            get
            {
                if (m_caseStatusHistory == null)
                {
                    m_caseStatusHistory = new TxCaseStatusHistoryArray(this);
                }
                return m_caseStatusHistory.ToArray();
            }
        }

        public TxCaseStatusHistory MostRecentStatusHistoryRecord
        {
            get
            {
                if (m_caseStatusHistory == null)
                {
                    m_caseStatusHistory = new TxCaseStatusHistoryArray(this);
                }
                // Returns the entry at index 0 of the cached history, or null when the case has
                // none.
                if (m_caseStatusHistory.Count > 0)
                {
                    return (TxCaseStatusHistory)m_caseStatusHistory[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Looked up in the owning collection on every read, so repeated reads within one method
        /// repeat the search.
        /// </summary>
        public AlternateCaseSet AlternateCaseSet
        {
            get
            {
                return m_treatmentsPointer.FindAlternativeCaseSet(this);
            }
        }

        public ProcedureContainer CreateProcedureClone(ProcedureContainer cloneMe)
        {
            // The clone is tied to this case and starts in txPlannedChanged.
            return cloneMe.CreateTxClone(m_treatmentsPointer.Progress.Items, EChartStatus.txPlannedChanged, CaseId);
        }

        /// <summary>
        /// Moves the given procedures into this case, renumbering their visits after this case's
        /// last visit and adjusting their chart status to fit the target case. Procedures already
        /// in this case are skipped. The result is Success when every update succeeds. It is
        /// GenericOperationFailure when all updates fail or an exception occurs, and
        /// SuccessWithInfo with PartialDataUpdate otherwise.
        /// </summary>
        public DBOpResult ReassignProceduresToCase(IProgressItemContainer[] reassignProcedures)
        {
            DBOpResult opResult = new DBOpResult(EDBResult.Success);
            if (reassignProcedures.Length == 0)
            {
                // No work to do
                return opResult;
            }

            m_treatmentsPointer.SuspendEvents();
            try
            {
                int totalFailed = 0;
                int totalProcessed = 0;

                ProgressItemContainerArray sortProcedures = new ProgressItemContainerArray();

                foreach (IProgressItemContainer ipc in reassignProcedures)
                {
                    // Every item must be a ProcedureContainer; anything else throws here and ends
                    // in GenericOperationFailure.
                    ProcedureContainer pc = (ProcedureContainer)ipc;
                    sortProcedures.Add(pc);
                }
                // The renumbering below compares each procedure's visit with the previous one, so
                // it depends on this sort order.
                sortProcedures.Sort(new Rallato.POAssist.Progress.TxCases.Sorters.ProcedureVisitComparer());

                // Computed once, before any procedure moves, from the visits already in this case.
                // Example: with target visits 1 to 3, source visits 1, 1, 2, 5 become 4, 4, 5, 6.
                short nextVisitNumber = NextVisitNumber;
                int count = sortProcedures.Count;
                // Seeds the comparison with the first sorted procedure's visit, so the first
                // procedure never advances the target visit.
                short procedureVisitNumber = ((ProcedureContainer)sortProcedures[0]).TxCaseVistNumber;

                foreach (ProcedureContainer procedure in sortProcedures)
                {
                    if (procedure.TxCaseId != CaseId)
                    {
                        totalProcessed++;
                        // Procedures with visit 0 keep 0 and do not advance the target visit.
                        if (procedure.TxCaseVistNumber > 0)
                        {
                            // Any rise in the source visit number opens one new target visit.
                            // A jump from 2 to 5 still advances the target by only one
                            // visit.
                            if (procedureVisitNumber > 0 && procedure.TxCaseVistNumber > procedureVisitNumber)
                            {
                                nextVisitNumber++;
                            }
                            procedureVisitNumber = procedure.TxCaseVistNumber;
                            procedure.TxCaseVistNumber = nextVisitNumber;
                        }
                        // Set after the visit renumbering and before the status branches, so
                        // whichever save runs below writes the new case id.
                        procedure.TxCaseId = CaseId;

                        DBOpResult opresult;
                        // A procedure moving into a standalone case, or into the recommended case
                        // of a set, goes from txPlannedChanged to txPlanned. One moving into a
                        // non-recommended alternate goes from txPlanned to txPlannedChanged. Any
                        // other combination is just saved with DbUpdate.
                        if (this.AlternateCaseSet == null &&
                            procedure.ChartStatus == EChartStatus.txPlannedChanged)
                        {
                            opresult = procedure.UpdateChartStatus(EChartStatus.txPlanned, m_treatmentsPointer.Progress.Patient);
                        }
                        else if (this.AlternateCaseSet != null && IsRecommended &&
                            procedure.ChartStatus == EChartStatus.txPlannedChanged)
                        {
                            opresult = procedure.UpdateChartStatus(EChartStatus.txPlanned, m_treatmentsPointer.Progress.Patient);
                        }
                        else if (this.AlternateCaseSet != null && !IsRecommended &&
                            procedure.ChartStatus == EChartStatus.txPlanned)
                        {
                            opresult = procedure.UpdateChartStatus(EChartStatus.txPlannedChanged, m_treatmentsPointer.Progress.Patient);
                        }
                        else
                        {
                            opresult = procedure.DbUpdate(m_treatmentsPointer.Progress.Patient);
                        }
                        if (opresult.Result != EDBResult.Success && opresult.Result != EDBResult.SuccessWithInfo)
                        {
                            totalFailed++;
                        }
                    }
                }

                // Example: 2 failures out of 5 processed give SuccessWithInfo with "2 of 5
                // procedures where not reassigned."; 5 failures out of 5 give
                // GenericOperationFailure.
                if (totalFailed > 0)
                {
                    if (totalFailed == totalProcessed)
                    {
                        opResult.Result = EDBResult.GenericOperationFailure;
                    }
                    else
                    {
                        opResult.Result = EDBResult.SuccessWithInfo;
                        opResult.AdditionalInformation = EDBAdditionalInformation.PartialDataUpdate;
                        opResult.AdditionalInfoText = string.Format("{0} of {1} procedures where not reassigned.", totalFailed, totalProcessed);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error reassigning procedures" + e.Message);
                opResult.Result = EDBResult.GenericOperationFailure;
            }
            m_treatmentsPointer.ResumeEvents();
            return opResult;
        }

        /// <summary>
        /// Moves one procedure from this case to reassignToMe, and does nothing when the target is
        /// this case. Entering the default case turns txPlannedChanged into txPlanned, and leaving
        /// the default case turns txPlanned into txPlannedChanged. Anything else is just saved.
        /// Visit numbers are left unchanged, and only an exception makes the result a failure.
        /// </summary>
        public DBOpResult ReassignProceduresToCase(ProcedureContainer pc, TxCase reassignToMe)
        {
            DBOpResult opResult = new DBOpResult(EDBResult.Success);

            if (reassignToMe != this)
            {
                m_treatmentsPointer.SuspendEvents();
                try
                {
                    pc.TxCaseId = reassignToMe.CaseId;
                    if (reassignToMe.IsDefaultCase && pc.ChartStatus == EChartStatus.txPlannedChanged)
                    {
                        pc.UpdateChartStatus(EChartStatus.txPlanned, m_treatmentsPointer.Progress.Patient);
                    }
                    else if (IsDefaultCase && pc.ChartStatus == EChartStatus.txPlanned)
                    {
                        pc.UpdateChartStatus(EChartStatus.txPlannedChanged, m_treatmentsPointer.Progress.Patient);
                    }
                    else
                    {
                        pc.DbUpdate(m_treatmentsPointer.Progress.Patient);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error reassigning procedures" + e.Message);
                    opResult.Result = EDBResult.GenericOperationFailure;
                }
                m_treatmentsPointer.ResumeEvents();
            }
            return opResult;
        }

        /// <summary>
        /// Sets newStatus on each procedure of the case that is still treatment-planned and does
        /// not already have it. Events are suspended on the progress items, not on the case
        /// collection. An exception stops the loop and is logged, and procedures already changed
        /// keep their new status.
        /// </summary>
        public void UpdateChartStatusForTxProcedures(EChartStatus newStatus)
        {
            m_treatmentsPointer.Progress.Items.SuspendEvents();
            try
            {
                foreach (IProgressItemContainer ipc in AllProcedures)
                {
                    ProcedureContainer pc = (ProcedureContainer)ipc;
                    if (pc.ChartStatus != newStatus)
                    {
                        if (pc.IsTreatementPlanned)
                        {
                            pc.UpdateChartStatus(newStatus, m_treatmentsPointer.Progress.Patient);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error unable to update the procedure status for this txcase:" + e.Message);
            }
            m_treatmentsPointer.Progress.Items.ResumeEvents();
        }

        /// <summary>
        /// Walks the sorted procedures from the end and returns one more than the last visit number
        /// that is neither 0 nor 999. For example, visits 1, 2, 3, 999 give 4. A case with no such
        /// procedure starts at visit 1.
        /// </summary>
        public short NextVisitNumber
        {
            get
            {
                ProgressItemContainerArray procedures = ProcedureArray(false);
                int pcount = procedures.Count;
                while (pcount > 0)
                {
                    pcount--;
                    short visitnumber = ((ProcedureContainer)procedures[pcount]).TxCaseVistNumber;
                    if (visitnumber != 999 && visitnumber != 0)
                    {
                        return (short)(visitnumber + 1);
                    }
                }
                return 1;
            }
        }

        /// <summary>
        /// Largest visit number among all the case's procedures, with no values skipped, so 999
        /// counts here. Returns 0 when the case has no procedures.
        /// </summary>
        public int GetHighVisitNumber
        {
            get
            {
                int high = 0;

                ProgressItemContainerArray procedures = ProcedureArray(false);
                int pcount = procedures.Count;
                while (pcount > 0)
                {
                    pcount--;
                    int visitnumber = ((ProcedureContainer)procedures[pcount]).TxCaseVistNumber;
                    if (visitnumber > high)
                    {
                        high = visitnumber;
                    }
                }

                return high;
            }
        }

        /// <summary>
        /// Gathers this case's procedures from the treatment-plan list and then from the completed
        /// list, and sorts them. When this is the default case, the scan also assigns planned
        /// procedures with TxCaseId 0 to it in memory; nothing here saves that change. useFilter
        /// applies the collection's ProcedureFilter when one is set.
        /// </summary>
        private ProgressItemContainerArray ProcedureArray(bool useFilter)
        {
            ProgressItemContainerArray Procedures = new ProgressItemContainerArray();

            foreach (IProgressItemContainer current in m_treatmentsPointer.Progress.Items.TreatmentPlan)
            {
                if (IsDefaultCase &&
                    ((ProcedureContainer)current).TxCaseId == 0 &&
                    ((ProcedureContainer)current).IsTreatementPlanned
                    )
                {
                    ((ProcedureContainer)current).TxCaseId = CaseId;
                }
                if (((ProcedureContainer)current).TxCaseId == CaseId)
                {
                    if (!useFilter || m_treatmentsPointer.ProcedureFilter == null || m_treatmentsPointer.ProcedureFilter.ProcedureInRange((ProcedureContainer)current))
                    {
                        Procedures.Add(current);
                    }
                }
            }
            foreach (IProgressItemContainer current in m_treatmentsPointer.Progress.Items.Completed)
            {
                if (((ProcedureContainer)current).TxCaseId == CaseId)
                {
                    if (!useFilter || m_treatmentsPointer.ProcedureFilter == null || m_treatmentsPointer.ProcedureFilter.ProcedureInRange((ProcedureContainer)current))
                    {
                        Procedures.Add(current);
                    }
                }
            }
            // Both lists are merged before sorting, so completed and planned procedures are
            // interleaved by the comparer.
            Procedures.Sort(new Rallato.POAssist.Progress.TxCases.Sorters.ProcedureVisitComparer());
            return Procedures;
        }

        /// <summary>
        /// Only the procedures that pass the collection's current ProcedureFilter.
        /// </summary>
        public IProgressItemContainer[] FilteredProcedures
        {
            get
            {
                return ProcedureArray(true).ToArray();
            }
        }

        /// <summary>
        /// Every procedure of the case, ignoring the filter. Reading it may claim unassigned
        /// procedures for the default case through ProcedureArray.
        /// </summary>
        public IProgressItemContainer[] AllProcedures
        {
            get
            {
                return ProcedureArray(false).ToArray();
            }
        }

        /// <summary>
        /// Matches one visit's procedures directly by TxCaseId. Unlike ProcedureArray, it does not
        /// claim unassigned procedures for the default case and ignores the filter.
        /// </summary>
        public IProgressItemContainer[] ProceduresByVisit(int visitNumber)
        {
            ProgressItemContainerArray visitArray = new ProgressItemContainerArray();
            foreach (IProgressItemContainer current in m_treatmentsPointer.Progress.Items.TreatmentPlan)
            {
                if (((ProcedureContainer)current).TxCaseVistNumber == visitNumber &&
                    ((ProcedureContainer)current).TxCaseId == CaseId)
                {
                    visitArray.Add(current);
                }
            }
            foreach (IProgressItemContainer current in m_treatmentsPointer.Progress.Items.Completed)
            {
                if (((ProcedureContainer)current).TxCaseVistNumber == visitNumber &&
                    ((ProcedureContainer)current).TxCaseId == CaseId)
                {
                    visitArray.Add(current);
                }
            }
            visitArray.Sort(new Rallato.POAssist.Progress.TxCases.Sorters.ProcedureVisitComparer());

            return visitArray.ToArray();
        }

        /// <summary>
        /// Adds a new case as an alternate to this one, inserted just before it in case order. If
        /// this case was in no set, a set is first created around it. When the new case cannot be
        /// created, that newly created set is deleted again, while an existing set is left alone.
        /// Returns null on any failure.
        /// </summary>
        public TxCase CreateNewAlternateCase(string description, DateTime financeExpDate, TxTemplateNameRecord noteRecord, string statuscomment)
        {
            TxCase newCase = null;
            m_treatmentsPointer.SuspendEvents();
            try
            {
                AlternateCaseSet alt = m_treatmentsPointer.FindAlternativeCaseSet(this);
                // Remembered so that a set created only for this call can be removed if the new
                // case fails.
                bool newSet = (alt == null);

                if (alt == null)
                {
                    alt = AlternateCaseSet.CreateNewAlternateCaseSet(this, m_treatmentsPointer);
                }

                if (alt != null)
                {
                    newCase = CreateBrandNewCase(m_treatmentsPointer, description, financeExpDate, noteRecord, statuscomment, this);

                    if (newCase != null)
                    {
                        // The new case joins the set only after it has been saved and positioned.
                        alt.LinkCase(newCase);
                    }
                    else
                    {
                        if (newSet)
                        {
                            alt.DbDelete();
                        }
                        newCase = null;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error creating alternate case set. :" + e.Message);
                newCase = null;
            }
            m_treatmentsPointer.ResumeEvents();
            return newCase;
        }

        public bool IsFirstCase
        {
            get
            {
                return m_treatmentsPointer.TxCaseArray.IndexOf(this) == 0;
            }
        }

        public bool IsLastCase
        {
            get
            {
                return m_treatmentsPointer.TxCaseArray.IndexOf(this) == m_treatmentsPointer.TxCaseArray.Count - 1;
            }
        }

        /// <summary>
        /// Places this case directly in front of beforeMe by moving it after beforeMe's
        /// predecessor. A null or first-place target sends it to the front.
        /// </summary>
        internal bool MoveBefore(TxCase beforeMe)
        {
            bool bRetVal = false;
            if (beforeMe == null || beforeMe.IsFirstCase)
            {
                MoveAfter(null);
            }
            else
            {
                int index = m_treatmentsPointer.TxCaseArray.IndexOf(beforeMe);
                if (index > 1)
                {
                    bRetVal = MoveAfter((TxCase)m_treatmentsPointer.TxCaseArray[index - 1]);
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Moving normally changes only this case's Position. To the front it takes the first
        /// case's Position minus 1, to the end the last case's Position plus 10, and between two
        /// cases the earlier one's Position plus 1. When no room is left, every case is first
        /// renumbered 10, 20, 30, .... Returns true only when the final save reports plain Success.
        /// </summary>
        internal bool MoveAfter(TxCase afterMe)
        {
            bool bRetVal = false;
            m_treatmentsPointer.SuspendEvents();
            try
            {
                TxCaseArray tca = m_treatmentsPointer.TxCaseArray;
                tca.Resort();
                // A case missing from the array is left where it is, and the result is false.
                int thisIndex = tca.IndexOf(this);
                if (thisIndex != -1)
                {
                    if (afterMe == null)
                    {
                        // move to front of list
                        if (IsFirstCase)
                        {
                            bRetVal = true;
                        }
                        else if ((tca[0] as TxCase).Position <= 0)
                        {
                            RegenerateCasePositions();
                        }
                        // Reads tca[0] after any regeneration, so with the first case at 10 this
                        // case gets 9.
                        Position = (short)((tca[0] as TxCase).Position - 1);
                        bRetVal = (DbUpdate().Result == EDBResult.Success);
                    }
                    else if (afterMe.IsLastCase)
                    {
                        // move to end of list
                        Position = (short)(afterMe.Position + PLACEMENTSPACER);
                        // For example, after a last case at 40 this case takes 50; the end never
                        // needs regeneration.
                        bRetVal = (DbUpdate().Result == EDBResult.Success);
                    }
                    else
                    {
                        int otherIndex = tca.IndexOf(afterMe);
                        if (otherIndex != -1)
                        {
                            // Example: after a case at 20 with the next one at 21 there is no gap,
                            // so all positions are regenerated. afterMe then holds a multiple of
                            // 10, and this case goes one above it.
                            if (afterMe.Position + 1 >= (tca[otherIndex + 1] as TxCase).Position)
                            {
                                RegenerateCasePositions();
                            }
                            Position = (short)(afterMe.Position + 1);
                            bRetVal = (DbUpdate().Result == EDBResult.Success);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error changing txcase position :" + e.Message);
                bRetVal = false;
            }
            m_treatmentsPointer.ResumeEvents();
            return bRetVal;
        }

        /// <summary>
        /// Moving up one place means going after the case two places above. From second place the
        /// case goes to the front.
        /// </summary>
        public bool MoveUp()
        {
            bool bRetVal = false;
            int thisIndex = m_treatmentsPointer.TxCaseArray.IndexOf(this);
            if (thisIndex > 0 && !IsFirstCase)
            {
                if (thisIndex == 1)
                {
                    bRetVal = MoveAfter(null);
                }
                else
                {
                    bRetVal = MoveAfter((TxCase)m_treatmentsPointer.TxCaseArray[thisIndex - 2]);
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Moving down one place means going after the next case.
        /// </summary>
        public bool MoveDown()
        {
            bool bRetVal = false;
            int thisIndex = m_treatmentsPointer.TxCaseArray.IndexOf(this);
            if (thisIndex >= 0 && !IsLastCase)
            {
                bRetVal = MoveAfter((TxCase)m_treatmentsPointer.TxCaseArray[thisIndex + 1]);
            }
            return bRetVal;
        }

        /// <summary>
        /// Renumbers every case in the collection's current order to 10, 20, 30, ... and saves each
        /// one. An exception stops the pass and leaves later cases with their old positions.
        /// </summary>
        private void RegenerateCasePositions()
        {
            m_treatmentsPointer.SuspendEvents();
            try
            {
                int position = PLACEMENTSPACER;
                // The loop follows the array's order, so relative order is kept while the gaps are
                // restored.
                foreach (TxCase t in m_treatmentsPointer.TxCaseArray)
                {
                    t.Position = (short)position;
                    position += PLACEMENTSPACER;
                    t.DbUpdate();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in generation of positions" + e.Message);
            }
            m_treatmentsPointer.ResumeEvents();
        }
        #endregion

        #region IDBAware Members

        public DBOpResult DbAdd()
        {
            // A failed validation stops the add before anything is saved, and its result is
            // returned as it is.
            DBOpResult opResult = Validate(EValidationOperation.AddRecord);
            if (opResult.Result == EDBResult.ValidationFailed)
            {
                return opResult;
            }
            bool bSuccess = m_record.Save();

            // The collection and listeners hear of the case only after the record is saved.
            if (bSuccess)
            {
                // add to ware house
                m_treatmentsPointer.AddCase(this);

                POAEventArgs eventArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.NewItemsAdded);
                eventArgs.ModifiedObjects = new object[] { this };
                m_treatmentsPointer.OnInfoChanged(eventArgs);
            }
            else
            {
                opResult.Result = EDBResult.GenericOperationFailure;
                opResult.AdditionalInfoText = "Unable to update the database";
                Console.WriteLine(opResult.AdditionalInfoText);
            }
            return opResult;
        }

        /// <summary>
        /// Saves only when validation returned plain Success and the record is dirty; otherwise the
        /// validation result is returned and nothing is written. A successful save raises
        /// ExistingItemModified.
        /// </summary>
        public DBOpResult DbUpdate()
        {
            DBOpResult opResult = Validate(EValidationOperation.UpdateRecord);

            if (opResult.Result == EDBResult.Success && m_record.Dirty)
            {
                // Written again here after Validate's copy, this time through the getter, which
                // parses the items from the record if they were never loaded.
                m_record.PresentationItemsXML = TxPresenterItemsXML;
                bool bSuccess = m_record.Update();
                if (bSuccess)
                {
                    POAEventArgs eventArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
                    eventArgs.ModifiedObjects = new object[] { this };
                    m_treatmentsPointer.OnInfoChanged(eventArgs);
                }
                else
                {
                    opResult.Result = EDBResult.GenericOperationFailure;
                    opResult.AdditionalInfoText = "Unable to update the database";
                    Console.WriteLine(opResult.AdditionalInfoText);
                }
            }
            return opResult;
        }

        /// <summary>
        /// Refuses the default case and the recommended case of a set. Otherwise the case is
        /// unlinked from its set and its procedures are handed to the default case. Then the record
        /// is deleted, the case leaves the collection and ExistingItemRemoved is raised.
        /// </summary>
        public DBOpResult DbDelete()
        {
            DBOpResult opResult = Validate(EValidationOperation.DeleteRecord);
            try
            {
                AlternateCaseSet altSet = AlternateCaseSet;
                if (altSet != null &&
                    (opResult.Result == EDBResult.Success || opResult.Result == EDBResult.SuccessWithInfo))
                {
                    // The unlink result replaces the validation result, so a failed unlink stops
                    // the delete.
                    opResult = altSet.UnlinkCase(this);
                }

                if (opResult.Result == EDBResult.Success || opResult.Result == EDBResult.SuccessWithInfo)
                {
                    // A standalone case gives every procedure to the default case. A set member
                    // instead deletes its txPlannedChanged procedures, clearing their TxCaseId
                    // first, and gives the rest to the default case.
                    if (altSet == null)
                    {
                        m_treatmentsPointer.DefaultCase.ReassignProceduresToCase(ProcedureArray(false).ToArray());
                    }
                    else
                    {
                        ProgressItemContainerArray reAssignList = new ProgressItemContainerArray();
                        foreach (IProgressItemContainer pc in AllProcedures)
                        {
                            if (((ProcedureContainer)pc).ChartStatus == EChartStatus.txPlannedChanged)
                            {
                                (((ProcedureContainer)pc)).TxCaseId = 0;
                                (((ProcedureContainer)pc)).DbDelete(m_treatmentsPointer.Progress.Patient);
                            }
                            else
                            {
                                reAssignList.Add(pc);
                            }
                        }
                        if (reAssignList.Count > 0)
                        {
                            m_treatmentsPointer.DefaultCase.ReassignProceduresToCase(reAssignList.ToArray());
                        }
                    }
                    // Procedures are moved away before the record itself is deleted.
                    bool bSuccess = m_record.Delete();
                    if (bSuccess)
                    {
                        m_treatmentsPointer.RemoveCase(this);

                        POAEventArgs eventArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemRemoved);
                        eventArgs.ModifiedObjects = new object[] { this };
                        m_treatmentsPointer.OnInfoChanged(eventArgs);
                    }
                    else
                    {
                        opResult.Result = EDBResult.GenericOperationFailure;
                    }
                }
                return opResult;
            }
            catch (Exception e)
            {
                // An exception turns any success so far into GenericOperationFailure but keeps an
                // existing failure code and message.
                if (opResult.Result == EDBResult.Success || opResult.Result == EDBResult.SuccessWithInfo)
                {
                    opResult.Result = EDBResult.GenericOperationFailure;
                }
                if (opResult.AdditionalInfoText == null)
                {
                    opResult.AdditionalInfoText = e.Message;
                }
                Console.WriteLine("Error deleting txcase: " + e.Message);
                return opResult;
            }
        }

        /// <summary>
        /// An invalid patient fails at once. Otherwise the cached presenter items are serialized
        /// into the record, and an error there only downgrades the result to SuccessWithInfo. After
        /// that, adds need an unused description, and deletes reject the default case and a
        /// recommended set member. A validation failure replaces SuccessWithInfo.
        /// </summary>
        public DBOpResult Validate(EValidationOperation eOperation)
        {
            DBOpResult opResult = new DBOpResult(EDBResult.Success);
            // Checked before anything else, so an invalid patient also skips the presenter-item
            // serialization.
            if (!m_treatmentsPointer.Progress.Patient.IsValid)
            {
                opResult.Result = EDBResult.ValidationFailed;
                opResult.AdditionalInformation = EDBAdditionalInformation.InvalidPatient;
                opResult.AdditionalInfoText = "Patient is not valid";
                return opResult;
            }

            try
            {
                if (m_presenterItems != null)
                {
                    m_record.PresentationItemsXML = m_presenterItems.XMLString;
                }
            }
            catch (Exception e)
            {
                opResult.Result = EDBResult.SuccessWithInfo;
                opResult.AdditionalInformation = EDBAdditionalInformation.PartialDataUpdate;
                opResult.AdditionalInfoText = "Presenter Item XML generation failed";
                Console.WriteLine(opResult.AdditionalInfoText + ":" + e.Message);
            }

            switch (eOperation)
            {
                case EValidationOperation.AddRecord:
                    // Description uniqueness is checked only on add, not on update.
                    if (m_treatmentsPointer.IsCaseDescriptionInUse(Description))
                    {
                        opResult.Result = EDBResult.ValidationFailed;
                        opResult.AdditionalInfoText = "Case Description is already in use.";
                    }
                    break;

                case EValidationOperation.DeleteRecord:
                    // IsRecommended is true for any case outside a set, hence the extra set check.
                    if ((IsRecommended && this.AlternateCaseSet != null) ||
                         IsDefaultCase)
                    {
                        opResult.Result = EDBResult.ValidationFailed;
                        opResult.AdditionalInfoText = "Recommended cases may not be deleted.";
                    }
                    break;
            }
            return opResult;
        }

        /// <summary>
        /// Not supported; any call throws NotImplementedException.
        /// </summary>
        public DBOpResult Reload()
        {
            throw new System.NotImplementedException("add not implemented");
        }
        #endregion
    }
}
