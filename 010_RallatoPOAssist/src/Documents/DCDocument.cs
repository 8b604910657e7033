/*
 * Manages one stored document: a DCDocumentRecord holds its fields in the database, and a DCXML
 * page list is loaded from a separate page file only when first needed. The DocumentManager
 * supplies the category cache, attachment lookups, the document cache, event suspension and change
 * notifications. Writes go through DbAdd, DbUpdate and DbDelete, each of which runs Validate
 * first; DbUpdate also checks whether another workstation changed the record since it was loaded.
 * Page-file writes depend on the nested DocumentLocker, which keeps the file open for writing, so
 * LockPageFile must come before SavePageFile and UnlockPageFile after. Merge, Diverge and Unfile
 * suspend the manager's events while they run and resume them afterwards.
 */
namespace Rallato.POAssist.Documents
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using System.Runtime.Serialization.Formatters.Binary;

	using Rallato.Common.Documents;
	
	using Rallato.PORep.Documents;
	
	using Rallato.XMLEngine;

  /// <summary>
  /// A null m_pagesInfo means the pages have not been read yet, and the Pages property reads them
  /// on first use. The record holds the stored page count, so NumberOfPages can answer without
  /// reading the page file.
  /// </summary>
  public class DCDocument : IDBAware, IEditableDocument, IDocument, IDisposable
  {
    #region Constants

    /// <summary>
    /// MergeDocuments cuts the combined note to this many characters. The Note setter does not
    /// apply this limit.
    /// </summary>
    public const int MAX_DOCUMENT_NOTE_LENGTH = 1000;
    /// <summary>
    /// Enforced only by IsValidDescription, which Validate calls for adds and updates. The
    /// Description setter does not check length, so a description that is too long is rejected only
    /// when the document is saved.
    /// </summary>
    public const int MAX_DOCUMENT_DESC_LENGTH = 40;
    /// <summary>
    /// At 30 characters it fits within MAX_DOCUMENT_DESC_LENGTH, so a blank document created with
    /// it passes IsValidDescription.
    /// </summary>
    public const string TEMPORARY_DOCUMENT_DESCRIPTION = "Temporary-Document-Description";

    #endregion Constants
    #region Variables
  
    /// <summary>
    /// The Annotation setter keeps this field and the record's AnnotationId in step.
    /// </summary>
    private IGenericAnnotationRecord m_annotationRecord;
    /// <summary>
    /// Cached category. The Category getter fills it from the manager's cache, and Reload clears it
    /// so the category is looked up again.
    /// </summary>
    private DCDocumentCategory m_docCategory;
    private DCDocumentRecord m_documentRecord;
    private DocumentManager m_theMan;
    /// <summary>
    /// When true, Validate accepts an update even though the document is locked.
    /// </summary>
    private bool m_allowUpdateEventIfLocked;

    /// <summary>
    /// Set by Pages, OverridePages or Diverge. ClearCachedPageData and Reload set it back to null
    /// so the next access reads the page file again.
    /// </summary>
    private DCXML m_pagesInfo;

    #endregion Variables

    #region Construction
    
    /// <summary>
    /// Leaves the record unset, so IsValid reports false until a record is supplied by other means.
    /// </summary>
    internal DCDocument (DocumentManager theMan)
    {
      this.m_theMan = theMan;
    }

    
    /// <summary>
    /// Reads the record from the database by id. Page data is not read until Pages is first used.
    /// </summary>
    public DCDocument(DocumentManager theMan, int documentId)
    {
      this.m_documentRecord = new DCDocumentRecord();
      this.m_documentRecord.Load(documentId);
      this.m_theMan = theMan;
    }
    
    
    /// <summary>
    /// Wraps a record that already exists in memory; CreateBlankDocument uses this to build
    /// documents that are not yet saved.
    /// </summary>
    internal DCDocument(DocumentManager theMan, DCDocumentRecord dc)
    {
      this.m_documentRecord = dc;
      this.m_theMan = theMan;
    }

    
    /// <summary>
    /// Releases any page-file lock this instance holds. For the book and imported formats, the
    /// PageData of each loaded page is treated as a file path and that file is deleted. Nothing is
    /// deleted if the pages were never loaded.
    /// </summary>
    public void Dispose()
    {
      if (m_locker != null)
        m_locker.Dispose();

      if (m_pagesInfo != null && m_pagesInfo.Pages.Count > 0)
      {
        if (DocumentFormat == EDocumentFormat.BOOK_OF_PAGES ||
          DocumentFormat == EDocumentFormat.IMPORTED_HTML ||
          DocumentFormat == EDocumentFormat.IMPORTED_PDF ||
          DocumentFormat == EDocumentFormat.IMPORTED_WORD ||
          DocumentFormat == EDocumentFormat.IMPORTED_POWER_POINT)
        {
          foreach (DCPage page in m_pagesInfo.Pages)
          {
            // Each deletion is tried on its own and its errors are swallowed, so one failed file
            // does not stop the remaining pages from being removed.
            try
            {
              File.Delete(page.PageData as string);
            }
            catch
            {}
          }
        }
      }
		}
           
    #endregion Construction
    #region Properties
    
    public virtual int DocumentId
    {
      get {return m_documentRecord.DocId;}
    }
    
    public virtual long DocumentKey
    {
      get {return this.DocumentId;}
    }
    
    /// <summary>
    /// An id of zero means the record was never stored; Pages treats such a document as new and
    /// gives it an empty page list.
    /// </summary>
    public virtual bool IsValid
    {
      get {return  m_documentRecord != null && DocumentId != 0;}
    }
    
    public virtual bool IsDirty
    {
      // Pages that have not been loaded count as unmodified, so only a record change can make an
      // unloaded document dirty.
      get {return m_documentRecord.Dirty || DocumentPageModified;}
    }
    
    public virtual DCDocumentCategory Category
    {
      // Loaded from the manager's cache on first use, using the record's CategoryId.
      get 
      {
        if (this.m_docCategory == null)
        {
          this.m_docCategory = this.m_theMan.GetCachedCategory(this.m_documentRecord.CategoryId);
        }
        return this.m_docCategory;
      }
      // Rejects null. The comparison uses the getter, which may load the current category first.
      // On a change, the record's CategoryId takes value.Key.
      set 
      {
        
        if (value == null)
        {
          throw new System.InvalidOperationException("A null category may not be assigned to a document");
        }
        if (Category != value)
        {
          this.m_documentRecord.CategoryId = value.Key;
          this.m_docCategory = value;
        }
      }
    }

    internal virtual int CategoryId
    {
      // Goes through the Category property, which loads the category when it is not cached yet.
      get { return Category.Key; }
    }

    public virtual string Description
    {
      get { return this.m_documentRecord.Description;}
      set
      {
        // Rejects null and whitespace-only text and stores the trimmed value; for example, "
        // Lease  " is stored as "Lease". Length is not checked here.
        if (value == null || value.Trim().Length == 0)
	      {
          throw new System.InvalidOperationException("A document descrition cannot be empty.");
	      }
        this.m_documentRecord.Description = value.Trim();
      }
    }
    
    /// <summary>
    /// LockPageFile refuses any document for which this is false. Invalid, locked, imported and
    /// fixed legal-form documents therefore can never take the page-file lock or have pages saved
    /// through SavePageFile.
    /// </summary>
    public virtual bool DocumentDataCanBeEdited
    {
      get { return (IsValid && !IsLocked && 
        DocumentFormat != EDocumentFormat.IMPORTED_HTML &&
        DocumentFormat != EDocumentFormat.IMPORTED_PDF &&
        DocumentFormat != EDocumentFormat.IMPORTED_WORD &&
        DocumentFormat != EDocumentFormat.IMPORTED_POWER_POINT &&
        DocumentFormat != EDocumentFormat.PRENUPIAL_AGREEMENT &&
        DocumentFormat != EDocumentFormat.POWER_OF_ATTORNEY &&
        DocumentFormat != EDocumentFormat.LAST_WILL_AND_TESTAMENT &&
        DocumentFormat != EDocumentFormat.DIRECTIVE_TO_PHYSICIANS);
      }
    }
    
    /// <summary>
    /// No length rule applies here; only MergeDocuments truncates the note.
    /// </summary>
    public virtual string Note
    {
      get { return m_documentRecord.Note;}
      set { m_documentRecord.Note = value;}
    }
    
    /// <summary>
    /// Maps to the record's CreateDate.
    /// </summary>
    public virtual DateTime ReferenceDate
    {
      get { return m_documentRecord.CreateDate;}
      set 
      {
        if (IsLocked)
        {
          throw new System.InvalidOperationException("The create date may not be modified on a locked document");
        }
        // Only the two values exactly 200 years before or after today's date at midnight are
        // rejected; any other date is stored.
        if (value == DateTime.Today.AddYears(-200) || value == DateTime.Today.AddYears(200))
        {
          throw new System.InvalidOperationException("Attempt to set the create date out of range.");
        }
        m_documentRecord.CreateDate = value;
      }
    }
    
    public virtual DateTime ModifiedDate
    {
      get { return m_documentRecord.ModifiedDate;}
    }
    
    public virtual DateTime LockedDate
    {
      get { return m_documentRecord.LockedDate;}
      // The set takes effect only while the stored lock date's year is 1800 or earlier. For
      // example, an unset DateTime.MinValue (year 1) accepts a new date, but once a later date is
      // stored, further sets are ignored without error.
      set 
      {
        if (this.LockedDate.Year <= 1800)
        {
          m_documentRecord.LockedDate = value;
        }
      }
    }
    
    public IGenericAnnotationRecord Annotation
    {
      get
      {
        // Throws when the record points at an annotation that is not cached here. The setter
        // stores the record and copies its Key into AnnotationId, or 0 for null.
        if (m_annotationRecord == null && m_documentRecord.AnnotationId != 0)
        {
					throw new System.NotImplementedException("Annotations for the document center haven't been implemented yet!");
        }
        return m_annotationRecord;
      }
      set
      {
        if (m_annotationRecord != value)
        {
          m_annotationRecord = value;
          if (value == null)
          {
            m_documentRecord.AnnotationId = 0;
          }
          else
          {
            m_documentRecord.AnnotationId = value.Key;
          }
        }
      }
    }
    
    public virtual int NumberOfPages
    {
      get 
      { 
        // A loaded page list takes precedence over the count stored in the record.
        if (m_pagesInfo != null)
        {
          return m_pagesInfo.Pages.Count;
        }

        return m_documentRecord.Pages;
      }
    }

    public void ClearCachedPageData()
    {
      // The argument false checks only this instance's own lock. While that lock is held, the
      // cached pages are kept.
      if (!this.PageFileIsLocked(false))
      {
        if (m_pagesInfo != null)
        {
          m_pagesInfo.Pages.Clear();
        }
        m_pagesInfo = null;
      }
    }
    
    public virtual EDocumentFormat DocumentFormat
    {
      // Casts the stored format value directly to the enum.
      get {return (EDocumentFormat)m_documentRecord.DocumentFormat;}
    }
    
    internal virtual List<DCPage> Pages
    {
      get 
      {
        // A new document (id 0) gets an empty list; otherwise the loader reads the page file for
        // this id and format. The live list is returned, and adding to it does not set Modified,
        // so callers that change it must mark it or save the page file themselves, as
        // MergeDocuments does.
        if ( m_pagesInfo == null)
        {
          if (this.DocumentId == 0)
          {
            m_pagesInfo = new DCXML();
          }
          else
          {
            m_pagesInfo = DCDocumentLoader.LoadPageDocuments(this.DocumentId,
              this.DocumentFormat);
          }
        }
        return m_pagesInfo.Pages;
      }
    }

    /// <summary>
    /// Replaces the page container without marking it modified. Passing null makes the next Pages
    /// access read the file again.
    /// </summary>
    internal void OverridePages(DCXML newPages)
    {
      m_pagesInfo = newPages;
    }

    /// <summary>
    /// The page is only created, not added to the document; its date is today at midnight.
    /// </summary>
    public IDocumentPage CreateBlankPage()
    {
      DCPage newPage = new DCPage();
      newPage.Type = this.DocumentFormat;
      newPage.PageCreateDate = DateTime.Today;
      return newPage;
    }
    
    private bool DocumentPageModified
    {
      get 
      {
        // Pages that have not been loaded cannot have been changed.
        if (m_pagesInfo == null)
        { return false; }
        return m_pagesInfo.Modified;
      }
    }
    
    #endregion Properties 

    #region Functions

    internal void SetDocumentFormat(EDocumentFormat format)
    {
      m_documentRecord.DocumentFormat = format;
    }
    
    public DBOpResult MergeDocuments(List<DCDocument> documents)
    {
      // Validation runs before events are suspended. ResumeEvents runs after the catch block, so a
      // thrown exception still leaves events resumed.
      DBOpResult result = ValidateMergeDocument(documents);
      m_theMan.SuspendEvents();
      try
      {
        if (result.Result == EDBResult.Success)
        {
          foreach (DCDocument dcSource in documents)
          {
            // Validation admits only BOOK_OF_PAGES and TEXT_DOCUMENT, and every source must match
            // the destination's format, so these two cases cover every document that reaches here.
            switch (this.DocumentFormat)
            {
              case EDocumentFormat.BOOK_OF_PAGES:
                {
                  foreach (DCPage page in dcSource.Pages)
                  {
                    this.Pages.Add(page);
                  }
                  break;
                }
              case EDocumentFormat.TEXT_DOCUMENT:
                {
                  // Appends the source's first page text to the destination's first page; a null
                  // PageData is treated as empty, so "abc" plus null gives "abc".
                  Pages[0].PageData = (Pages[0].PageData as string) +
                    (dcSource.Pages[0].PageData as string);
                  break;
                }
            }

            if (dcSource.Note != null && dcSource.Note.Length > 0)
            {
              // Notes are joined with "\n\r". If the destination note is null, the result starts
              // with that separator.
              this.Note = this.Note + "\n\r" + dcSource.Note;
            }
          }

          // A combined note of 1,200 characters, for example, keeps its first 1,000.
          if (this.Note != null && this.Note.Length > MAX_DOCUMENT_NOTE_LENGTH)
          {
            this.Note = this.Note.Substring(0, DCDocument.MAX_DOCUMENT_NOTE_LENGTH);
          }

          // The record is saved through DbUpdate. SavePageFile writes only when a locker exists,
          // which LockPageFile creates, so the lock is taken just for this save and released
          // straight after.
          result = this.DbUpdate();
          this.LockPageFile();
          this.SavePageFile();
          this.UnlockPageFile();

          // Sources and their attachments are removed only after the destination record is stored.
          if (result.Result == EDBResult.SuccessWithInfo || result.Result == EDBResult.Success)
          {
            foreach (DCDocument dcSource in documents)
            {
              DBOpResult tmpResult = new DBOpResult();

              foreach (DCDocumentAttachment attachment in dcSource.Attachments)
              {
                // The source's DbDelete runs after each attachment removal. Validate refuses to
                // delete while any attachment remains, so the delete can succeed only once the
                // last attachment is gone.
                tmpResult = attachment.DbDelete();

                // On the first failed attachment delete, the result is lowered to SuccessWithInfo
                // with PartialDataUpdate. The loop then stops for that source and moves on to the
                // next one.
                if (tmpResult.Result != EDBResult.Success && tmpResult.Result != EDBResult.SuccessWithInfo)
                {
                  result.Result = EDBResult.SuccessWithInfo;
                  result.AdditionalInformation = EDBAdditionalInformation.PartialDataUpdate;
                  result.AdditionalInfoText = "The destination document was merged but not " +
                    "all the source document and or attachments could be deleted";
                  break;
                }
                dcSource.DbDelete();
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        // Any exception becomes GenericOperationFailure carrying the exception's message.
        Console.WriteLine("Error merging documents : " + e.Message);
        result.Result = EDBResult.GenericOperationFailure;
        result.AdditionalInfoText = e.Message;
      }

      m_theMan.ResumeEvents();
      return result;
    }

    public DBOpResult ValidateMergeDocument(List<DCDocument> documents)
    {
      DBOpResult result = new DBOpResult(EDBResult.Success);
      // make sure that this document (the destination document) is in a
      // valid state to perform the merge, if it is then how do we check
      // the source and destination formats

      try
      {
        EDocumentFormat theFormat = this.DocumentFormat;

        // The destination must be valid, unlocked, and either a book of pages or a text document.
        if (!IsValid || IsLocked || (theFormat != EDocumentFormat.BOOK_OF_PAGES &&
          theFormat != EDocumentFormat.TEXT_DOCUMENT))
        {
          result.Result = EDBResult.ValidationFailed;
          result.AdditionalInfoText = "Destination document is not in a valid " +
            "state for a document merger.";
        }
        else if (documents == null || documents.Count == 0)
        {
          result.Result = EDBResult.ValidationFailed;
          result.AdditionalInfoText = "There are not documents to merge to the " +
            "destination document.";
        }
        else
        {
          foreach (DCDocument doc in documents)
          {
            // A source fails if it is invalid, locked, of another format, or has exactly one
            // attachment that is not UNFILED. A source with two or more attachments passes this
            // last test. The loop does not stop at the first failure.
            if (!doc.IsValid || doc.IsLocked || doc.DocumentFormat != theFormat ||
              (doc.Attachments.Length == 1 && doc.Attachments[0].DocumentAttachmentKey.Type !=
              EAttachmentEntityType.UNFILED))
            {
              result.Result = EDBResult.ValidationFailed;
              result.AdditionalInfoText = "One or more of the documents in the merge " +
                "list are not in a valid state for a merger.";
            }
          }
        }
      }
      catch (Exception validationException)
      {
        // Exceptions are reported as GenericOperationFailure rather than thrown.
        Console.WriteLine("Error validating document merge: " + validationException.Message);
        result.Result = EDBResult.GenericOperationFailure;
        result.AdditionalInfoText = validationException.Message;
      }
      return result;
    }

		public DocumentManager Manager
		{
			get {return m_theMan;}
		}
		
		public DCDocumentAttachment[] Attachments
		{
			// Asks the manager each time it is read and builds a new array, so a loop that reads
			// it repeatedly queries the manager repeatedly.
			get {return m_theMan.GetAttachmentsForDocument(this).ToArray();}
		}

    public static bool IsValidDescription(string description)
    {
      // The trimmed text must not be empty, and the untrimmed length must be 40 or less; for
      // example, 38 letters plus three trailing spaces (41) fails.
      if (description != null && description.Trim().Length > 0
        && description.Length <= MAX_DOCUMENT_DESC_LENGTH)
      {
        return true;
      }
      return false;
    }

    public virtual bool IsLocked
    {
      get
      {
        // Lock dates after this threshold count as locked; an unset DateTime.MinValue counts as
        // unlocked.
        DateTime minimumDate = new DateTime(1701, 3, 21);
        return (LockedDate > minimumDate);
      }
    }
    
    internal bool AllowUpdateEvenIfLocked
    {
      get { return m_allowUpdateEventIfLocked; }
      set { m_allowUpdateEventIfLocked = value; }
    }
    
    /// <summary>
    /// Builds an unsaved document whose created and modified dates are both createTime; DbAdd
    /// stores it.
    /// </summary>
    internal static DCDocument CreateBlankDocument(DocumentManager theMan, 
      DateTime createTime, string description, int categoryId)
    {
      DCDocumentRecord dc = new DCDocumentRecord();

      dc.CreateDate = dc.ModifiedDate = createTime;
      dc.Description = description;
      dc.CategoryId = categoryId;
      DCDocument newDocument = new DCDocument(theMan, dc);
      
      return newDocument;
    }

    internal static DCDocument CreateBlankDocument(DocumentManager theMan, DCDocumentCategory cat)
    {
      DCDocumentRecord dc = new DCDocumentRecord();
      
      // Uses the current time and the placeholder description, with the category's Key as its
      // category.
      return CreateBlankDocument(theMan, DateTime.Now, TEMPORARY_DOCUMENT_DESCRIPTION, cat.Key);
    }

		#region Diverge and stuff
		
    internal DBOpResult Diverge (out DCDocument divergedDocument)
    {
      // The result starts as ValidationFailed, which is returned unchanged when the document is
      // locked or has one attachment or none.
      DBOpResult result = new DBOpResult(EDBResult.ValidationFailed);

      divergedDocument = null;
      
      if (!IsLocked && Attachments.Length > 1)
      {
        this.m_theMan.SuspendEvents();
        try
        {
          // The copy shares this document's loaded DCXML object rather than a duplicate. The pages
          // must already be loaded, because Validate for AddRecord requires a non-empty loaded
          // page list.
          divergedDocument = CreateBlankDocument(this.m_theMan, this.Category);
          divergedDocument.ReferenceDate  = this.ReferenceDate;
          divergedDocument.Description = this.Description;
          divergedDocument.m_documentRecord.DocumentFormat = this.DocumentFormat;
          divergedDocument.Note = this.Note;
          divergedDocument.m_documentRecord.Pages = this.NumberOfPages;
          divergedDocument.m_pagesInfo = this.m_pagesInfo;
          divergedDocument.m_documentRecord.KeyValueChanged = false;

          // DbAdd writes both the new record and its page file.
          result = divergedDocument.DbAdd();
          
          if (result.Result == EDBResult.Success ||
            result.Result == EDBResult.SuccessWithInfo)
          {
            // After a successful add, this document releases its own lock, gives up the page list
            // it shared, and reloads its record.
            if (PageFileIsLocked(false))
            {
              m_locker.Dispose();
            }
            this.m_pagesInfo = null;

            if (this.Reload().Result != EDBResult.Success)
            {
              Console.WriteLine("Error reloading the orginal document");
            }
          }
        }
        catch (Exception exception)
        {
          Console.WriteLine("Error direrging the document :" + exception.Message);
          result.Result = EDBResult.GenericOperationFailure;
          result.AdditionalInfoText = exception.Message;
        }
        
        // On a failed path, a page list marked modified is dropped so the next access reads the
        // stored file.
        if (this.DocumentPageModified)
        {
          this.m_pagesInfo = null;
        }

        this.m_theMan.ResumeEvents();
      }
      return result;
    }

    public bool EntityIsAttachedToDocument (DocumentAttachmentKey key)
    {
      // Linear search that uses the key's Equals.
      foreach (DCDocumentAttachment attachment in Attachments)
      {
        if (attachment.DocumentAttachmentKey.Equals(key))
        {
          return (true);
        }
      }
      return (false);
    }
    
    public DCDocumentAttachment CreateNewAttachment(DocumentAttachmentKey key)
    {
      return this.m_theMan.CreateNewAttachment(key, this);
    }

    public DBOpResult Unfile()
    {
      // Validates as ArchiveRecord, which, unlike DeleteRecord, allows existing attachments.
      DBOpResult result = Validate(EValidationOperation.ArchiveRecord);

      if (result.Result == EDBResult.Success ||
        result.Result == EDBResult.SuccessWithInfo)
      {
        m_theMan.SuspendEvents();
        try
        {
          UnfiledDocumentEntity unfiledEntity = new UnfiledDocumentEntity();
          // The UNFILED attachment is created before the other attachments are deleted.
          CreateNewAttachment(unfiledEntity.AttachmentKey);

          foreach (DCDocumentAttachment attachment in Attachments)
          {
            // Every attachment that is not UNFILED is deleted. The result holds only the outcome
            // of the last delete.
            if (attachment.DocumentAttachmentKey.Type != EAttachmentEntityType.UNFILED)
            {
              result = attachment.DbDelete();
            }
          }
        }
        catch
        {
          System.Console.WriteLine("Exception moving an document to unfiled");
          result.Result = EDBResult.GenericOperationFailure;
        }
        m_theMan.ResumeEvents();
      }
      return result;
    }
    
    #endregion

    public virtual string GetNodeDescription
    {
      // Short date in the current culture, a colon, then the description.
      get {return this.ReferenceDate.ToShortDateString() + ":" + Description;}
    }
    
    #endregion Functions

    #region IDBAware implementation

    public DBOpResult DbAdd()
    {
      // Validate for AddRecord returns only Success or ValidationFailed, and it guarantees a
      // loaded page list exists before the save.
      DBOpResult result = Validate(EValidationOperation.AddRecord);

      if (result.Result == EDBResult.Success)
      {
        if (!m_documentRecord.Save())
        {
          result.Result = EDBResult.GenericOperationFailure;
        }
        else if (!DCDocumentLoader.SavePageDocuments(this))
        {
          result.Result = EDBResult.GenericOperationFailure;
          result.AdditionalInfoText = "Unable to write zed file";
          Console.WriteLine("Unable to write ZED file");
          // if the document data couldn't be stored delete the main document
          // record
          m_documentRecord.Delete();
        }
        else
        {
          // Clears the modified flag and registers the new document in the manager's cache.
          this.m_pagesInfo.Modified = false;
          this.m_theMan.AddDocumentToCache(this);
        }
      }
      return result;
    }
    

    public virtual DBOpResult DbUpdate()
    {
      // Validate also rejects the update when the stored modified date differs from this copy's,
      // which would mean another workstation saved in between.
      DBOpResult result = Validate(EValidationOperation.UpdateRecord);

      if (result.Result == EDBResult.Success ||
        result.Result == EDBResult.SuccessWithInfo)
      {
        // The new timestamp is set before the record is written. That keeps this copy in step with
        // the database, so its next update passes the modified-date check.
        m_documentRecord.ModifiedDate = DateTime.Now;
        
        bool pageSaveRequired = this.DocumentPageModified;
        // Modified pages need a page-file lock. Without one SavePageFile returns false and the
        // update fails with "The page data couldn't be saved."
        if (!pageSaveRequired || SavePageFile())
        { 
          // if the page data hasn't been modified then it
          // isn't necessary to re-save it
          
          // Make sure that the page data in the main document is correct
          if (this.m_pagesInfo != null && m_pagesInfo.Pages.Count != m_documentRecord.Pages
            && m_pagesInfo.Pages.Count != 0)
          {
            m_documentRecord.Pages = m_pagesInfo.Pages.Count;
          }

          if (!m_documentRecord.Update())
          {
            result.Result = EDBResult.GenericOperationFailure;
            // When the page file was written but the record was not, the failure is marked as a
            // partial update.
            if (pageSaveRequired)
            {
              result.AdditionalInformation = EDBAdditionalInformation.PartialDataUpdate;
              result.AdditionalInfoText = "The page data modification was applied, " +
                "but the document information itself couldn't be saved";
            }
          }
          else
          {
            // The change event is raised only after the record update succeeds.
            POAEventArgs eventArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified,
              EPOAEventSpecifics.ExistingItemModified);

            eventArgs.ModifiedObjects = new object[]{this};
            m_theMan.OnInfoChanged(eventArgs);
          }
        }
        else
        {
          result.Result = EDBResult.GenericOperationFailure;
          result.AdditionalInfoText = "The page data couldn't be saved.";
        }
      }
      return result;
    }
    

    public virtual DBOpResult DbDelete()
    {
      // Delete validation requires no attachments, a valid record and no lock date.
      DBOpResult result = Validate(EValidationOperation.DeleteRecord);

      if (result.Result == EDBResult.Success || result.Result == EDBResult.SuccessWithInfo)
      {
        // Page files and the cache entry are removed only after the record delete succeeds; a
        // failed record delete is reported as a failure.
        if (m_documentRecord.Delete())
				{
          // Each UnlockPageFile call removes one nesting level, so this loop closes the file
          // handle, which allows other processes only to read, before the page files are removed.
          while (PageFileIsLocked(false))
          {
            UnlockPageFile();
          }
          DCDocumentLoader.DeletePageDocuments(m_documentRecord.DocId);
          m_theMan.RemoveDocumentFromCache(this);
				}
				else
				{
          result.Result = EDBResult.GenericOperationFailure;
				}
			}
      return result;
    }
    
    public virtual DBOpResult Validate(EValidationOperation eOperation)
    {
      // Any operation that no case below accepts stays ValidationFailed.
      DBOpResult result = new DBOpResult(EDBResult.ValidationFailed);
      
      switch (eOperation)
      {
      case EValidationOperation.ReloadRecord :
        result.Result = EDBResult.Success;
        break;
      case EValidationOperation.AddRecord :
        // A new record needs a category id, a valid description, a lock date exactly equal to
        // DateTime.MinValue, and at least one loaded page.
        if (m_documentRecord.CategoryId != 0 && 
          IsValidDescription(Description)
					&& m_documentRecord.LockedDate == DateTime.MinValue
          && m_pagesInfo != null && m_pagesInfo.Pages.Count > 0)
        {
          result.Result = EDBResult.Success;
        }
        break;
      case EValidationOperation.UpdateRecord :
        if (Category.IsValid && IsValid && (!IsLocked || m_allowUpdateEventIfLocked)
          && IsValidDescription(Description))
        {
          DCDocumentRecord testRecord = new DCDocumentRecord();
          // The stored copy is read fresh; a failed load is reported as the record having been
          // deleted elsewhere.
          if (!testRecord.Load(DocumentId))
          {
            result.Result = EDBResult.UpdateFailedBecauseRecordWasDeleted;
            result.AdditionalInfoText = "Unable to reload the record this indicates that " +
              "the document has been deleted on another workstation.";
            return result;
          }

          // Both timestamps are truncated to whole seconds, so 10:15:30.250 and 10:15:30.900, for
          // example, compare as equal.
          DateTime m2 = ModifiedDate;
          DateTime modified = new DateTime(m2.Year, ModifiedDate.Month,
            ModifiedDate.Day, ModifiedDate.Hour, ModifiedDate.Minute, ModifiedDate.Second);
          DateTime m1 = testRecord.ModifiedDate;
          DateTime currModified = new DateTime(m1.Year, testRecord.ModifiedDate.Month,
            testRecord.ModifiedDate.Day, testRecord.ModifiedDate.Hour,
            testRecord.ModifiedDate.Minute, testRecord.ModifiedDate.Second);
          
          // DbUpdate treats ValidationFailedWithInfo as a failure, so a record changed elsewhere
          // is not overwritten.
          if (DateTime.Compare(modified, currModified) != 0)
          {
            result.Result = EDBResult.ValidationFailedWithInfo;
            result.AdditionalInformation = EDBAdditionalInformation.RecordModifiedFromEditedCopy;
            result.AdditionalInfoText = "Record changed on another workstation.";
            return result;
          }

          result.Result = EDBResult.Success;
        }
        break;
      // Archiving skips the attachment check. Later checks overwrite the message, so a locked
      // document reports the lock even when it is also invalid or has attachments.
      case EValidationOperation.DeleteRecord :
      case EValidationOperation.ArchiveRecord :
        result.Result = EDBResult.Success;

        if (Attachments.Length > 0 && eOperation != EValidationOperation.ArchiveRecord)
        {
          result.AdditionalInfoText = "All attachments must be removed before deleting a document";
          result.Result = EDBResult.NotInValidStateForDeletion;
        }
        if (!IsValid)
        {
          result.AdditionalInfoText = "This document is not valid in the database";
          result.Result = EDBResult.NotInValidStateForDeletion;
        }
        if (IsLocked)
        {
          result.AdditionalInfoText = "The document is locked and may not be deleted";
          result.Result = EDBResult.NotInValidStateForDeletion;
        }
        break;
      }
      return result;
    }
    
    public virtual DBOpResult Reload()
    {
      // Validation for ReloadRecord always succeeds.
      DBOpResult theResult = Validate(EValidationOperation.ReloadRecord);
      
      if (theResult.Result == EDBResult.Success)
      {
        // After the record is read again, the cached pages, lock and category are all dropped so
        // that they are rebuilt from the stored state.
        if (this.m_documentRecord.Load(this.m_documentRecord.DocId))
        {
          this.m_pagesInfo = null;
          if (PageFileIsLocked(false))
          {
            m_locker.Dispose();
          }
          this.m_locker = null;
          this.m_docCategory = null;
          POAEventArgs eventArgs = new POAEventArgs (EInfoChangedReason.SpecificDataModified,
            EPOAEventSpecifics.ExistingItemModified);
          
          eventArgs.ModifiedObjects = new object[] {this};
          m_theMan.OnInfoChanged (eventArgs);
        }
        else
        {
          theResult.Result = EDBResult.GenericOperationFailure;
        }
      }
      return (theResult);
    }
    
    #endregion IDBAware implementation
    #region Operations on document data

    public bool LockPageFile()
    {
      // Refused for any document that cannot be edited, so no locker is created for it.
      if (!this.DocumentDataCanBeEdited)
      {
        return (false);
      }

      if (m_locker == null)
      {
        // A single locker is kept per instance and reused until Reload or DbDelete discards it.
        m_locker = new DocumentLocker(DocumentId);
      }

      // Nested: every successful call must be balanced by one UnlockPageFile.
      return (m_locker.Lock());
    }
    
    public bool SavePageFile()
    {
      // Returns false and writes nothing unless a locker exists.
      bool success = false;
      try
      {
        if (m_locker != null)
        {
          // The handle is closed while the loader writes the file and reopened afterwards at the
          // same nesting depth.
          m_locker.SuspendLock();
          success = DCDocumentLoader.SavePageDocuments(this);
          // The stored page count is corrected by a direct record update, which runs no validation
          // and raises no change event.
          if (this.m_documentRecord.Pages != this.m_pagesInfo.Pages.Count)
          {
            this.m_documentRecord.Pages = this.m_pagesInfo.Pages.Count;
            this.m_documentRecord.Update();
          }
          if (success)
            this.m_pagesInfo.Modified = false;
          m_locker.ResumeLock();
        }
      }
      catch (Exception exp)
      {
        success = false;
        Console.WriteLine("Error unable save document page information : " + exp.Message);
        // Reopens the lock after a failure so the caller's nesting stays balanced.
        if (m_locker != null)
          m_locker.ResumeLock();
      }
      return success;
    }
    
    /// <summary>
    /// Removes one level of nesting; the file is closed only at the last level.
    /// </summary>
    public void UnlockPageFile()
    {
      if (m_locker != null)
      {
        m_locker.Unlock();
      }
    }

    public void RefreshManager()
    {
      m_theMan.Refresh();
    }

    // Distribution of notification events
    public delegate void PageFileUpdateEventHandler (string operationDescription, int percentDone);
    /// <summary>
    /// Static, so every document reports page-file progress through the same listeners.
    /// </summary>
    public static event PageFileUpdateEventHandler PageFileUpdateEvent;
    internal static void OnPageFileUpdate(string description, int percentDone)
    {
      // Raised only while at least one handler is attached.
      if (PageFileUpdateEvent_ListenersRegistered)
        PageFileUpdateEvent(description, percentDone);
    }
    internal static bool PageFileUpdateEvent_ListenersRegistered
    {
      get { return PageFileUpdateEvent != null;}
    }
		#region Locker inner class
		/// <summary>
		/// The first Lock opens the page file for writing and allows other openers only to read, so
		/// a second writer's open fails. That failure is how PageFileIsLocked detects a lock held
		/// by another workstation. Nested levels are counted.
		/// </summary>
		internal class DocumentLocker : IDisposable
		{
			private int m_documentId;
      private int m_lockCount;
      private FileStream m_lockedFile;
      private int m_suspendCount;
			
			public DocumentLocker (int documentId)
			{
				m_documentId = documentId;
			}
			
			internal bool Lock()
			{
        // The count is raised before opening, and a failed open lowers it again, so IsLocked does
        // not report true with no file handle after a failure.
        ++m_lockCount;
				if (m_lockCount == 1)
				{
					try
					{
            string filename = DCDocumentLoader.GetDCFileName(m_documentId);

            m_lockedFile = File.Open(filename, FileMode.Open, FileAccess.Write, FileShare.Read);
					}
					catch (Exception exception)
					{
						System.Console.WriteLine("Error locking file: " + exception.Message);
						--m_lockCount;
						return (false);
					}
				}
				return (true);
			}
			
			internal void Unlock()
			{
				// The count never drops below zero, and the handle is closed once it reaches zero.
				if (m_lockCount > 0) { --m_lockCount;
        }
        if (m_lockCount <= 0)
        {
          if (m_lockedFile != null)
          {
            m_lockedFile.Close();
            m_lockedFile.Dispose();
            m_lockedFile = null;
          }
        }
			}

      public void ResumeLock()
      {
        if (m_suspendCount != 0)
        {
          // Restores the count saved by SuspendLock after Lock has reopened the file, so nested
          // Unlock calls balance again. If Lock fails, no file handle is held and the count stays
          // at zero.
          if (Lock())
            m_lockCount = m_suspendCount;
        }
        m_suspendCount = 0;
      }

      public void SuspendLock()
      {
        // Only one suspension may be active at a time.
        if (m_suspendCount != 0)
        {
          throw new Exception("Suspension of locks may occur only once");
        }
        // Saves the depth, then forces it to 1 so that one Unlock closes the file. For example,
        // depth 3 is saved as 3 and becomes 0; ResumeLock reopens the file and sets the depth back
        // to 3.
        m_suspendCount = m_lockCount;
        if (m_suspendCount != 0)
        {
          m_lockCount = 1;
          this.Unlock();
        }
      }
			public bool IsLocked
			{
				get {return m_lockCount != 0;}
			}
			public void Dispose()
			{
				// Closes the file whatever the nesting depth.
				m_lockCount = 0;
				Unlock();
			}
		}
		#endregion Locker inner class
    /// <summary>
    /// Null until LockPageFile creates it; Reload sets it back to null.
    /// </summary>
    private DocumentLocker m_locker;
    

    public bool PageFileIsLocked(bool checkForLocksOnOtherWorkstations)
    {
      bool isLocked = false;

      // Checks this instance's own lock first.
      if (m_locker != null)
      {
        isLocked = m_locker.IsLocked;
      }
      
      if (!isLocked)
      {
        if (checkForLocksOnOtherWorkstations)
        {
          // The remote check tries to take the lock and releases it at once. Any failure to open
          // the file reports true, and a document that cannot be edited reports false.
          if (DocumentDataCanBeEdited)
          {
            bool lockAcquired = this.LockPageFile();

            if (!lockAcquired)
            {
              isLocked = true;
            }
          }
          this.UnlockPageFile();
        }
      }
      return (isLocked);
    }
    #endregion
    #region File helper functions

    public bool ZedFileExists()
    {
      return (DCDocumentLoader.ZedFileExists(DocumentId));
    }

    public string ZedFileName
    {
      get {return (DCDocumentLoader.GetDCFileName(DocumentId));}
    }
    #endregion

    #region IDocument Members

    public List<IDocumentPage> DocumentPages
    {
      get 
      {
        // Each read returns a new list holding the same page objects.
        List<IDocumentPage> theList = new List<IDocumentPage>();
        foreach (DCPage page in Pages)
        {
          theList.Add(page);
        }
        return theList;
      }
      set
      {
        // Null or empty input, and locked documents, are ignored. Otherwise the loaded list's
        // contents are replaced, and the list is marked modified so DbUpdate saves it. Every
        // element must be a DCPage.
        if (value != null && value.Count > 0 && Pages != null && !this.IsLocked)
        {
          m_pagesInfo.Pages.Clear();
          foreach (DCPage page in value)
          {
            this.m_pagesInfo.Pages.Add(page);
          }
          m_pagesInfo.Modified = true;
        }
      }
    }

    #endregion
  }

  /// <summary>
  /// Provides support for XML serialization of and ordered list of DCPage objects
  /// </summary>
  [XMLDocument("D")]
  public class DCXML
  {
    /// <summary>
    /// Ordered list of pages as stored in the page file.
    /// </summary>
    private List<DCPage> m_pages = new List<DCPage>();
    
    // used when documents are reordered in a book of pages to determine wether
    // or not the .zed needs to be saved.
    private bool m_modified = false;
    
    /// <summary>
    /// DbUpdate reads this flag to decide whether the page file must be written; saving clears it.
    /// </summary>
    internal bool Modified
    {
      get { return (m_modified); }
      set { m_modified = value; }
    }

    [XMLList("Pages")]
    public List<DCPage> Pages
    {
        get { return m_pages;}
      set
      {
        // Only assigning a different list marks the pages modified; changing the current list in
        // place leaves the flag as it is.
        if (m_pages != value)
        {
          m_pages = value;
          Modified = true;
        }
      }
    }
    
    /// <summary>
    /// Starts with an empty page list that is not marked modified.
    /// </summary>
    public DCXML()
    {}
  } // end of DCXML class
}
