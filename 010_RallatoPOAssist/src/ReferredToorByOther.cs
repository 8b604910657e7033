/*
 * Wraps a ReferralRecord of kind ReferredTo, ReferredByOther or ReferredByPatient, and adds lazily
 * built address and specialty records, name formatting, change events, and saving and updating to
 * the database. Property reads and writes create an empty record on demand, while Select swaps in
 * another record after an InfoChanging veto check. DbAdd and DbUpdate validate first, then write a
 * modified address before the record so that the address ID can be stored in it, then raise
 * InfoChanged. The subclasses fix the referral type and make internal members public, and the
 * static loaders build entities from record queries.
 */
using System;
using System.Collections.Generic;
using Rallato.PORep.Referral;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Common.Referral;
using Rallato.Common;


namespace Rallato.POAssist
{
    public class ReferredEntityBase : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging, Rallato.Common.Documents.IDocumentAttachmentEntity, IDBAware
    {
        /// <summary>
        /// A range bound value that LoadReferralsByRangeAndType reads as no limit when both bounds
        /// carry it.
        /// </summary>
        public const string ALL_PLACE_HOLDER = "<ALL>";
        /// <summary>
        /// Null until a constructor, Select or EnsureRecordLoaded supplies one; Clear sets it back
        /// to null.
        /// </summary>
        private ReferralRecord m_referralRecord = null;
        /// <summary>
        /// Built lazily from the record's AddressId and kept apart from the record so that DbAdd
        /// and DbUpdate can save it when it is modified.
        /// </summary>
        private Address m_address = null;
        private EReferralType m_referralType;
        /// <summary>
        /// Built lazily from the record's SpecialtyId and dropped by Clear.
        /// </summary>
        private ReferralSpecialtyRecord m_specialtyRec = null;

        internal ReferredEntityBase()
        {
        }

        internal ReferredEntityBase(int referralId)
        {
            m_referralRecord = new ReferralRecord(referralId);
            m_referralType = m_referralRecord.Type;
        }

        internal ReferredEntityBase(ReferralRecord rec)
        {
            m_referralRecord = rec;
            m_referralType = m_referralRecord.Type;
        }

        /// <summary>
        /// Needs a held record; unlike the name properties it does not create one.
        /// </summary>
        public bool IsModified
        {
            get { return m_referralRecord.Dirty; }
        }

        /// <summary>
        /// Creates an empty, not dirty record of this entity's referral type so property reads and
        /// writes work before anything is selected or saved.
        /// </summary>
        private void EnsureRecordLoaded()
        {
            if (null == m_referralRecord)
            {
                m_referralRecord = new ReferralRecord();
                m_referralRecord.Type = ReferralType;
                m_referralRecord.Dirty = false;
            }
        }

        /// <summary>
        /// Needs a held record; it does not call EnsureRecordLoaded.
        /// </summary>
        public int ReferralId
        {
            get { return m_referralRecord.ReferralId; }
        }

        /// <summary>
        /// ReferredByPatientEntity reads and writes this same value as its PatientId.
        /// </summary>
        internal int AddressId
        {
            get
            {
                EnsureRecordLoaded();
                return m_referralRecord.AddressId;
            }
            set
            {
                EnsureRecordLoaded();
                m_referralRecord.AddressId = value;
            }
        }

        /// <summary>
        /// The type is chosen from the runtime class. ReferredByOtherEntity and
        /// ReferredByPatientEntity both derive from ReferredByEntity, so their checks must come
        /// before the ReferredByEntity check. That last check returns the record's own type. A
        /// plain ReferredEntityBase gets ReferredTo.
        /// </summary>
        protected EReferralType ReferralType
        {
            get
            {
                EReferralType type = EReferralType.ReferredTo;

                if (this is ReferredToEntity)
                {
                    type = EReferralType.ReferredTo;
                }
                else if (this is ReferredByOtherEntity)
                {
                    type = EReferralType.ReferredByOther;
                }
                else if (this is ReferredByPatientEntity)
                {
                    type = EReferralType.ReferredByPatient;
                }
                else if (this is ReferredByEntity)
                {
                    type = m_referralRecord.Type;
                }

                return type;
            }
        }
        
        /// <summary>
        /// This and the name and contact properties below create an empty record first, so they can
        /// be read or set on a fresh entity. Values live only in the record until DbAdd or DbUpdate
        /// saves it.
        /// </summary>
        public string FirstName
        {
            get 
            {
                EnsureRecordLoaded();
                return m_referralRecord.FirstName; 

            }
            set 
            {
                EnsureRecordLoaded();
                m_referralRecord.FirstName = value;
            }
        }

        public string LastName
        { 
            get 
            {
                EnsureRecordLoaded();
                return m_referralRecord.LastName; 

            }
            set 
            {
                EnsureRecordLoaded();
                m_referralRecord.LastName = value;
            }
        
        }

        public string Fax
        {
            get
            {
                EnsureRecordLoaded();
                return m_referralRecord.Fax;
            }
            set
            {
                EnsureRecordLoaded();
                m_referralRecord.Fax = value;
            }
        }

        public string OtherPhone
        {
            get
            {
                EnsureRecordLoaded();
                return m_referralRecord.OtherPhone;
            }
            set
            {
                EnsureRecordLoaded();
                m_referralRecord.OtherPhone = value;
            }
        }

        /// <summary>
        /// Reads and writes the record's MiddleName field exactly as stored.
        /// </summary>
        public string MiddleInitial
        {
            get 
            {
                EnsureRecordLoaded();
                return m_referralRecord.MiddleName; 

            }
            set 
            {
                EnsureRecordLoaded();
                m_referralRecord.MiddleName = value;
            }
        }

        public string Email_Address
        {
            get
            {
                EnsureRecordLoaded();
                return m_referralRecord.EmailAddress;

            }
            set
            {
                EnsureRecordLoaded();
                m_referralRecord.EmailAddress = value;
            }
        }

        public string Salutation
        {
            get
            {
                EnsureRecordLoaded();
                return m_referralRecord.Salutation;
            }
            set
            {
                EnsureRecordLoaded();
                m_referralRecord.Salutation = value;
            }
        }

        public string Title
        {
            get
            {
                EnsureRecordLoaded();
                return m_referralRecord.Title;
            }
            set
            {
                EnsureRecordLoaded();
                m_referralRecord.Title = value;
            }
        }

        /// <summary>
        /// An AddressId of 0 gives a new empty Address; any other value builds one from that ID.
        /// The caller must make sure a record exists first, as the Address property does.
        /// </summary>
        private void EnsureAddressLoaded()
        {
            if (null == m_address)
            {
                if (0 != m_referralRecord.AddressId)
                {
                    m_address = new Address(m_referralRecord.AddressId);
                }
                else
                {
                    m_address = new Address();
                }
            }
        }

        internal Address Address
        {
            get
            {
                EnsureRecordLoaded();
                EnsureAddressLoaded();
                return m_address;
            }
            // Like the getter, the setter creates an empty record when none is held.
            set
            {
                EnsureRecordLoaded();
                m_address = value;
                
                // Keeps the record's AddressId in step with the object. A null address stores 0,
                // which EnsureAddressLoaded reads as no address. DbAdd and DbUpdate rewrite the ID
                // after saving a modified address.
                if (null != m_address)
                {
                    m_referralRecord.AddressId = m_address.AddressId;
                }
                else
                {
                    m_referralRecord.AddressId = 0;
                }
            }
        }

        internal bool ReferredByNonPerson
        {
            get
            {
                EnsureRecordLoaded();
                // Any non-zero flag reads true; writing stores 1 or 0.
                if (0 != m_referralRecord.NonPersonFlag)
                {
                    return true;
                }
                return false;
            }
            set
            {
                EnsureRecordLoaded();
                m_referralRecord.NonPersonFlag = (value ? (short)1 : (short)0);
            }
        
        }

        /// <summary>
        /// A SpecialtyId of 0 gives a new empty specialty record; any other value builds one from
        /// that ID. A record must already be held.
        /// </summary>
        private void EnsureSpecialtyRecLoaded()
        {
            if (null == m_specialtyRec)
            {
                if (0 != m_referralRecord.SpecialtyId)
                {
                    m_specialtyRec =  new ReferralSpecialtyRecord(m_referralRecord.SpecialtyId);
                }
                else
                {
                    m_specialtyRec = new ReferralSpecialtyRecord();
                }
            }
        }
        
        internal ReferralSpecialtyRecord ReferralSpecialtyRecord
        {
            get
            {
                EnsureRecordLoaded();
                EnsureSpecialtyRecLoaded();
                return m_specialtyRec;
            }
            set
            {
                EnsureRecordLoaded();
                m_specialtyRec = value;
                if(null != m_specialtyRec)
                {
                    // The specialty record's ReferralId is what the record stores as its
                    // SpecialtyId.
                    m_referralRecord.SpecialtyId = m_specialtyRec.ReferralId;
                }
                else
                {
                    m_referralRecord.SpecialtyId = 0;
                }
            }
        }
        
        /// <summary>
        /// Goes through ReferralSpecialtyRecord, so reading it creates the referral record and the
        /// specialty record when they are missing. Setting it changes only the description of the
        /// cached specialty record, not the SpecialtyId.
        /// </summary>
        internal string Specialty
        {
            get
            {   
                return ReferralSpecialtyRecord.Description;
            }
            set
            {   
                this.ReferralSpecialtyRecord.Description = value;
            }
        }

        #region IPOAssist Members

        /// <summary>
        /// A veto through InfoChanging is possible only when FireClearEvent is true and a record is
        /// held; the address and specialty caches are dropped with the record.
        /// </summary>
        public virtual void Clear(bool FireClearEvent)
        {
            if (FireClearEvent && m_referralRecord != null)
            {
                POAssistCancelEventArgs poaArg = new POAssistCancelEventArgs();
                OnInfoChanging(poaArg);
                if (true == poaArg.Cancel)
                {
                    return;
                }
            }
            m_referralRecord = null;
            m_address = null;
            m_specialtyRec = null;
            if (FireClearEvent)
            {
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
            }
        }

        /// <summary>
        /// Builds a new record from the held ID and replaces the old one, so unsaved edits to the
        /// record are lost. With no record held, nothing happens and no event is raised.
        /// </summary>
        public virtual void Refresh()
        {
            if (m_referralRecord != null)
            {
                ReferralRecord referral = new ReferralRecord(m_referralRecord.ReferralId);
                m_referralRecord = referral;
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
            }
        }

        public void Select(int id)
        {
            Select(new ReferralRecord(id));
        }

        /// <summary>
        /// The veto is asked only when a record is already held. Clear(false) then drops the old
        /// record and caches without events, so listeners see only NewObjectSelected.
        /// </summary>
        public void Select(ReferralRecord rr)
        {
            if (m_referralRecord != null)
            {
                POAssistCancelEventArgs poaArg = new POAssistCancelEventArgs();
                OnInfoChanging(poaArg);
                if (true == poaArg.Cancel)
                {
                    return;
                }
            }
            Clear(false);

            m_referralRecord = rr;

            OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));
        }

        public virtual event InfoChanged InfoChangedEvent;

        public virtual void OnInfoChanged(POAEventArgs e)
        {
            if (null != InfoChangedEvent)
            {
                InfoChangedEvent(this, e);
            }
        }

        public virtual event CancelablePOAssistEventHandler InfoChangingEvent;

        /// <summary>
        /// A handler that throws is logged to the console and the exception is swallowed. The args
        /// keep any Cancel value set before the throw, so the caller goes on unless Cancel was
        /// already true.
        /// </summary>
        public virtual void OnInfoChanging(POAssistCancelEventArgs e)
        {
            try
            {
                if (null != InfoChangingEvent)
                {
                    InfoChangingEvent(this, e);
                }
            }
            catch (Exception exp)
            {
                System.Console.WriteLine("Exception in Changing Referral Item: " + exp.ToString());
            }

        }

        #endregion


        #region BusDataOfAttachmentBase Members

        /// <summary>
        /// Needs a held record. Only ReferredTo records map to the referred-to attachment type;
        /// every other record type maps to the referred-by type.
        /// </summary>
        public virtual DocumentAttachmentKey AttachmentKey
        {
            get 
            {
                DocumentAttachmentKey d = new DocumentAttachmentKey();
                d.ForiegnKey = m_referralRecord.ReferralId;
                if (m_referralRecord.Type == EReferralType.ReferredTo)
                {
                    d.Type = EAttachmentEntityType.TreatedPatientReferredToDocumentAttachment;
                }
                else
                {
                    d.Type = EAttachmentEntityType.TreatedPatientReferredByDocumentAttachment;
                }
                
                return d; 
            }
        }

        /// <summary>
        /// Returns false when no record is held or its ID is 0.
        /// </summary>
        public virtual bool IsValid
        {
            get 
            {
                if (m_referralRecord != null && m_referralRecord.ReferralId != 0)
                {
                    return true;
                }
                return false; 
            }
        }

        public virtual string Name_AttachmentNode
        {
            get { return Name_TitleBar; }
        }

        /// <summary>
        /// Example: Title "Dr", LastName "Lee", FirstName "Ana", MiddleName "B", Specialty "Ortho"
        /// give str1 "Dr Lee" and str2 "Ana B (Ortho)", so the result is "Dr Lee, Ana B (Ortho)".
        /// With empty first name, middle name and specialty, str2 is two spaces, which is not
        /// longer than 2, so only "Dr Lee" is returned. Reading Specialty builds the specialty
        /// record if it is not cached.
        /// </summary>
        public virtual string Name_TitleBar
        {
            get 
            {
                string str = "";
                if (null != this.Specialty && 0 < this.Specialty.Length)
                {
                     str = "(" + this.Specialty + ")";
                }

                string str1 = string.Format("{0} {1}", m_referralRecord.Title, m_referralRecord.LastName);
                string str2 = string.Format("{0} {1} {2}", m_referralRecord.FirstName, m_referralRecord.MiddleName, str);
                if (2 < str2.Length)
                {
                    str1 += ", " + str2;
                }
                
                return str1;
            }
        }

        /// <summary>
        /// Needs a held record. The first name is added only when it is non-empty, but MiddleName
        /// is read with no null check, so it must not be null. Example: "Lee", "Ana", "B" give
        /// "Lee, Ana B".
        /// </summary>
        public string Name_LFM
        {
            get 
            {
                string retStr = m_referralRecord.LastName;
                if (null != m_referralRecord.FirstName && 0 < m_referralRecord.FirstName.Length)
                {
                    retStr += ", " + m_referralRecord.FirstName;
                }
                if (0 < m_referralRecord.MiddleName.Length)
                {
                    retStr += " " + m_referralRecord.MiddleName;
                }
                return retStr; 
            }
        }

        /// <summary>
        /// Adds the title and a space in front when a title is present, for example "Dr Lee, Ana
        /// B".
        /// </summary>
        public string Name_TLFM
        {
            get 
            {
                if (null != this.Title && 0 < this.Title.Length)
                {
                    return this.Title + " " + this.Name_LFM;
                }
                return this.Name_LFM;
            }
        }

        /// <summary>
        /// Goes through the properties, so a missing record is created; Title and MiddleInitial
        /// must not be null. FirstName is always followed by a space. Example: "Dr", "Ana", "B",
        /// "Lee" give "Dr Ana B Lee", and an empty first name gives "Dr  Lee" with two spaces.
        /// </summary>
        public string Name_TFML
        {
            get 
            {
                string retStr = "";
                if (0 < this.Title.Length)
                {
                    retStr += this.Title + " ";
                }
                retStr += this.FirstName + " ";
                if (0 < this.MiddleInitial.Length)
                {
                    retStr += this.MiddleInitial + " ";
                }
                retStr += this.LastName;
                return retStr; 
            }
        }

        /// <summary>
        /// Both bounds null or both "&lt;ALL&gt;" load every record of the requested kind; any other pair goes to the
        /// name-range query, which gets the placeholder text unchanged when only one bound is
        /// "&lt;ALL&gt;".
        /// </summary>
        public static List<ReferredEntityBase> LoadReferralsByRangeAndType(string rangeStart, string rangeEnd, EAttachmentEntityType type)
        {
            List<ReferredEntityBase> referrals = new List<ReferredEntityBase>();
            if (ALL_PLACE_HOLDER == rangeStart || null == rangeStart)
            {
                if (rangeEnd == rangeStart)
                {
                    // This branch loads every record and keeps only those of the requested kind,
                    // referred-to or referred-by.
                    foreach (ReferralRecord rec in ReferralRecord.LoadAll())
                    {
                        if ((rec.Type == EReferralType.ReferredTo) != (type == EAttachmentEntityType.TreatedPatientReferredToDocumentAttachment))
                        {
                            continue;
                        }
                        if(type == EAttachmentEntityType.TreatedPatientReferredToDocumentAttachment)
                        {
                            referrals.Add(new ReferredToEntity(rec));
                        }
                        else
                        {
                            referrals.Add(new ReferredByEntity(rec));
                        }                        
                    }
                    return referrals;
                }
            }

            // The flag passed is true only for the referred-to attachment type.
            foreach (ReferralRecord rec in ReferralRecord.LoadByLFMNameRangeAndType(rangeStart, rangeEnd, (type == EAttachmentEntityType.TreatedPatientReferredToDocumentAttachment)))
            {
                if(type == EAttachmentEntityType.TreatedPatientReferredToDocumentAttachment)
                {
                    referrals.Add(new ReferredToEntity(rec));
                }
                else
                {
                    // Referred-by results become ReferredByEntity, so each one's ReferralType
                    // comes from its own record.
                    referrals.Add(new ReferredByEntity(rec));
                }
            }
            return referrals;
        }

        /// <summary>
        /// Loads each referral act for the patient and type, then the referral record that act
        /// names. Acts whose record does not load are skipped. An invalid patient yields an empty
        /// list.
        /// </summary>
        internal static List<ReferredEntityBase> AllPatientReferralsByType(Patient pat, EProviderReferralType referralType)
        {
            List<ReferredEntityBase> retList = new List<ReferredEntityBase>();
            if (pat.IsValid)
            {
                foreach (ReferralActsRec act in ReferralActsRec.LoadAllForPatientByType(pat.PatientId, referralType))
                {
                    ReferralRecord refRecord = new ReferralRecord();
                    if (refRecord.Load(act.ReferralId))
                    {
                        retList.Add(new ReferredEntityBase(refRecord));
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Among ReferredByPatient acts, keeps the one with the latest RefActDate. The comparison
        /// is strict, so ties keep the first act seen: dates d1 &lt; d2 = d3 pick the act with d2.
        /// Acts dated DateTime.MinValue never win; if none wins, or the patient is invalid, null is
        /// returned.
        /// </summary>
        internal static ReferredEntityBase PatientMostRecentReferredBy(Patient pat)
        {
            int bestId = -1;
            DateTime bestDate = DateTime.MinValue;
            ReferredEntityBase retRef = null;

            if (pat.IsValid)
            {
                foreach (ReferralActsRec act in ReferralActsRec.LoadAllForPatientByType(pat.PatientId, EProviderReferralType.ReferredByPatient))
                {
                    if (act.RefActDate > bestDate)
                    {
                        bestId = act.ReferralId;
                        bestDate = act.RefActDate;
                    }
                }
                if (bestId != -1)
                {
                    retRef = new ReferredEntityBase(bestId);
                }
            }
            return retRef;
        }

        #endregion

        #region IDBAware Members

        /// <summary>
        /// A null record or an empty LastName fails validation, so nothing is written and the
        /// validation result is returned. Otherwise a modified address is saved first so that its
        /// AddressId can be copied into the record, then the record is saved. A false Save turns
        /// the result into GenericOperationFailure and no event is raised.
        /// </summary>
        public DBOpResult DbAdd()
        {
            DBOpResult res = Validate(EValidationOperation.AddRecord);

            if (res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
            {
                if (m_address != null && m_address.IsModified)
                {
                    m_address.DbAdd();
                    m_referralRecord.AddressId = m_address.AddressId;
                }
                if (m_referralRecord.Save() == false)
                {
                    res.Result = EDBResult.GenericOperationFailure;
                }
                else
                {
                    POAEventArgs pe = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.NewItemsAdded);
                    pe.ModifiedObjects = new object[] { this };
                    OnInfoChanged(pe);
                }
            }

            return res;
        }

        /// <summary>
        /// Same flow as DbAdd, except that a modified address with ID 0 is added and any other is
        /// updated. The success event carries no NewItemsAdded detail.
        /// </summary>
        public DBOpResult DbUpdate()
        {
            DBOpResult res = Validate(EValidationOperation.UpdateRecord);

            if (res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
            {
                if (m_address != null && m_address.IsModified)
                {
                    if(m_address.AddressId == 0)
                    {
                        m_address.DbAdd();
                    }
                    else
                    {
                        m_address.DbUpdate();
                    }
                    m_referralRecord.AddressId = m_address.AddressId;
                }
                if (m_referralRecord.Update() == false)
                {
                    res.Result = EDBResult.GenericOperationFailure;
                }
                else
                {
                    POAEventArgs pe = new POAEventArgs(EInfoChangedReason.SpecificDataModified);
                    pe.ModifiedObjects = new object[] { this };
                    OnInfoChanged(pe);
                }
            }
            return res;
        }

        public DBOpResult DbDelete()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// The result starts as ValidationFailed and is returned as is when no record is held,
        /// except for ReloadRecord, which succeeds regardless. Add and Update compare LastName with
        /// "": an empty name gives ValidationFailedWithInfo, while a null name is not equal to ""
        /// and gives Success.
        /// </summary>
        public DBOpResult Validate(EValidationOperation eOperation)
        {
            DBOpResult res = new DBOpResult(EDBResult.ValidationFailed);

            if (m_referralRecord == null && eOperation != EValidationOperation.ReloadRecord)
            {
                return res;
            }

            switch (eOperation)
            {
                case EValidationOperation.AddRecord:
                case EValidationOperation.UpdateRecord:
                    if ("" == m_referralRecord.LastName)
                    {
                        res.Result = EDBResult.ValidationFailedWithInfo;
                        res.AdditionalInfoText = "";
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
                case EValidationOperation.ReloadRecord:
                    res.Result = EDBResult.Success;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Validation always passes here, so with no record held nothing happens and Success is
        /// returned. A successful load drops the address cache, so the next read rebuilds it from
        /// the reloaded AddressId.
        /// </summary>
        public DBOpResult Reload()
        {
            DBOpResult res = Validate(EValidationOperation.ReloadRecord);

            if (res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
            {
                if(m_referralRecord != null)
                {
                    if (m_referralRecord.Load(m_referralRecord.ReferralId) == false)
                    {
                        res.Result = EDBResult.GenericOperationFailure;
                    }
                    else
                    {
                        m_address = null;
                        POAEventArgs pe = new POAEventArgs(EInfoChangedReason.ObjectRefreshed);
                        pe.ModifiedObjects = new object[] { this };
                        OnInfoChanged(pe);
                    }
                }                
            }
            return res;
        }

        #endregion
    
    }

    /// <summary>
    /// ReferralType reads the record's own type for this class, so one class covers every
    /// referred-by kind loaded from the database.
    /// </summary>
    public class ReferredByEntity : ReferredEntityBase
    {
        public ReferredByEntity()
        {
        }

        public ReferredByEntity(int referralId)
            : base(referralId)
        {
        }

        public ReferredByEntity(ReferralRecord rec)
            : base(rec)
        {
        }
    }

    public class ReferredByPatientEntity : ReferredByEntity
    {
        public ReferredByPatientEntity()
        {
        }

        public ReferredByPatientEntity(int referralId)
            : base(referralId)
        {
        }

        public ReferredByPatientEntity(ReferralRecord rec)
            : base(rec)
        {
        }

        /// <summary>
        /// Stored in the record's AddressId field, the same value that AddressId and Address use.
        /// </summary>
        public int PatientId
        {
            get { return this.AddressId; }
            set { this.AddressId = value; }
        }
    }

    /// <summary>
    /// ReferralType reads ReferredByOther, so an empty record created on first access gets that
    /// type.
    /// </summary>
    public class ReferredByOtherEntity : ReferredByEntity
    {
        public ReferredByOtherEntity()
        {
        }

        public ReferredByOtherEntity(int referralId)
            : base(referralId)
        {
        }

        public ReferredByOtherEntity(ReferralRecord rec)
            : base(rec)
        {
        }

        /// <summary>
        /// Each new member here exposes an internal base member publicly and passes straight
        /// through to it.
        /// </summary>
        public new Address Address
        {
            get { return base.Address; }
            set { base.Address = value; }
        }

        public new ReferralSpecialtyRecord ReferralSpecialtyRecord
        {
            get { return base.ReferralSpecialtyRecord; }
            set { base.ReferralSpecialtyRecord = value; }
        }
        
        public new string Specialty
        {
            get { return base.Specialty; }
            set { base.Specialty = value; }
        }
        
        public new bool ReferredByNonPerson
        {
            get { return base.ReferredByNonPerson; }
            set { base.ReferredByNonPerson = value; }
        }
    }

    /// <summary>
    /// ReferralType reads ReferredTo, so an empty record created on first access gets that type.
    /// </summary>
    public class ReferredToEntity : ReferredEntityBase
    {
        public ReferredToEntity()
        {
        }

        public ReferredToEntity(int id)
            : base(id)
        {
        }

        public ReferredToEntity(ReferralRecord rec)
            : base(rec)
        {
        }

        /// <summary>
        /// Each new member here exposes an internal base member publicly and passes straight
        /// through to it.
        /// </summary>
        public new Address Address
        {
            get { return base.Address; }
            set { base.Address = value; }
        }

        public new ReferralSpecialtyRecord ReferralSpecialtyRecord
        {
            get { return base.ReferralSpecialtyRecord; }
            set { base.ReferralSpecialtyRecord = value; }
        }
        
        public new string Specialty
        {
            get { return base.Specialty; }
            set { base.Specialty = value; }
        }
    }
}
