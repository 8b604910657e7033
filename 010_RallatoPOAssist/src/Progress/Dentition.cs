namespace Rallato.POAssist.Progress
{
	using System;
	using System.Collections;

	using Rallato.PORep;
	using Rallato.PORep.Progress;
	using Rallato.Persist;

	/// <summary>
	/// This is the main container for all the Dentition information for a single patient.
    /// It is the one and only point of access for the operations that need to be performed with
    /// dentition data.
	/// </summary>
	public class		Dentition : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging, IComparer
	{
		private EntityCollection									m_dentitionRecords = null;
		private Patient												m_linkedPatient = null;

		/// <summary>
		/// Do not call this constructor.  A dentition object is created automatically when a Patient
        /// Object is created.  This is detailed in the documentation for the Patient class.
		/// </summary>
		/// <param name="linkedPatient">The patient who this denition containter represents</param>
		public Dentition( Patient linkedPatient )
		{
			m_linkedPatient = linkedPatient;
			Load( linkedPatient.PatientId );
		}

		/// <summary>
		/// Will return the actual collection of dentitionrecords
		/// </summary>
		public EntityCollection			DentitionCollections
		{
			get
			{
                if (m_dentitionRecords == null)
                    Load(m_linkedPatient.PatientId);
				return m_dentitionRecords;
			}
		}

		/// <summary>
		/// This method will allow all the teeth to be changed to either permanent or primary
		/// state.  All the dentition records for the patient for this date will be deleted
		/// and replaced with a specific set of dentition records for the new state.
		/// </summary>
		/// <param name="eRequest">Primary, Permanent</param>
		/// <returns>If the operation was successful, then true.  Failure can be caused by invalid
        /// parameters or lack of database permissions.</returns>
		public bool SetDentitionForAllTeeth( EDentitionChangeRequest eRequest )
		{
			bool bDidUpdate = true;

            ArrayList listToothChanged = new ArrayList();
            ToothChangeInfo tcInfo = null;
            POAssistCancelEventArgs eventArgs = new POAssistCancelEventArgs();
			// A single cancellable changing event covers all 32 teeth; the per-tooth calls below
			// are made with events turned off.
			OnInfoChanging( eventArgs );
			if( eventArgs.Cancel )
				return bDidUpdate;

			// Tooth positions 1 to 32 inclusive.
			for(short tooth = 1; tooth < 33; tooth++)
			{
                
                // A tooth already in the requested state gives success with null tcInfo, so it is
                // not reported as changed.
                bool bSucceeded = SetDentition( tooth, eRequest ,out tcInfo,false);
                if (!bSucceeded)
                    bDidUpdate = false;
                else if (tcInfo != null)
                    listToothChanged.Add(tcInfo);
			}

            // One combined event lists only the teeth that changed; if none changed, nothing is
            // fired.
            if (listToothChanged.Count > 0)
            {
                POAEventArgs eChanged = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.PrimPermChange);
                ToothChangeInfo[] changed = new ToothChangeInfo[listToothChanged.Count];
                listToothChanged.CopyTo(changed);
                eChanged.ModifiedObjects = changed;
                OnInfoChanged(eChanged);
            }
            return bDidUpdate;
		}

		/// <summary>
		/// This method will allow a single tooth to be changed to either permanent or primary
        /// state.  A dentitio record for the patient for this date will be saved with a new state
        /// record for the specified tooth.
		/// </summary>
		/// <param name="toothPosition">The Position of the tooth to change (1-32) with tthe same ordering as the
        /// MouthExtended class.</param>
		/// <param name="eRequest">Primary, Permanent</param>
		/// <returns>If the operation was successful, then true.  Failure can be caused by invalid
        /// parameters or lack of database permissions.</returns>
		public bool SetDentition( short toothPosition, EDentitionChangeRequest eRequest )
		{
            ToothChangeInfo temp;
			return SetDentition(toothPosition,eRequest,out temp,true);
		}

        public bool SetDentition(short toothPosition, EDentitionChangeRequest eRequest, out ToothChangeInfo ChangeInfo, bool bFireEvent)
        {
            // The current state is worked out for today, including every record dated earlier
            // today.
            EDentitionState	eState	    = GetDentitionState(toothPosition, DateTime.Today);
			bool			bContinue	= false;
			bool			bSuccess	= true;
            ChangeInfo = null;

			switch(eRequest)
			{
				case EDentitionChangeRequest.SetToPermanent:
					if( eState == EDentitionState.Primary ) 
						bContinue = true;
					break;
				case EDentitionChangeRequest.SetToPrimary:
					if( eState == EDentitionState.Permanent ) 
						bContinue = true;
					break;
				// Toggle always writes a record, flipping the tooth whatever its state.
				case EDentitionChangeRequest.Toggle:
					bContinue = true;
					break;
			}
			
			if( bContinue )
			{
                POAssistCancelEventArgs eventArgs = new POAssistCancelEventArgs();
                if (bFireEvent)
                    OnInfoChanging(eventArgs);
                if (!eventArgs.Cancel)
                {

                    DentitionRecord newDentition = new DentitionRecord(m_linkedPatient.PatientId, toothPosition);
                    bSuccess = newDentition.Save();

                    if (bSuccess)
                    {
                        // Sorting by position then date keeps the early exits in GetDentitionState
                        // correct.
                        m_dentitionRecords.Add(newDentition);
                        m_dentitionRecords.Sort(this);

                        POAEventArgs args = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.PrimPermChange);
                        // The reported state is the opposite of the state before the save, since
                        // each record flips the tooth.
                        args.ModifiedObjects = new object[] { new ToothChangeInfo(toothPosition, (eState == EDentitionState.Permanent) ? EDentitionState.Primary : EDentitionState.Permanent) };
                        ChangeInfo = args.ModifiedObjects[0] as ToothChangeInfo;
                        if (bFireEvent)
                            OnInfoChanged(args);
                    }
                }
			}
			return bSuccess;

        }

		/// <summary>
		/// This method will allow the primary or permanent state of a tooth at a date in the past.
		/// </summary>
		/// <param name="toothPosition">The Position of the tooth to query (1-32) with tthe same ordering as the
        /// MouthExtended class.</param>
		/// <param name="toDate">This is the date that will be used in the query.</param>
		/// <returns>State of the tooth at that date</returns>
		public EDentitionState GetDentitionState( short toothPosition, DateTime toDate)
		{
			int	toggleCount = 0;

			//Set the time to the very end of the day so that any record on that day 
			// is included in the search.
			toDate	= toDate.AddHours(23-toDate.Hour);
			toDate	= toDate.AddMinutes(59-toDate.Minute);
			toDate	= toDate.AddSeconds(59-toDate.Second);

			// This relies on the collection being sorted by Compare: position first, then date.
			foreach (DentitionRecord q in DentitionCollections)
			{
				//Since this list is ordered by toothposition we can bail early
				//if resultset is past the tooth we are looking for
				if (q.ToothPosition > toothPosition)
					break;

				if (q.ToothPosition == toothPosition)
				{
					//Since the list is also ordered by date we can also bail
					//once we get past our requested date
					if (q.Date <= toDate)
					{
						toggleCount++;
					}
					else
						break;
				}
			}


			// if count is even, then the tooth is permanent at this date
			// if the count is odd, then it is a primary tooth
			if (toggleCount % 2 == 0)
				return EDentitionState.Permanent;
			else
				return EDentitionState.Primary;
		}

        /// <summary>
        /// This funtion determines if the familymember contains any primary teeth. 
        /// If no teeth have entries in the table, return false. If any tooth is listed 
        /// as primary, return true.
        /// </summary>
        public bool HasPrimaryTeeth()
        {
            // The loop stops before 32, so tooth position 32 is never checked.
            for (short i = 1; i < 32; i++)
                if (GetDentitionState(i, DateTime.MaxValue) == EDentitionState.Primary)
                    return true;

            return false;
        }

		/// <summary>
		/// This helper method will load all thee denition data for a given patient
		/// </summary>
		/// <param name="patientId">The patient id to load the data for</param>
		private void		Load(int patientId)
		{
			// Positions above 32 use the other tooth numbering and are mapped to the 1-32 layout
			// before sorting, so the sort and the early exits line up.
			m_dentitionRecords = DentitionRecord.LoadAllForPatient( patientId );
            foreach (DentitionRecord dr in m_dentitionRecords)
            {
                if (dr.ToothPosition > 32)
                {
                    dr.ToothPosition = Mouth.MouthFilter.GetToothPosition((ERallatoToothNumber)dr.ToothPosition);
                }
            }
			m_dentitionRecords.Sort(this);
		}

		#region Implements IPOAssistInfoChanged

		/// <summary>
		/// An external client will bind it's event handlers to this event prompt to make them aware
		/// of infomration changes within the family file system
		/// </summary>
		public event InfoChanged InfoChangedEvent;
		
		public void OnInfoChanged( POAEventArgs e )
		{
			if( InfoChangedEvent != null )
				InfoChangedEvent( this, e );
		}

		/// <summary>
		/// This method will force the local cache to be cleared and will prompt DAC object to all refresh.
		/// </summary>
		/// <param name="FireClearEvent"></param>
		public void Clear( bool FireClearEvent )
		{
			// DentitionCollections reloads lazily after this, but SetDentition adds directly to
			// the field and needs the records loaded first.
			m_dentitionRecords = null;
			if( FireClearEvent )
				OnInfoChanged( new POAEventArgs( EInfoChangedReason.ObjectCleared ) );
		}

		internal void Select()
		{
			Clear( false );
			OnInfoChanged( new POAEventArgs( EInfoChangedReason.NewObjectSelected ) );
		}

		public void Refresh()
		{
			Load( m_linkedPatient.PatientId );
			OnInfoChanged( new POAEventArgs( EInfoChangedReason.ObjectRefreshed ) );
		}
		
		#endregion

		#region IComparer Members

		/// <summary>
		/// This comparer function is used to keep the dentition records in the order
        /// needed the drawing algorithms.
		/// </summary>
		public int Compare(object x, object y)
		{
			// Orders by tooth position and then by date, ascending.
			if( ((DentitionRecord)x).ToothPosition < ((DentitionRecord)y).ToothPosition ) 
				return -1;

			if( ((DentitionRecord)x).ToothPosition > ((DentitionRecord)y).ToothPosition ) 
				return 1;
			
			if( ((DentitionRecord)x).Date < ((DentitionRecord)y).Date )
				return -1;
			

			if( ((DentitionRecord)x).Date > ((DentitionRecord)y).Date ) 
				return 1;

			return 0;
		}

		#endregion
		#region IPOAssistClosableInfoChanged Members

		/// <summary>
		/// This event will allow a client of this object to be handled before active objects can
		/// be closed.
		/// </summary>
		public event CancelablePOAssistEventHandler InfoChangingEvent;

		public void				OnInfoChanging(POAssistCancelEventArgs e)
		{
			if( InfoChangingEvent != null )
				InfoChangingEvent( this, e );
		}


		#endregion
    }

        
}
