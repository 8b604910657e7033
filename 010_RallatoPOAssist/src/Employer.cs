/*
 * Wraps one employer database record behind change-notifying properties and load, select, save and
 * update operations. The name, street, city and similar properties first call EnsureRecordLoaded,
 * which builds the record on demand from the linked patient's EmployerId, or as an empty record
 * when no patient is linked. An employer tied to a patient follows that patient's employer and
 * cannot be switched with Select, and Clear drops its record so the next access reloads it.
 * Select, Clear, Refresh, Reload, DbAdd and DbUpdate report changes through InfoChangedEvent, and
 * Select first raises InfoChangingEvent so a handler can cancel it. DbAdd and DbUpdate write only
 * after Validate reports Success or SuccessWithInfo.
 */
using System;
using System.Collections.Generic;
using Rallato.PORep;
using Rallato.Persist;
namespace Rallato.POAssist
{
	/// <summary>
	/// Summary description for Employer.
	/// </summary>
	public class Employer : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging, Rallato.Common.Documents.IDocumentAttachmentEntity, IDBAware
	{
		/// <summary>
		/// Marker accepted by LoadEmployersByRange as a range bound meaning every employer.
		/// </summary>
		public const string ALL_PLACE_HOLDER = "<ALL>";		
		private EmployerRecord					m_employerRecord;
		private Address						m_empAddress;	
		/// <summary>
		/// When set, the employer is bound to this patient's EmployerId: reloads read that id and
		/// Select refuses to switch.
		/// </summary>
		private Patient						m_patient;
		//*********  For POAssist IPOAssist implementation *********
		// "Info Changed" event 
		public event InfoChanged						InfoChangedEvent;
		/// <summary>
		/// Raised only by Select, before it replaces the current record; a handler that sets Cancel
		/// stops the switch.
		/// </summary>
		public event CancelablePOAssistEventHandler		InfoChangingEvent;

		#region Constructor Methods
		/// <summary>
		/// Create an empty employer
		/// </summary>
		public Employer()
		{
		}
		/// <summary>
		/// constructor retreives the employer id from the patient object, and then
		/// creates a employer record and points to it.
		/// </summary>
		/// <param name="patient"></param>
		public Employer( Rallato.POAssist.Patient patient)
		{
			// patient must be non-null since its EmployerId is read at once; keeping the reference
			// lets Clear, Refresh and Reload pick up the patient's current employer later.
			m_patient = patient;
			this.CreateEmployerRecord(patient.EmployerId);
		}

		/// <summary>
		/// With no patient linked, Select may later switch this object to another employer.
		/// </summary>
		public Employer(int employerId)
		{
			CreateEmployerRecord(employerId);
		}

		/// <summary>
		/// constructor that does not load the record from the database.
		/// especially useful for creating a new employer associated with
		/// an insurance plan
		/// </summary>
		/// <param name="employer"></param>
		public Employer(EmployerRecord employer)
		{
			// The record is used as given; LoadEmployersByRange wraps each loaded record this way.
			m_employerRecord = employer;
		}
		private void CreateEmployerRecord(int employerId)
		{
			EmployerRecord emp = new EmployerRecord(employerId);
			m_employerRecord = emp;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Property that indicates if the employer has been changed
		/// since it was loaded from the database
		/// </summary>
		public bool IsModified
		{
			get 
			{
				// Reading this forces the lazy load, so on an unloaded employer it reports the
				// state of the freshly built record.
				EnsureRecordLoaded();
				return m_employerRecord.Dirty;
			}
		}
		public bool IsValid
		{
			get
			{
				// An EmployerId of 0 marks a record with no stored employer, such as the empty
				// record built when no patient is linked, so that case is not valid.
				EnsureRecordLoaded();
				if(m_employerRecord == null || m_employerRecord.EmployerId == 0)
					return false;
				return true;
			}
		}
		/// <summary>
		/// Method that checks the employer record is loaded,
		/// and if it isn't, loads it from the database.
		/// </summary>
		private void EnsureRecordLoaded()
		{
			// Never leaves m_employerRecord null; the field properties rely on this before
			// dereferencing it.
			if(null != m_employerRecord)
				return;
			
			// A linked patient wins over an empty record, which is what lets Clear set the field
			// to null and have the next access reload the patient's employer.
			if(null != m_patient)
				m_employerRecord = new EmployerRecord(m_patient.EmployerId);
			else
				m_employerRecord = new EmployerRecord();
		}

		/// <summary>
		/// Goes through the lazy load, so an unsaved or empty employer yields 0 here and in
		/// AttachmentKey.
		/// </summary>
		internal int EmployerId
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_employerRecord.EmployerId;
			}
		}
		/// <summary>
		/// Tha name of the employer
		/// </summary>
		public virtual string	Name
		{
			get
			{
				this.EnsureRecordLoaded();
				return m_employerRecord.Name;
			}
			set
			{
                this.EnsureRecordLoaded();
				m_employerRecord.Name = value;
			}
		}

		public virtual string Name_TitleBar
		{
			get
			{
				return this.Name;
			}
		}

		public Address Address
		{
			get
			{
				throw(new NotImplementedException("I still need to write this"));
			}

		}
		public string Street
		{
			get
			{
				this.EnsureRecordLoaded();
				return m_employerRecord.Street;
			}
			set
			{
                this.EnsureRecordLoaded();
				m_employerRecord.Street = value;
			}
		}

		public string Street2
		{
			get
			{
                this.EnsureRecordLoaded();
				return m_employerRecord.Street2;
			}
			set
			{
                this.EnsureRecordLoaded();
				m_employerRecord.Street2 = value;
			}
		}

		public string City
		{
			get
			{
                this.EnsureRecordLoaded();
				return m_employerRecord.City;
			}
			set
			{
                this.EnsureRecordLoaded();
				m_employerRecord.City = value;
			}
		}

		public string Country
		{
			get
			{
                this.EnsureRecordLoaded();
				return m_employerRecord.Country;
			}
			set
			{
                this.EnsureRecordLoaded();
				m_employerRecord.Country = value;
			}
		}

		public string Extension
		{
			get
			{
                this.EnsureRecordLoaded();
				return m_employerRecord.Extension;
			}
			set
			{
                this.EnsureRecordLoaded();
				m_employerRecord.Extension = value;
			}
		}

		public string State
		{
			get
			{
                this.EnsureRecordLoaded();
				return m_employerRecord.State;
			}
			set
			{
                this.EnsureRecordLoaded();
				m_employerRecord.State = value;
			}
		}
		public string Zip
		{
			get
			{
                this.EnsureRecordLoaded();
				return m_employerRecord.Zip;
			}
			set
			{
                this.EnsureRecordLoaded();
				m_employerRecord.Zip = value;
			}
		}
		public string Phone
		{
			get
			{
                this.EnsureRecordLoaded();
				return m_employerRecord.Phone;
			}
			set
			{
                this.EnsureRecordLoaded();
				m_employerRecord.Phone = value;
			}
		}
		#endregion

		#region Public Methods
		#region Helper
		/// <summary>
		/// Discard any changes to the record, and clear the contents of this object.
		/// </summary>
		public virtual void Clear(bool FireClearEvent)
		{
			// Pending edits are cancelled, not saved, before the record is replaced.
			if(null != m_employerRecord && m_employerRecord.IsInEdit())
				m_employerRecord.CancelEdit();

			if(null != m_empAddress)
				m_empAddress.Clear(FireClearEvent);

			// Without a patient the object becomes an empty employer at once; with one, the null
			// field makes the next EnsureRecordLoaded reload the patient's current employer.
			if(m_patient == null)
				m_employerRecord = new EmployerRecord();
			else
				m_employerRecord = null;

			// Select calls this with false and raises its own NewObjectSelected event instead, so
			// listeners see one notification.
			if(FireClearEvent)
				this.OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
		}

		public void Refresh()
		{
			// A record in edit is left as is and no ObjectRefreshed event fires.
			if(null != m_employerRecord && m_employerRecord.IsInEdit())
				return;// Cannot refresh while in edit.

			if(null != m_empAddress)
				m_empAddress.Refresh();

			// Source order: the patient's EmployerId first, then the current record's nonzero id,
			// else an empty record; unlike Reload, a patient id of 0 is still used here.
			if(null != m_patient)
				m_employerRecord = new EmployerRecord(m_patient.EmployerId);
			else if(null != m_employerRecord && m_employerRecord.EmployerId != 0)				
				m_employerRecord = new EmployerRecord(m_employerRecord.EmployerId);
			else
				m_employerRecord = new EmployerRecord();

			this.OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
		}

		/// <summary>
		/// Selects a different employer.
		/// </summary>
		/// <param name="employerId"></param>
		public void Select(int employerId)
		{
			// The edit is cancelled before the new record is built; with a linked patient the
			// following call still throws, after the cancel.
			if(null != m_employerRecord && m_employerRecord.IsInEdit())
				m_employerRecord.CancelEdit();
			
			Select(new EmployerRecord(employerId));
		}

		/// <summary>
		/// Selects a different employer.
		/// </summary>
		/// <param name="empRec"></param>
		public void Select(EmployerRecord empRec)
		{
			// Checked first, so a patient-bound employer keeps its record and no events fire.
			if(m_patient != null)
				throw(new NotSupportedException("You may not select a patients employer."));

			if(null != m_employerRecord && m_employerRecord.IsInEdit())
				m_employerRecord.CancelEdit();
			
			// Listeners are asked only when a record is present; an object whose record is still
			// null switches without InfoChangingEvent.
			if(null != m_employerRecord)
			{
				POAssistCancelEventArgs e = new POAssistCancelEventArgs();
				this.OnInfoChanging(e);
				// On cancel the old record stays selected, but any edit on it was already
				// cancelled above.
				if(e.Cancel)
					return;
			}

			// Clear(false) cancels edits, clears the address and discards the old record without
			// an ObjectCleared event; the new record then replaces what it leaves.
			Clear(false);
			
			m_employerRecord = empRec;

			if(m_empAddress != null)
				m_empAddress.Refresh();

			this.OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));
		}
		#endregion

		/// <summary>
		/// Fires the "InfoChanged" Event.
		/// </summary>
		public void OnInfoChanged(POAEventArgs e)
		{
			// Call all of the attached methods that need to be
			// called when our data members change.
			if(InfoChangedEvent != null)
				InfoChangedEvent(this, e);
		}
		public void OnInfoChanging(POAssistCancelEventArgs e)
		{
            if (InfoChangingEvent != null)
                InfoChangingEvent(this, e);
		}

		#region IDocumentAttachmentEntity
		public Rallato.Common.Documents.DocumentAttachmentKey AttachmentKey
		{
			get
			{
				// Built fresh on each read from type Employer and the current EmployerId, so it
				// follows Select.
				Rallato.Common.Documents.DocumentAttachmentKey key = new Rallato.Common.Documents.DocumentAttachmentKey();

				key.Type = Rallato.Common.Documents.EAttachmentEntityType.Employer;
				key.ForiegnKey = this.EmployerId;
				return key;
			}
		}
		
		public string Name_AttachmentNode
		{
			get
			{
				return Name;
			}
		}
		public string Email_Address
		{
			get
			{
				// Employers carry no email address here, so attachment handling always gets an
				// empty string.
				return "";
			}
		}
		#endregion
		#region Static
		public static List<Employer> LoadEmployersByRange(string rangeStart, string rangeEnd)
		{
			List<Employer> empList = new List<Employer>();
			// Both bounds equal and either null or "<ALL>" loads every employer: ("<ALL>","<ALL>")
			// or (null,null) use LoadAll, while ("<ALL>", null) or ("A","M") go to
			// LoadByEmployerRange with the values as given.
			if (((rangeStart == ALL_PLACE_HOLDER) || (rangeStart == null)) && (rangeEnd == rangeStart))
			{
				foreach (EmployerRecord empRec in EmployerRecord.LoadAll())
					empList.Add(new Employer(empRec));
			}
			else
			{
				foreach (EmployerRecord empRec in EmployerRecord.LoadByEmployerRange(rangeStart, rangeEnd))
					empList.Add(new Employer(empRec));
			}
			return empList;
		}
		#endregion
		#endregion Public Methods
	
		#region IPOAssist Members
		public bool BeginEdit()
		{
			// No edit is started for a missing record or one with EmployerId 0, and true is
			// returned anyway; this does not call EnsureRecordLoaded.
			if (m_employerRecord == null || m_employerRecord.EmployerId == 0)
				return true;

			return m_employerRecord.BeginEdit();
		}

		public void CancelEdit()
		{
			if(null != m_employerRecord)
				m_employerRecord.CancelEdit();
		}

		public DBOpResult DbAdd()
		{
			// Validate returns ValidationFailed when no record is held, so Save below always has a
			// record to work on.
			DBOpResult res = Validate(EValidationOperation.AddRecord);
			if(res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
			{
				// A false Save is reported as GenericOperationFailure and no event fires.
				if(!m_employerRecord.Save())
				{
					res.Result = EDBResult.GenericOperationFailure;
				}
				else
				{
					// Listeners get the NewItemsAdded detail with this employer as the only
					// modified object.
					POAEventArgs p = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.NewItemsAdded);
					p.ModifiedObjects = new object[] {this};
					this.OnInfoChanged(p);
				}
			}
			return res;
		}

		public DBOpResult DbUpdate()
		{
			DBOpResult res = Validate(EValidationOperation.UpdateRecord);
			if(res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
			{
				// A record in use elsewhere is not updated; the caller gets RecordWasInUse with
				// explanatory text.
				if(m_employerRecord.IsInUse())
				{
					res.Result = EDBResult.RecordWasInUse;
					res.AdditionalInformation = EDBAdditionalInformation.Undefined;
					res.AdditionalInfoText = "Employer Record in use on another workstation.";
				}
				else if(!m_employerRecord.Update())
				{
					res.Result = EDBResult.GenericOperationFailure;
				}
				else
				{
					// Unlike DbAdd, no event detail is set: only SpecificDataModified with this
					// employer.
					POAEventArgs p = new POAEventArgs(EInfoChangedReason.SpecificDataModified);
					p.ModifiedObjects = new object[] {this};
					this.OnInfoChanged(p);
				}
			}
			return res;
		}

		public DBOpResult DbDelete()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		public DBOpResult Validate(EValidationOperation eOperation)
		{	// are my conditions met for the specified operation
			
			// Starts as ValidationFailed, so a missing record, or an operation not listed below,
			// fails.
			DBOpResult res = new DBOpResult(EDBResult.ValidationFailed);
			// make sure the record is loaded
			if(null == m_employerRecord && eOperation != EValidationOperation.ReloadRecord)
				return res;
			
			switch(eOperation)
			{
				case EValidationOperation.AddRecord:
				case EValidationOperation.UpdateRecord:
					// Only an empty Name fails, as ValidationFailedWithInfo with text "No Employer
					// Name"; any other name gives Success.
					if(m_employerRecord.Name == "")
					{
						res.Result = EDBResult.ValidationFailedWithInfo;
						res.AdditionalInfoText = "No Employer Name";
					}
					else
					{
						res.Result = EDBResult.Success;
					}
					break;
				case EValidationOperation.DeleteRecord:
					res.AdditionalInfoText = "Deletion Not Implemented";
					res.Result = EDBResult.ValidationFailedWithInfo;
					break;
				// Reload is allowed even with no record; Reload then does nothing and still
				// returns Success.
				case EValidationOperation.ReloadRecord:
					res.Result = EDBResult.Success;
					break;
			}
			return res;
		}

		public DBOpResult Reload()
		{
			DBOpResult res = Validate(EValidationOperation.ReloadRecord);
			if(res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
			{
				if(m_employerRecord != null)
				{
					bool success = true;
					// The cached address is dropped before reloading.
					m_empAddress = null;
					// A nonzero patient EmployerId takes precedence over the record's own id; with
					// neither, the record is replaced by an empty one, success stays true and
					// ObjectRefreshed still fires.
					if(m_patient != null && m_patient.EmployerId != 0)
						success = m_employerRecord.Load(m_patient.EmployerId);
					else if(m_employerRecord.EmployerId != 0)
						success = m_employerRecord.Load(m_employerRecord.EmployerId);
					else
						m_employerRecord = new EmployerRecord();
						
					// Load returning false yields GenericOperationFailure and no event.
					if(success == false)
					{
						res.Result = EDBResult.GenericOperationFailure;
					}
					else
					{
						POAEventArgs p = new POAEventArgs(EInfoChangedReason.ObjectRefreshed);
						p.ModifiedObjects = new  object[] {this};
						this.OnInfoChanged(p);
					}
				}
			}
			return res;
		}
		#endregion
	}
}
