/*
 * Loads a patient's progress records on demand, keeps them cached by group, and turns each one
 * into a row for a display grid. ProgressItems is the cache: each list property and LoadByFilter
 * first runs Load with a filter mask, which queries only the groups not yet loaded, and then picks
 * the matching items from the cached lists. ProgressItemContainerArray turns raw entity
 * collections into container objects. Add, Remove, Clear, Refresh and Select change the cache and
 * report it through OnInfoChanged, which holds events back while the suspender is suspended.
 * ProgressNotesDisplayItem reads one container and exposes flat strings, images and the grid
 * column layout.
 */
namespace Rallato.POAssist.Progress.Items
{
	using System;
    using System.Drawing;
    using System.Resources;
    using System.Reflection; 
    using System.Runtime.CompilerServices;

	using Rallato.Common;
	using Rallato.Persist;
	using Rallato.Persist.Core;

    using Rallato.POAssist.POACollection;
	
	using Rallato.PORep;
	using Rallato.PORep.Progress;
	using Rallato.PORep.Referral;

    /// <summary>
    /// Typed list of IProgressItemContainer; the base class is given that interface type, and
    /// ProgressItems keeps one instance per cached group.
    /// </summary>
    public sealed class ProgressItemContainerArray : StronglyTypedBaseArrayClass
    {
        internal ProgressItemContainerArray() : base(typeof(IProgressItemContainer))
        {
        }

        /// <summary>
        /// Builds the list straight from a query result, converting each record into its container
        /// type.
        /// </summary>
        internal ProgressItemContainerArray(EntityCollection ec) : base(typeof(IProgressItemContainer))
        {
            AddEntityCollectionElements(ec);
        }

        /// <summary>
        /// Wraps each record in the container that matches its type: procedure, clinical note,
        /// perio exam or referral. Any other object leaves ipic null and is skipped. Entries are
        /// appended without any check against what the list already holds, so calling it for a
        /// second query merges that result into the existing list.
        /// </summary>
        internal void AddEntityCollectionElements(EntityCollection ec)
        {
            IProgressItemContainer ipic;

            foreach (object ip in ec)
            {
                // Reset on every pass so that a record of an unknown type does not re-add the
                // container made on the previous pass.
                ipic = null;

                if (ip is ProcedureRecord)
                {
                    ipic = new ProcedureContainer((ProcedureRecord)ip);
                }
                else if (ip is ClinicalNoteRecord)
                {
                    ipic = new ClinicalNoteContainer((ClinicalNoteRecord)ip);
                }
                else if (ip is PerioRecord)
                {
                    ipic = new PerioExamContainer((PerioRecord)ip);
                }
                else if (ip is ReferralActsRecord)
                {
                    ipic = new ReferralContainer((ReferralActsRecord)ip);
                }


                if (ipic != null)
                {
                    m_array.Add(ipic);
                }
            }
        }

        /// <summary>
        /// Copies the contents into a new array typed as IProgressItemContainer; the property
        /// getters of ProgressItems hand these copies to callers.
        /// </summary>
        public IProgressItemContainer[] ToArray()
        {
            return (IProgressItemContainer[])m_array.ToArray(typeof(IProgressItemContainer));
        }

        /// <summary>
        /// Appends every element of the collection at once; LoadByFilter uses it to copy a whole
        /// cached group into its result.
        /// </summary>
        public void AddRange(System.Collections.ICollection ic)
        {
            m_array.AddRange(ic); 
        }
    }

    /// <summary>
    /// Per-patient cache of progress items, kept as three separate lists (procedures, perio exams,
    /// clinical notes) plus a mask of the filter groups already requested. A null list means that
    /// group has not been loaded, which is different from a loaded but empty list.
    /// </summary>
    public class ProgressItems : IPOAssist, IPOAssistInfoChanging, IPOSuspendEnabled, IPOAssistInfoChanged
    {
        /// <summary>
        /// Bits of every filter group already requested. Load checks it so that procedure groups
        /// are queried only once until Clear resets it.
        /// </summary>
        EProgressFilterMask m_emask;

        PatientProgress m_patProgLink;

        /// <summary>
        /// Procedures of every chart status loaded so far; LoadByFilter picks the ones that match a
        /// mask by their chart status.
        /// </summary>
        ProgressItemContainerArray m_loadedProcedures;   
        ProgressItemContainerArray m_perioExams;
        ProgressItemContainerArray m_clinicalNotes;
        /// <summary>
        /// Decides whether OnInfoChanged raises events right away or caches them until
        /// ResumeEvents.
        /// </summary>
        POEventSuspender m_suspender; 

		/// <summary>
		/// Nothing is loaded here; each list stays null until a property or LoadByFilter asks for
		/// its group.
		/// </summary>
		public ProgressItems(PatientProgress pg)
		{
            m_patProgLink = pg;
            m_suspender = new POEventSuspender(this); 
		}

        public PatientProgress PatientProgress
        {
            get
            {
                return m_patProgLink; 
            }
        }


        /// <summary>
        /// Wraps the single item in a one-element array so that the add and event logic lives only
        /// in AddRange.
        /// </summary>
        public void Add(IProgressItemContainer newItem)
        {
            IProgressItemContainer[] arry = new IProgressItemContainer[1];
            arry[0] = newItem;
            AddRange(arry);
        }

        /// <summary>
        /// Adds procedure and clinical note containers to their cached lists; other container types
        /// are ignored. An item is added only when its group is already loaded and the list does
        /// not contain that instance yet. One NewItemsAdded event is raised after the loop if at
        /// least one item went in, and it carries the whole input array, including items that were
        /// skipped.
        /// </summary>
        public void AddRange(IProgressItemContainer[] newItems)
        {
            bool blnItemsAdded = false;

            foreach (IProgressItemContainer ipic in newItems)
            {
                if (ipic is ProcedureContainer && m_loadedProcedures != null && !m_loadedProcedures.Contains(ipic))
                {
                    m_loadedProcedures.Add(ipic);
                    blnItemsAdded = true; 
                }

                if (ipic is ClinicalNoteContainer && m_clinicalNotes != null && !m_clinicalNotes.Contains(ipic))
                {
                    m_clinicalNotes.Add(ipic);
                    blnItemsAdded = true; 
                } 
            }

            if (blnItemsAdded)
            {
                POAEventArgs poa = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.NewItemsAdded); 
                poa.ModifiedObjects = newItems;
                OnInfoChanged(poa);
            }
            
        }

        /// <summary>
        /// Wraps the single item in a one-element array so that the removal and event logic lives
        /// only in RemoveRange.
        /// </summary>
        public void Remove(IProgressItemContainer newItem)
        {
            IProgressItemContainer[] arry = new IProgressItemContainer[1];
            arry[0] = newItem;
            RemoveRange(arry);
        }

        /// <summary>
        /// Removes procedure and clinical note containers from their cached lists. It first looks
        /// for the same instance and otherwise for an entry with the same UniqueIdentifier, so a
        /// separate copy of an item still removes the cached one. A single ExistingItemRemoved
        /// event follows the loop only if something was removed.
        /// </summary>
        public void RemoveRange(IProgressItemContainer[] newItems)
        {
            bool blnItemsRemoved = false;

            foreach (IProgressItemContainer ipic in newItems)
            {
                if (ipic is ProcedureContainer && m_loadedProcedures != null)
                {
                    // This applies only when the procedure list is loaded; an unloaded group is
                    // skipped.
                    if (m_loadedProcedures.Contains(ipic))
                    {
                        m_loadedProcedures.Remove(ipic);
                        blnItemsRemoved = true; 
                    }
                    else
                    {
                        // Fallback match by identifier when the caller holds another object for
                        // the same record. Only the first match is removed.
                        foreach (ProcedureContainer nextProc in m_loadedProcedures)
                        {
                            if (nextProc.UniqueIdentifier == ipic.UniqueIdentifier)
                            {
                                m_loadedProcedures.Remove(nextProc);
                                blnItemsRemoved = true;
                                // Stops the loop right after the removal, so the list is not
                                // enumerated again after it has changed.
                                break; 
                            }
                        }
                    }
                }

                if (ipic is ClinicalNoteContainer && m_clinicalNotes != null)
                {
                    if (m_clinicalNotes.Contains(ipic))
                    {
                        m_clinicalNotes.Remove(ipic);
                        blnItemsRemoved = true; 
                    }
                    else
                    {
                        // Same identifier fallback as for procedures; the flag is set before the
                        // removal here, but the result is the same.
                        foreach (ClinicalNoteContainer nextNote in m_clinicalNotes)
                        {
                            if (nextNote.UniqueIdentifier == ipic.UniqueIdentifier)
                            {
                                blnItemsRemoved = true; 
                                m_clinicalNotes.Remove(nextNote);
                                break;
                            }
                        }
                    }
                }
            }

            if (blnItemsRemoved)
            {
                POAEventArgs poa = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemRemoved);
                poa.ModifiedObjects = newItems;
                OnInfoChanged(poa); 
            }
        }

        /// <summary>
        /// Returns the cached container when the procedure list is loaded and holds one with this
        /// id. Otherwise it loads the record directly from storage and wraps it in a new container,
        /// which is not added to the cache. Returns null when the load fails.
        /// </summary>
        public ProcedureContainer FindProcedureById(int key)
        {
            //Search in memory for the item depending on the current
            //list in the collection object if it is loaded
            if (m_loadedProcedures != null)
            {
                foreach (ProcedureContainer pc in m_loadedProcedures)
                {
                    if (pc.ProcedureId == key)
                    {
                        return pc;
                    }
                }
            }

            //The item is not in memory, create a new procedure record and load it
            //bypassing the currently loaded list
            ProcedureRecord pr = new ProcedureRecord();
            if (pr.Load(key))
            {
                //return a new procedure container
                return new ProcedureContainer(pr);
            }

            //if not found
            return null;
        }


        /// <summary>
        /// The getters below each call LoadByFilter with a single mask bit and return a new array,
        /// so every read may hit the database for a group that is not loaded yet.
        /// </summary>
        public IProgressItemContainer[] Conditions
        {
            get { return LoadByFilter(EProgressFilterMask.Conditions).ToArray();  }
        }

        /// <summary>
        /// Unlike the other getters, this one reads the perio list directly instead of filtering
        /// procedures by chart status.
        /// </summary>
        public IProgressItemContainer[] PerioExams
        {
            get 
            { 
                //reset it to see if its been loaded
                Load(EProgressFilterMask.PerioExams);
                // The list can still be null after Load, for example when the patient id is 0 or
                // the mask is None, because Load then returns without querying; an empty array is
                // returned in that case.
                if (m_perioExams == null)
                {
                    return new IProgressItemContainer[0];
                }
                return m_perioExams.ToArray(); 
            }
        }

        public IProgressItemContainer[] ClinicalNotes
        {
            get { return LoadByFilter(EProgressFilterMask.ClinicalNotes).ToArray();  }
        }

        public IProgressItemContainer[] Completed
        {
            get { return LoadByFilter(EProgressFilterMask.Completed).ToArray();  }
        }

        public IProgressItemContainer[] Existing
        {
            get { return LoadByFilter(EProgressFilterMask.Existing).ToArray();  }
        }
        
        public IProgressItemContainer[] ExistingOther
        {
            get { return LoadByFilter(EProgressFilterMask.ExistingOther).ToArray();  }
        }

        public IProgressItemContainer[] PreAuth
        {
            get { return LoadByFilter(EProgressFilterMask.PreAuth).ToArray();  }
        }

        public IProgressItemContainer[] TreatmentPlan
        {
            get { return LoadByFilter(EProgressFilterMask.TreatmentPlan).ToArray();  }
        }

        public IProgressItemContainer[] All
        {
            get { return LoadByFilter(EProgressFilterMask.All).ToArray();  }
        }

        /// <summary>
        /// Loads any missing groups named in emask and then collects the matching items into a new
        /// array. A procedure is included when its chart status, mapped by ConvertToFilterMask,
        /// shares a bit with emask. For example, with emask Completed a Complete procedure maps to
        /// Completed and is kept, while a PreAuth procedure maps to PreAuth, the AND is 0, and it
        /// is left out. Perio exams and clinical notes are added as whole groups only when their
        /// bit is set.
        /// </summary>
        public ProgressItemContainerArray LoadByFilter(EProgressFilterMask emask)
        {
            ProgressItemContainerArray ret = new ProgressItemContainerArray();
            
            //Load the filter; an arraylist of idpat objects was created when progress
            //layout was created so it should be there. 
            this.Load(emask);

            
            if (m_loadedProcedures != null)
            {
                foreach (ProcedureContainer prc in m_loadedProcedures)
                {
                    // A status that ConvertToFilterMask does not know maps to None, so the AND is
                    // 0 and that procedure never appears in any filter result.
                    if ((emask & ConvertToFilterMask(prc.ChartStatus)) != 0)
                    {
                        ret.Add(prc);
                    }
                }
            }

            if (m_perioExams != null && (emask & EProgressFilterMask.PerioExams) != 0)
            {
                ret.AddRange(m_perioExams);
            }

            if (m_clinicalNotes != null && (emask & EProgressFilterMask.ClinicalNotes) != 0)
            {
                ret.AddRange(m_clinicalNotes);
            }

            return ret;
        }
        
        /// <summary>
        /// Drops only the clinical note list, and only when it is loaded. Later loads query notes
        /// again because they check the list for null rather than m_emask. The event fires only
        /// when a list was actually dropped.
        /// </summary>
        public void RefreshClinicalNotes()
        {
            //clinical notes will be loaded with perioexams since they have been combined for user
            if (m_clinicalNotes != null)
            {
                this.m_clinicalNotes = null;    
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
            }
        }

        /// <summary>
        /// Queries the groups in emask that are not in memory and records their bits in m_emask.
        /// Perio exams and clinical notes are reloaded whenever their list is null. Procedure
        /// groups are reloaded only when their bit is missing from m_emask. Each query uses a new
        /// connection from a new Manager.
        /// </summary>
        private void Load(EProgressFilterMask emask)
        {
            int pat_idpat = m_patProgLink.Patient.PatientId;
            // The count is taken before any query runs.
            int cnt = GetLoadedItemCount();

            //No filtering is being performed
            if (pat_idpat == 0 || emask == EProgressFilterMask.None)
            {
                this.m_emask |= emask;
                return;
            }

            
            //Get the patient database connection and filter group.
            Manager lmngr = new Manager();
            Connection cnn = lmngr.CreateConnection();

            //Load a progress group at this point, one call will load all teeth (or others) 
            //for the selected patients who match the appropriate filter
            //don't can be set for the filter mask if a filter is set but there are no items for the patient.
            
            //First load non-procedure objects
            //note: these will be two separate calls because of combining into
            //clinical notes. 
            if ((emask & EProgressFilterMask.PerioExams) != 0 && m_perioExams == null)
            {
                m_perioExams = new ProgressItemContainerArray(PerioRecord.LoadAllForPatient(cnn, 
                                                     pat_idpat));
            }
            if ((emask & EProgressFilterMask.ClinicalNotes) != 0 && m_clinicalNotes == null)
            {
                m_clinicalNotes = new ProgressItemContainerArray(ClinicalNoteRecord.LoadAllForPatient(cnn,
                                                     pat_idpat));
            }
            

            //performance is to get all COMPLETED items at once, rather
            //than individually.

            //No chartstatus has been identified, load all procedures 
            if ((emask & EProgressFilterMask.AllProcedureBased) == EProgressFilterMask.AllProcedureBased
                && ((m_emask & EProgressFilterMask.AllProcedureBased) == 0))
            {
                m_loadedProcedures = new ProgressItemContainerArray(ProcedureRecord.LoadAllForPatient(cnn, 
                                                    pat_idpat));
            }

            //Load Chartstatuses individually
            else
            {
                if ((emask & EProgressFilterMask.PreAuth) != 0 &&
                    ((m_emask & EProgressFilterMask.PreAuth) == 0))
                {
                    EntityCollection ec = ProcedureRecord.LoadByChartStatusForPatient(cnn, pat_idpat, EChartStatus.PreAuth);

                    // Progress notes are attached to the fetched records only when the caller's
                    // mask asks for them.
                    if ((emask & EProgressFilterMask.ProgressNotes) != 0)
                    {
                        ProcedureRecord.LoadProgressNotes(cnn, ec);
                    }

                    //Do a merge of the new procedures with the loaded procedures
                    if (m_loadedProcedures == null)
                    {
                        m_loadedProcedures = new ProgressItemContainerArray(ec);
                    }
                    else
                    {
                        //Do a merge of the new procedures with the loaded procedures
                        m_loadedProcedures.AddEntityCollectionElements(ec);
                    }
                }

                if ((emask & EProgressFilterMask.Conditions) != 0 &&
                    ((m_emask & EProgressFilterMask.Conditions) == 0))
                {
                    EntityCollection ec = ProcedureRecord.LoadByChartStatusForPatient(cnn, pat_idpat, EChartStatus.Condition);

                    if ((emask & EProgressFilterMask.ProgressNotes) != 0)
                    {
                        ProcedureRecord.LoadProgressNotes(cnn, ec);
                    }

                    //Do a merge of the new procedures with the loaded procedures
                    if (m_loadedProcedures == null)
                    {
                        m_loadedProcedures = new ProgressItemContainerArray(ec);
                    }
                    else
                    {
                        //Do a merge of the new procedures with the loaded procedures
                        m_loadedProcedures.AddEntityCollectionElements(ec);
                    }  
                }

                if ((emask & EProgressFilterMask.Completed) != 0 &&
                    ((m_emask & EProgressFilterMask.Completed) == 0))
                {
                    EntityCollection ec = ProcedureRecord.LoadByChartStatusForPatient(cnn, pat_idpat, EChartStatus.Complete);

                    if ((emask & EProgressFilterMask.ProgressNotes) != 0)
                    {
                        ProcedureRecord.LoadProgressNotes(cnn, ec);
                    }

                    //Do a merge of the new procedures with the loaded procedures
                    if (m_loadedProcedures == null)
                    {
                        m_loadedProcedures = new ProgressItemContainerArray(ec);
                    }
                    else
                    {
                        //Do a merge of the new procedures with the loaded procedures
                        m_loadedProcedures.AddEntityCollectionElements(ec);
                    }  
                }

                if ((emask & EProgressFilterMask.Existing) != 0 &&
                    ((m_emask & EProgressFilterMask.Existing) == 0))
                {               
                    // The Existing filter bit corresponds to the Renovation chart status, the same
                    // pairing that ConvertToFilterMask uses.
                    EntityCollection ec = ProcedureRecord.LoadByChartStatusForPatient(cnn, pat_idpat, EChartStatus.Renovation);

                    if ((emask & EProgressFilterMask.ProgressNotes) != 0)
                    {
                        ProcedureRecord.LoadProgressNotes(cnn, ec);
                    }

                    //Do a merge of the new procedures with the loaded procedures
                    if (m_loadedProcedures == null)
                    {
                        m_loadedProcedures = new ProgressItemContainerArray(ec);
                    }
                    else
                    {
                        //Do a merge of the new procedures with the loaded procedures
                        m_loadedProcedures.AddEntityCollectionElements(ec);
                    }  

                }
                if ((emask & EProgressFilterMask.ExistingOther) != 0 && 
                    ((m_emask & EProgressFilterMask.ExistingOther) == 0))
                {
                    EntityCollection ec = ProcedureRecord.LoadByChartStatusForPatient(cnn, pat_idpat, EChartStatus.ExistingOther);

                    if ((emask & EProgressFilterMask.ProgressNotes) != 0)
                    {
                        ProcedureRecord.LoadProgressNotes(cnn, ec);
                    }

                    //Do a merge of the new procedures with the loaded procedures
                    if (m_loadedProcedures == null)
                    {
                        m_loadedProcedures = new ProgressItemContainerArray(ec);
                    }
                    else
                    {
                        //Do a merge of the new procedures with the loaded procedures
                        m_loadedProcedures.AddEntityCollectionElements(ec);
                    }  
                }

                if ((emask & EProgressFilterMask.TreatmentPlan) != 0 && 
                    ((m_emask & EProgressFilterMask.TreatmentPlan) == 0))
                {               
                    // Treatment plans are fetched with their own query rather than by a single
                    // chart status, since four plan statuses map to the TreatmentPlan bit.
                    EntityCollection ec = ProcedureRecord.LoadAllTxPlansForPatient(cnn, pat_idpat);

                    if ((emask & EProgressFilterMask.ProgressNotes) != 0)
                    {
                        ProcedureRecord.LoadProgressNotes(cnn, ec);
                    }

                    //Do a merge of the new procedures with the loaded procedures
                    if (m_loadedProcedures == null)
                    {
                        m_loadedProcedures = new ProgressItemContainerArray(ec);
                    }
                    else
                    {
                        //Do a merge of the new procedures with the loaded procedures
                        m_loadedProcedures.AddEntityCollectionElements(ec);
                    }  
                }                              
            }
            //Update s_emask else we can go in and out reloading the same stuff.
            this.m_emask |= emask;
        }

        /// <summary>
        /// Sum of the entries in whichever of the three lists are loaded; lists that are not loaded
        /// count as 0.
        /// </summary>
        private int GetLoadedItemCount()
        {
            //check the amount of items in the list before loading to see if we've
            //actually loaded something
            int itemCount=0;

            if (m_perioExams != null)
            {
                itemCount += m_perioExams.Count;
            }

            if (m_clinicalNotes != null)
            {
                itemCount += m_clinicalNotes.Count;
            }

            if (m_loadedProcedures != null)
            {
                itemCount += m_loadedProcedures.Count;
            }

            return itemCount;
        }
       
        /// <summary>
        /// True only for a procedure record whose chart status is one of the four plan statuses;
        /// any other object gives false.
        /// </summary>
        private bool TxFilter(object o)
        {
            if (o is ProcedureRecord)
            {
                EChartStatus estatus = (o as ProcedureRecord).ChartStatus;
                if (estatus == EChartStatus.PlanPotential ||
                    estatus == EChartStatus.PlanApproved ||
                    estatus == EChartStatus.PlanRejected ||
                    estatus == EChartStatus.PlanTaskCompleted)
                {
                    return true;
                }
            }

            return false; 
        }

        private bool PreAuthFilter(object o)
        {
            return GenericProcedureFilter(o, EChartStatus.PreAuth);
        }

        private bool ExistingOtherFilter(object o)
        {
            return GenericProcedureFilter(o, EChartStatus.ExistingOther);
        }

        private bool ExistingFilter(object o)
        {
            return GenericProcedureFilter(o, EChartStatus.Renovation);
        }

        private bool CompletedFilter(object o)
        {
            return GenericProcedureFilter(o, EChartStatus.Complete);
        }

        /// <summary>
        /// True only when the object is a procedure record and its chart status equals
        /// efilterValue; shared by the single-status filters above.
        /// </summary>
        private bool GenericProcedureFilter(object o, EChartStatus efilterValue)
        {
            if (o is ProcedureRecord)
            {
                EChartStatus estatus = (o as ProcedureRecord).ChartStatus;
                if (estatus == efilterValue)
                {
                    return true;
                }
            }
            return false; 
        }

        //This is here to convert an EChartStatus to a progress filter mask where the informmation
        //is needed to title things properly.  I guess it will have to stay here until something better
        //comes along
        internal static EProgressFilterMask ConvertToFilterMask(EChartStatus estatus)
        {
            // Several chart statuses can map to one mask bit: PlanPotential, PlanApproved,
            // PlanRejected and PlanTaskCompleted all become TreatmentPlan. Renovation becomes
            // Existing, and any status not listed becomes None.
            switch (estatus)
            {
                case EChartStatus.PreAuth:
                    return EProgressFilterMask.PreAuth; 
                case EChartStatus.ExistingOther:
                    return EProgressFilterMask.ExistingOther;
                case EChartStatus.Renovation:
                    return EProgressFilterMask.Existing;                    
                case EChartStatus.Complete:
                    return EProgressFilterMask.Completed;                    
                case EChartStatus.PlanPotential:
                case EChartStatus.PlanApproved:
                case EChartStatus.PlanRejected:
                case EChartStatus.PlanTaskCompleted:
                    return EProgressFilterMask.TreatmentPlan;
                case EChartStatus.PerioExam:
                    return EProgressFilterMask.PerioExams;
                case EChartStatus.Condition:
                    return EProgressFilterMask.Conditions;
            }
            return EProgressFilterMask.None;
        }

        /// <summary>
        /// Used when a procedure container was changed through an object that is not the cached
        /// instance. The cached entry with the same UniqueIdentifier reloads itself for the
        /// patient. Returns true only if such an entry exists and its reload returns Success; when
        /// pc is the cached instance or the list is not loaded, nothing happens and false is
        /// returned.
        /// </summary>
        internal bool ReloadIfUpdatedContainerIsCopy(ProcedureContainer pc)
        {
            bool blnRefresh = false; 

            if (m_loadedProcedures != null && !m_loadedProcedures.Contains(pc))
            {
                foreach (ProcedureContainer sp in m_loadedProcedures)
                {
                    if (sp.UniqueIdentifier == pc.UniqueIdentifier)
                    {
                        if (sp.Reload(PatientProgress.Patient).Result != EDBResult.Success)
                        {
                            break;
                        } 
                        
                        blnRefresh = true; 
                        break;     
                    }
                }
            }

            return blnRefresh;            
        }



        #region InfoChanged Events
        /// <summary>
        /// Handler list behind InfoChangedEvent; the accessors below change it under a lock on this
        /// instance.
        /// </summary>
        InfoChanged m_IC;
        public event InfoChanged InfoChangedEvent
        {
            // Synchronized on an instance accessor locks the object, so concurrent subscribe and
            // unsubscribe calls do not lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_IC += value;

            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_IC -= value;

            }
        }


        /// <summary>
        /// Does nothing when no handler is attached, so nothing is cached in that case either.
        /// While events are suspended, the arguments go to the suspender instead of being raised.
        /// </summary>
        public void OnInfoChanged(POAEventArgs e)
        {
            if (m_IC != null)
            {
                if (m_suspender.IsSupsended)
                {
                    m_suspender.CacheEvent(e); 
                    return;
                }

                m_IC(this, e);
            }
        }
        #endregion


        /// <summary>
        /// Drops all three lists and the loaded mask, so the next property read queries the
        /// database again. Refresh and Select pass false and raise their own, more specific event
        /// afterwards.
        /// </summary>
        public void Clear(bool FireClearEvent)
        {
            m_perioExams = null;
            m_clinicalNotes = null;
            m_loadedProcedures = null;
            m_emask = EProgressFilterMask.None;

            if (FireClearEvent)
            {
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared)); 
            }
        }

        /// <summary>
        /// Reloads exactly the groups that were loaded before. The mask is saved first because
        /// Clear resets it to None.
        /// </summary>
        public void Refresh()
        {
            EProgressFilterMask e = m_emask; 
            Clear(false);            
            this.Load(e);

            OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed)); 
        }

        /// <summary>
        /// Same reload sequence as Refresh, but the event reports a newly selected object, for
        /// example after the linked patient has changed.
        /// </summary>
        internal void Select()
        {
            //make a backup of the filter mask
            EProgressFilterMask e = m_emask; 
            //clear the data
            this.Clear(false);
            this.Load(e);

            OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected)); 
        }

        #region InfoChanging Events
        /// <summary>
        /// Handler list behind InfoChangingEvent, guarded the same way as m_IC.
        /// </summary>
        CancelablePOAssistEventHandler m_eLC;
        public event CancelablePOAssistEventHandler InfoChangingEvent
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_eLC += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_eLC -= value;
            }
        }

        /// <summary>
        /// Raises the cancelable event to the listeners. The suspender is not consulted here, so
        /// these events are never cached.
        /// </summary>
        public void OnInfoChanging(POAssistCancelEventArgs e)
        {

            if (m_eLC != null)
            {
                m_eLC(this, e);
            }
        }
        #endregion

        /// <summary>
        /// Calls are passed to the suspender created in the constructor; while suspended,
        /// OnInfoChanged caches its events.
        /// </summary>
        public void SuspendEvents()
        {
            m_suspender.SuspendEvents(); 
        }

        public void ResumeEvents()
        {
            m_suspender.ResumeEvents(); 
        }
    }

    /// <summary>
    /// Read model for one row of the progress grid, built from a single container. Most columns are
    /// computed once by RefreshMembers into strings and images, while Note is read live from the
    /// container for procedures and clinical notes.
    /// </summary>
    public class ProgressNotesDisplayItem : IMetaDataCollection
    {
        /// <summary>
        /// Held as object so that RefreshMembers can test its concrete type; ContainerClass casts
        /// it back to the interface.
        /// </summary>
        object m_containerClass;
        DateTime m_date;
        string m_toothString;
        string m_code;
        string m_description;
        string m_referral;
        string m_providerId;
        string m_diagnosis;
        Image m_crossCode;
        string m_status;
        string m_surface;
        string m_amount;
        string m_note; 

        /// <summary>
        /// Shared images loaded once for all instances; m_medGrey being null is the test that they
        /// have not been loaded yet.
        /// </summary>
        private static Image m_medGrey;
        private static Image m_medBlue;
        private static Image m_medFilled;
        private static Image m_noteImage;  

        /// <summary>
        /// Used only by GetStaticMetaData. It leaves every field at its default and loads no
        /// images.
        /// </summary>
        private ProgressNotesDisplayItem()
        {
            //SpecialUse...
        }

        /// <summary>
        /// Images are loaded on first construction, before RefreshMembers, because GetMedicalXImage
        /// hands out the static image references.
        /// </summary>
        public ProgressNotesDisplayItem(IProgressItemContainer ipic, Patient patient)
        {
            m_containerClass = ipic;

            if (m_medGrey == null)
            {
                LoadStaticImages();
            }

            RefreshMembers(patient); 
        }

        /// <summary>
        /// Reads four images from the embedded Images resources of this assembly and stores them in
        /// the static fields.
        /// </summary>
        private void LoadStaticImages()
        {
            #region LoadImages
            ResourceManager rm = new ResourceManager("Rallato.POAssist.Images", Assembly.GetExecutingAssembly());
            m_medGrey = (Image)rm.GetObject("MedXGrey");
            m_medBlue = (Image)rm.GetObject("MedXBlue");
            m_medFilled = (Image)rm.GetObject("MedXFilled");
            m_noteImage = (Image)rm.GetObject("Note");

            #endregion

        }
        
        /// <summary>
        /// Resets every field and then fills the ones that apply to the container type, so calling
        /// it again after the container changes leaves no stale values. Fields a type does not set
        /// stay empty strings or null; a referral, for example, gets only a date and a description.
        /// </summary>
        public void RefreshMembers(Patient patient)
        {
            m_date = DateTime.MinValue;
            m_toothString = "";
            m_code = "";
            m_description = "";
            m_referral = "";
            m_providerId = "";
            m_diagnosis = "";
            m_crossCode = null;
            m_status = "";
            m_surface = "";
            m_amount = "";
            m_note = ""; 

            if (m_containerClass is ProcedureContainer)
            {
                #region ProcedureContainer
                ProcedureContainer pc = (ProcedureContainer)m_containerClass;

                m_date = pc.Date;

                // The tooth, code and description columns are filled only when the code id differs
                // from -1234321; for that value they stay empty, and GetMedicalXImage also returns
                // no image.
                if (pc.ProcedureCode.CodeId != -1234321)
                {
                    switch (pc.ProcedureCode.TreatmentArea)
                    {                        
                        // Tray and material codes show the surface text in the tooth column in
                        // place of a tooth number.
                        case EProcedureTreatmentArea.Tray:
                        case EProcedureTreatmentArea.Material:                            
                            //make it non-numeric
                            m_toothString = pc.Surface;
                            break;
                        default:
                            m_toothString = pc.ToothString;
                            break;
                    }
                     
                    m_code = pc.ProcedureCode.TruncatedAdaCode;
                    m_description = pc.ProcedureCode.Description;
                    if (pc.IsInvalidated)
                    {
                        // An asterisk in front of the description marks an invalidated procedure
                        // in the grid.
                        m_description = "*" + m_description;
                    }
                }


                // The surface column is filled only for mouth-area codes; tray and material codes
                // already show their surface in the tooth column.
                switch (pc.ProcedureCode.TreatmentArea)
                {
                    case(EProcedureTreatmentArea.Mouth):
                        m_surface = pc.Surface;
                        break;
                    default:
                        m_surface = ""; 
                        break;  
                }

                // Pads a single-digit tooth with a leading space. Example: "7" becomes " 7", while
                // "A" or "12" stay unchanged.
                if (m_toothString.Length == 1)
                {
                    if (Char.IsDigit(m_toothString, 0))
                    {
                        m_toothString = " " + m_toothString;
                    }
                }

                // Only a procedure with a non-zero referral id gets a marker: "<R" for Referred_To
                // and "R>" for Referred_By. Any other referral type leaves it empty.
                if (pc.ReferralId != 0)
                {
                    if (pc.ReferralType == Rallato.Common.Referral.EProviderReferralType.Referred_To)
                    {
                        m_referral = "<R";
                    }
                    else if (pc.ReferralType == Rallato.Common.Referral.EProviderReferralType.Referred_By)
                    {
                        m_referral = "R>"; 
                    }
                }

                m_providerId = pc.ProviderId;    
                if (pc.Diagnostic)
                {
                    m_diagnosis = "D";
                }
                else
                {
                    m_diagnosis = "";
                }

                m_crossCode = GetMedicalXImage(patient, pc);
                m_status = pc.StatusString;

                // An amount is shown only for completed work and the three decided plan statuses;
                // all other statuses keep an empty string, which AmountDecimal reads as 0.
                switch (pc.ChartStatus)
                {
                    case EChartStatus.Complete:
                    case EChartStatus.PlanApproved:
                    case EChartStatus.PlanRejected:
                    case EChartStatus.PlanTaskCompleted:
                        // The "N" format uses the current culture, with group separators and two
                        // decimals by default, so 1234.5 becomes "1,234.50" under an English
                        // culture.
                        m_amount = pc.Amount.ToString("N"); 
                        break;
                }
                #endregion
            }
            else if (m_containerClass is PerioExamContainer)
            {
                #region PerioExamContainer
                PerioExamContainer pec = (PerioExamContainer)m_containerClass;

                m_date = pec.Date;
                m_description = "Perio Exam";
                m_providerId = pec.ProviderId;
                // The perio note is copied here because the Note property reads live notes only
                // from procedures and clinical notes.
                m_note = pec.Note;
                #endregion
            }
            else if (m_containerClass is ClinicalNoteContainer)
            {
                #region ClinicalNoteContainer
                ClinicalNoteContainer cnc = (ClinicalNoteContainer)m_containerClass;

                m_date = cnc.Date;
                m_description = "Clinical Note";
                m_providerId = cnc.ProviderId;
                #endregion
            }
            else if (m_containerClass is ReferralContainer)
            {
                #region ReferralContainer
                ReferralContainer rc = (ReferralContainer)m_containerClass; 

                m_date = rc.Date; 

                if (rc.Type == Rallato.Common.Referral.EProviderReferralType.Referred_By)
                {
                    m_description = "Referred To: " + rc.Referred_Name;
                }
                else
                {
                    m_description = "Referred By: " + rc.Referred_Name; 
                }
                #endregion
            }
        }

        public IProgressItemContainer ContainerClass
        {
            get
            {
                return (IProgressItemContainer)m_containerClass;
            }
        }

        /// <summary>
        /// Picks the medical cross icon for a procedure. Existing work and code id -1234321 get no
        /// image. Otherwise an icon is shown only when the code has a medical cross code, or the
        /// procedure has one and is on a claim or pre-authorization. Example: MedCrossCode 0,
        /// ProcHasMedXCode true, ClaimId 5, with medical insurance gives the filled image; with no
        /// patient or no medical insurance it gives the grey one.
        /// </summary>
        private Image GetMedicalXImage(Patient pat, ProcedureContainer pc)
        {
            Image medXImg = null;
            if (!pc.IsExistingWork && pc.ProcedureCode.CodeId != -1234321)
            {
                if ((pc.ProcedureCode.MedCrossCode != 0) ||
                     ((pc.ProcHasMedXCode) && ((pc.ClaimId != 0) || (pc.PreAuthId != 0))))
                {
                    if (pat != null && pat.HasMedicalInsurance)
                    {
                        if (pc.ProcHasMedXCode)
                        {
                            //blue and filled if there is data
                            medXImg = m_medFilled;
                        }
                        else
                        {
                            //blue and clear if no data
                            medXImg = m_medBlue;
                        }
                    }
                    else
                    {
                        //no medX indicator
                        medXImg = m_medGrey;
                    }
                }
            }
            return medXImg;
        }

        /// <summary>
        /// Shows the note image whenever Note returns non-empty text, so it follows the live note
        /// of procedures and clinical notes.
        /// </summary>
        public Image NoteIndicator
        {
            get
            {
                if (this.Note != null && this.Note.Length > 0)
                {
                    return m_noteImage;
                }
                return null; 
            }
        }

        /// <summary>
        /// Only the date part is returned, so the grid's Date column shows no time of day.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return m_date.Date;
            }
        }

        public string ToothString
        {
            get
            {
                return m_toothString;
            }
        }

        public string AdaCode
        {
            get
            {
                return m_code;
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
        }

        public string AttachedReferral
        {
            get
            {
                return m_referral;
            }
        }

        public string ProviderId
        {
            get
            {
                return m_providerId;
            }
        }

        public string DiagnosisString
        {
            get
            {
                return m_diagnosis;
            }
        }

        public Image MedicalXImage
        {
            get
            {
                return m_crossCode;
            }
        }

        public string Surface
        {
            get
            {
                return m_surface;
            }
        }

        /// <summary>
        /// Procedures and clinical notes return the container's current note; perio exams return
        /// the copy taken in RefreshMembers, and referrals return an empty string.
        /// </summary>
        public string Note
        {
            get
            {
                if (this.m_containerClass is ProcedureContainer)
                {
                    return (this.m_containerClass as ProcedureContainer).Note;
                }
                else if (this.m_containerClass is ClinicalNoteContainer)
                {
                    return (this.m_containerClass as ClinicalNoteContainer).Note;
                }

                return this.m_note; 
            }     
        }

        public string Amount
        {
            get
            {
                return m_amount;
            }
        }

        /// <summary>
        /// Turns the formatted amount back into a number; Decimal.Parse accepts the group
        /// separators that the "N" format adds under the same culture. An empty amount gives 0.
        /// </summary>
        public decimal AmountDecimal
        {
            get
            {
                if (m_amount.Length > 0)
                {
                    return Decimal.Parse(m_amount);
                }
                return new decimal(0);
            }
        }

        public string StatusString
        {
            get
            {
                return m_status;
            }
        }

        #region IMetaData
        /// <summary>
        /// Returns an instance built with the private constructor, only so that callers can ask for
        /// the grid layout without having a container.
        /// </summary>
        public static  IMetaDataCollection GetStaticMetaData()
        {
            ProgressNotesDisplayItem pnd = new ProgressNotesDisplayItem();
            return pnd;
        }

        /// <summary>
        /// Builds the grid column layout for DataUIGridColumns and returns null for any other
        /// metadata type. The first argument of each element names a public property of this class,
        /// and the second is the column header.
        /// </summary>
        public object QueryMetaData(EMetaDataType type)
        {
            if (type == EMetaDataType.DataUIGridColumns)
            {
                //type+"A" is the current version for this metadata structure
                //only select columns here
                DUGMetaData mdc = new DUGMetaData(this.GetType().ToString() + "A");
                mdc.Add(new DUGMetaDataElement("Date", "Date", EDefaultColumnState.XSelect, 82, 1, 1, 0, 0));
                mdc.Add(new DUGMetaDataElement("ToothString", "Tooth", EDefaultColumnState.XSelect, 40, 1, 1, 1, 0));
                mdc.Add(new DUGMetaDataElement("Surface", "Surface", EDefaultColumnState.XSelect, 50, 1, 1, 2, 0));
                mdc.Add(new DUGMetaDataElement("AdaCode", "Code", EDefaultColumnState.XSelect, 50, 1, 1, 3, 0));
                mdc.Add(new DUGMetaDataElement("ProviderId", "Provider", EDefaultColumnState.XSelect, 52, 1, 1, 4, 0));
                mdc.Add(new DUGMetaDataElement("Description", "Description", EDefaultColumnState.XSelect, 160, 1, 1, 5, 0));
                mdc.Add(new DUGMetaDataElement("NoteIndicator", "N", EDefaultColumnState.XSelect, 18, 1, 1, 6, 0));
                mdc.Add(new DUGMetaDataElement("AttachedReferral", "R", EDefaultColumnState.XSelect, 22, 1, 1, 7, 0));
                mdc.Add(new DUGMetaDataElement("DiagnosisString", "D", EDefaultColumnState.XSelect, 20, 1, 1, 8, 0));
                mdc.Add(new DUGMetaDataElement("MedicalXImage", "M", EDefaultColumnState.XSelect, 18, 1, 1, 9, 0));
                mdc.Add(new DUGMetaDataElement("StatusString", "Status", EDefaultColumnState.XSelect, 42, 1, 1, 10, 0));
                mdc.Add(new DUGMetaDataElement("Amount", "Amount", EDefaultColumnState.XSelect, 50, 1, 1, 11, 0, EColumnHAlign.Right));
                // Note is the only column here defined as hidden by default, and it uses a
                // different pattern of arguments from the others.
                mdc.Add(new DUGMetaDataElement("Note", "Note", EDefaultColumnState.XHidden, 220, 12, 1, 0, 1));
                return mdc; 

            }
            return null;
        }
        #endregion
    }
}
