/*
 * Wraps one clinical note record and exposes its fields to the progress item list. Add, update,
 * delete and reload each run Validate against the patient first, then act on the record, then
 * bring patient.Progress.Items into line: a successful add inserts this container, a delete
 * removes it, and an update or reload raises SpecificDataModified with ExistingItemModified and
 * this container as the modified object. A normal update refuses to overwrite a stored copy whose
 * modified date differs from the one held here. DbForcedUpdate skips that check for a single call
 * by setting m_forcedUpdate around DbUpdate.
 */
namespace	Rallato.POAssist.Progress.Items
{
	using System;

	using Rallato.PORep.Progress;
	using Persist = Rallato.Persist;
	using PORep = Rallato.PORep;

	/// <summary>
	/// This class will contain the data for a Patient Progress Report Clinical Note,
	/// </summary>
	public class		ClinicalNoteContainer : IProgressItemContainer, IPatientRelatedDBAware
	{
        #region constants
        /// <summary>
        /// This is the database defined length of the Note text field.
        /// </summary>
		public const int MAX_NOTE_LENGTH = 3999;
	#endregion
        #region private Vars
        /// <summary>
        /// Every property reads and writes through this record. Reload replaces it with a freshly
        /// loaded instance, so a reference taken from the ClinicalNoteRecord property before a
        /// reload still points at the old record.
        /// </summary>
        private ClinicalNoteRecord m_clinical;
        /// <summary>
        /// This option will make it possible to write data to a record without checking to see if the record is out of date
        /// </summary>
        private bool m_forcedUpdate;
#endregion
    
		/// <summary>
		/// The record is stored as given with no null check, so a null record makes every member
		/// that dereferences it throw NullReferenceException.
		/// </summary>
		public ClinicalNoteContainer( ClinicalNoteRecord record )
		{
			m_clinical = record;
		}

		internal ClinicalNoteRecord ClinicalNoteRecord
		{
			get{ return m_clinical; }
		}

        #region IProgressItemContainer Members

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.IsDirty"/>
        /// </summary>
        public bool IsDirty
        {
            get { return m_clinical.Dirty; }
            set { m_clinical.Dirty = value; }
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.Key"/>
        /// </summary>
        public int Key
        {
            get { return m_clinical.Key; }
            set
            {
                // The key can be written only while it is still 0. Setting 15 on a new record
                // succeeds; a later attempt to set 16 throws NotSupportedException.
                if (m_clinical.Key != 0)
                    throw new NotSupportedException("You can't change the key of an existing clinical note record");
                else
                    m_clinical.Key = value;
            }
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.PatientId"/>
        /// </summary>
        public int PatientId
        {
            get { return m_clinical.PatientId; }
            set
            {
                // The patient id can be set only while it is still 0.
                if (m_clinical.PatientId != 0)
                    throw new NotSupportedException("You can't change the patient id of an existing clincial note record");
                else
                    m_clinical.PatientId = value;
            }
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.ModifiedDate"/> 
        /// </summary>
        public DateTime ModifiedDate
        {
            get { return m_clinical.ModifiedDate; }
            set { m_clinical.ModifiedDate = value; }
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.SignatureId"/>
        /// </summary>
        public int SignatureId
        {
            get { return m_clinical.SignatureId; }
            set { m_clinical.SignatureId = value; }
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.NoteIsLocked"/>
        /// </summary>
        public bool NoteIsLocked
        {
            get
            {
                // A note is locked once it is signed (SignatureId not 0) or once its creation date
                // falls on or before the practice's last month-end closeout date. Only the date
                // parts are compared, so with a closeout on the 31st, a note created at 16:00 on
                // the 31st is locked and one created on the 1st is not.
                if (m_clinical.SignatureId != 0 || Date.Date <= RallatoSysCache.Practice.LastMonthEndCloseoutDate.Date)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.DbForcedUpdate"/>
        /// </summary>
        public DBOpResult DbForcedUpdate(Patient patient)
        {
            // The flag stays set only for the duration of this DbUpdate call. It makes DbUpdate
            // skip the comparison with the stored modified date and the deleted-record check, so
            // this update overwrites any change made elsewhere.
            m_forcedUpdate = true;
            DBOpResult eResult = DbUpdate(patient);
            m_forcedUpdate = false;
            return eResult;
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.DbAdd"/>
        /// </summary>
            public DBOpResult DbAdd(Patient patient)
            {
                // A failed validation result is returned unchanged. The record is saved and the
                // container joins the patient's progress items only after validation succeeds.
                DBOpResult eOpResult = Validate(EValidationOperation.AddRecord, patient);
                if(eOpResult.Result == EDBResult.Success)
                    {
                            if (m_clinical.Save())
                            {
                                eOpResult.Result = EDBResult.Success;
                                patient.Progress.Items.Add(this);
                            }
                            else
                                eOpResult.Result = EDBResult.GenericOperationFailure;
                    }
                return eOpResult;
            }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.DbUpdate"/>
        /// </summary>
        public DBOpResult DbUpdate(Patient patient)
        {
			// A record that is not dirty returns SuccessWithInfo with NotDirty at once, without
			// validating or touching the database.
			if (!m_clinical.Dirty)
				return new DBOpResult(EDBResult.SuccessWithInfo) { AdditionalInformation = EDBAdditionalInformation.NotDirty };
			
            DBOpResult eOpResult = Validate(EValidationOperation.UpdateRecord, patient);
            if (eOpResult.Result == EDBResult.Success)
            {
                // compare with previous database values
                // if different - return false

                if (!m_forcedUpdate)
                {
                    // don't let us override someone else update without notification
                    ClinicalNoteRecord origRecord = new ClinicalNoteRecord(m_clinical.Key);
                    // The stored copy is read back by key, and a key of 0 on that copy is taken to
                    // mean the row no longer exists.
                    if (origRecord.Key == 0)
                    {
                        eOpResult.Result = EDBResult.UpdateFailedBecauseRecordWasDeleted;
                        return eOpResult;
                    }

                    // Both timestamps are rebuilt without fractions of a second, so only
                    // whole-second differences count as a conflict. For example, 10:15:30.250 held
                    // here and 10:15:30.000 stored compare as equal.
                    DateTime current = new DateTime(ModifiedDate.Year, ModifiedDate.Month, ModifiedDate.Day, ModifiedDate.Hour, ModifiedDate.Minute, ModifiedDate.Second);
                    DateTime orig = new DateTime(origRecord.ModifiedDate.Year, origRecord.ModifiedDate.Month, origRecord.ModifiedDate.Day, origRecord.ModifiedDate.Hour, origRecord.ModifiedDate.Minute, origRecord.ModifiedDate.Second);

                    if (DateTime.Compare(current, orig) != 0)
                    {
                        eOpResult.Result = EDBResult.ValidationFailedWithInfo;
                        eOpResult.AdditionalInformation = EDBAdditionalInformation.RecordModifiedFromEditedCopy;
                        eOpResult.AdditionalInfoText = "Record changed on another workstation.";
                        return eOpResult;
                    }
                }

                // The new timestamp is set before Update so the saved row carries it, and the next
                // non-forced update compares against this value.
                m_clinical.ModifiedDate = DateTime.Now;
				if (m_clinical.Update())
				{
					eOpResult.Result = EDBResult.Success;
					// The items list is told which container changed, so listeners can refresh
					// just this note instead of the whole list.
					POAEventArgs args = new POAEventArgs( EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified );
					args.ModifiedObjects = new object[]{ this };
					patient.Progress.Items.OnInfoChanged( args );
				}
				else
					eOpResult.Result = EDBResult.GenericOperationFailure;
			}
            return eOpResult;            
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.DbDelete"/>
        /// </summary>
        public DBOpResult DbDelete(Patient patient)
        {
            DBOpResult eOpResult = Validate(EValidationOperation.DeleteRecord, patient);
            if (eOpResult.Result == EDBResult.Success)
            {
                if (m_clinical.Delete())
                {
                    eOpResult.Result = EDBResult.Success;
                    patient.Progress.Items.Remove(this);
                }
                else
                    eOpResult.Result = EDBResult.GenericOperationFailure;
            }
            return eOpResult;
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.Validate"/>
        /// </summary>
        public DBOpResult Validate(EValidationOperation eOperation, Patient patient)
        {
            DBOpResult eOpResult = new DBOpResult(EDBResult.Success);
            if (patient == null || !patient.IsValid)
            {
                eOpResult.Result = EDBResult.GenericOperationFailure;
                    return eOpResult;
            }
	
            switch (eOperation)
            {
                case EValidationOperation.DeleteRecord:
                    {
                        // The in-memory state is checked first, then the stored record is read
                        // again to catch a signature added since this copy was loaded. Either one
                        // blocks the delete with NotInValidStateForDeletion.
                        if(NoteIsLocked)
                        {
                            eOpResult.Result = EDBResult.NotInValidStateForDeletion;
                            return eOpResult; 
                        }

                        ClinicalNoteRecord record = new ClinicalNoteRecord(m_clinical.Key);
                        if (record.SignatureId != 0)
                        {
                            eOpResult.Result = EDBResult.NotInValidStateForDeletion;
                            return eOpResult;
                        }

                    }
                    break;
                case EValidationOperation.ReloadRecord:
                    break;
                case EValidationOperation.AddRecord:
                // Add and update share a length rule: 3999 characters pass, and 4000 fail with
                // ValidationFailed and an explanatory text.
                case EValidationOperation.UpdateRecord:
                    //Validate the Nursing Note length.
                    if (m_clinical.Text.Length > MAX_NOTE_LENGTH)
                    {
                        eOpResult.Result = EDBResult.ValidationFailed;
                        eOpResult.AdditionalInfoText = "Note Execeedes Allowable Lenght";
                    }
                    break;
                default:
                    break;
            }//switch

            return eOpResult;
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.Reload"/>
        /// </summary>
        public DBOpResult Reload(Patient patient)
        {
            DBOpResult eOpResult = Validate(EValidationOperation.ReloadRecord, patient);
            if (eOpResult.Result == EDBResult.Success)
            {
                try
                {
                    // The record is reloaded by the current key. On success it replaces m_clinical
                    // and a modified event fires. If the load returns false, the container is
                    // dropped from the patient's items and a failure is returned. An exception is
                    // caught, and its message is returned in AdditionalInfoText.
                    ClinicalNoteRecord newRecord = new ClinicalNoteRecord();
                    if (newRecord.Load(m_clinical.Key))
                    {
                        m_clinical = newRecord;
                        POAEventArgs args = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
                        args.ModifiedObjects = new object[] { this };
                        patient.Progress.Items.OnInfoChanged(args);
                    }
                    else
                    {
                        patient.Progress.Items.Remove(this);
                        eOpResult.Result = EDBResult.GenericOperationFailure;
                        Console.WriteLine("Unable to reload clinical note #"+m_clinical.Key.ToString());
                    }
                }
                catch (Exception e)
                {
                    eOpResult.Result = EDBResult.GenericOperationFailure;
                    eOpResult.AdditionalInfoText = e.Message;
                    System.Console.WriteLine("Error Refreshing object : " + e.Message);
                }

            }
            return eOpResult;            
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.UniqueIdentifier"/>
        /// </summary>
        public long UniqueIdentifier
        {
            get 
            {
                long longData = 0;

                // A type tag of 4 goes into the upper 32 bits and the key fills the lower bits,
                // keeping ids apart from other item kinds such as perio exams, which use a tag
                // shifted by 48. For example, key 25 gives 4 × 2^32 + 25 = 17179869209.
                longData = 4;
                longData <<= 32;
                longData += m_clinical.Key;

                return longData;
            }
        }

        #endregion

        /// <summary>
        /// Encapsulates the clinical note
        /// </summary>
        public string Note
        {
            get
            {
                return m_clinical.Text;
            }
            set
            {
                // The record is written only when the text actually differs, so setting the same
                // note again leaves the record untouched.
                if (m_clinical.Text != value)
                {
                    m_clinical.Text = value;
                }
            }
        }

        /// <summary>
        /// Encapsulates the provider id in the clinical note
        /// </summary>
        public string ProviderId
        {
            get
            {
                return m_clinical.ProviderId;
            }
            set
            {
                // Null values and values of three characters or fewer are silently ignored: "ABC"
                // leaves the old provider in place, while "ABCD" is stored.
                if (value != null && value.Length > 3)
                {
                    m_clinical.ProviderId = value;
                }
            }
        }

        /// <summary>
        /// Encapsulates the date in the chinical note
        /// </summary>
        public DateTime Date
        {
            get
            {
                // This maps to the record's creation date, which NoteIsLocked compares with the
                // closeout date. It is separate from ModifiedDate, which is used for the update
                // conflict check.
                return m_clinical.CreateDate;
            }
            set
            {
                m_clinical.CreateDate = value;
            }
        }
    }
}
