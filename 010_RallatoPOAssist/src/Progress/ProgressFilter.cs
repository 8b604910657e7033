/*
 * Decides which of a patient's progress items are shown. A bit mask of item kinds, an inclusive
 * date range, optional provider and tooth restrictions and a mode for invalidated conditions
 * together screen what the linked ProgressItems loads. Every setting change raises
 * FilterModifiedEvent unless SuspendEventFire is on, and changes reported by the linked
 * ProgressItems are forwarded through the same event. FilteredData loads items by mask, then runs
 * each through IsValidObject, which checks the provider first and then the type, date, teeth and
 * chart status. PresenterProgressFilter swaps in a case-based procedure check once a treatment
 * case is chosen.
 */
using System;
using Rallato.PORep;
using Rallato.PORep.Progress;
using Rallato.XMLEngine;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.Mouth;
using Rallato.Shared.Nondb;
using ToothNumberingSystem = Rallato.POAssist.EToothNumberingSystem;

namespace Rallato.POAssist.Progress
{
	public class ProgressFilter
	{
		#region Instance Variables
		/// <summary>
		/// Bit mask of EProgressFilterMask values that the View properties read and write through
		/// IsMaskSet and SetMask.
		/// </summary>
		private EProgressFilterMask m_eFilter;
		/// <summary>
		/// The default range from MinValue to MaxValue lets every date pass DateIsInRange.
		/// </summary>
		private DateTime m_fromDate = DateTime.MinValue;
		private DateTime m_toDate = DateTime.MaxValue;
		private ToothNumberingSystem m_etoothNumSys;
		private ProgressItems m_linkedProgressItems;
		private EViewInvalidCondition m_eViewInvalidConditions;
		/// <summary>
		/// Null means no provider restriction, and an empty array set through ViewProviders is
		/// stored as null.
		/// </summary>
		private Provider[] m_restrictProviders;
		private ERallatoToothNumber[] m_selectedTeeth;
		private MouthFilter m_mouthFilter;
		private bool m_suspendEvent;
		#endregion Instance Variables

		#region Interface
		public event Rallato.POAssist.Progress.FilterModified FilterModifiedEvent;

		/// <summary>
		/// The constructor subscribes without a null check, so progressItems must not be null here,
		/// unlike Select, which accepts null.
		/// </summary>
		public ProgressFilter(ProgressItems progressItems)
		{
			m_linkedProgressItems = progressItems;
			m_linkedProgressItems.InfoChangedEvent += new Rallato.POAssist.InfoChanged(ProgressItems_InfoChangedEvent);
		}

		public DateTime FromDate
		{
			get
			{
				return m_fromDate;
			}
			set
			{
				if(m_fromDate != value)
				{
					m_fromDate = value;
					OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
				}
			}
		}

		public DateTime ToDate
		{
			get
			{
				return m_toDate;
			}
			set
			{
				if(m_toDate != value)
				{
					m_toDate = value;
					OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
				}
			}
		}

		public ToothNumberingSystem NumberingSystem
		{
			get
			{
				return m_etoothNumSys;
			}
			set
			{
				// Setting the numbering system stores the value without raising
				// FilterModifiedEvent.
				m_etoothNumSys = value;
			}
		}

		public bool ViewTreatementPlan
		{
			get
			{
				return IsMaskSet(EProgressFilterMask.TreatmentPlan);
			}
			set
			{
				SetMask(EProgressFilterMask.TreatmentPlan, value);
			}
		}

		public bool ViewCompletedWork
		{
			get
			{
				return IsMaskSet(EProgressFilterMask.Completed);
			}
			set
			{
				SetMask(EProgressFilterMask.Completed, value);
			}
		}

		public bool ViewExistingWork
		{
			get
			{
				// This reads true only when both Existing and ExistingOther are set, since
				// IsMaskSet needs every bit of the mask.
				return IsMaskSet(EProgressFilterMask.Existing | EProgressFilterMask.ExistingOther);
			}
			set
			{
				SetMask(EProgressFilterMask.Existing | EProgressFilterMask.ExistingOther, value);
			}
		}

		public bool ViewConditions
		{
			get
			{
				return IsMaskSet(EProgressFilterMask.Conditions);
			}
			set
			{
				SetMask(EProgressFilterMask.Conditions, value);
			}
		}

		public bool ViewExams
		{
			get
			{
				return IsMaskSet(EProgressFilterMask.PerioExams);
			}
			set
			{
				SetMask(EProgressFilterMask.PerioExams, value);
			}
		}

		public bool ViewProgressNotes
		{
			get
			{
				return IsMaskSet(EProgressFilterMask.ProgressNotes);
			}
			set
			{
				SetMask(EProgressFilterMask.ProgressNotes, value);
			}
		}

		public bool ViewClinicalNotes
		{
			get
			{
				return IsMaskSet(EProgressFilterMask.ClinicalNotes);
			}
			set
			{
				SetMask(EProgressFilterMask.ClinicalNotes, value);
			}
		}

		public EViewInvalidCondition ViewInvalidCondition
		{
			get
			{
				return m_eViewInvalidConditions;
			}
			set
			{
				if(value != m_eViewInvalidConditions)
				{
					m_eViewInvalidConditions = value;
					OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
				}
			}
		}

		public Provider[] ViewProviders
		{
			get
			{
				return m_restrictProviders;
			}
			set
			{
				// The comparison is by reference, so assigning a new array with the same providers
				// still raises the event.
				if(m_restrictProviders != value)
				{
					if(value != null && value.Length == 0)
						m_restrictProviders = null;
					else
						m_restrictProviders = value;
					OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
				}
			}
		}

		public ERallatoToothNumber[] ViewBySelectedTeeth
		{
			get
			{
				return m_selectedTeeth;
			}
			set
			{
				if(m_selectedTeeth != value)
				{
					m_selectedTeeth = value;
					OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
				}
			}
		}

		public bool SuspendEventFire
		{
			get
			{
				return m_suspendEvent;
			}
			set
			{
				m_suspendEvent = value;
			}
		}
		#endregion Interface

		public Patient Patient
		{
			get
			{
				return m_linkedProgressItems.PatientProgress.Patient;
			}
		}

		/// <summary>
		/// Events stay suspended while the filter is cleared and the invalid-condition mode is set,
		/// then resume so that only the final SetMask call notifies listeners. Dates, providers and
		/// selected teeth keep their values, and without setInvalidConditions the previous
		/// invalid-condition mode stays as well.
		/// </summary>
		private void SetFilterToDefaultChartState(bool setInvalidConditions)
		{
			SuspendEventFire = true;
			this.ClearFilter();
			if(setInvalidConditions)
				ViewInvalidCondition = EViewInvalidCondition.ViewWithConditions;
			SuspendEventFire = false;
			SetMask(EProgressFilterMask.AllProcedureBased, true);		
		}

		public void SetToDefaultChartingState()
		{
			SetFilterToDefaultChartState(false);
		}

		public void SetToDefaultChartPNState()
		{
			SetFilterToDefaultChartState(true);
		}

		/// <summary>
		/// This follows the same suspend-then-notify order as SetFilterToDefaultChartState, but
		/// hides invalidated conditions and shows conditions, completed work and both kinds of
		/// existing work.
		/// </summary>
		public void SetToDefaultPerioState()
		{
			SuspendEventFire = true;
			this.ClearFilter();
			ViewInvalidCondition = EViewInvalidCondition.DoNotView;
			SuspendEventFire = false;
			SetMask(
				EProgressFilterMask.Conditions 
				| EProgressFilterMask.Completed 
				| EProgressFilterMask.Existing 
				| EProgressFilterMask.ExistingOther, true);		
		}

		/// <summary>
		/// Only the kind mask is reset; the date range, providers, teeth and invalid-condition mode
		/// keep their values.
		/// </summary>
		public void ClearFilter()
		{
			m_eFilter = EProgressFilterMask.None;
			OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
		}

		public IProgressItemContainer[] FilteredData
		{
			get
			{
				EProgressFilterMask eFilter = m_eFilter;
				// In ViewWithExistingWork mode, invalidated conditions show with existing work, so
				// conditions must be loaded even when the Conditions bit is off. Only this local
				// copy is widened: IsValidProcedure still checks m_eFilter, so a non-invalidated
				// condition loaded this way is dropped unless Conditions is set.
				if(this.m_eViewInvalidConditions == EViewInvalidCondition.ViewWithExistingWork)
				{
					if(IsMaskSet(EProgressFilterMask.Existing) || IsMaskSet(EProgressFilterMask.ExistingOther))
						eFilter |= EProgressFilterMask.Conditions;
				}
				ProgressItemContainerArray data = m_linkedProgressItems.LoadByFilter(eFilter);
				ProgressItemContainerArray invalidated = new ProgressItemContainerArray();
				//keep only the items that pass the filter.
				foreach(IProgressItemContainer item in data)
				{
					if(IsValidObject(item))
						invalidated.Add(item);
				}
				// A new array is built on every read, so each read loads and filters again.
				return invalidated.ToArray();
			}
		}

		public MouthFilter MouthFilter
		{
			get
			{
				if(m_mouthFilter == null)
					m_mouthFilter = new MouthFilter(this);
				return m_mouthFilter;
			}
		}

		public void OnFilterModified(POAEventArgs e)
		{
			// Suspension drops events rather than queuing them, and nothing is replayed when
			// SuspendEventFire goes back to false.
			if(FilterModifiedEvent != null && !m_suspendEvent)
				FilterModifiedEvent(this, e);
		}

		public void Select(ProgressItems progressItems)
		{
			// The handler is detached from the old items before switching, so the old items stop
			// driving filter events here.
			if(m_linkedProgressItems != null)
				m_linkedProgressItems.InfoChangedEvent -= new Rallato.POAssist.InfoChanged(ProgressItems_InfoChangedEvent);
			m_linkedProgressItems = progressItems;
			if(m_linkedProgressItems != null)
				m_linkedProgressItems.InfoChangedEvent += new Rallato.POAssist.InfoChanged(ProgressItems_InfoChangedEvent);
			OnFilterModified(new POAEventArgs(EInfoChangedReason.NewObjectSelected));
		}

		public Dentition Dentition
		{
			get
			{
				return m_linkedProgressItems.PatientProgress.Dentition;
			}
		}

		/// <summary>
		/// This is true only when every bit of emask is set. For example, with only Existing set,
		/// asking for Existing | ExistingOther gives false.
		/// </summary>
		private	bool IsMaskSet(EProgressFilterMask emask)
		{
			EProgressFilterMask eCheck = m_eFilter & emask;
			if(eCheck == emask)
				return true;
			return false;
		}
		
		private void SetMask(EProgressFilterMask emask, bool turnItOn)
		{
			// The event fires only on a real change. For a combined mask with only some bits set,
			// turning it on sets the rest, while turning it off changes nothing because IsMaskSet
			// already reports false.
			if(IsMaskSet(emask) != turnItOn)
			{
				if(turnItOn)
				{
					m_eFilter |= emask;
					OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));						
				}
				else
				{
					m_eFilter &= ~emask;
					OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));						
				}
			}
		}

		public bool IsValidObject(IProgressItemContainer item)
		{
			bool bValid = false;

			// The provider restriction is checked first and applies to every item type; any type
			// other than the three below gives false.
			if(IsValidProviderObject(item) == false)
				return bValid;

			if(item is ProcedureContainer)
				bValid = IsValidProcedure((ProcedureContainer)item);
			else if (item is ClinicalNoteContainer)
				bValid = this.IsMaskSet(EProgressFilterMask.ClinicalNotes) && DateIsInRange(((ClinicalNoteContainer)item).Date);
			else if (item is PerioExamContainer)
				bValid = this.IsMaskSet(EProgressFilterMask.PerioExams) && DateIsInRange(((PerioExamContainer)item).Date);

			return bValid;
		}

		protected bool DateIsInRange(DateTime dt)
		{
			// Only the date parts are compared and both ends are inclusive, so any time on
			// ToDate's day passes.
			if(dt.Date >= m_fromDate.Date && dt.Date <= m_toDate.Date)
				return true;
			return false;
		}

		private bool IsValidProviderObject(IProgressItemContainer item)
		{
			if(m_restrictProviders == null)
				return true;
			foreach(Provider provider in m_restrictProviders)
			{
				if(item.ProviderId == provider.ProviderId)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Procedures must pass the date and tooth checks before their chart status is looked at.
		/// Statuses not listed in the switch, such as Exempted, give false.
		/// </summary>
		protected virtual bool IsValidProcedure(ProcedureContainer item)
		{
			bool bValid = false;
			if(DateIsInRange(item.Date) && ProcedureInSelectedToothRange(item))
			{
				EChartStatus etype = item.ChartStatus;
				
				switch(etype)
				{
					case EChartStatus.TreatmentPlan:
					if(IsMaskSet(ProgressItems.ConvertToFilterMask(etype)))
					{
						// Invalidated treatment-plan items stay hidden even when the
						// treatment-plan bit is set.
						if(item.IsInvalidated)
							bValid = false;
						else
							bValid = true;
					}
						break;

					case EChartStatus.Completed:
					case EChartStatus.Existing:
					case EChartStatus.ExistingOther:
					case EChartStatus.PatientRejected:
					case EChartStatus.Referred:
					case EChartStatus.ReferredCancelled:
					case EChartStatus.TreatmentPlannedDeferred:
						if(IsMaskSet(ProgressItems.ConvertToFilterMask(etype)))
							bValid = true;
						break;

					case EChartStatus.ConditionOccurring:
						// Invalidated conditions ignore their own mask bit and follow the
						// invalid-condition mode instead. They are shown with the Conditions bit,
						// with the Existing bit, or not at all.
						if(item.IsInvalidated)
						{
							switch(m_eViewInvalidConditions)
							{
								case EViewInvalidCondition.ViewWithConditions:
									bValid = this.IsMaskSet(EProgressFilterMask.Conditions);
									break;
								case EViewInvalidCondition.ViewWithExistingWork:
									bValid = this.IsMaskSet(EProgressFilterMask.Existing);
									break;
								default:
									bValid =  false;
									break;
							}							
						}
						else if(IsMaskSet(ProgressItems.ConvertToFilterMask(etype)))
							bValid = true;
						break;
				}
			}
			return bValid;
		}

		private bool ProcedureInSelectedToothRange(ProcedureContainer item)
		{
			if(m_selectedTeeth == null)
				return true;
			foreach(ERallatoToothNumber tooth in m_selectedTeeth)
			{
				// This relies on the order of ERallatoToothNumber: a procedure matches if any
				// selected tooth lies between RangeStart and RangeEnd, both inclusive.
				if(tooth >= item.RangeStart && tooth <= item.RangeEnd)
					return true;
			}
			return false;
		}

		private void ProgressItems_InfoChangedEvent(object changedObject, POAEventArgs e)
		{
			// Unsubscribes while forwarding, so a handler that changes the progress items cannot
			// re-enter this method. It subscribes again afterwards, once, also to items that a
			// handler selected meanwhile.
			m_linkedProgressItems.InfoChangedEvent -= new Rallato.POAssist.InfoChanged(ProgressItems_InfoChangedEvent);
			OnFilterModified(e);
			m_linkedProgressItems.InfoChangedEvent -= new Rallato.POAssist.InfoChanged(ProgressItems_InfoChangedEvent);
			m_linkedProgressItems.InfoChangedEvent += new Rallato.POAssist.InfoChanged(ProgressItems_InfoChangedEvent);
		}
	}

	/// <summary>
	/// A progress filter for the presenter.
	/// </summary>
	public class PresenterProgressFilter : ProgressFilter
	{
		Rallato.POAssist.Progress.TxCases.TxCase m_caseRecord;
		/// <summary>
		/// Choosing a different case, or null to drop the case, raises FilterModifiedEvent.
		/// </summary>
		public Rallato.POAssist.Progress.TxCases.TxCase ViewByCase
		{
			get
			{
				return m_caseRecord;
			}
			set
			{
				if(m_caseRecord != value)
				{
					m_caseRecord = value;
					OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
				}
			}
		}


		public PresenterProgressFilter(ProgressItems progressItems) : base(progressItems)
		{
			// The filter starts in the default charting state; no listener can be attached yet, so
			// that change raises no event.
			SetToDefaultChartingState();
		}
		protected override bool IsValidProcedure(ProcedureContainer item)
		{
			// With a case chosen, the kind mask, tooth selection and invalid-condition rules are
			// bypassed, leaving only the date check here and the provider check in IsValidObject.
			// Because && binds tighter than ||, any status other than Exempted, Completed,
			// ExistingOther and Existing passes, while those four pass only when tied to the case.
			// For example, a Completed item from another case is dropped.
			if(m_caseRecord == null)
				return base.IsValidProcedure (item);
			
			return this.DateIsInRange(item.Date)
				&& (item.ChartStatus != EChartStatus.Exempted
					&& item.ChartStatus != EChartStatus.Completed
					&& item.ChartStatus != EChartStatus.ExistingOther
					&& item.ChartStatus != EChartStatus.Existing
					|| this.ProcedureTiedToSelectedCase(item));
		}

		/// <summary>
		/// Decides whether the item is part of the
		/// selected case.
		/// </summary>
		private bool ProcedureTiedToSelectedCase(ProcedureContainer item)
		{
			bool bRet = false;

			// A TxCaseId of 0 counts as part of the default case, so an item with a zero id
			// matches only when the chosen case has IsDefaultCase set.
			if(item.TxCaseId == this.m_caseRecord.CaseId ||
				(m_caseRecord.IsDefaultCase && item.TxCaseId == 0))
				bRet = true;

			return bRet;
		}
	}
}
