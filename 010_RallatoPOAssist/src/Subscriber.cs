/*
 * Presents a patient as an insurance subscriber by pairing the patient record with the insured
 * record keyed by the same patient id. The insurance carrier and the address are loaded lazily on
 * first access. Select and Clear raise a cancellable InfoChanging event before dropping a current
 * patient, then reset the cached carrier, address and insured record. InfoChanged announces
 * selections, refreshes and saves. The IDBAware methods run Validate first and then save, update
 * or reload only the insured record.
 */
using System;

using Rallato.PORep;
using Rallato.PORep.Misc.SelectPatient;
using Rallato.PORep.FamilyFile;
using Rallato.POAssist;
using Rallato.POAssist.Insurance;

namespace Rallato.POAssist
{
	internal class Subscriber : IPOAssist, IDBAware
	{
		/// <summary>
		/// The insured record for the current patient; a new one is made on every Select, Refresh
		/// and Clear.
		/// </summary>
		InsuredRecord m_insured;
		/// <summary>
		/// The current patient. It is null until one is selected and again after Clear, and IsValid
		/// depends on it.
		/// </summary>
		PatientRecord m_patient;
		/// <summary>
		/// A lazily created carrier cache; null means it will be built from the insured record on
		/// the next access.
		/// </summary>
		InsuranceCarrier m_Insurance;
		Address m_address;

		/// <summary>
		/// Starts with no patient, so the object is invalid until Select is called.
		/// </summary>
		public Subscriber()
		{
			m_insured = new InsuredRecord();
		}

		public Subscriber(SelectPatientRecord baseRecord)
		{
			m_patient = new PatientRecord(baseRecord.Patientid);
			m_insured = new InsuredRecord(m_patient.PatientId);
		    
		}

		public Subscriber(PatientRecord baseRecord)
		{
			m_patient = baseRecord;
			m_insured = new InsuredRecord(m_patient.PatientId);
		}

		/// <summary>
		/// The subscriber id is used as the patient id for both records.
		/// </summary>
		public Subscriber(int subscriberId)
		{
			m_patient = new PatientRecord(subscriberId);
			m_insured = new InsuredRecord(subscriberId);
		}

		#region InsuredRecord Pass-throughs
		/// <summary>
		/// Auto created insured record id (returned after save)
		/// </summary>
		internal int InsuredId
		{
			get {return m_insured.InsuredId;}
			set {m_insured.InsuredId = value;}
		}

		/// <summary>
		/// Insurance plan id if available
		/// </summary>
		internal int InsPlanId
		{
			get {return m_insured.InsPlanId;}
			set {m_insured.InsPlanId = value;}
		}

		/// <summary>
		/// Party id of the subscriber (ie his patient id )
		/// </summary>
		internal int InsPartyId
		{
			get {return m_insured.InsPartyId;}
			set {m_insured.InsPartyId = value;}
		}

		/// <summary>
		/// Family (over the program year) "maximum" annual dental benefits.
		/// </summary>
		public decimal FamilyBenefits
		{
			get {return m_insured.FamilyBenefits;}
			set {m_insured.FamilyBenefits = value;}
		}

		/// <summary>
		/// Type of insuance:  0 = Dental;  1 = Medical
		/// </summary>
		public short Ins
		{
			get {return m_insured.Ins;}
			set {m_insured.Ins = value;}
		}

		/// <summary>
		/// Amount of the standard deductible currently met by this family.
		/// </summary>
		public decimal FamStdDeductMet
		{
			get {return m_insured.FamStdDeductMet;}
			set {m_insured.FamStdDeductMet = value;}
		}

		/// <summary>
		/// Amount of the preventive dental deductible currently met by this family.
		/// </summary>
		public decimal FamPrvDeductMet
		{
			get {return m_insured.FamPrvDeductMet;}
			set {m_insured.FamPrvDeductMet = value;}
		}

		/// <summary>
		/// Amount of the other dental deductible currently met by this family.
		/// </summary>
		public decimal FamOthDeductMet
		{
			get {return m_insured.FamOthDeductMet;}
			set {m_insured.FamOthDeductMet = value;}
		}

		/// <summary>
		/// Amount of the family (dental) benefits realized last year by this policy
		/// </summary>
		public decimal FamBenefitsLastYr
		{
			get {return m_insured.FamBenefitsLastYr;}
			set {m_insured.FamBenefitsLastYr = value;}
		}

		/// <summary>
		/// Amount of the standard deductible met last year by this family.
		/// </summary>
		public decimal FamStdDeductLastYr
		{
			get {return m_insured.FamStdDeductLastYr;}
			set {m_insured.FamStdDeductLastYr = value;}
		}

		/// <summary>
		/// Amount of the preventive dental deductible met last year by this family.
		/// </summary>
		public decimal FamPrvDeductLastYr
		{
			get {return m_insured.FamPrvDeductLastYr;}
			set {m_insured.FamPrvDeductLastYr = value;}
		}


		/// <summary>
		/// Amount of the other dental deductible met last year by this family.
		/// </summary>
		public decimal FamOthDeductLastYr
		{
			get {return m_insured.FamOthDeductLastYr;}
			set {m_insured.FamOthDeductLastYr = value;}
		}


		/// <summary>
		/// Loads the address once and caches it. An AddressId of 0 gives a new empty Address
		/// instead of a database load.
		/// </summary>
		private void EnsureAddressLoaded()
		{
			if(m_address == null)
			{
				if(m_patient.AddressId != 0)
				{
					m_address = new Address(m_patient.AddressId);
				}
				else
				{
					m_address = new Address();
				}
			}
		}


		public Address Address
		{
			get
			{
				EnsureAddressLoaded();
				return m_address;
			}
		}

		public InsuranceCarrier InsuranceCarrier
		{
			get
			{
				// Built once from the insured record: Ins 0 gives a DentalCarrier and any other
				// value a MedicalCarrier, both keyed by InsPlanId. Changing Ins later does not
				// rebuild the carrier until Clear drops the cache.
				if(m_Insurance == null)
				{
					if(m_insured.Ins == 0)
					{
						m_Insurance = new DentalCarrier(m_insured.InsPlanId);
					}
					else
					{
						m_Insurance = new MedicalCarrier(m_insured.InsPlanId);
					}
				}
				
				return m_Insurance;
			}
			set 
			{
				// Replaces the cache directly, so Clear and Refresh then act on the supplied
				// carrier.
				m_Insurance = value;
			}
		}
		#endregion

		#region IPOAssist Members

		public event CancelablePOAssistEventHandler InfoChangingEvent;

		public void OnInfoChanging(POAssistCancelEventArgs e)
		{
			if(InfoChangingEvent != null)
			{
				InfoChangingEvent(this, e);
			}
		}
		public event InfoChanged InfoChangedEvent;

		public void OnInfoChanged(POAEventArgs e)
		{
			if(InfoChangedEvent != null)
			{
				InfoChangedEvent(this, e);
			}
		}

		public void Clear(bool FireClearEvent)
		{
			// Listeners are asked only when events are requested and a patient is selected. If any
			// listener sets Cancel, nothing is cleared.
			if(FireClearEvent && m_patient !=null)
			{
				POAssistCancelEventArgs ea = new POAssistCancelEventArgs();
				OnInfoChanging(ea);
				if(ea.Cancel)
					return;
			}
			m_patient = null;

			// Cached sub-objects are cleared and released, so they are reloaded on next
			// access.
			if(m_Insurance != null)
			{
				m_Insurance.Clear(FireClearEvent);
				m_Insurance = null;
			}
			if(m_address  != null)
			{
				m_address.Clear(FireClearEvent);
				m_address = null;
			}
			// The insured record is replaced rather than reloaded, because with no patient there
			// is no id to load it by.
			m_insured = new InsuredRecord();

            if(FireClearEvent)
            {
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
            }
		}

		public bool IsValid
		{
			get 
			{
				// A patient whose id is 0 counts as not selected.
				if(m_patient != null && m_patient.PatientId != 0)
				{
					return true;
				}
				return false;
			}
		}

		public void Refresh()
		{
			// With no patient selected, nothing is reloaded and no event fires.
			if(m_patient != null)
			{
				PatientRecord pr = new PatientRecord(m_patient.PatientId);
				m_patient = pr;
				if(m_Insurance != null)
				{
					// The cached carrier and address are refreshed in place; they are not rebuilt
					// from the reloaded insured record.
					m_Insurance.Refresh();
				}

				if(m_address  != null)
				{
					m_address.Refresh();
				}
				// Reloaded after the patient so that it uses the reread id.
				m_insured = new InsuredRecord(m_patient.PatientId);

				OnInfoChanged(new POAEventArgs( EInfoChangedReason.ObjectRefreshed));
			}
		}

		public void Select(int patientId)
		{
			Select(new PatientRecord(patientId));
		}
		#endregion

		public void Select(PatientRecord pr)
		{
			// Only an existing selection can be vetoed; selecting into an empty subscriber always
			// proceeds.
			if(m_patient != null)
			{
				POAssistCancelEventArgs ea = new POAssistCancelEventArgs();
				OnInfoChanging(ea);
				if(ea.Cancel)
					return;
			}
			
			// Clear(false) raises no InfoChanging, so listeners are asked only once, above. It
			// also raises no ObjectCleared ahead of NewObjectSelected.
			Clear(false);
		    
			m_patient = pr;
			
			m_insured = new InsuredRecord(m_patient.PatientId);
		    
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));
		}

		public void Select(SelectPatientRecord sp)
		{
			Select(new PatientRecord(sp.Patientid));
		}

		#region IDBAware
		public DBOpResult DbAdd()
		{
			// Saves only the insured record; the patient record is not written here. A Save
			// failure turns the validated result into GenericOperationFailure, and success raises
			// SpecificDataModified with this subscriber as the modified object.
			DBOpResult dbr = this.Validate(EValidationOperation.AddRecord);
			if(dbr.Result == EDBResult.Success || 
				dbr.Result == EDBResult.SuccessWithInfo)
			{
				if (!m_insured.Save())
				{
					dbr.Result = EDBResult.GenericOperationFailure;
					dbr.AdditionalInfoText = "Validation OK. Save Patient failed.";
				}
				else
				{
					POAEventArgs pea = new POAEventArgs( EInfoChangedReason.SpecificDataModified);
					pea.ModifiedObjects = new object[]{this};
					OnInfoChanged(pea);
				}
			}
			return dbr;
		}

		public DBOpResult DbUpdate()
		{
			// Same flow as DbAdd, but calls Update on the insured record.
			DBOpResult dbr = this.Validate(EValidationOperation.UpdateRecord);
			if(dbr.Result == EDBResult.Success || 
				dbr.Result == EDBResult.SuccessWithInfo)
			{
				if (!m_insured.Update())
				{
					dbr.Result = EDBResult.GenericOperationFailure;
					dbr.AdditionalInfoText = "Validation OK. Update failed.";
				}
				else
				{
					POAEventArgs pea = new POAEventArgs( EInfoChangedReason.SpecificDataModified);
					pea.ModifiedObjects = new object[]{this};
					OnInfoChanged(pea);
				}
			}
			return dbr;
		}

		public DBOpResult DbDelete()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DBOpResult Validate(EValidationOperation eOperation)
		{
			// Starts as failed, so operations with no case below, Undefined and ArchiveRecord,
			// return ValidationFailed.
			DBOpResult dbr = new DBOpResult(EDBResult.ValidationFailed);
			switch(eOperation)
			{
				case EValidationOperation.AddRecord:
				case EValidationOperation.UpdateRecord:
					{
						// Add and update need a selected patient and a nonzero insurance plan id.
						// Example: a selected patient with InsPlanId 0 fails validation.
						if(this.IsValid && m_insured.InsPlanId != 0)
						{
							dbr.Result = EDBResult.Success;
						}
					}
					break;

				case EValidationOperation.DeleteRecord:
					dbr.AdditionalInfoText = "Deletion Not Implemented";
					// Delete is reported as failed with info rather than as a plain failure.
					dbr.Result = EDBResult.ValidationFailedWithInfo;
					break;

				case EValidationOperation.ReloadRecord:
					dbr.Result = EDBResult.Success;
					break;
			}

			return dbr;
		}

		public DBOpResult Reload()
		{
			// Reload validation always returns Success, so this branch is always taken.
			DBOpResult dbr = this.Validate(EValidationOperation.ReloadRecord);
			if(dbr.Result == EDBResult.Success || dbr.Result == EDBResult.SuccessWithInfo)
			{
				// With no patient selected, the result stays Success and nothing is loaded or
				// raised.
				if(m_patient != null)
				{
					// Reloads the existing insured record object in place by patient id, whereas
					// Refresh builds a new one.
					if(!m_insured.Load(m_patient.PatientId))
					{
						dbr.Result = EDBResult.GenericOperationFailure;
					}
					else
					{
						POAEventArgs pea = new POAEventArgs( EInfoChangedReason.ObjectRefreshed);
						pea.ModifiedObjects = new object[]{this};
						OnInfoChanged(pea);
					}
				}
			}
			return dbr;
		}

		#endregion
	}
}
