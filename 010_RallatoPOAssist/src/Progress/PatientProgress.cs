/*
 * Groups a patient's dentition, progress items, referral information and treatment cases, and
 * builds the dentition, progress items and treatment cases on first access. Clear, Select and
 * Refresh are passed down to whichever of those already exist, and only then does this object
 * raise its own InfoChanged event. A referral change is compared memberwise and, for dentist
 * referrals, forwarded to the patient's claim record before it is stored and announced.
 */
using System;
using Rallato.Shared.Legacy;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;
using Rallato.POAssist.Progress.Mouth;

namespace Rallato.POAssist.Progress
{
	public class PatientProgress : IPOAssist
	{
		#region Instance Variables
		private Dentition m_dentition;
		private Patient m_linkedPatient;
		private RelatedReferralInfo m_relatedReffalInfo = new RelatedReferralInfo();
		private ProgressItems m_progressItems;
		private TreatmentCases m_txCases;
		#endregion Instance Variables

		#region Properties
		/// <summary>
		/// Only the patient is stored here; the other parts are built lazily from the patient or
		/// from this object.
		/// </summary>
		public PatientProgress(Patient patient)
		{
			m_linkedPatient = patient;
		}

		public Dentition Dentition
		{
			get
			{
				if(m_dentition == null)
					m_dentition = new Dentition(m_linkedPatient);
				return m_dentition;
			}			
		}

		public Patient Patient
		{
			get
			{
				return m_linkedPatient;
			}
		}

		public ProgressItems Items
		{
			get
			{
				if(m_progressItems == null)
					m_progressItems = new ProgressItems(this);
				return m_progressItems;
			}
		}

		public RelatedReferralInfo ReferralInfo
		{
			get
			{
				return m_relatedReffalInfo;
			}
			set
			{
				// Assigning a memberwise-equal referral object does nothing, so neither the claim
				// update nor the event happens.
				if(m_relatedReffalInfo.CompareMemberwise(value) == false)
				{
					// when changing referral info, update claim info on server.
					// in claim info, providerReferralType = the Type of the entity that referred the patient, my class
					// ReferralType = the patient's relationship type with the carrier.
					if(value.ProviderReferralType == Rallato.Common.Referral.EProviderReferralType.Dentist)
						m_linkedPatient.UpdateClaimInfoRec(
							value.ReferralId,
							value.ReferralIdNumber,
							value.ReferralType);


					// The new object replaces the old one by reference after the claim update, and
					// the event fires last so listeners already see the stored value.
					m_relatedReffalInfo = value;
					OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.RelatedReferralChanged));
				}
			}
		}

		public Rallato.POAssist.Progress.TxCases.TreatmentCases TreatmentCases
		{
			get
			{
				if(m_txCases == null)
					m_txCases = new TreatmentCases(this);
				return m_txCases;
			}
		}
		#endregion Properties

		#region POAssist Interface Members
		#region Event Interface
		public event InfoChanged InfoChangedEvent;

		public void OnInfoChanged(POAEventArgs e)
		{
			if(InfoChangedEvent != null)
				InfoChangedEvent(this, e);
		}
		#endregion Event Interface
		
		/// <summary>
		/// Components that were never accessed are still null and are skipped, so clearing does not
		/// create them. Referral info is reset only when FireClearEvent is true; with false it
		/// keeps its values.
		/// </summary>
		public void Clear(bool FireClearEvent)
		{
			if(m_dentition != null)
				m_dentition.Clear(FireClearEvent);
			if(m_progressItems != null)
				m_progressItems.Clear(FireClearEvent);
			if(m_relatedReffalInfo != null)
				if(FireClearEvent)
					m_relatedReffalInfo.Clear();
			if(m_txCases != null)
				m_txCases.Clear(FireClearEvent);
			if(FireClearEvent)
				OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
		}

		
		/// <summary>
		/// Unlike Clear, this always resets the referral info, and it raises NewObjectSelected only
		/// after every existing component has reselected.
		/// </summary>
		internal void Select()
		{
			if(m_dentition != null)
				m_dentition.Select();
			if(m_progressItems != null)
				m_progressItems.Select();
			if(m_relatedReffalInfo != null)
				m_relatedReffalInfo.Clear();
			if(m_txCases != null)
				m_txCases.Select();
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));
		}
		
		/// <summary>
		/// Referral info is not refreshed; only the lazily created components that already exist
		/// are.
		/// </summary>
		public void Refresh()
		{
			if(m_dentition != null)
				m_dentition.Refresh();
			if(m_progressItems != null)
				m_progressItems.Refresh();
			if(m_txCases != null)
				m_txCases.Refresh();
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
		}

		#region Changing Event
		public event CancelablePOAssistEventHandler InfoChangingEvent;

		/// <summary>
		/// Listeners get the caller's args object, so any cancel flag they set is visible to the
		/// caller once this returns.
		/// </summary>
		public void OnInfoChanging(POAssistCancelEventArgs e)
		{
			if(InfoChangingEvent != null)
				InfoChangingEvent(this, e);
		}
		#endregion Changing Event
		#endregion POAssist Interface Members
	}
}
