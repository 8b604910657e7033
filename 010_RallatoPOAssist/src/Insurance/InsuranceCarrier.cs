using System;
using System.Collections.Generic;
using Rallato.Persist;
using Rallato.PORep;
using Rallato.Common.Documents;

namespace Rallato.POAssist.Insurance
{
	/// <summary>
	/// Everything someone could want to know about an Insurance Carrier
	/// </summary>
	public abstract class InsuranceCarrier : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging, IDocumentAttachmentEntity, IDBAware
	{
        #region Constancy
        /// <summary>
        /// Callers pass this string for both range ends to mean every carrier; see
        /// LoadInsuranceCarriersByRange, which treats null the same way.
        /// </summary>
        public const string ALL_PLACE_HOLDER = "<ALL>";
        #endregion Constancy
        #region Member Variables
        /// <summary>The database recordord represented by this object</summary>
        private InsCarrierRecord m_record;
		private			Patient				m_patient;			//< The patient to whom this Insurance Plan belongs
		/// <summary>
		/// Readonly, so only the constructors set it. EnsureRecordLoaded uses it to recreate the
		/// record after Clear has nulled it, and zero means a blank new record.
		/// </summary>
		private readonly int m_planId;							//< Unique identifier
		private			int?				m_selectedId;		//< Id of the record held when Clear last ran
        private			Employer			m_employer;
		#endregion Member Variables

        #region Constructors
        /// <summary>
        /// Leaves both the record and the plan id empty, so the first property access builds a
        /// blank InsCarrierRecord through EnsureRecordLoaded.
        /// </summary>
        internal InsuranceCarrier() { }
        /// <summary>
        /// Keeps the given record but leaves m_planId at zero; after Clear the object reloads this
        /// carrier by its id, or comes back blank when the id is zero.
        /// </summary>
        internal InsuranceCarrier(InsCarrierRecord rec)
        {
            this.m_record = rec;
        }
        internal InsuranceCarrier(int planId)
		{
			m_planId = planId;
			m_record = new InsCarrierRecord(planId);
		}
		/// <summary>
		/// A carrier built with a patient can never be switched by Select, which throws while
		/// m_patient is set.
		/// </summary>
		internal InsuranceCarrier(Patient patient, int planId)
		{
			m_planId = planId;
			m_patient = patient;
			m_record = new InsCarrierRecord(planId);
		}
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Has the information about this object been modified but not saved?
        /// </summary>
        public bool IsModified
        {
            // Reading this can itself create a record when none is loaded, so even a cleared
            // object answers from a fresh record.
            get
            {
                EnsureRecordLoaded();
                return m_record.Dirty;
            }
        }

        /// <summary>
        /// The unique identifier of the Insurance Carrier
        /// </summary>
        public int CarrierId
        {
            get
            {
                this.EnsureRecordLoaded();
                return this.m_record.CarrierId;
            }
        }

        /// <summary>
        /// Lookup the employer who is employing this Insurance Carrier
        /// </summary>
        public Employer Employer {
            // Builds a new Employer from the stored id on every read, replacing whatever instance
            // the setter kept.
            get
            {
                EnsureRecordLoaded();
                m_employer = new Employer(m_record.EmployerId);
                return m_employer;
            }
            // A null value is kept in m_employer but leaves the record's EmployerId unchanged, so
            // a later read still returns the old employer.
            set
            {
                m_employer = value;
                if (m_employer != null)
                {
                    EnsureRecordLoaded();
                    m_record.EmployerId = m_employer.EmployerId;
                }
            }
        }

        /// <summary>
        /// The name of the insurance company providing this Plan
        /// </summary>
        public string CompanyName
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.CompanyName;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.CompanyName = value;
			}
		}

		/// <summary>
		/// The name of the insurance plan/group, if any
		/// </summary>
		public string GroupName
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.GroupName;
			}
		}
		/// <summary>
		/// The number of the insurance group
		/// </summary>
		public string GroupNum
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.GroupNum;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.GroupNum = value;
			}
		}
		/// <summary>
		/// The first line of the street address of the insurance co
		/// </summary>
		public string CompanyStreet
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.Street;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.Street = value;
			}
		}
		/// <summary>
		/// The second linme of the street address of the insurance co
		/// </summary>
		public string CompanyStreet2
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.Street2;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.Street2 = value;
			}
		}
		/// <summary>
		/// The city where the insurance company resides
		/// </summary>
		public string CompanyCity
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.City;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.City = value;
			}
		}
		/// <summary>
		/// The state where the insurance company resides
		/// </summary>
		public string CompanyState
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.State;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.State = value;
			}
		}
		/// <summary>
		/// The postal code where the insurance company resides
		/// </summary>
		public string CompanyZip
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.Zip;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.Zip = value;
			}
		}
		public string Contact
		{
			get
			{
				EnsureRecordLoaded();
				return m_record.Contact;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.Contact = value;
			}
		}

		/// <summary>
		/// ADA Code Initial
		/// </summary>
		public string InitialADACodeChar
		{
			get
			{
                EnsureRecordLoaded();
                return m_record.InitialADACodeChar;
            }
			set
			{
                EnsureRecordLoaded();
                m_record.InitialADACodeChar = value;
            }
		}
		/// <summary>
		/// Union number for the insurance.  The value may be programmatically incremented for tracking.
		/// </summary>
		public string UnionNum
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.UnionNum;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.UnionNum = value;
			}
		}
		/// <summary>
		/// The month that the benefits for the plan renew
		/// </summary>
		public short RenewMonth
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.RenewMonth;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.RenewMonth = value;
			}
		}
		/// <summary>
		/// Whether the insurance claims will be submitted on a ADA or UB92 Claim Form
		/// </summary>
		public short ClaimFormat
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.ClaimFormat;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.ClaimFormat = value;
			}
		}
		/// <summary>
		/// How the insurance claims will be submitted electronically
		/// </summary>
		public short ElectronicFormat
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.ElectronicFormat;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.ElectronicFormat = value;
			}
		}
		/// <summary>
		/// Alternate procedure codes the insurance company will use
		/// </summary>
		public short AltProcedureCodeId
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.AltProcedureCodeId;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.AltProcedureCodeId = value;
			}
		}
		/// <summary>
		/// Whether the insurance company uses an external or internal fee schedule
		/// </summary>
		public short FeeScheduleType
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.FeeScheduleType;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.FeeScheduleType = value;
			}
		}
		/// <summary>
		/// The last date the Insurance Plan information was modified
		/// </summary>
		public DateTime LastUpdate
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.LastUpdate;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.LastUpdate = value;
			}
		}
		/// <summary>
		/// The maximum amount of coverage available for this plan per a person
		/// </summary>
		public decimal MaxCoveragePerson
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.MaxCoveragePerson;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.MaxCoveragePerson = value;
			}
		}
		/// <summary>
		/// The maximum amount of coverage available per the family
		/// </summary>
		public decimal MaxCoverageFamily
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.MaxCoverageFamily;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.MaxCoverageFamily = value;
			}
		}
		/// <summary>the ID of the insurance table that this plan is assigned to.  See also ITable</summary>
		public int InsuranceTableId
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.InsuranceTableId;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.InsuranceTableId = value;
			}
		}
		/// <summary>
		/// The time limit in which claims can be filed through the insurance company; in Months I believe
		/// </summary>
		public short TimeLimit
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.TimeLimit;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.TimeLimit = value;
			}
		}
		/// <summary>
		/// Whether this plan is primary or secondary for the patient
		/// </summary>
		public short SourceOfPayment
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.SourceOfPayment;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.SourceOfPayment = value;
			}
		}
		/// <summary>
		/// Whether X-Rays are sent with claims
		/// </summary>
		public short XRay
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.XRay;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.XRay = value;
			}
		}
		/// <summary>
		/// What percentage the insurance covers for 
		/// </summary>
		public short InsuranceCoverage
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.InsuranceCoverage;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.InsuranceCoverage = value;
			}
		}
		/// <summary>
		/// The percentage of coverage become available after the primary insurance has paid in percents.
		/// </summary>
		public short SecInsuranceCoverage
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.SecInsuranceCoverage;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.SecInsuranceCoverage = value;
			}
		}
		/// <summary>
		/// The fee schedule to be used for this Insurance Plan
		/// </summary>
		public int FeeSchedule
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.FeeSchedule;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.FeeSchedule = value;
			}
		}
		/// <summary>
		/// The type of insurance.  I believe this is the 2000B type.
		/// </summary>
		public short InsuranceType
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.InsuranceType;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.InsuranceType = value;
			}
		}
		/// <summary>
		/// The ID number for the Insurance Plan
		/// </summary>
		public string CarrierIdNumber
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.CarrierIdNumber;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.CarrierIdNumber = value;
			}
		}
		/// <summary>
		/// There are thinsg called "secondary numbers" and related, but often we just want the default.
		/// These could be too things such as a Medicaid number from the state.
		/// </summary>
		public string SecondaryNumber
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.SecondaryNumber;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.SecondaryNumber = value;
			}
		}
		/// <summary>
		/// ... see in the DB table
		/// </summary>
		public int UCR
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.UCR;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.UCR = value;
			}
		}
		/// <summary>
		/// ... see in the DB table
		/// </summary>
		public string TrojanNumber
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.TrojanNumber;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.TrojanNumber = value;
			}
		}
		/// <summary>
		/// ... see in the DB table
		/// </summary>
		public string PayerId
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.PayerId;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.PayerId = value;
			}
		}
		/// <summary>
		/// ... see in the DB table
		/// </summary>
		public short InsuranceFlag
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.InsuranceFlag;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.InsuranceFlag = value;
			}
		}
		/// <summary>
		/// The amount to use for the standard deductable per person
		/// </summary>
		public decimal StdDeductPerson
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.StdDeductPerson;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.StdDeductPerson = value;
			}
		} 
		/// <summary>
		/// The amount to use for the previous deductiable per person
		/// </summary>
		public decimal PrevDeductPerson
		{
			get
			{
				EnsureRecordLoaded();
				return m_record.PrevDeductPerson;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.PrevDeductPerson = value;
			}
		}
		/// <summary>
		/// Any other deductiable amount per person to use for the Insurance Plan
		/// </summary>
		public decimal OtherDeductPerson
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.OtherDeductPerson;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.OtherDeductPerson = value;
			}
		}
		/// <summary>
		/// The standard deductable amount for lab techs/services per person
		/// </summary>
		public decimal StdDeductPersonLT
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.StdDeductPersonLT;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.StdDeductPersonLT = value;
			}
		}
		/// <summary>
		/// The previous deductiable amount for lab techs/services per person
		/// </summary>
		public decimal PrevDeductPersonLT
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.PrevDeductPersonLT;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.PrevDeductPersonLT = value;
			}
		}
		/// <summary>
		/// Any other deductiable amount per person to use for the specified Insurance Plan
		/// </summary>
		public decimal OtherDeductLT
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.OtherDeductLT;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.OtherDeductLT = value;
			}
		}
		/// <summary>
		/// The standard deductable value to use for the entire family
		/// </summary>
		public decimal StdDeductFamily
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.StdDeductFamily;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.StdDeductFamily = value;
			}
		}
		/// <summary>
		/// The previous deductable vaue to use for the family
		/// </summary>
		public decimal PrevDeductFamily
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.PrevDeductFamily;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.PrevDeductFamily = value;
			}
		}
		/// <summary>
		/// Any other deductable value that is to be used for the entire family
		/// </summary>
		public decimal OtherDeductFamily
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.OtherDeductFamily;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.OtherDeductFamily = value;
			}
		}
		/// <summary>
		/// The claim type.  Probably relates to a nuber in a format for electronic claims using this coding instead of a string.
		/// </summary>
		public short ClaimType
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.ClaimType;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.ClaimType = value;
			}
		}
		/// <summary>
		/// This only applies to Insurance Plans of the HMO type.
		/// </summary>
		public string HMOCode
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.HMOCode;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.HMOCode = value;
			}
		}
		/// <summary>
		/// This Insurance Plan will never be billed and no claims will be created for it.
		/// This boolean was added and will be accessed only programmatically.
		/// </summary>
		public bool DoNotBill
		{
			get
			{
				EnsureRecordLoaded();
				return m_record.DoNotBill;
			}
			set
			{
				EnsureRecordLoaded();
				m_record.DoNotBill = value;
			}
		}
		/// <summary>
		/// This value will control the printing of the diag codes on the ADA form 2006
		/// 0, 1, 2, or 3 <- Use default |  Print | Do Not Print | Report Via Separate Media
		/// </summary>
		public short DiagPrint
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.DiagPrint;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.DiagPrint = value;
			}
		}
		/// <summary>
		/// This value represents the NPI
		/// </summary>
		public string NationalPlanId
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.NationalPlanId;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.NationalPlanId = value;
			}
		}
		/// <summary>
		/// A flag to control whether or not this carrier will be generated as a provider under a specific
		/// GPN Generation Policy.
		/// </summary>
		public short DNIGPN
		{
			get
			{
				this.EnsureRecordLoaded();
				return this.m_record.DNIGPN;
			}
			set
			{
                EnsureRecordLoaded();
                m_record.DNIGPN = value;
			}
		}

		/// <summary>The note associated with the carrier</summary>
		public string CarrierNote
		{
			// Read-only here; the note can only be changed through the record itself.
			get
			{
                EnsureRecordLoaded();
                return m_record.CarrierNote;
			}
		}
		/// <summary>
		/// Clears all data the component may be holding except for the ID of the 
		/// Insurance Plan to be worked with.
		/// </summary>
		public void Clear(bool FireClearEvent)
		{
			//Does someone care that were gonna clear all our modifiead data?
			if (FireClearEvent && m_record != null)
			{
				// Listeners may veto the clear by setting Cancel. No event goes out when there is
				// no record, because there is nothing to lose.
				POAssistCancelEventArgs args = new POAssistCancelEventArgs();
				OnInfoChanging(args);
				//Is it ok to clear?
				if (args.Cancel)
					return;
			}

			// Only the record is dropped; its id is kept along with m_planId and m_patient, so the
			// next property access reloads that carrier, else by plan id, or starts a blank record.
			if (m_record != null)
				m_selectedId = m_record.CarrierId;
			m_record = null;

			//OK no more data
			if (FireClearEvent)
			{
				OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
			}
		}

		///<summary>
		///Re-select the Insurance Plan
		///</summary>
		public void Refresh()
		{
			// Reloads by the current CarrierId. The refreshed event still fires when nothing was
			// loaded.
			if (m_record != null)
			{
				this.m_record = new InsCarrierRecord(m_record.CarrierId);
			}
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
		}
		/// <summary>
		/// Selects an Insurance Plan to work with
		/// </summary>
		/// <param name="id">The ID of the plan to select</param>
		public void Select(int id)
		{
			// Builds the record before Select checks for a patient or asks listeners, so the load
			// happens even when the selection is refused or cancelled.
			Select(new InsCarrierRecord(id));
		}
		/// <summary>
		/// Selects an Insurance Plan to work with
		/// </summary>
		/// <param name="icr">The record of the plan to select</param>
		public void Select(InsCarrierRecord icr)
		{
			//Hey don't we want Selection of Ins Carriers
			if (m_patient != null)
			{
				// Patient-owned carriers are bound to the patient's plan, so switching them is
				// refused outright rather than cancelled.
				throw (new NotSupportedException("You may not select a patients Insurance Carrier."));
			}

			//Check to see if somone wants to get our info before we
			//toss it out the window
			if (m_record != null)
			{
				// Listeners get one chance to keep the current data. Clear(false) below does not
				// ask again.
				POAssistCancelEventArgs poArgs = new POAssistCancelEventArgs();
				OnInfoChanging(poArgs);
				//Well they don't want us to toss this away
				if (poArgs.Cancel)
					return;
			}

			//Toss away the data
			Clear(false);
            // The record is taken as given; a null here leaves the object empty until the next
            // access builds a record.
            m_record = icr;

			//Let someone know that we have reset our selection to a new item.
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));
		}

        #region Event Members
        /// <summary>
		/// All the code that is registered to receive this event when it goes off will be called with a
		/// parameter(EIPInfoChangedReasons) telling why it was called
		/// </summary>
		public event Rallato.POAssist.InfoChanged InfoChangedEvent;
		/// <summary>
		/// Where this control publishes the event when the information about the component
		/// has been changed/
		/// </summary>
		/// <param name="e">Reason the event has been fired.</param>
		public void OnInfoChanged(POAEventArgs e)
		{
			// Raises the event only when a handler is attached, so an object with no listeners
			// never sees a null delegate call.
			if (InfoChangedEvent != null)
			{
				InfoChangedEvent(this, e);
			}
		}

		/// <summary>
		/// All the code that is registered to receive this event when it goes off will be called with a
		/// parameter(IPOAssistCancelEventArgs) telling why it was called and if it wants the callee to cancel
		/// the operation it was about to perform.
		/// </summary>
		public event Rallato.POAssist.CancelablePOAssistEventHandler InfoChangingEvent;
		/// <summary>
		/// Where this control publishes the event when the information about the component
		/// has been changed/
		/// </summary>
		/// <param name="e">Contains information why the event was fired or about to be fired.
		/// If the Cancel member is set to true, then the callee must set this control will be cancelled.</param>
		public void OnInfoChanging(POAssistCancelEventArgs e)
		{
			// Handlers run synchronously, so Cancel already holds their answer when this returns
			// to the caller.
			if (InfoChangingEvent != null)
			{
				InfoChangingEvent(this, e);
			}
		}
        #endregion Event Members
        #region IDocumentAttachmentEntity Members
        /// <summary>How to lookup this entity</summary>
        public DocumentAttachmentKey AttachmentKey
        {
            get
            {
                DocumentAttachmentKey key = new DocumentAttachmentKey();
                // A carrier that is neither dental nor medical keeps the default Type of a new
                // DocumentAttachmentKey.
                if (this is DentalCarrier)
                    key.Type = EAttachmentEntityType.CarrierDental;
                else if (this is MedicalCarrier)
                    key.Type = EAttachmentEntityType.CarrierMedical;
                // Reading CarrierId may load a blank record, giving a key with id zero for an
                // object that was never saved.
                key.ForiegnKey = this.CarrierId;
                return key;
            }
        }
        /// <summary>Is this object valid?</summary>
        public bool IsValid { get { return m_record != null && m_record.CarrierId != 0; } }
        /// <summary>
        /// The way this should be represented on a attachment node tree
        /// </summary>
        public string Name_AttachmentNode { get { return Name_TitleBar; } }
        /// <summary>
        /// The name of the insurance title bar
        /// </summary>
        public string Name_TitleBar
        {
            get
            {
                // Joins the non-empty parts with "/". For example, company "Acme", group "" and
                // number "42" give "Acme/42". A null CompanyName or GroupName makes the Length
                // call throw.
                string name = CompanyName;
                if (GroupName.Length > 0)
                {
                    if (name.Length > 0)
                        name += "/";
                    name += GroupName;
                }
                if (GroupNum.Length > 0)
                {
                    if (name.Length > 0)
                        name += "/";
                    name += GroupNum;
                }
                return name;
            }
        }
        #endregion IDocumentAttachmentEntity Members

        /// <summary>
        /// Load ins carriers by carrier name within a range
        /// </summary>
        /// <param name="rangeStart">Start of range ("*","A","AA", etc)</param>
        /// <param name="rangeEnd">End of range ("*","z","ZZ", etc) - both inclusive</param>
        /// <param name="dentalCarrier">kind of carrier</param>
        public static List<InsuranceCarrier> LoadInsuranceCarriersByRange(string rangeStart, string rangeEnd, bool dentalCarrier)
        {
            List<InsuranceCarrier> alCarriers = new List<InsuranceCarrier>();
            // Loads everything only when both ends are the placeholder or both are null. A single
            // placeholder end is passed through as a literal name bound.
            if ((rangeStart == ALL_PLACE_HOLDER || rangeStart == null) && rangeEnd == rangeStart)
            {
                foreach (InsCarrierRecord icr in InsCarrierRecord.LoadAll())
                {
                    // LoadAll does not filter by kind, so carriers of the other kind (dental is
                    // InsuranceType 0) are skipped here.
                    if ((icr.InsuranceType == 0) != dentalCarrier)
                        continue;
                    if (dentalCarrier)
                        alCarriers.Add(new DentalCarrier(icr));
                    else
                        alCarriers.Add(new MedicalCarrier(icr));
                }
            }
            else
            {
                foreach(InsCarrierRecord icr in InsCarrierRecord.LoadByCarrierNameAndType(rangeStart, rangeEnd, dentalCarrier))
                {
                    if (dentalCarrier)
                        alCarriers.Add(new DentalCarrier(icr));
                    else
                        alCarriers.Add(new MedicalCarrier(icr));
                }
            }
            return alCarriers;
        }
        /// <summary>
        /// Email address
        /// </summary>
        public string Email_Address
        {
            get
            {
                return "";
            }
        }
        #region Private Methods

        /// <summary>
        /// Optimistic record creation.  Creates table if needed.
        /// </summary>
        private void EnsureRecordLoaded()
        {
            // Lazy load. Order matters: an existing record wins, then the id kept by Clear or the
            // plan id, and a blank record only when the id is zero.
            if (m_record != null) return;
            int id = m_selectedId ?? m_planId;
            if (id != 0)
            {
                m_record = new InsCarrierRecord(id);
                return;
            }
            m_record = new InsCarrierRecord();
        }
        #endregion Private Methods
        #region Database Methods

        public DBOpResult DbAdd()
        {
            // Validation fails when no record is held or CompanyName is empty.
            // ValidationFailedWithInfo skips the save and comes back to the caller.
            DBOpResult retVal = Validate(EValidationOperation.AddRecord);
            //Now are we ok to go adding
            if (retVal.Result == EDBResult.Success ||
                retVal.Result == EDBResult.SuccessWithInfo)
            {
                //Try to add it
                if (!this.m_record.Save())
                {
                    //Error
                    retVal.Result = EDBResult.GenericOperationFailure;
                    return retVal;
                }
                //OH man something has changed !!!
                POAEventArgs poArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified,
					EPOAEventSpecifics.NewItemsAdded);
                // Listeners find the added carrier through ModifiedObjects; it is read after Save,
                // so CarrierId should hold the stored id.
                poArgs.ModifiedObjects = new object[] { this };
                //Newness on this event, we will send the ID of the object that has been
                //added in the ModifiedObjects property
                OnInfoChanged(poArgs);
            }
            return retVal;
        }

        public DBOpResult DbAddAsNew()
        {
            // Zeroing the id makes the next Save write a new row holding the current field values,
            // not overwrite the old one. This needs a loaded record; m_record is used directly
            // here.
            m_record.CarrierId = 0;
            return DbAdd();
        }

        /// <summary>
        /// Same gate as DbAdd, but Update writes over the existing row and the event carries no
        /// NewItemsAdded detail.
        /// </summary>
        public DBOpResult DbUpdate()
        {
            DBOpResult retVal = Validate(EValidationOperation.UpdateRecord);
            //Now are we ok to go adding
            if (retVal.Result == EDBResult.Success ||
                retVal.Result == EDBResult.SuccessWithInfo)
            {
                //Try to add it
                if (!m_record.Update())
                {
                    //Error
                    retVal.Result = EDBResult.GenericOperationFailure;
                    return retVal;
                }
                //OH man something has changed !!!
                POAEventArgs poArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified);
                poArgs.ModifiedObjects = new object[] { this };
                OnInfoChanged(poArgs);
            }
            return retVal;
        }

        public DBOpResult DbDelete()
        {
            throw (new Exception("The method or operation is not implemented."));
        }

        public DBOpResult Validate(EValidationOperation eOperation)
        {
            DBOpResult retVal = new DBOpResult(EDBResult.ValidationFailed);
            // Without a record every operation fails except Reload, which treats nothing to reload
            // as success.
            if (this.m_record == null && eOperation != EValidationOperation.ReloadRecord)
            {
                return retVal;
            }
            switch (eOperation)
            {
                case EValidationOperation.AddRecord:
                case EValidationOperation.UpdateRecord:
                    // Only an exact empty string fails. A null or all-space name passes.
                    if (this.m_record.CompanyName == "")
                    {
                        retVal.Result = EDBResult.ValidationFailedWithInfo;
                        retVal.AdditionalInfoText = "No Carrier Name";
                    }
                    else
                    {
                        retVal.Result = EDBResult.Success;
                    }
                    break;
                case EValidationOperation.DeleteRecord:
                    retVal.AdditionalInfoText = "Deletion Not Implemented";
                    retVal.Result = EDBResult.ValidationFailedWithInfo;
                    break;
                case EValidationOperation.ReloadRecord:
                    retVal.Result = EDBResult.Success;
                    break;
            }
            return retVal;
        }

        public DBOpResult Reload()
        {
            DBOpResult retVal = Validate(EValidationOperation.ReloadRecord);
            if (retVal.Result == EDBResult.Success ||
                retVal.Result == EDBResult.SuccessWithInfo)
            {
                if (this.m_record != null)
                {
                    // Reloads in place from the stored id, keeping the same record instance,
                    // unlike Refresh, which builds a new one.
                    if (!this.m_record.Load(this.m_record.CarrierId))
                    {
                        retVal.Result = EDBResult.GenericOperationFailure;
                        return retVal;
                    }
                    POAEventArgs poArgs = new POAEventArgs(EInfoChangedReason.ObjectRefreshed);
                    poArgs.ModifiedObjects = new object[] { this };
                    OnInfoChanged(poArgs);
                }
            }
            return retVal;
        }
        #endregion Database Methods
        #endregion Methods
    }
    /// <summary>Controls the operations of the Dental Insurance Carrier Document</summary>
    public class DentalCarrier : InsuranceCarrier
    {
        #region Constructors
        public DentalCarrier() { }
        public DentalCarrier(int planId) : base(planId) { }
        public DentalCarrier(InsCarrierRecord rec) : base(rec) { }
        public DentalCarrier(Patient pat, int planId) : base(pat, planId) { }
        #endregion Constructors
    }
    /// <summary>Controls the operations of the Medical Insurance Carrier Document</summary>
    public class MedicalCarrier : InsuranceCarrier
    {
        #region Constructors
        public MedicalCarrier() { }
        public MedicalCarrier(int planId) : base(planId) { }
        public MedicalCarrier(InsCarrierRecord rec) : base(rec) { }
        public MedicalCarrier(Patient pat, int planId) : base(pat, planId) { }
        #endregion Constructors
    }
}
