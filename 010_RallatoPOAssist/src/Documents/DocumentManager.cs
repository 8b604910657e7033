/*
 * Keeps in-memory caches of document categories, documents, attachments and the entities that
 * attachments belong to. Each item is loaded from the database on first request, and later
 * requests are answered from the cache. The creation methods save a document record first, then an
 * attachment that links it to an entity key, and delete the document again when the attachment
 * does not save. Most loading and creating methods wrap their work in SuspendEvents and
 * ResumeEvents, so change notifications raised by the cache helpers go to the shared
 * POEventSuspender while the work runs. Clear and Refresh ask InfoChanging listeners first and
 * purge only when the shared args come back uncancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Rallato.PORep;
using Rallato.Persist;
using Rallato.PORep.Documents;

using Rallato.Common.Documents;
#pragma warning disable 1591
namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// Description of the DocumentManager Class
    /// </summary>
    public class DocumentManager : IPOAssist, IPOAssistInfoChanging, IPOSuspendEnabled, IPOAssistInfoChanged, IDisposable
    {
        #region members
        //some internal use collections for the global keeping track of
        //the document management items.  should be cleared with the global
        //cache clear routines.  
        private DCDocumentCategory      m_missingCategoryRepository = null;
        /// <summary>
        /// Null means the categories have not been loaded yet. Categories, FirstCategory and
        /// GetCachedCategory fill it through PopulateCategoryCache on first use, and
        /// PurgeCaches(true) sets it back to null.
        /// </summary>
        private List<DCDocumentCategory> m_cachedCategories = null;
        
        /// <summary>
        /// Documents keyed by DocumentId. AddDocumentToCache uses Add, so a second entry with the
        /// same id throws; this is why LoadDocumentsForCategory checks ContainsKey before adding.
        /// </summary>
        private SortedDictionary<long, DCDocument    > m_cachedDocument      = null;
        /// <summary>
        /// Attachments keyed by their attachment key. Once the owning entity is in m_cachedEntitys,
        /// LoadAttachmentsForEntity answers from here by scanning every value.
        /// </summary>
        private SortedDictionary<long, DCDocumentAttachment     > m_cachedAttachments   = null;
        /// <summary>
        /// Entities keyed by DocumentAttachmentKey.LongKey. LoadAttachmentsForEntity treats a key
        /// found here as meaning that entity's attachments are already cached. Anything that adds
        /// an entity here therefore needs to load its attachments as well, as LoadByNameRange does.
        /// </summary>
        private SortedDictionary<long, IDocumentAttachmentEntity> m_cachedEntitys       = null;

        /// <summary>
        /// Receives events raised while suspended. OnInfoChanged checks it before delivering, and
        /// SuspendEvents and ResumeEvents only forward to it.
        /// </summary>
        private POEventSuspender m_suspender = null;
        #endregion members

        #region constructor / destructor
        public DocumentManager()
        {
            this.m_cachedAttachments = new SortedDictionary<long, DCDocumentAttachment>();
            this.m_cachedDocument    = new SortedDictionary<long, DCDocument>();
            this.m_cachedEntitys     = new SortedDictionary<long, IDocumentAttachmentEntity>();

            // Bound to this manager. The category list is left null, so categories load lazily on
            // first access.
            this.m_suspender = new POEventSuspender(this);

            //implied that none of the other caches have been created
        }
        public void Dispose()
        {
            // Purges without raising InfoChanged. An InfoChanging listener that sets Cancel still
            // stops this purge.
            this.Clear(false);
        }
        #endregion constructor / destructor

        #region internal cache accessor methods
        /// <summary>
        /// Returns the cached document for the attachment's DocumentIdentify, or loads it by that
        /// id. A loaded document is cached only when IsValid. An invalid one yields null and is not
        /// cached, so the next call goes to the database again.
        /// </summary>
        internal DCDocument GetDocumentForAttachment(DCDocumentAttachment attachment)
        {
            DCDocument retval = null;
            if (this.m_cachedDocument.ContainsKey(attachment.DocumentIdentify))
            {
                this.m_cachedDocument.TryGetValue(attachment.DocumentIdentify, out retval);
            }
            else
            {
                DCDocument newguy = new DCDocument(this, (int)attachment.DocumentIdentify);
                if (newguy.IsValid)
                {
                    this.m_cachedDocument.Add(attachment.DocumentIdentify, newguy);

                    retval = newguy;
                }
            }
            return retval;
        }
        #endregion internal cache accessor methods



        #region public accessor methods
        /// <summary>
        /// Attempts to load an array of documents that are attached to a particular entity type
        /// </summary>
        /// <returns>if error or none found, returns array of size 0 </returns>
        public DCDocument[] LoadDocumentsForEntity(DocumentAttachmentKey key)
        {
            List<DCDocument> retval = new List<DCDocument>();
            
            return retval.ToArray();
        }

        /// <summary>
        /// Gets all the documents for a category, may return none.  
        /// IMPLIED: category may ONLY BE A USER CATEGORY
        /// </summary>
        /// <param name="cat"></param>
        /// <returns></returns>
        public DCDocument[] LoadDocumentsForCategory( DCDocumentCategory cat )
        {
            // Each record becomes a new DCDocument only when its DocId is not cached yet, so
            // callers get the same instance that other lookups return. A reserved category throws
            // inside the try, and the catch turns this into an empty array.
            List <DCDocument> retval = new List<DCDocument>();
            this.SuspendEvents();
            try
            {
                if (cat.IsReservedCategory)
                    throw new Exception("Documents may not be loaded for a reserved category");

                foreach(DCDocumentRecord rec in DCDocumentRecord.LoadAllForCategory(cat.Key))
                {
                    if (!this.m_cachedDocument.ContainsKey((long)rec.DocId))
                    { //add it, cause it's not there
                        DCDocument doc = new DCDocument(this, rec);
                        // Raises NewItemsAdded for each document. Events are suspended at this
                        // point, so the event goes to the suspender and not straight to listeners.
                        this.AddDocumentToCache(doc);
                        retval.Add(doc);
                    }
                    else
                    { //add the cached one, cause it's there
                        DCDocument doc;
                        if(this.m_cachedDocument.TryGetValue((Int64)rec.DocId, out doc))
                            retval.Add(doc);
                    }
                }
            }
            catch (Exception E)
            {
                Console.WriteLine("An error occured loading the documents for the category : " + E.Message);
            }
            this.ResumeEvents();
            return retval.ToArray(); 
        }

        #region create new document methods

        //
        //  223F) must be able to create a new image document
        //
        public DBOpResult CreateNewImageDocument(List<string> filenames, DocumentAttachmentKey key, DCDocumentCategory cat, out DCDocumentAttachment newAttachement)
        {
            // Starts with the default DBOpResult, which only the database calls and the catch
            // block overwrite. An empty filenames list therefore still saves and attaches a
            // document with no pages.
            DBOpResult retval = new DBOpResult();
            newAttachement = null;

            this.SuspendEvents();
            try
            {
                DCDocument newDoc = DCDocument.CreateBlankDocument(this, cat);
                // Every page in this path is recorded as JPEG, whatever type the files really are.
                newDoc.SetDocumentFormat(EDocumentFormat.JPEG);

                foreach (string filename in filenames)
                {
                    DCPage pageAdd = new DCPage(filename, EDocumentFormat.JPEG);
                    FileInfo pageinfo = new FileInfo(filename);
                    // FileInfo.Name keeps only the file name and extension; for example,
                    // C:\scans\p1.jpg gives p1.jpg. The full path still goes to the DCPage
                    // constructor.
                    pageAdd.OriginalFileName = pageinfo.Name;
                    newDoc.Pages.Add(pageAdd);
                }
                // The attachment is built only after the document's DbAdd reports success. If the
                // document fails to save, retval carries that failure back and no attachment is
                // created.
                retval = newDoc.DbAdd();
                if ((retval.Result == EDBResult.Success) ||
                    (retval.Result == EDBResult.SuccessWithInfo))
                {
                    newAttachement = DCDocumentAttachment.CreateBlankAttachment(this, key, newDoc);
                    retval = newAttachement.DbAdd();
                    // The document and the attachment both count as saved on Success or
                    // SuccessWithInfo. Any other result deletes the document again.
                    if ((retval.Result != EDBResult.Success) && (retval.Result != EDBResult.SuccessWithInfo))
                        //delete the stuff, cause it didn't save => we don't
                        //want the document to remain if it's not attached to anything
                        newDoc.DbDelete();
                }
            }
            catch (Exception E)
            {
                // Any exception, such as a missing file, becomes GenericOperationFailure, with the
                // exception message in AdditionalInfoText.
                Console.WriteLine("Error creating new document in CreateNewDocument(imagelist, key, out attachment): " + E.Message);
                retval.Result = EDBResult.GenericOperationFailure;
                retval.AdditionalInfoText = E.Message;
            }
            this.ResumeEvents();
            return retval;
        }

        /// <summary>
        /// This means that we will create a new unfiled document with the
        /// specified image list.  With 1 or more image files.  And category.
        /// </summary>
        /// <param name="fileNames"></param>
        /// <param name="cat"></param>
        /// <returns></returns>
        public DBOpResult CreateUnfiledImageDocument(List<string> fileNames, DCDocumentCategory cat, out DCDocumentAttachment newAttachement)
        {
            // Unfiled documents are attached to the AttachmentKey of an UnfiledDocumentEntity, the
            // same kind of key that UnfiledAttachments loads by. The category is passed through
            // unchanged.
            UnfiledDocumentEntity ude = new UnfiledDocumentEntity();
            DocumentAttachmentKey key = ude.AttachmentKey;
            return this.CreateNewImageDocument(fileNames, key, cat, out newAttachement);
        }
        public DBOpResult CreateUnfiledImageDocument(string fileName, out DCDocumentAttachment newAttachement)
        {
            // Starts as ValidationFailed, so a null or empty name returns that result with a null
            // attachment and no database work. Otherwise the single file goes through
            // CreateNewImageDocument into FirstCategory, the category with the smallest name.
            DBOpResult dbres = new DBOpResult(EDBResult.ValidationFailed);
            newAttachement = null;
            if (!string.IsNullOrEmpty(fileName))
            {
                List<string> fileNames = new List<string>();
                fileNames.Add(fileName); 

                dbres = this.CreateNewImageDocument(fileNames
                                                , new UnfiledDocumentEntity().AttachmentKey
                                                , this.FirstCategory
                                                , out newAttachement);
            }
            return dbres;
        }
        public DBOpResult CreateNewOLEDocument(string fileName, EDocumentFormat format, out DCDocumentAttachment newAttachement)
        {
            // Starts as ValidationFailed for a null or empty name. Otherwise the key defaults to
            // an unfiled entity's attachment key.
            DBOpResult dbres = new DBOpResult(EDBResult.ValidationFailed);
            newAttachement = null;
            if (!string.IsNullOrEmpty(fileName))
            {
                dbres = CreateNewOLEDocument(fileName, format, new UnfiledDocumentEntity().AttachmentKey, out newAttachement);
            }
            return dbres;
        }

        /// <summary>
        /// Uses the same two-step save as CreateNewImageDocument. Here the document always goes
        /// into FirstCategory and holds one page built from the file name and the given format.
        /// </summary>
        public DBOpResult CreateNewOLEDocument(string fileName, EDocumentFormat format, DocumentAttachmentKey key, out DCDocumentAttachment newAttachement)
        {
            DBOpResult retval = new DBOpResult();
            newAttachement = null;

            this.SuspendEvents();
            try
            {
                DCDocument newDoc = DCDocument.CreateBlankDocument(this, this.FirstCategory);
                newDoc.SetDocumentFormat(format);

                newDoc.Pages.Add(new DCPage(fileName,format));

                // For text, RTF, HTML, CDA, CCDA and XML the file text is read into the page data.
                // Other formats only carry the file name in the page.
                if (IsTextBasedDocumentFormat(format))
                    newDoc.Pages[0].PageData = File.ReadAllText(fileName);

                // A failed document save is returned as is, and no attachment is made.
                retval = newDoc.DbAdd();
                if ((retval.Result == EDBResult.Success) ||
                    (retval.Result == EDBResult.SuccessWithInfo))
                {
                    newAttachement = DCDocumentAttachment.CreateBlankAttachment(this, key, newDoc);
                    retval = newAttachement.DbAdd();
                    // As with images, anything other than Success or SuccessWithInfo deletes the
                    // saved document.
                    if ((retval.Result != EDBResult.Success) && (retval.Result != EDBResult.SuccessWithInfo))
                        //delete the stuff, cause it didn't save => we don't
                        //want the document to remain if it's not attached to anything
                        newDoc.DbDelete();
                }
            }
            catch (Exception E)
            {
                Console.WriteLine("Error creating new document in CreateNewDocument(imagelist, key, out attachment): " + E.Message);
                retval.Result = EDBResult.GenericOperationFailure;
                retval.AdditionalInfoText = E.Message;
            }
            this.ResumeEvents();
            return retval;
        }
        /// <summary>
        /// Returns true for exactly the formats whose file text is read into the page. Every other
        /// format only keeps the file name.
        /// </summary>
        private bool IsTextBasedDocumentFormat(Rallato.Common.Documents.EDocumentFormat format)
        {
            return format == EDocumentFormat.Text ||
                   format == EDocumentFormat.RichText ||
                   format == EDocumentFormat.HTML ||
                   format == EDocumentFormat.CDA  ||
                   format == EDocumentFormat.CCDA ||
                   format == EDocumentFormat.XML;
        }
        #endregion create new document methods
        #endregion public accessor methods



        #region internal accessor methods
        /// <summary>
        /// Cache lookup by key. On a miss the attachment is loaded by id and kept only when
        /// IsValid, so an unknown key returns null and is looked up in the database again on the
        /// next call.
        /// </summary>
        internal DCDocumentAttachment GetAttachmentByKey(long key)
        {
            DCDocumentAttachment retval = null;
            if (!this.m_cachedAttachments.TryGetValue(key, out retval))
            {
                DCDocumentAttachment newguy = new DCDocumentAttachment(this, (int)key);
                if (newguy.IsValid)
                {
                    retval = newguy;
                    this.m_cachedAttachments.Add(newguy.Key, newguy);
                }
            }
            return retval;
        }

        /// <summary>
        /// Checks only the cache and never loads from the database.
        /// </summary>
        internal bool IsAttachmentCached(long key)
        {
            return this.m_cachedAttachments.ContainsKey(key);
        }

        /// <summary>
        /// Scans only cached attachments, so attachments that were never loaded are missing from
        /// the result. The list follows attachment-key order, because SortedDictionary values are
        /// enumerated by key.
        /// </summary>
        internal List<DCDocumentAttachment> GetAttachmentsForDocument(DCDocument doc)
        {
            List<DCDocumentAttachment> retval = new List<DCDocumentAttachment>();
            foreach (DCDocumentAttachment dda in this.m_cachedAttachments.Values)
            {
                if (dda.DocumentIdentify == doc.DocumentKey)
                {
                    retval.Add(dda);
                }
            }
            return retval;
        }

        /// <summary>
        /// Empties the caches without raising any event. With purgeCategories false the category
        /// list stays. With true it becomes null, so the next category access reloads it from the
        /// database. The placeholder category field is left as it is.
        /// </summary>
        internal void PurgeCaches(bool purgeCategories)
        {
            if (purgeCategories)
            {
                if (null != this.m_cachedCategories)
                {
                    this.m_cachedCategories.Clear();
                }
                this.m_cachedCategories = null;
            }
            if (null != this.m_cachedDocument)
            {
                this.m_cachedDocument.Clear();
            }
            if (null != this.m_cachedEntitys)
            {
                this.m_cachedEntitys.Clear();
            }
            if (null != this.m_cachedAttachments)
            {
                this.m_cachedAttachments.Clear();
            }
        }

        /// <summary>
        /// These are the attachments for a particular entity, adds them to the cache
        /// all current attachments for this entitiy, plus load any additional ones.
        /// iow, this is the method that MUST be called to populate the cache
        /// with the attachments for a particular entity
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public DCDocumentAttachment[] LoadAttachmentsForEntity(DocumentAttachmentKey key)
        {
            // Takes one of two paths. When the entity's LongKey is already in m_cachedEntitys, the
            // answer comes only from cached attachments whose DocumentAttachmentKey equals key,
            // with no database call. Otherwise the entity's records are read, the entity is cached
            // through GetEntity, and the records go through AddAttachmentsToCache. GetEntity never
            // caches Unfiled entities, so unfiled lookups take the database path every time.
            List<DCDocumentAttachment> retval = new List<DCDocumentAttachment>();

            this.SuspendEvents();
            try
            {

                if (this.m_cachedEntitys.ContainsKey(key.LongKey))
                {
                    //then it's just whoever's in the cache already
                    foreach (DCDocumentAttachment att in this.m_cachedAttachments.Values)
                    {
                        if (att.DocumentAttachmentKey.Equals(key))
                        {
                            retval.Add(att);
                        }
                    }
                }
                else
                {//we need records, and they may or may not be loaded
                    // A null collection counts as no records. The entity is still cached below, so
                    // later calls for it return an empty result from the cache path.
                    EntityCollection ec = DocAttachmentRecord.LoadForEntity(key);
                    List<DocAttachmentRecord> loadme = new List<DocAttachmentRecord>();
                    if (null != ec)
                    {
                        foreach (DocAttachmentRecord dar in ec)
                        {
                            loadme.Add(dar);
                        }
                    }
                    
                    //make sure the entitiy is loaded as well, populate the cache
                    this.GetEntity(key);

                    // Returns both the already-cached and the newly created attachments for these
                    // records, so an entity whose attachments are partly cached still gets its
                    // full set.
                    retval = this.AddAttachmentsToCache(loadme);
                }
            }
            catch (Exception E)
            {
                // Any failure, including NotSupportedException from GetEntity for an unhandled
                // type, yields an empty array instead of a partial one.
                retval.Clear();
                Console.WriteLine("DocumentManager.LoadDocumentsForEntity( " + key.Type.ToString() + "," + key.ForiegnKey + "):" + E.Message);
            }
            this.ResumeEvents();

            return retval.ToArray();
        }

        /// <summary>
        /// Maps each record to a cached attachment, creating and caching the ones not yet present.
        /// The returned list holds all of them in record order, but the single NewItemsAdded event
        /// lists only the new ones. For example, three records of which one is already cached give
        /// a list of three and an event carrying two. An empty input returns an empty list and does
        /// not touch events.
        /// </summary>
        private List<DCDocumentAttachment> AddAttachmentsToCache(List<DocAttachmentRecord> addmeList)
        {
            List<DCDocumentAttachment> newadditions = new List<DCDocumentAttachment>();
            List<DCDocumentAttachment> additions = new List<DCDocumentAttachment>();
            if (addmeList.Count > 0)
            {
                //we need to add the records to the cache, and fire an event when they are added.
                try
                {
                    this.SuspendEvents();
                    DCDocumentAttachment newAtt;
                    foreach (DocAttachmentRecord dar in addmeList)
                    {
                        if (!this.m_cachedAttachments.TryGetValue(dar.AutoIncKey, out newAtt))
                        {
                            // A record whose attachment is already cached reuses that instance
                            // instead of creating a second one.
                            newAtt = new DCDocumentAttachment(this, dar);
                            //add it to the document attachment collection
                            this.m_cachedAttachments.Add(newAtt.AttachmentKey, newAtt);
                            newadditions.Add(newAtt);
                        }
                        additions.Add(newAtt);
                    }

                    if (newadditions.Count > 0)
                    {
                        POAEventArgs pargs = new POAEventArgs(EInfoChangedReason.SpecificDataModified,
                                                EPOAEventSpecifics.NewItemsAdded);
                        pargs.ModifiedObjects = newadditions.ToArray();

                        this.OnInfoChanged(pargs);
                    }
                }
                catch (Exception E)
                {
                    // After an exception, the returned list holds only the attachments handled
                    // before it, and no event is raised.
                    Console.WriteLine("An error occured adding attachments to the documentmanger caches : " + E.Message);
                }
                this.ResumeEvents();
            }
            return additions;
        }
        #endregion internal accessor methods


        
        #region unfiled documents
        /// <summary>
        /// Each read runs LoadAttachmentsForEntity for the unfiled key and wraps the array in a new
        /// list, so adding to or removing from the result changes no cache.
        /// </summary>
        public List<DCDocumentAttachment> UnfiledAttachments
        {
            get { return new List<DCDocumentAttachment>(this.LoadAttachmentsForEntity(new UnfiledDocumentEntity().AttachmentKey)); }
        }
        #endregion unfiled documents
        
        #region category handling methods
        /// <summary>
        /// Looks the id up in the category list, loading the list first if needed. On a miss it
        /// checks the database. An id found there reloads everything; an id found nowhere returns
        /// the shared placeholder category.
        /// </summary>
        internal DCDocumentCategory GetCachedCategory(int categoryId)
        {
            DCDocumentCategory retval = null;
            if (null == this.m_cachedCategories)
                this.PopulateCategoryCache();

            foreach (DCDocumentCategory dc in this.m_cachedCategories)
            {
                if (categoryId == dc.Key)
                {
                    retval = dc;
                    break;
                }
            }

            // An id that is not cached but exists in the database calls Refresh, which clears
            // every cache, then reloads the category cache and looks the id up again.
            if (null == retval)
            {
                DocCategoryRecord rec = new DocCategoryRecord();
                if (rec.Load(categoryId) == true)
                {
                    this.Refresh();
                    this.PopulateCategoryCache();
                    // Find returns null when the reloaded list still lacks the id, so this path
                    // can return null.
                    retval = this.m_cachedCategories.Find(dc => categoryId == dc.Key);
                }
                else
                {
                    // The placeholder is built only for the first unknown id and is then reused
                    // for every later one. Its name and key are fixed values set here, not read
                    // from the database.
                    if (null == this.m_missingCategoryRepository)
                    {
                        DocCategoryRecord repo = new DocCategoryRecord();
                        repo.Name = "Unknown-Type";
                        repo.Key = -101;
                        
                        this.m_missingCategoryRepository = new DCDocumentCategory(this, repo);
                        //add it to the cached collection, this way the cache clears can clear it out.
                        this.AddCategoryToCache(this.m_missingCategoryRepository);
                    }
                    // Returns at once, so an unknown id never reaches the Refresh path.
                    return this.m_missingCategoryRepository;
                }
            }
            return retval;
        }
        

        #region category enumeration methods
        /// <summary>
        /// Loads the list first when it is null. The array is new on each read, but its items are
        /// the cached category instances.
        /// </summary>
        public DCDocumentCategory[] Categories
        {
            get
            {
                if (null == this.m_cachedCategories)
                    this.PopulateCategoryCache();

                return this.m_cachedCategories.ToArray();
            }
        }

        /// <summary>
        /// Picks the category whose Name is smallest by string.CompareTo, a culture-sensitive
        /// comparison; on a tie the earlier list entry wins. For example, names Xray, Consent and
        /// Billing give Billing. Returns null when no categories exist.
        /// </summary>
        public DCDocumentCategory FirstCategory
        {
            get
            {
                if (null == this.m_cachedCategories)
                    this.PopulateCategoryCache();

                DCDocumentCategory retval = null;
                if (null != this.m_cachedCategories && this.m_cachedCategories.Count > 0)
                {
                    retval = this.m_cachedCategories[0];
                    for (int i = 1; i < this.m_cachedCategories.Count; i++)
                    {
                        if (this.m_cachedCategories[i].Name.CompareTo(retval.Name) < 0)
                            retval = this.m_cachedCategories[i];
                    }
                }
                return retval;
            }
        }

        /// <summary>
        /// Replaces any existing list with one built from every category record; loading the
        /// records raises no event. If a placeholder has been made, it is appended through
        /// AddCategoryToCache, which raises NewItemsAdded for it.
        /// </summary>
        internal void PopulateCategoryCache()
        {
            if (null != this.m_cachedCategories)
                this.m_cachedCategories.Clear();
            
            this.m_cachedCategories = new List<DCDocumentCategory>();
            EntityCollection ec = DocCategoryRecord.LoadAll();
            DCDocumentCategory item;

            foreach (DocCategoryRecord rec in ec)
            {
                item = new DCDocumentCategory(this, rec);
                this.m_cachedCategories.Add(item);
            }
            if (null != this.m_missingCategoryRepository)
                this.AddCategoryToCache(this.m_missingCategoryRepository);
        }
        #endregion category enumeration methods

        #region category creation methods
        /// <summary>
        /// Returns null for a name that is empty after trimming, a reserved name, a name an
        /// existing category already uses (compared without case), a failed save or any exception.
        /// The name is trimmed before all checks, so "  Xray " is checked and stored as "Xray".
        /// </summary>
        public DCDocumentCategory CreateNewCategory(string categoryName)
        {
            DCDocumentCategory retval = null;
            this.SuspendEvents();
            try
            {
                categoryName = categoryName.Trim();
                if (categoryName.Length > 0 && (!DCDocumentCategory.IsReservedName(categoryName)))
                {
                    // canI becomes true when an existing category matches the name. Only a false
                    // value lets the insert go ahead.
                    bool canI = false;

                    foreach (DCDocumentCategory cat in this.Categories)
                    {
                        if (0 == String.Compare(cat.Name, categoryName, true))
                        {
                            canI = true;
                            break;
                        }
                    }
                    if (canI == false)
                    {
                        DocCategoryRecord cr = new DocCategoryRecord();
                        cr.Name = categoryName;
                        // This method does not add the new category to m_cachedCategories.
                        DCDocumentCategory newcategory = new DCDocumentCategory(this, cr);
                        DBOpResult res = newcategory.DbAdd();
                        // SuccessWithInfo counts as saved, as in the rest of this class.
                        if (res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
                            retval = newcategory;
                    }
                }
            }
            catch (Exception E)
            {
                Console.WriteLine("Unable to add new document center category: " + E.Message);
            }
            this.ResumeEvents();
            return retval;
        }
        #endregion category creation methods
        #region newdocument/newattachment methods
        /// <summary>
        /// Saves a blank document with the given date, description and category key, then links it
        /// to key through CreateNewAttachment. If the link fails, the document is deleted again.
        /// Returns null on any failure.
        /// </summary>
        public DCDocument CreateNewDocument(DocumentAttachmentKey key, DocCategoryRecord category, DateTime createDate, string description, EDocumentFormat eType, object PageData)
        {
            DCDocument retval = null;
            this.SuspendEvents();
            try
            {
                retval = DCDocument.CreateBlankDocument(this, createDate, description, category.Key);
                    
                DBOpResult res = retval.DbAdd();
                if (res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
                {
                    if (null == this.CreateNewAttachment(key, retval))
                    {
                        retval.DbDelete();
                        retval = null;
                    }
                }
                else
                {
                    retval = null;
                }
            }
            catch (Exception E)
            {
                Console.WriteLine("Error creating new Document in DocumentManager: " + E.Message);
                retval = null;
            }
            this.ResumeEvents();
            return retval;
        }
        public DCDocumentAttachment CreateNewAttachment(DocumentAttachmentKey key, DCDocument dc)
        {
            // Returns null when the save fails or throws. This method does not delete dc; callers
            // such as CreateNewDocument do that themselves.
            DCDocumentAttachment retval = null;
            this.SuspendEvents();
            try
            {
                // Both Success and SuccessWithInfo count as success, as in the image and OLE
                // create paths.
                retval = DCDocumentAttachment.CreateBlankAttachment(this, key, dc);
                DBOpResult res = retval.DbAdd();
                if ((res.Result != EDBResult.Success) && (res.Result != EDBResult.SuccessWithInfo))
                {
                    retval = null;
                }
            }
            catch (Exception E)
            {
                Console.WriteLine("Error creating new Attachment in DocumentManager: " + E.Message);
                retval = null;
            }
            this.ResumeEvents();
            return retval;
        }
        #endregion newdocument/newattachment empty records
        #region cat name lookups
        public bool IsCategoryNameInUse(string name)
        {
            return this.IsCategoryNameInUse(name, null);
        }

        /// <summary>
        /// Case-insensitive match against every category, loading them if needed. dontCountMe lets
        /// a category keep its own name; for example, renaming "xray" to "XRay" returns false when
        /// that category is passed.
        /// </summary>
        public bool IsCategoryNameInUse(string name, DCDocumentCategory dontCountMe)
        {
            foreach (DCDocumentCategory catE in this.Categories)
            {
                if (String.Compare(name, catE.Name, true) == 0)
                {
                    if (catE != dontCountMe)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Moves every document of source to dest, one update at a time, allowing updates to locked
        /// documents. On the first failed update it stops, then sets every loaded document whose
        /// CategoryId equals dest.Key back to source; the results of those undo updates are not
        /// checked. A reserved source loads no documents, so the method returns true without moving
        /// anything.
        /// </summary>
        public bool ReassignDocumentCategories(DCDocumentCategory source, DCDocumentCategory dest)
        {
            bool retval = true;
            this.SuspendEvents();
            try
            {
                // This call suspends and resumes events again inside the outer suspension.
                DCDocument[] tocopy = this.LoadDocumentsForCategory(source);
                DBOpResult res;
                foreach (DCDocument item in tocopy)
                {
                    item.Category = dest;
                    // The flag is cleared right after each update, so it covers only that one
                    // call.
                    item.AllowUpdateEvenIfLocked = true;
                    res = item.DbUpdate();
                    item.AllowUpdateEvenIfLocked = false;

                    if (res.Result != EDBResult.Success && res.Result != EDBResult.SuccessWithInfo)
                    {
                        retval = false;
                        break;
                    }
                }
                if (retval == false)
                {
                    //we need to undo the work above.
                    foreach (DCDocument item in tocopy)
                    {
                        if (item.CategoryId == dest.Key)
                        {
                            item.Category = source;
                            item.AllowUpdateEvenIfLocked = true;
                            item.DbUpdate();
                            item.AllowUpdateEvenIfLocked = false;
                        }
                    }
                }
            }
            catch (Exception E)
            {
                retval = false;
                Console.WriteLine("Error reassigning document categories : " + E.Message);
            }
            this.ResumeEvents();
            return retval;
        }
        #endregion cat name lookup methods
        #endregion category handling methods


        #region caching methods
        #region attachments
        internal void AddAttachmentToCache(DCDocumentAttachment item)
        {
            // Uses Add, so an AttachmentKey that is already cached throws ArgumentException.
            this.m_cachedAttachments.Add(item.AttachmentKey, item);
            
            //no event fired: something else does it.
        }
        internal void RemoveAttachmentFromCache(DCDocumentAttachment item)
        {
            // ExistingItemRemoved is raised even when the key was not cached, because Remove on a
            // missing key just returns false.
            this.m_cachedAttachments.Remove(item.AttachmentKey);

            POAEventArgs pargs = new POAEventArgs(EInfoChangedReason.SpecificDataModified,
                EPOAEventSpecifics.ExistingItemRemoved);
            pargs.ModifiedObjects = new object[] { item };
            this.OnInfoChanged(pargs);
        }
        #endregion
        
        #region documents
        internal void RemoveDocumentFromCache(DCDocument item)
        {
            // Removes by DocumentId, then raises ExistingItemRemoved carrying the document,
            // whether or not it was cached.
            this.m_cachedDocument.Remove(item.DocumentId);

            POAEventArgs pargs = new POAEventArgs(EInfoChangedReason.SpecificDataModified,
                                    EPOAEventSpecifics.ExistingItemRemoved);
            pargs.ModifiedObjects = new object[] { item };
            this.OnInfoChanged(pargs);

        }
        #endregion

        #region categories
        internal void AddCategoryToCache(DCDocumentCategory item)
        {
            // Needs m_cachedCategories to be loaded, because Add is called on it directly. A List
            // accepts the same item twice.
            this.m_cachedCategories.Add(item);

            POAEventArgs pargs = new POAEventArgs(EInfoChangedReason.SpecificDataModified,
                                    EPOAEventSpecifics.NewItemsAdded);
            pargs.ModifiedObjects = new object[] { item };
            this.OnInfoChanged(pargs);
        }
        internal void RemoveCategoryFromCache(DCDocumentCategory item)
        {
            // Removes the first equal item. The event is raised whether or not the item was found.
            this.m_cachedCategories.Remove(item);

            POAEventArgs pargs = new POAEventArgs(EInfoChangedReason.SpecificDataModified,
                                    EPOAEventSpecifics.ExistingItemRemoved);
            pargs.ModifiedObjects = new object[] { item };
            this.OnInfoChanged(pargs);
        }
        #endregion

        #region documents
        internal void AddDocumentToCache(DCDocument item)
        {
            // Uses Add, so a DocumentId that is already cached throws. Each call raises its own
            // NewItemsAdded event.
            this.m_cachedDocument.Add(item.DocumentId, item);

            POAEventArgs pargs = new POAEventArgs(EInfoChangedReason.SpecificDataModified,
                                    EPOAEventSpecifics.NewItemsAdded);
            pargs.ModifiedObjects = new object[] { item };
            this.OnInfoChanged(pargs);
         }
        #endregion




        // called by other methods to load the entity, for use in LoadDocumentsForEntity		
        internal IDocumentAttachmentEntity GetEntity(DocumentAttachmentKey attachmentKey)
        {
                // Returns the cached entity for the key's LongKey, or builds one from ForiegnKey
                // according to Type and caches it when it is not null. Unfiled returns a new
                // entity without caching it. Any type not in the switch throws
                // NotSupportedException.
                IDocumentAttachmentEntity retval = null;

                if (!this.m_cachedEntitys.TryGetValue(attachmentKey.LongKey, out retval)) 
                {
                    switch (attachmentKey.Type)
                    {
                        case EAttachmentEntityType.Patient: 
                            retval = new Patient(attachmentKey.ForiegnKey);
                            break;
                        case EAttachmentEntityType.Provider: 
                            // Providers come from the shared user cache and can be null. In that
                            // case nothing is cached and null is returned.
                            retval = RallatoSysCache.Users.FindById(attachmentKey.ForiegnKey);
                            break;
                        case EAttachmentEntityType.Employer: 
                            retval = new Employer(attachmentKey.ForiegnKey);
                            break;
                        case EAttachmentEntityType.MedicalInsuranceCarrier: 
                            retval = new Rallato.POAssist.Insurance.MedicalCarrier(attachmentKey.ForiegnKey);
                            break;
                        case EAttachmentEntityType.DentalInsuranceCarrier: 
                            retval = new Rallato.POAssist.Insurance.DentalCarrier(attachmentKey.ForiegnKey);
                            break;
                        case EAttachmentEntityType.ReferredBy: 
                            retval = new ReferredByEntity(attachmentKey.ForiegnKey);
                            break;
                        case EAttachmentEntityType.ReferredTo:
                            retval = new ReferredToEntity(attachmentKey.ForiegnKey);
                            break;
                        case EAttachmentEntityType.Unfiled: 
                            return new UnfiledDocumentEntity();
                        default:
                            throw new NotSupportedException("Haven't written this part yet.");
                    }
                    if (retval != null)
                    {
                        //aren't they in there?
                        this.m_cachedEntitys.Add(attachmentKey.LongKey, retval);
                    }
                }
                return retval;
            }

            /// <summary>
            /// Loads all entities of the specified type within the specified alphabetical
            /// name range - case insensitive.  The intent is to provide search capability
            /// for numerics as well, but might end up not... jan 05 2005
            /// </summary>
            /// <param name="beginNameRange">first legal name for the range, inclusive</param>
            /// <param name="endNameRange">last legal name for the range, exclusive</param>
            /// <param name="entityType">the entity type being searched</param>
            /// <returns></returns>
            internal List<IDocumentAttachmentEntity> LoadByNameRange(string beginNameRange, string endNameRange, EAttachmentEntityType entityType)
            {
                // For each supported type, the matching entities are loaded first. When any are
                // found, one range query also fetches their attachment join records. Providers
                // instead load their attachments one by one through LoadAttachmentsForEntity. The
                // entities are then put into m_cachedEntitys, which lets later
                // LoadAttachmentsForEntity calls answer from the cache. Unfiled and unknown types
                // throw inside the try and return an empty list.
                List<IDocumentAttachmentEntity> retval = new List<IDocumentAttachmentEntity>();
                EntityCollection records = null;
                this.SuspendEvents();
                try
                {
                    if (entityType == EAttachmentEntityType.Patient)
                    {
                        //ok, first the patient names
                        foreach (Patient p in Patient.LoadPatientsByRange(beginNameRange, endNameRange))
                        {
                            retval.Add(p);
                        }
                        //then their attachments, because they're all OneJoins...
                        if (retval.Count != 0)
                        {
                            // Queried with the same bounds as the patient names.
                            records = PatientAttachmentOJRecord.LoadByRange(beginNameRange, endNameRange);
                        }
                    }
                    else if (entityType == EAttachmentEntityType.Provider)
                    {
                        foreach (Provider prov in RallatoSysCache.Users.GetUsersByNameRange(beginNameRange, endNameRange))
                        {
                            retval.Add(prov);

                            //then their attachments
                            if (!this.m_cachedEntitys.ContainsKey(prov.AttachmentKey.LongKey))
                            {
                                // This call caches the provider through GetEntity, so the entity
                                // loop below finds it already present and skips it.
                                this.LoadAttachmentsForEntity(prov.AttachmentKey);
                            }
                        }
                    }
                    else if (entityType == EAttachmentEntityType.Employer)
                    {
                        foreach (Employer p in Employer.LoadEmployersByRange(beginNameRange, endNameRange))
                        {
                            retval.Add(p);
                        }
                        //then their attachments, because they're all OneJoins...
                        if (retval.Count != 0)
                        {
                            records = EmployerAttachmentOJRecord.LoadByRange(beginNameRange, endNameRange);
                        }
                    }
                    else if (entityType == EAttachmentEntityType.DentalInsuranceCarrier)
                    {
                        foreach (Rallato.POAssist.Insurance.InsuranceCarrier p in Rallato.POAssist.Insurance.InsuranceCarrier.LoadInsuranceCarriersByRange(beginNameRange, endNameRange, true))
                        {
                            retval.Add(p);
                        }
                        //then their attachments, because they're all OneJoins...
                        if (retval.Count != 0)
                        {
                            records = InsuranceAttachmentOJRecord.LoadByRange(beginNameRange, endNameRange, EAttachmentEntityType.DentalInsuranceCarrier);
                        }
                    }
                    else if (entityType == EAttachmentEntityType.MedicalInsuranceCarrier)
                    {
                        foreach (Rallato.POAssist.Insurance.InsuranceCarrier p in Rallato.POAssist.Insurance.InsuranceCarrier.LoadInsuranceCarriersByRange(beginNameRange, endNameRange, false))
                        {
                            retval.Add(p);
                        }
                        //then their attachments, because they're all OneJoins...
                        if (retval.Count != 0)
                        {
                            records = InsuranceAttachmentOJRecord.LoadByRange(beginNameRange, endNameRange, EAttachmentEntityType.MedicalInsuranceCarrier);
                        }
                    }
                    else if (entityType == EAttachmentEntityType.ReferredBy)
                    {
                        foreach (ReferredEntityBase r in ReferredEntityBase.LoadReferralsByRangeAndType(beginNameRange, 
                                                                endNameRange, EAttachmentEntityType.ReferredBy))
                        {
                            retval.Add(r);
                        }

                        //then their attachments, because they're all OneJoins...
                        if (retval.Count != 0)
                        {
                            records = ReferralAttachmentOJRecord.LoadByRange(beginNameRange, endNameRange, EAttachmentEntityType.ReferredBy);
                        }
                    }
                    else if (entityType == EAttachmentEntityType.ReferredTo)
                    {
                        foreach (ReferredEntityBase r in ReferredEntityBase.LoadReferralsByRangeAndType(beginNameRange 
                                            , endNameRange, EAttachmentEntityType.ReferredTo))
                        {
                            retval.Add(r);
                        }
                        //then their attachments, because they're all OneJoins...
                        if (retval.Count != 0)
                        {
                            records = ReferralAttachmentOJRecord.LoadByRange(beginNameRange, endNameRange, EAttachmentEntityType.ReferredTo);
                        }
                    }
                    else if (entityType == EAttachmentEntityType.Unfiled)
                    {
                        throw new NotSupportedException("Unfiled entities may not be range filtered.");
                    }
                    else
                        throw new NotSupportedException("Invalid Entity Type");

                    // Entities are cached only after the whole type branch has finished. An
                    // exception before this point leaves the loaded entities uncached.
                    if (retval.Count > 0)
                    {
                        foreach (IDocumentAttachmentEntity entity in retval)
                        {
                            DocumentAttachmentKey dak = entity.AttachmentKey;
                            if (!this.m_cachedEntitys.ContainsKey(dak.LongKey))
                            {
                                this.m_cachedEntitys.Add(dak.LongKey, entity);
                            }
                        }
                        if (records != null)
                        {
                            if (records.Count != 0)
                            {
                                List<DocAttachmentRecord> loadme = new List<DocAttachmentRecord>();
                                foreach (IGetAttachmentSubRecord oj in records)
                                {
                                    // Each join record supplies its plain attachment record, so
                                    // every type feeds the same AddAttachmentsToCache call, which
                                    // raises a single NewItemsAdded event for the batch.
                                    loadme.Add(oj.GetAttachmentSubRecord());
                                }

                                this.AddAttachmentsToCache(loadme);
                            }
                        }
                    }
                }
                catch (Exception E)
                {
                    // The returned list can hold entities loaded before the failure.
                    Console.WriteLine("An error occurred loading entities in a range :" + E.Message);
                }

                this.ResumeEvents();
                return retval;
            }

        #endregion caching methods


        #region general propogated methods
        /// <summary>
        /// Clears the internal cache, then announces that it has been cleared.
        /// </summary>
        public void Clear(bool FireClearEvent)
        {
            // The same args object goes to every InfoChanging listener. Only if Cancel is still
            // false afterwards are all caches, categories included, purged. FireClearEvent decides
            // whether ObjectCleared follows.
            POAssistCancelEventArgs e = new POAssistCancelEventArgs();
            this.OnInfoChanging(e);
            if (!e.Cancel)
            {
                this.PurgeCaches(true);

                if (FireClearEvent)
                {
                    this.OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
                }
            }
        }
        public void Refresh()
        {
            // Asks InfoChanging listeners, then calls Clear(false), which asks them a second time.
            // If that second answer cancels, the caches stay but ObjectRefreshed is still raised.
            POAssistCancelEventArgs e = new POAssistCancelEventArgs();
            this.OnInfoChanging(e);
            if (!e.Cancel)
            {
                this.Clear(false);

                this.OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
            }
        }
        #endregion general propogated methods


        #region event firing mechanism

        #region InfoChangedEvent
        /// <summary>
        /// Raised through OnInfoChanged, which defers it while events are suspended.
        /// </summary>
        public event InfoChanged InfoChangedEvent;

        /// <summary>
        /// causes the InfoChanged event to be fired if one has been registered.
        /// </summary>
        /// <param name="e"></param>
        public void OnInfoChanged(POAEventArgs e)
        {
            // With no subscriber the event is dropped, even while suspended, so nothing is queued
            // for ResumeEvents.
            if (null != this.InfoChangedEvent)
            {
                // While suspended, the args go to the suspender and the method returns without
                // notifying anyone.
                if(this.m_suspender.IsSupsended)
                {
                    this.m_suspender.CacheEvent(e);
                    return;
                }
                this.InfoChangedEvent(this, e);
            }
        }
        #endregion InfoChangedEvent

        #region InfoChangingEvent
        public event CancelablePOAssistEventHandler InfoChangingEvent;

        /// <summary>
        /// causes the InfoChanging event to be fired if one has been registered.
        /// </summary>
        /// <param name="e"></param>
        public void OnInfoChanging(POAssistCancelEventArgs e)
        {
            // InfoChanging is never suspended. Listeners get it at once, and Clear and Refresh
            // rely on this to read Cancel straight after the call.
            if (null != this.InfoChangingEvent)
            {
                this.InfoChangingEvent(this, e);
            }
        }
        #endregion InfoChangingEvent

        #region event suspend/resume
        /// <summary>
        /// Causes events to no longer fire and cache themselves, to be issued later 
        /// when a matching ResumeEvents method is called.
        /// </summary>
        public void SuspendEvents()
        {
            this.m_suspender.SuspendEvents();
        }
        /// <summary>
        /// Restores events to being enabled, and recalculates all the cached events.  
        /// Call only once for every time you call SuspendEvents (nesting allowed)!
        /// </summary>
        public void ResumeEvents()
        {
            // Methods in this class call this after their try/catch blocks, pairing it with the
            // SuspendEvents made earlier in the same method.
            this.m_suspender.ResumeEvents();
        }
        #endregion event suspend/resume
        #endregion event firing mechanism
    }
}
#pragma warning restore 1591
