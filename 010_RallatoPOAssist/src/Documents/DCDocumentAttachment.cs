/*
 * Wraps one stored attachment row that links a document to an entity such as a patient, and runs
 * its database operations through DocumentManager. The manager supplies the linked document and
 * entity, holds the attachment cache and raises change events. Add, update and delete call
 * Validate first, and update compares the stored modified time to detect changes made on another
 * workstation. Diverging, reassigning, signing and deleting suspend the manager's events around
 * their steps and report the outcome as a DBOpResult instead of throwing. Deleting a document's
 * last attachment also deletes the document.
 */
using System;
using Rallato.PORep;
using Rallato.PORep.Documents;
using Rallato.Common.Documents;
using Rallato.PORep.Signature;
using Rallato.Persist;

namespace Rallato.POAssist.Documents
{
	/// <summary>
	/// Nearly every member calls into the manager given to the constructor, so it must not be null.
	/// </summary>
	public class DCDocumentAttachment : IDBAware
	{
		#region Class Members
		/// <summary>
		/// Signature loaded on demand by the Signature property; it is reset to null when a new
		/// signature id is written so that the next read reloads it.
		/// </summary>
		private SignatureRecord _signatureRecord;
		/// <summary>
		/// The stored row: linked entity id and type, document id, signature id, modified date and
		/// AutoIncKey.
		/// </summary>
		protected DocAttachmentRecord _attachmentRecord;
		/// <summary>
		/// Manager that resolves the document and entity, holds the attachment cache and raises
		/// change events.
		/// </summary>
		protected DocumentManager _theMan;
		#endregion

		#region Constructors
		internal DCDocumentAttachment(DocumentManager theMan)
		{
			_theMan = theMan;
		}
		internal DCDocumentAttachment(DocumentManager theMan,int attachmentId)
		{
			_theMan = theMan;
            _attachmentRecord = new DocAttachmentRecord(attachmentId);
		}

		internal DCDocumentAttachment(DocumentManager theMan, DocAttachmentRecord baseRecord)
		{
			_theMan = theMan;
			_attachmentRecord = baseRecord;
		}

        /// <summary>
        /// Builds an unsaved attachment linking the entity named by key to doc. The document's
        /// modified date is copied because Validate for AddRecord rejects a MinValue modified date.
        /// The caller must still call DbAdd to store it.
        /// </summary>
        internal static DCDocumentAttachment CreateBlankAttachment(DocumentManager theMan, DocumentAttachmentKey key, DCDocument doc)
        {
            DocAttachmentRecord rec = new DocAttachmentRecord();
            rec.AttachToId = key.ForiegnKey;
            rec.AttachedToType = key.Type;
            rec.ModifiedDate = doc.ModifiedDate;
            rec.DocumentId = doc.DocumentId;
            DCDocumentAttachment attachment = new DCDocumentAttachment(theMan, rec);
            return attachment;
        }

		#endregion
		#region Class Methods

        /// <summary>
        /// Asks the linked document to diverge into a new document and points this attachment at
        /// the new one. If the attachment update fails, the document id is set back and the
        /// diverged document is deleted, and the failed update's result is returned. An exception
        /// becomes GenericOperationFailure carrying its message.
        /// </summary>
        public DBOpResult DivergeDocument()
        {
            DCDocument divergedDoc;
            // Document is fetched through the manager on every access, so the original is kept
            // here for the rollback below.
            DCDocument originalDoc = Document;
            DBOpResult result = new DBOpResult(EDBResult.Undefined);
            // Events stay suspended for the whole sequence. Exceptions are caught below, so
            // ResumeEvents is still reached after a step fails.
            _theMan.SuspendEvents();
            try
            {
                result = Document.Diverge(out divergedDoc);
                if (result.Result == EDBResult.Success || result.Result == EDBResult.SuccessWithInfo)
                {
                    _attachmentRecord.DocumentId = divergedDoc.DocumentId;
                    result = DbUpdate();
                    if (result.Result != EDBResult.Success && result.Result != EDBResult.SuccessWithInfo)
                    {
                        _attachmentRecord.DocumentId = originalDoc.DocumentId;
                        divergedDoc.DbDelete();
                    }
                }
            }
            catch (Exception excpt)
            {
                Console.WriteLine("Error Diverging document attachment :" + excpt.Message);
                result.Result = EDBResult.GenericOperationFailure;
                result.AdditionalInfoText = excpt.Message;
            }
            _theMan.ResumeEvents();
            return result;
        }

        /// <summary>
        /// Moves a document out of Unfiled onto entity. It acts only when this attachment's key
        /// type is Unfiled and both cat and entity are non-null and valid; otherwise it logs and
        /// returns Undefined. The document gets the new category and is saved, and then a new
        /// attachment for entity is added. Only a plain Success from that add leads to deleting
        /// this unfiled attachment, and a failed delete there is reported as SuccessWithInfo.
        /// </summary>
        public DBOpResult RassignUnfiledDocument(IDocumentAttachmentEntity entity, DCDocumentCategory cat)
        {
            DBOpResult res = new DBOpResult(EDBResult.Undefined);
            _theMan.SuspendEvents();
            try
            {
                if (DocumentAttachmentKey.Type == EAttachmentEntityType.Unfiled
                    && cat != null && cat.IsValid
                    && entity != null && entity.IsValid)
                {
                    Document.Category = cat;
                    res = Document.DbUpdate();
                    if (res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
                    {
                        DCDocumentAttachment tmp = CreateBlankAttachment(_theMan, entity.AttachmentKey, Document);
                        res = tmp.DbAdd();
                        if(res.Result == EDBResult.Success)
                            if (DbDelete().Result != EDBResult.Success)
                            {
                                res.Result = EDBResult.SuccessWithInfo;
                                res.AdditionalInfoText = "New attachment was created but unfiled attachment couldn't be deleted.";
                            }
                    }
                }
                else
                    Console.WriteLine("Error unfilled documents may not be reassigned.");
            }
            catch (Exception excpt)
            {
                Console.WriteLine("Error in reassignment of unfiled document: " + excpt.Message);
                res.Result = EDBResult.GenericOperationFailure;
                res.AdditionalInfoText = excpt.Message;
            }
            _theMan.ResumeEvents();
            return res;
        }
		#endregion
		#region Class Properties

		/// <summary>
		/// True only when the record names an entity id, an entity type other than Undefined and a
		/// document id. Add and update validation and DbDelete depend on it.
		/// </summary>
		public bool IsValid
		{
			get
			{
				if(_attachmentRecord.AttachToId == 0)
					return false;

                if (_attachmentRecord.AttachedToType == EAttachmentEntityType.Undefined)
					return false;

                if (_attachmentRecord.DocumentId == 0)
					return false;

				return true;
			}
		}

		/// <summary>
		/// Same value as Key, widened to long.
		/// </summary>
		public virtual long AttachmentKey { get { return Key; } }

		/// <summary>
		/// A signature id of zero means unsigned; signed attachments fail delete validation.
		/// </summary>
		public virtual bool IsSigned { get { return (_attachmentRecord.SignatureId != 0); } }

        /// <summary>
        /// Only attachments on Patient or ProviderStaff entities can be signed; the key type
        /// decides this, not the document.
        /// </summary>
        public virtual bool CanBeSigned
        {
            get
            {
                if (DocumentAttachmentKey.Type == EAttachmentEntityType.Patient 
                    || DocumentAttachmentKey.Type == EAttachmentEntityType.ProviderStaff)
                    return true;
                return false;
            }
        }

		/// <summary>
		/// Resolved through the manager on each read instead of being stored here, and DbDelete
		/// handles a null result.
		/// </summary>
		public virtual DCDocument Document
		{
			get
			{
				return _theMan.GetDocumentForAttachment(this);
			}
		}

        public IDocumentAttachmentEntity Entity { get { return _theMan.GetEntity(DocumentAttachmentKey); } }

        public virtual int Key { get { return _attachmentRecord.AutoIncKey; } }
        internal virtual long DocumentIdentify { get { return _attachmentRecord.DocumentId;} }

        /// <summary>
        /// Checks for the page file by document id alone, so it can return true while Document
        /// resolves to null; RebuildDocumentRecord relies on this.
        /// </summary>
        public bool ZedFileExists()
        {
            return DCDocumentLoader.ZedFileExists(_attachmentRecord.DocumentId);
        }

        public DocumentAttachmentKey DocumentAttachmentKey { get { return _attachmentRecord.DocumentAttachmentKey; } }

		public DateTime ModifiedDate { get { return _attachmentRecord.ModifiedDate; } }

		/// <summary>
		/// Loads the signature on the first read when the record has a signature id. The loaded
		/// record is cached only if its own SignatureId is nonzero; otherwise null is returned and
		/// the load is tried again on the next read.
		/// </summary>
		public SignatureRecord Signature
		{
			get
			{
                if (_signatureRecord == null && _attachmentRecord.SignatureId != 0)
                {
					SignatureRecord subRecord = new SignatureRecord(_attachmentRecord.SignatureId);
					if(subRecord.SignatureId != 0)
						_signatureRecord = subRecord;
				}
				return _signatureRecord;
			}
		}
		
		/// <summary>
		/// Records signature on an unsigned attachment and locks the document at the signing date.
		/// If signature is null or the attachment already has a signature id, nothing happens and
		/// Undefined is returned.
		/// </summary>
		public DBOpResult SignAttachment(SignatureRecord signature)
		{
            DBOpResult res = new DBOpResult(EDBResult.Undefined);

            _theMan.SuspendEvents();
            try
            {
                if (signature != null && _attachmentRecord.SignatureId == 0)
                {
                    res = Validate(EValidationOperation.UpdateRecord);
                    if (res.Result == EDBResult.Success)
                    {
                        // The document is locked only if it is not locked yet and passes its own
                        // update validation. When this step is skipped, res still holds the
                        // attachment's Success, so the signature id is written anyway.
                        if (Document.IsLocked == false &&
                            Document.Validate(EValidationOperation.UpdateRecord).Result == EDBResult.Success)
                        {
                            Document.LockedDate = signature.SignedDate;
                            // The flag is raised only for this one document update and is cleared
                            // right after it.
                            Document.AllowUpdateEvenIfLocked = true;
                            res = Document.DbUpdate();
                            Document.AllowUpdateEvenIfLocked = false;
                        }

                        if (res.Result == EDBResult.Success)
                        {
                            // Clears the cached signature so the Signature property reloads it
                            // from the new id.
                            _signatureRecord = null;
                            _attachmentRecord.SignatureId = signature.SignatureId;
                            res = DbUpdate();
                        }
                    }
                }
            }
            catch (Exception excpt)
            {
                Console.WriteLine("An error occured while updating the signature : " + excpt.Message);
                res.Result = EDBResult.GenericOperationFailure;
                res.AdditionalInfoText = excpt.Message;
            }
            _theMan.ResumeEvents();
            return res;
		}
		#endregion

		#region IDBAware Methods

		/// <summary>
		/// Saves a new row after AddRecord validation, then places this object in the manager's
		/// cache and raises a NewItemsAdded event naming it. If Save returns false, the result is
		/// GenericOperationFailure and both the cache and the event are skipped.
		/// </summary>
		public virtual DBOpResult DbAdd()
		{
			DBOpResult res = Validate(EValidationOperation.AddRecord);

			if(res.Result == EDBResult.Success)
			{
				if(_attachmentRecord.Save() == false)
					res.Result = EDBResult.GenericOperationFailure;
				else
				{
                    _theMan.AddAttachmentToCache(this);

                    POAEventArgs args = new POAEventArgs(EInfoChangedReason.SpecificDataModified,EPOAEventSpecifics.NewItemsAdded);
                    args.ModifiedObjects = new object[] {this};
                    _theMan.OnInfoChanged(args);
				}
			}
			return res;
		}

		/// <summary>
		/// Checks for changes made elsewhere, stamps the current time as the modified date and
		/// writes the row. The ExistingItemModified event is raised whenever validation passed,
		/// whether or not Update reported success.
		/// </summary>
		public virtual DBOpResult DbUpdate()
		{
			DBOpResult res = Validate(EValidationOperation.UpdateRecord);

			if(res.Result == EDBResult.Success)
			{
				// This stamp is what the next UpdateRecord validation compares with the stored
				// row, at whole-second precision.
				_attachmentRecord.ModifiedDate = DateTime.Now;
				if(_attachmentRecord.Update() == false)
					res.Result = EDBResult.GenericOperationFailure;
				
                POAEventArgs args = new POAEventArgs(EInfoChangedReason.SpecificDataModified,EPOAEventSpecifics.ExistingItemModified);
                args.ModifiedObjects = new object[] {this};
                _theMan.OnInfoChanged(args);
			}
			return res;
		}
		
		/// <summary>
		/// Deletes this attachment and also deletes the document when this was its last attachment.
		/// An invalid attachment returns NotInValidStateForDeletion with nothing changed, and
		/// failed validation returns the validation result.
		/// </summary>
		public virtual DBOpResult DbDelete()
		{
			DBOpResult res = new DBOpResult(EDBResult.NotInValidStateForDeletion);
			if(IsValid)
			{
				res = Validate(EValidationOperation.DeleteRecord);
				// Fetched before the row is deleted, while the attachment still resolves to its
				// document.
				DCDocument doc = this.Document;
				if(res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
				{
                    _theMan.SuspendEvents();
					try
					{
						if(_attachmentRecord.Delete())
						{
							_theMan.RemoveAttachmentFromCache(this);
							// With a null document the result is forced to Success. Attachments is
							// read after the cache removal, so a length of zero means this was the
							// last one; if other attachments remain, res keeps the validation
							// result.
							if(doc == null)
								res.Result = EDBResult.Success;
							else if(doc.Attachments.Length == 0)
							{
								DBOpResult tmpRes = doc.DbDelete();
								if(tmpRes.Result != EDBResult.Success)
								{
									// If the orphaned document can't be deleted, this attachment
									// is added back, and on success the caller gets
									// NotInValidStateForAddition with an explanation. If adding it
									// back also fails, a new Unfiled attachment is created for the
									// document and the result is SuccessWithInfo marked
									// PartialDataUpdate.
									tmpRes = DbAdd();
									if(tmpRes.Result == EDBResult.SuccessWithInfo || tmpRes.Result == EDBResult.Success)
									{
										res.Result = EDBResult.NotInValidStateForAddition;
										res.AdditionalInfoText = "This was the last attachment tied to the document but the document delete failed. So the attachment was readded";
									}
									else
									{
										res.Result = EDBResult.SuccessWithInfo;
										res.AdditionalInformation = EDBAdditionalInformation.PartialDataUpdate;
										res.AdditionalInfoText = "The document couldn't be deleted even though there are nolonger any surviving attachments.  It was automatically moved to unfiled.";
										tmpRes = DCDocumentAttachment.CreateBlankAttachment(_theMan,UnfiledDocumentEntity.UnfiledAttachmentKey,doc).DbAdd();
									}
								}
							}
						}
					}
					catch(Exception excpt)
					{
						res.Result = EDBResult.GenericOperationFailure;
						res.AdditionalInfoText = excpt.Message;
						Console.WriteLine("Error deleteing document attachment : " + excpt.Message);
					}

                    _theMan.ResumeEvents();
				}
			}
			return res;
		}

		/// <summary>
		/// Starts from ValidationFailed, and only the checks passed for the given operation change
		/// it; an operation not handled below also yields ValidationFailed.
		/// </summary>
		public virtual DBOpResult Validate(EValidationOperation eOperation)
		{
			DBOpResult res = new DBOpResult(EDBResult.ValidationFailed);
			switch( eOperation )
			{
				case EValidationOperation.AddRecord:
					// A new row needs a valid link, no key yet, a set modified date and no
					// signature, and the entity must not already be attached to the document.
					if(IsValid && _attachmentRecord.AutoIncKey == 0
						&& _attachmentRecord.ModifiedDate != DateTime.MinValue
						&& _attachmentRecord.SignatureId == 0)
					{
						if(Document.EntityIsAttachedToDocument(DocumentAttachmentKey))
						{
							res.Result = EDBResult.NotInValidStateForAddition;
							res.AdditionalInfoText = "An attachment for this entity on this document already exists.";
						}
						else
							res.Result = EDBResult.Success;
					}
					break;
				case EValidationOperation.DeleteRecord:
					// A signed attachment keeps the ValidationFailed result with explanatory text.
					// A locked page file blocks deletion only when that file actually exists.
					if(IsSigned)
						res.AdditionalInfoText = "Signed attachment may not be deleted";
                    else if(Document != null
                        &&Document.PageFileIsLocked(true)
                        && Document.ZedFileExists())
                    {
                        res.AdditionalInfoText = "A document cannot be deleted while the page file is locked.";
                        res.Result = EDBResult.NotInValidStateForDeletion;
                    }
                    else
						res.Result = EDBResult.Success;
					break;
				case EValidationOperation.UpdateRecord:
                    // Reloads the stored row by Key; if no row is found, it was deleted on another
                    // workstation.
                    if (IsValid)
                    {
                        DocAttachmentRecord tmp = new DocAttachmentRecord();
                        bool retVal = tmp.Load(Key);
                        if (retVal == false)
                        {
                            res.Result = EDBResult.UpdateFailedBecauseRecordWasDeleted;
                            res.AdditionalInfoText = "Unable to reload the record this indicates that the document has been deleted on another workstation.";
                            return res;
                        }
                        // Both dates are cut to whole seconds before comparing. For example,
                        // 10:15:30.700 here and 10:15:30.000 in the store count as equal, while a
                        // difference of one second is reported as RecordModifiedFromEditedCopy.
                        DateTime ourDate = new DateTime(ModifiedDate.Year, ModifiedDate.Month, ModifiedDate.Day,
                                                    ModifiedDate.Hour, ModifiedDate.Minute, ModifiedDate.Second);
                        DateTime dbDate = new DateTime(tmp.ModifiedDate.Year, tmp.ModifiedDate.Month, tmp.ModifiedDate.Day,
                                                        tmp.ModifiedDate.Hour, tmp.ModifiedDate.Minute, tmp.ModifiedDate.Second);
                        if ((DateTime.Compare(ourDate, dbDate) != 0))
                        {
                            res.Result = EDBResult.ValidationFailedWithInfo;
                            res.AdditionalInformation = EDBAdditionalInformation.RecordModifiedFromEditedCopy;
                            res.AdditionalInfoText = "Record changed on another workstation.";
                            return res;
                        }
                        res.Result = EDBResult.Success;
                    }
					break;
			}
			return res;
		}

		public virtual DBOpResult Reload()
		{
			throw new Exception("The method or operation is not implemented.");
		}
		#endregion

        /// <summary>
        /// Recreates a missing document record from its page file when Document is null but the
        /// file exists, then relinks attachments to the new record. It returns true once this
        /// attachment is relinked; the update results of the other attachments are not checked. Any
        /// exception, including a page file with no pages, gives false.
        /// </summary>
        public bool RebuildDocumentRecord()
        {
            bool retVal = false;
            if (Document == null && ZedFileExists())
            {
                try
                {
                    DCXML xml = DCDocumentLoader.LoadPageDocuments(_attachmentRecord.DocumentId, EDocumentFormat.Unknown);
                    // All attachment rows that still point at the old document id; they decide the
                    // lock date and are relinked below.
                    EntityCollection docAttachments = DocAttachmentRecord.LoadForDocument(_attachmentRecord.DocumentId);
                    DCDocumentRecord rec = new DCDocumentRecord();
                    // Format and creation date come from the first page and the modified date from
                    // the page file's last write time. Category and annotation are left as 0.
                    rec.DocumentFormat = xml.Pages[0].Type;
                    rec.ModifiedDate = System.IO.File.GetLastWriteTime(DCDocumentLoader.GetDCFileName(_attachmentRecord.DocumentId));
                    rec.CreateDate = xml.Pages[0].PageCreateDate;
                    rec.Description = string.Format("Recovered Document[ {0} ]", System.DateTime.Today.ToShortDateString());
                    rec.CategoryId = 0;
                    rec.AnnotationId = 0;
                    rec.Pages = xml.Pages.Count;

                    // The lock date is the earliest modified date among signed attachments, so
                    // with two signed rows the older of their two dates wins. With no signed rows,
                    // a fixed date is used.
                    DateTime lockedDate = DateTime.MaxValue;
                    foreach (DocAttachmentRecord dr in docAttachments)
                    {
                        if (dr.SignatureId != 0 && dr.ModifiedDate < lockedDate)
                            lockedDate = dr.ModifiedDate;
                    }
                    if (lockedDate == DateTime.MaxValue)
                        rec.LockedDate = new DateTime(1701 ,3,21);
                    else
                        rec.LockedDate = lockedDate;

                    DCDocument tmpDoc = new DCDocument(_theMan, rec);
                    tmpDoc.OverridePages(xml);

                    if (tmpDoc.DbAdd().Result == EDBResult.Success)
                    {
                        _attachmentRecord.DocumentId = tmpDoc.DocumentId;
                        if (DbUpdate().Result == EDBResult.Success)
                        {
                            retVal = true;
                            // Other attachments of the old document are relinked through the
                            // manager, skipping this one because it was updated above. Any
                            // attachment the manager can't return is left as it is.
                            foreach (DocAttachmentRecord dr in docAttachments)
                            {
                                DCDocumentAttachment dda = _theMan.GetAttachmentByKey(dr.AutoIncKey);
                                if (dda != null && dda._attachmentRecord.AutoIncKey != _attachmentRecord.AutoIncKey)
                                {
                                    dda._attachmentRecord.DocumentId = tmpDoc.DocumentId;
                                    dda.DbUpdate();
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    retVal = false;
                }

            }
            return retVal;
        }
    }
}
