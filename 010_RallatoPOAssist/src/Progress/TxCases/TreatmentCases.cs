using System;
using System.Drawing;

using Rallato.POAssist.POACollection;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep.TreatmentPlan;
using Rallato.Persist.Core;
using Rallato.Persist;


namespace Rallato.POAssist.Progress.TxCases
{
	/// <summary>
	/// Summary description for TreatmentCases.
	/// </summary>
	public class TreatmentCases: IPOAssist,IPOAssistInfoChanging,IDisposable, IPOSuspendEnabled, IPOAssistInfoChanged
	{
		#region private members
		// the patient progress object that this member is contained within
		private PatientProgress m_patientProgress;
		private AlternateCaseSetArray m_alternateCaseSets;
		private TxCaseArray	m_txCases;
		private TxCaseFilter	  m_caseFilter=null;
		private TxProcedureFilter	  m_procedureFilter=null;
		private POEventSuspender m_suspender;
		#endregion
		
		#region constructors
		/// <summary>
		/// Constructor for use with the POA architecture
		/// </summary>
		/// <param name="patProg">The CTX_PatientProgress object that contains
		///						  this CTX_TreatmentCase object</param>
		internal TreatmentCases(PatientProgress patProg)
		{
			m_patientProgress = patProg;
			m_suspender = new POEventSuspender(this);
			// Procedure changes are relayed as changes to the cases that own those procedures.
			patProg.Items.InfoChangedEvent+=new InfoChanged(Items_InfoChangedEvent);
		}
		#endregion
		#region IDisposable Members
		/// <summary>
		/// Dispose function
		/// </summary>
		public void Dispose ()
		{
			if (m_txCases != null)
			{
				m_txCases.Clear();
				m_txCases = null;
			}
			if (m_alternateCaseSets != null)
			{
				m_alternateCaseSets.Clear();
				m_alternateCaseSets =null;
			}
			m_patientProgress =null;
		}//end of Dispose function
		#endregion

		#region public interface

		/// <summary>
		/// Function to return the handle of the parent object for this object
		/// </summary>
		public PatientProgress Progress {
			get {return m_patientProgress;}}
		/// <summary>
		/// Function to set or retriev the current filter.  Setting this filter
		/// will automatically prompt a selection of the current context.
		/// </summary>
		public TxCaseFilter CaseFilter
		{
			get {return m_caseFilter;}
			set{
				// Any change to the filter clears the loaded cases and raises NewObjectSelected,
				// so the data reloads under the new filter.
				if (m_caseFilter != value)
				{
					m_caseFilter = value;
					Select();
				}
			}
		}
		public TxProcedureFilter ProcedureFilter
		{
			get {return m_procedureFilter;}
			set{
				if (m_procedureFilter != value)
				{
					m_procedureFilter = value;
					Select();
				}
			}
		}

		/// <summary>
		/// Readonly (use CaseFilter property to adjust array contents) array of TxCase objects.  
		/// </summary>
		public TxCase[] AllCases {get{
										  InsureCasesLoaded();
										  if (m_caseFilter == null)
										  {
											  return m_txCases.ToArray();
										  }
										  return m_txCases.ToArray(m_caseFilter);
									  }
		}



		/// <summary>
		/// Insure our TxCaseArray member is set, create if necessary
		/// </summary>
		private void InsureCasesLoaded()
		{
			// The cases are resorted on every access because positions or descriptions may have
			// changed since loading.
			if (m_txCases == null)
			{
				m_txCases =new TxCaseArray(this);
			}
			m_txCases.Resort();
		}

		/// <summary>
		/// Fetch the corresponding TxCase object given the database tx case id
		/// returns null if none is found
		/// </summary>
		/// <param name="caseId"></param>
		/// <returns>TxCase object or null</returns>
		public TxCase FindCaseById (int caseId)
		{
			TxCase retVal = null;
			// Search goes through AllCases, which is filtered. A case hidden by the case filter is
			// not found, and an alternate set then omits it.
			foreach (TxCase curCase in AllCases)
			{
				if (curCase.CaseId == caseId)
				{
					retVal = curCase;
					break;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Search for an alternate case set that includes the given txcase
		/// </summary>
		/// <param name="txcase"></param>
		/// <returns></returns>
		public AlternateCaseSet FindAlternativeCaseSet (TxCase txcase)
		{
			AlternateCaseSet retVal = null;
			if (txcase != null)
			{

				//insure that our text cases have been loaded.  Create the array if necessary
				InsureCasesLoaded();
				// Sets load only after the cases do, since they are built from the loaded case
				// list.
				if (m_alternateCaseSets == null)
				{
					m_alternateCaseSets = new AlternateCaseSetArray(this, m_txCases);
				}
				foreach (AlternateCaseSet alt in m_alternateCaseSets)
				{
					foreach (TxCase tx in alt.Cases)
					{
						if (tx.CaseId == txcase.CaseId)
						{
							return alt;
						}
					}
				}
			}
			return retVal;
		}

		/// <summary>
		/// Retreive the case that has been specified as the default case for this patient.
		/// Will return null if none has been specified.
		/// </summary>
		public TxCase DefaultCase
		{
			get{
				foreach(TxCase tx in AllCases)
				{
					if (tx.IsDefaultCase)
					{
						return tx;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Return the comma-separated string of alternate case descriptions associated 
		/// with this case
		/// </summary>
		/// <param name="useMe"></param>
		/// <returns></returns>
		public string GetAlternateCaseString(TxCase useMe, bool markRecommeded)
		{
			string retVal = "";
			AlternateCaseSet alt = useMe.AlternateCaseSet;
			if (alt != null)
			{
				foreach(TxCase tx in alt.Cases)
				{
					if (tx.CaseId != useMe.CaseId)
					{
						if (retVal.Length > 0)
						{
							retVal +=", ";
						}
						// A preceding '*' marks the recommended alternative when markRecommeded is
						// set.
						if (alt.RecomendedCase.CaseId == tx.CaseId)
						{
							if (markRecommeded)
							{
								retVal+="*";
							}
						}
						retVal +=tx.Description;
					}
				}
			}			
			return retVal;
		}

		public bool IsCaseDescriptionInUse( string newCaseName)
		{
			bool retVal = false;
			//look through all our current cases
			foreach(TxCase curr in AllCases)
			{
				// Names are compared case-insensitively.
				if (String.Compare(newCaseName,curr.Description,true)==0)
				{
					retVal =true;
					break;
				}
			}
			return retVal;
		}

		/// <summary>
		/// Returns the first of the 10 palette colours not used by any set. Once all are used, it
		/// falls back to a random colour with channels in 10–239, which may repeat.
		/// </summary>
		internal Color NextAvailableLinkColor
		{
			get{
				//insure that our text cases have been loaded.  Create the array if necessary
				InsureCasesLoaded();
				if (m_alternateCaseSets == null)
				{
					m_alternateCaseSets = new AlternateCaseSetArray(this, m_txCases);
				}
				foreach (Color color in Helpers.LinkColors)
				{
					bool found = false;
					foreach (AlternateCaseSet alt in m_alternateCaseSets)
					{
						if (alt.Color == color)
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						return color;
					}
				}
				Random rnd = new Random();
				return Color.FromArgb(rnd.Next(10,240),rnd.Next(10,240),rnd.Next(10,240));
			}
		}

		public TxCase CreateNewCase(string comment,DateTime financeExpDate,TxTemplateNameRecord noteRecord,TxCase insertBefore)
		{
			TxCase retVal = TxCase.CreateBrandNewCase(this,GetUniqueCaseDescripion(),financeExpDate,noteRecord,comment,insertBefore);
			return retVal;
		}
		public TxCase CreateNewDefaultCase(string comment,DateTime financeExpDate,TxTemplateNameRecord noteRecord)
		{
			TxCase retVal = null;
			SuspendEvents();
			try
			{
				retVal = CreateNewCase(comment,financeExpDate,noteRecord,null);
				if (retVal != null)
				{
					SetDefaultCase(retVal);
				}
			}
			catch(Exception e)
			{
				System.Console.WriteLine("error creating default case: " + e.Message);
			}
			ResumeEvents();
			return retVal;
		}

		public bool SetDefaultCase(TxCase setToDefault)
		{
			bool retVal = false;
			SuspendEvents();
			try
			{
				// Clears the flag on every other default case before setting this one, so at most
				// one case stays default. A case that is already default returns true without a
				// write.
				if (setToDefault.CanBeDefault)
				{
					//remove the default from any other case
					foreach (TxCase txCase in TxCaseArray.ToArray())
					{
						if (txCase.IsDefaultCase && txCase != setToDefault)
						{
							txCase.SetDefaultFlag(false);
							txCase.DbUpdate();
						}
					}
					if (!setToDefault.IsDefaultCase)
					{
						setToDefault.SetDefaultFlag(true);
						if (setToDefault.DbUpdate().Result == EDBResult.Success)
						{
							retVal = true;
						}
					}
					else
					{
						retVal = true;
					}
				}
			}
			catch (Exception e)
			{
				System.Console.WriteLine("error setting default case: " + e.Message);
			}
			ResumeEvents();
			return retVal;
		}

		/// <summary>
		/// Search the current progress context for an unused default case string
		/// </summary>
		/// <returns></returns>
		private string GetUniqueCaseDescripion()
		{
			string retVal = "Treatment Plan";
			int cnt = 0;
			// Tries "Treatment Plan", then "Treatment Plan (1)", "(2)", and so on, until a name is
			// free.
			while (IsCaseDescriptionInUse(retVal))
			{
				cnt++;
				retVal = String.Format("Treatment Plan ({0})",cnt);
			}
			return retVal;
		}

		#endregion

		#region internal interface
		internal TxCaseArray TxCaseArray {
			get{
				InsureCasesLoaded();
				return m_txCases;
			}}

		internal void AddAlternateCaseSet(AlternateCaseSet addMe)
		{
			// AddAlternateCaseSet assumes the sets list is already loaded. A null list throws.
			m_alternateCaseSets.Add(addMe);
		}
		internal void RemoveAlternateCaseSet(AlternateCaseSet removeMe)
		{
			m_alternateCaseSets.Remove(removeMe);
		}

		internal void AddCase(TxCase addMe)
		{
			m_txCases.Add(addMe);
		}

		internal void RemoveCase(TxCase removeMe)
		{
			m_txCases.Remove(removeMe);
		}
		#endregion

		private void Items_InfoChangedEvent(object changedObject, POAEventArgs e)
		{
			POAEventArgs modifyEvent = new POAEventArgs(e.Reason);
			if (e.Reason == EInfoChangedReason.SpecificDataModified)
			{
				TxCaseArray modifiedArray = new TxCaseArray();
				foreach(object newOrModified in e.ModifiedObjects )
				{
					if (newOrModified is ProcedureContainer)
					{
						ProcedureContainer pc = newOrModified as ProcedureContainer;
						// A procedure with no case is put in the default case, and one is created
						// with a one-year expiry if none exists.
						if (pc.TxCaseId == 0)
						{
							TxCase defaultCase = DefaultCase;
							if (defaultCase == null)
							{
								CreateNewDefaultCase("Case created as a result of newly added procedure"
									,DateTime.Now.AddYears(1),null);
								defaultCase = DefaultCase;
							}
							if (defaultCase != null)
							{
								pc.TxCaseId = defaultCase.CaseId;
							}
						}
						TxCase txCase = FindCaseById(pc.TxCaseId);
						//just for safety, we check to see if the collection already contains
						//what we are about to add
						if (txCase != null && !modifiedArray.Contains(txCase))
						{
							modifiedArray.Add(txCase);
						}
					}
				}
				switch (e.Specifics)
				{
					case EPOAEventSpecifics.NewItemsAdded:
						break;
					case EPOAEventSpecifics.ExistingItemRemoved:
						break;
					case EPOAEventSpecifics.ExistingItemModified:
						break;
					// Other specifics are ignored, even though default-case creation and
					// assignment have already happened.
					default:
						return;
				}
				modifyEvent.Specifics=EPOAEventSpecifics.ExistingItemModified;
				modifyEvent.ModifiedObjects = modifiedArray.ToArray();
				OnInfoChanged(modifyEvent);
			}
		}

		public void Clear(bool FireClearEvent)
		{
			if (m_txCases != null)
			{
				m_txCases.Clear();
				m_txCases=null;
			}
			if (m_alternateCaseSets != null)
			{
				m_alternateCaseSets.Clear();
				m_alternateCaseSets = null;
			}
			if (FireClearEvent)
			{
				OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
			}
		}

		public void Refresh()
		{
			Clear(false);
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
		}

		internal void Select()
		{
			Clear(false);
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));
		}

		#region event implementation

		public event InfoChanged InfoChangedEvent;
		public void OnInfoChanged(POAEventArgs e)  
		{//send the event to all the objects that have registered
			if(InfoChangedEvent != null)
			{
				// While suspended, events are cached rather than dropped.
				if (m_suspender.IsSupsended)
				{
					m_suspender.CacheEvent(e);
					return;
				}
				InfoChangedEvent(this,e);
			}
		}//end OnInfoChanged()

		public event CancelablePOAssistEventHandler InfoChangingEvent;
		public void OnInfoChanging(POAssistCancelEventArgs e)  
		{//send the event to all the objects that have registered
			if(InfoChangingEvent != null)
			{
				InfoChangingEvent(this,e);
			}
		}//end OnInfoChanging()

		#endregion

		#region IPOSuspendEnabled Members

		public void SuspendEvents ()
		{
			//we need to suspend side-effect events
			m_patientProgress.Items.SuspendEvents();
			m_suspender.SuspendEvents();
		}

		public void ResumeEvents ()
		{
			//we need to resume side-effect events
			m_patientProgress.Items.ResumeEvents();
			m_suspender.ResumeEvents();	
		}

		#endregion
	}
}
