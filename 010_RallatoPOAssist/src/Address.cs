/*
 * Wraps one stored address record behind business-object properties, loading it lazily from an id
 * and writing it back through save and update calls that report a DBOpResult. Every property goes
 * through EnsureRecordLoaded, so the record can be dropped to null and rebuilt on the next access.
 * Whether an owning patient is attached decides what Clear and Refresh do: without one the record
 * is replaced at once, with one it is set to null and reloaded lazily by m_addressId. Validate
 * gates DbAdd, DbUpdate and Reload, and each successful write or reload raises InfoChangedEvent.
 */
using System;
using Rallato.PORep.FamilyFile;

namespace Rallato.POAssist
{
    /// <summary>
    /// Address Business Object Encapsulation
    /// </summary>
    public class Address : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging, IDBAware, IEquatable<Address>
    {
        /// <summary>
        /// Backing record that every property reads and writes; it may be null until
        /// EnsureRecordLoaded creates it, and Clear or Refresh set it back to null when a patient
        /// is attached.
        /// </summary>
        private AddressRecord m_addressRec;
        /// <summary>
        /// Id used to load the record lazily and the only value Equals compares; zero means no
        /// stored address, so a lazy load builds a blank record instead of reading one.
        /// </summary>
        private int m_addressId = 0;
        /// <summary>
        /// Owning patient, set only by the two-argument constructor; when present, Clear and
        /// Refresh drop the record for a later lazy load instead of replacing it.
        /// </summary>
        private Patient m_patient = null;

        public Address() {}

        /// <summary>
        /// Loads the record at once from the given id; the patient stays null, so Clear and Refresh
        /// will replace the record directly.
        /// </summary>
        public Address(int addressId)
        {
            m_addressId = addressId;
            m_addressRec = new AddressRecord(addressId);
        }

        public Address(Patient patient, int addressId)
        {
            m_patient = patient;
            m_addressId = addressId;
            m_addressRec = new AddressRecord(addressId);
        }

        /// <summary>
        /// Wraps an existing record and takes its id, so later lazy loads, Reload and Equals all
        /// use the same key.
        /// </summary>
        public Address(AddressRecord address)
        {
            m_addressId = address.AddressId;
            m_addressRec = address;
        }

        #region IPOAssis Interface Members

        #region Local Properties
        /// <summary>
        /// Forces a load first, so asking on a dropped record reloads it from m_addressId and
        /// reports the fresh record's dirty flag rather than any earlier edits.
        /// </summary>
        public bool IsModified
        {
            get
            {
                EnsureRecordLoaded();
                return m_addressRec.Dirty;
            }
        }

        /// <summary>
        /// After EnsureRecordLoaded the record is not null, so validity comes down to the record
        /// carrying a nonzero id; a blank record built for id zero counts as invalid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                EnsureRecordLoaded();
                return (m_addressRec != null && m_addressRec.AddressId != 0);
            }
        }
        #endregion

        /// <summary>
        /// Lazy loader called before every property access: an existing record is kept, otherwise a
        /// nonzero id reads from storage and zero yields a blank record.
        /// </summary>
        private void EnsureRecordLoaded()
        {
            if (null != m_addressRec)
                return;

            if (0 != m_addressId)
                m_addressRec = new AddressRecord(m_addressId);
            else
                m_addressRec = new AddressRecord();
        }

        #region Class Specific Properties

        internal int AddressId
        {
            get
            {
                EnsureRecordLoaded();
                return m_addressRec.AddressId;
            }
        }

        /// <summary>
        /// Each field property loads the record if needed and then passes straight through to it,
        /// so a set made after the record was dropped lands on a freshly loaded copy.
        /// </summary>
        public string Phone
        {
            get
            {
                EnsureRecordLoaded();
                return m_addressRec.Phone;
            }
            set
            {
                EnsureRecordLoaded();
                m_addressRec.Phone = value;
            }
        }

        public string Extension
        {
            get
            {
                EnsureRecordLoaded();
                return m_addressRec.Extension;
            }
            set
            {
                EnsureRecordLoaded();
                m_addressRec.Extension = value;
            }
        }

        public string Street
        {
            get
            {
                EnsureRecordLoaded();
                return m_addressRec.Street;
            }
            set
            {
                EnsureRecordLoaded();
                m_addressRec.Street = value;
            }
        }

        public string Street2
        {
            get
            {
                EnsureRecordLoaded();
                return m_addressRec.Street2;
            }
            set
            {
                EnsureRecordLoaded();
                m_addressRec.Street2 = value;
            }
        }

        public string City
        {
            get
            {
                EnsureRecordLoaded();
                return m_addressRec.City;
            }
            set
            {
                EnsureRecordLoaded();
                m_addressRec.City = value;
            }
        }

        public string State
        {
            get
            {
                EnsureRecordLoaded();
                return m_addressRec.State;
            }
            set
            {
                EnsureRecordLoaded();
                m_addressRec.State = value;
            }
        }

        public string Country
        {
            get
            {
                EnsureRecordLoaded();
                return m_addressRec.Country;
            }
            set
            {
                EnsureRecordLoaded();
                m_addressRec.Country = value;
            }
        }

        public string Zip
        {
            get
            {
                EnsureRecordLoaded();
                return m_addressRec.Zip;
            }
            set
            {
                EnsureRecordLoaded();
                m_addressRec.Zip = value;
            }
        }

        #endregion

        #region Local Methods
        /// <summary>
        /// m_addressId is not changed here; with a patient attached the next property access
        /// reloads the record by that id, undoing any unsaved edits.
        /// </summary>
        public void Clear(bool FireClearEvent)
        {
            if (m_patient == null)
                m_addressRec = new AddressRecord();
            else
                m_addressRec = null;

            // Listeners hear about the clear only when the caller asks for it.
            if (FireClearEvent)
            {
                POAEventArgs e = new POAEventArgs(EInfoChangedReason.ObjectCleared);
                OnInfoChanged(e);
            }
        }

        /// <summary>
        /// Unlike Clear, always raises ObjectRefreshed; without a patient the record is rebuilt
        /// right away from m_addressId, or left blank when that id is zero.
        /// </summary>
        public void Refresh()
        {
            if (m_patient == null)
            {
                if (m_addressId != 0)
                    m_addressRec = new AddressRecord(m_addressId);
                else
                    m_addressRec = new AddressRecord();
            }
            else
            {
                //tell the Family Record to not recache and it will refresh automatically for us later when requested
                m_addressRec = null;
            }

            POAEventArgs e = new POAEventArgs(EInfoChangedReason.ObjectRefreshed);
            OnInfoChanged(e);
        }
        #endregion

        #region Custom Events
        public event InfoChanged InfoChangedEvent;
        public void OnInfoChanged(POAEventArgs e)
        {
            if (InfoChangedEvent != null)
                InfoChangedEvent(this, e);
        }

        public event CancelablePOAssistEventHandler InfoChangingEvent;
        public void OnInfoChanging(POAssistCancelEventArgs e)
        {
            if (InfoChangingEvent != null)
                InfoChangingEvent(this, e);
        }
        #endregion
        #endregion

        #region IDBAware Interface Members
        /// <summary>
        /// Saves only when Validate passes; a dropped record fails validation, so Save is never
        /// reached on null. A failed Save becomes GenericOperationFailure, a good one raises
        /// NewItemsAdded with this address as the modified object.
        /// </summary>
        public DBOpResult DbAdd()
        {
            DBOpResult dbRes = Validate(EValidationOperation.AddRecord);
            if (dbRes.Result == EDBResult.Success || dbRes.Result == EDBResult.SuccessWithInfo)
            {
                if (!m_addressRec.Save())
                    dbRes.Result = EDBResult.GenericOperationFailure;
                else
                {
                    POAEventArgs pe = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.NewItemsAdded);
                    pe.ModifiedObjects = new object[] { this };
                    OnInfoChanged(pe);
                }
            }
            return dbRes;
        }

        /// <summary>
        /// Same flow as DbAdd but calls Update and raises SpecificDataModified without a specific
        /// flag.
        /// </summary>
        public DBOpResult DbUpdate()
        {
            DBOpResult dbRes = Validate(EValidationOperation.UpdateRecord);
            if (dbRes.Result == EDBResult.Success || dbRes.Result == EDBResult.SuccessWithInfo)
            {
                if (!m_addressRec.Update())
                    dbRes.Result = EDBResult.GenericOperationFailure;
                else
                {
                    POAEventArgs pe = new POAEventArgs(EInfoChangedReason.SpecificDataModified);
                    pe.ModifiedObjects = new object[] { this };
                    OnInfoChanged(pe);
                }
            }
            return dbRes;
        }

        public DBOpResult DbDelete()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public DBOpResult Validate(EValidationOperation eOperation)
        {
            // Starts as ValidationFailed, so Add or Update on a null record, and any operation not
            // listed below, return that result.
            DBOpResult dbRes = new DBOpResult(EDBResult.ValidationFailed);

            if (m_addressRec == null && EValidationOperation.ReloadRecord != eOperation)
                return dbRes;

            switch (eOperation)
            {
                case EValidationOperation.AddRecord:
                // The blank test uses == "", so a null field does not count as blank; for example
                // Street "" with City null passes as Success.
                case EValidationOperation.UpdateRecord:
                        //If none of the address info has been filled out leave because nothing in here should make sense
                        if (m_addressRec.Street == "" && m_addressRec.Street2 == "" && m_addressRec.City == "" && m_addressRec.State == "" &&
                            m_addressRec.Zip == "" && m_addressRec.Phone == "" && m_addressRec.Country == "" && m_addressRec.Extension == "" )
                        {
                            dbRes.Result = EDBResult.ValidationFailedWithInfo;
                            dbRes.AdditionalInfoText = "All data is blank";
                            break;
                        }
                    dbRes.Result = EDBResult.Success;
                    break;

                case EValidationOperation.DeleteRecord:
                    dbRes.AdditionalInfoText = "Deletion Not Implemented";
                    dbRes.Result = EDBResult.ValidationFailedWithInfo;
                    break;

                // Allowed even when the record is null; Reload then skips the load and returns
                // Success.
                case EValidationOperation.ReloadRecord:
                    //action doen't matter here.  We will reload from the database
                    dbRes.Result = EDBResult.Success;
                    break;
            }
            return dbRes;
        }

        /// <summary>
        /// Loads in place into the current record from m_addressId and raises ObjectRefreshed; when
        /// the record was dropped nothing is loaded and no event is raised.
        /// </summary>
        public DBOpResult Reload()
        {
            DBOpResult dbRes = Validate(EValidationOperation.ReloadRecord);
            if (dbRes.Result == EDBResult.Success || dbRes.Result == EDBResult.SuccessWithInfo)
            {
                if (m_addressRec != null)
                {
                    if (!m_addressRec.Load(m_addressId))
                        dbRes.Result = EDBResult.GenericOperationFailure;
                    else
                    {
                        POAEventArgs pe = new POAEventArgs(EInfoChangedReason.ObjectRefreshed);
                        pe.ModifiedObjects = new object[] { this };
                        OnInfoChanged(pe);
                    }
                }
            }
            return dbRes;
        }
        #endregion

        #region IEquatable<Address> Members

        /// <summary>
        /// Identity is the stored id alone, so two addresses both holding id zero compare equal
        /// whatever their fields hold.
        /// </summary>
        public bool Equals(Address other)
        {
            return this.m_addressId.Equals(other.m_addressId);
        }

        #endregion
    }
}
