/*
 * Lazily builds an insurance estimate for one patient from the case id and estimate option held in
 * its EstimateFilter. The InsuranceEstimator is created on first access and recalculated with the
 * current filter on each later access, and that first use also subscribes to the patient's
 * progress item events. Changing the option or calling SetFilterVars calls Refresh, which drops
 * the cached estimators, unsubscribes and raises ObjectRefreshed. Progress item changes that
 * delete records or touch procedures do the same.
 */
using System;
using Rallato.Guestimate;
namespace Rallato.POAssist.Estimate
{
	/// <summary>
	/// Provides insurance estimates for a patient.
	/// </summary>
	public class Estimator: IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging
	{
		#region Public Properties and Variables
		//have to store the patient so we can get the employer.
		public Patient			m_patient;

		public EstimateFilter Filter
		{
			get
			{
				return m_filter;
			}
		}
		#endregion
		
		#region Private variables
		private InsuranceEstimator		m_insEstimator;
		private ProcGroupEstimator		m_procGroupEstimator;
		
		/// <summary>
		/// Guards against subscribing to the progress items event more than once; LoadE sets it and
		/// ClearE resets it.
		/// </summary>
		private bool					m_progressEventHooked = false;
		// The fitler is used when calculating the estimate
		private EstimateFilter			m_filter;
		#endregion Private variables

		#region Constructors
		/// <summary>
		/// Create an estimator for the patient
		/// </summary>
		internal Estimator(Patient patient)
		{
			// The filter starts with case id 0 and the default option until set.
			m_filter = new EstimateFilter(this);
			m_patient = patient;
		}
		#endregion Constructors

		#region filter class
		public class EstimateFilter
		{
			private Estimator		m_estimator;
			private int				m_caseId;
			private GuesEnums.GuestimateOptions		m_gOption;

			internal EstimateFilter(Estimator estimator)
			{
				m_estimator = estimator;
			}

			public int CaseId
			{
				get {return m_caseId;}					
				// Setting the case alone triggers no Refresh; the next estimator access or an
				// option change picks it up.
				set
				{
					if(m_caseId != value)
					{
						m_caseId = value;
						//we can't refresh until after we've set both the CaseId and GuestimateOption
					}
				}
			}
			public GuesEnums.GuestimateOptions GuestimateOption
			{
				get {return m_gOption;}					
				set
				{
					// A changed option refreshes at once, discarding the cached estimators and
					// raising ObjectRefreshed.
					if (value != m_gOption)
					{
						m_gOption = value;						
						m_estimator.Refresh();
					}
				}
			}

			public void SetFilterVars(int caseId, Rallato.Guestimate.GuesEnums.GuestimateOptions option)
			{
				// Both values are stored before one Refresh; nothing happens when neither differs.
				if((caseId != this.CaseId)||(option != this.GuestimateOption))
				{
					m_caseId=caseId;
					m_gOption=option;
					m_estimator.Refresh();
				}
			}
		}

		#endregion
		#region AccessorMethods
		//****************************************************************************
		//*****************             Lazy Load Method         *********************
		// This method loads an insurance estimator object if it has not aleady beem
		// loaded
		//****************************************************************************
		private void LoadE()
		{
			// PatientId, case id and option come from the current filter; later calls recalculate
			// rather than rebuild.
			if(this.m_insEstimator == null)
			{
				m_insEstimator = new InsuranceEstimator(null, m_patient.PatientId, m_filter.CaseId, m_filter.GuestimateOption);
			}
			else
			{
				m_insEstimator.RecalculateEstimates(Filter.CaseId, Filter.GuestimateOption);
			}
			if(m_progressEventHooked == false)
			{
				m_progressEventHooked = true;
				m_patient.Progress.Items.InfoChangedEvent += new POAssist.InfoChanged(Items_InfoChangedEvent);
			}
		}
		private void ClearE()
		{
			// unhook the progress events
			if(m_progressEventHooked == true)
			{
				m_progressEventHooked = false;
				// A new delegate for the same method and target compares equal, so this removes
				// the handler added in LoadE.
				m_patient.Progress.Items.InfoChangedEvent -= new POAssist.InfoChanged(Items_InfoChangedEvent);
			}
			m_insEstimator = null;
			m_procGroupEstimator = null;
			
		}
		public InsuranceEstimator InsuranceEstimator
		{
			get
			{
				this.LoadE();
				return m_insEstimator;
			}
		}
		public InsuranceBenefits PatientPrimaryInsuranceBenifits
		{
			get
			{
				return this.InsuranceEstimator.PatientPrimInsBenefits;
			}
		}
		public InsuranceBenefits PatientSecondaryInsuranceBenifits
		{
			get
			{
				return this.InsuranceEstimator.PatientSecondaryInsBenefits;
			}
		}
		public ProcGroupEstimator ProcedureGroupEstimator(int caseId, bool usePlanMaximums)
		{												
			bool planMaxs;

			// Any option other than UnlimitedPatientResponsibility counts as using plan maximums.
			if(this.Filter.GuestimateOption == GuesEnums.GuestimateOptions.UnlimitedPatientResponsibility)
			{
				planMaxs = false;
			}
			else
			{
				planMaxs = true;
			}
			
			// Example: cached for case 5 with UsePlanMaximums, a call (7, true) rebuilds: CaseId
			// becomes 7 without Refresh, the option is unchanged so no Refresh, and the new group
			// estimator uses an InsuranceEstimator recalculated for case 7.
			if ((m_procGroupEstimator == null) ||
				(Filter.CaseId != caseId)||
				(usePlanMaximums != planMaxs))
			{
				// The case is set before the option so that a Refresh triggered by an option
				// change already sees the new case.
				Filter.CaseId = caseId;
				if(!usePlanMaximums)
				{
					Filter.GuestimateOption = GuesEnums.GuestimateOptions.UnlimitedPatientResponsibility;
				}
				else
				{
					Filter.GuestimateOption = GuesEnums.GuestimateOptions.UsePlanMaximums;
				}
				m_procGroupEstimator = new ProcGroupEstimator(this.InsuranceEstimator);
			}
			return m_procGroupEstimator;
		}
		#endregion AccessorMethods




		#region IPOAssist Members

		public void Clear(bool FireClearEvent)
		{
			// Drops the estimators and unsubscribes; the next access loads them again.
			ClearE();
			if(FireClearEvent)
				this.OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
		}

		public void Refresh()
		{
			ClearE();
			this.OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
		}

		public event InfoChanged InfoChangedEvent;

		public void OnInfoChanged(POAEventArgs e)
		{
			if(InfoChangedEvent != null)
				InfoChangedEvent(this, e);
		}

		public event CancelablePOAssistEventHandler InfoChangingEvent;

		public void OnInfoChanging(POAssistCancelEventArgs e)
		{
			if(InfoChangingEvent != null)
				InfoChangingEvent(this, e);
		}

		#endregion
		

		#region Events from Patient.Progress.Items
		private void Items_InfoChangedEvent(object changedObject, POAEventArgs e)
		{
			switch(e.Reason)
			{
				case EInfoChangedReason.SpecificDataModified:
					// An empty modified list is treated as a deletion and always forces a rebuild.
					if(e.ModifiedObjects.Length == 0)
					{// a record was deleted
						ClearE();
						OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
					}
					else
					{
						foreach(object obj in e.ModifiedObjects)
						{// loop through proc's and bills, if a procedure was added, fire an event
							// Only procedure containers matter; the first one clears and notifies
							// once, and other objects are ignored.
							if(obj is Rallato.POAssist.Progress.Items.ProcedureContainer)
							{
								ClearE();
								OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
								return;
							}
						}
					}
					break;
				case EInfoChangedReason.ObjectRefreshed:
					break;
				case EInfoChangedReason.ObjectCleared:
					break;
				case EInfoChangedReason.NewObjectSelected:
					break;
				default:
					// Any other reason clears the cache silently, without raising an event.
					ClearE();
					break;
			}
		}
		#endregion
	}
}
