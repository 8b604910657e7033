/*
 * Represents one document category owned by a DocumentManager, wrapping a DocCategoryRecord for
 * its key and name. Validate applies the category rules before each database call: a count limit
 * and the reserved missing-category name on add, a name-in-use check on update, and no remaining
 * documents on delete. A successful add or delete updates the manager's category cache, and a
 * successful update or reload is announced through the manager's OnInfoChanged. A single shared
 * in-memory consent category with key -1 is handed out by ReservedConsentCategory.
 */
using System;
using Rallato.PORep.Documents;
using Rallato.XMLEngine;

namespace Rallato.POAssist.Documents
{
    /// <summary>
    /// Encapsulates the storage and manipulation of document categories
    /// </summary>
    [XMLDocument("CAT")]
    public class DCDocumentCategory : IDBAware
    {
        internal const string CONSENT_CATEGORY_NAME = "Treatment Planner Consent Forms";
        internal const string MISSING_CATEGORY_NAME = "Unknown-Type";
        /// <summary>
        /// IsReservedName checks a name against both entries.
        /// </summary>
        internal static readonly string[] RESERVED_CATEGORY_NAMES = new string[] {CONSENT_CATEGORY_NAME, MISSING_CATEGORY_NAME };

        public const int MAX_ALLOWED_CATEGORIES = 99;
        public const int MAX_DESCRIPTION_LEN = 40;
        private DocumentManager m_theMan;
        private DocCategoryRecord m_baseRecord;

        internal DCDocumentCategory(DocumentManager theMan, DocCategoryRecord baseRecord)
        {
            m_theMan = theMan;
            m_baseRecord = baseRecord;
        }

        /// <summary>
        /// Shared across all managers: built on the first call and returned as is afterwards, so
        /// the manager passed on later calls is ignored and the first one stays attached.
        /// </summary>
        private static DCDocumentCategory _reservedConsentCategory = null;
        public static DCDocumentCategory ReservedConsentCategory(DocumentManager theMan)
        {
            if (_reservedConsentCategory == null)
            {
                DocCategoryRecord rec = new DocCategoryRecord();
                // -1 is nonzero, so this in-memory category passes IsValid even though nothing
                // here saves its record.
                rec.Key = -1;
                rec.Name = CONSENT_CATEGORY_NAME;
                _reservedConsentCategory = new DCDocumentCategory(theMan, rec);
            }

            return _reservedConsentCategory;
        }

        /// <summary>
        /// Case-insensitive match against each reserved name; for example "unknown-type" returns
        /// true.
        /// </summary>
        public static bool IsReservedName(string checkMeOut)
        {
            foreach (string reservedName in RESERVED_CATEGORY_NAMES)
            {
                if (0 == string.Compare(checkMeOut, reservedName, true))
                    return true;
            }

            return false;
        }


        [XMLSingleNode("Key")]
        public int Key { get { return m_baseRecord.Key; } }

        [XMLSingleNode("DES")]
        public string Name
        {
            get { return m_baseRecord.Name; }
            set { m_baseRecord.Name = value; }
        }

        /// <summary>
        /// Any nonzero key counts, including the consent category's -1.
        /// </summary>
        public bool IsValid
        {
            get { return 0 != Key; }
        }

        public override string ToString()
        {
            return this.Name;
        }

        public bool IsReservedCategory
        {
            get { return IsReservedName(this.Name); }
        }
    
        #region IDBAware Interface Members
        /// <summary>
        /// Saves only when validation passes, then adds this category to the manager's cache; a
        /// false return from Save leaves the cache untouched.
        /// </summary>
        public DBOpResult DbAdd()
        {
            DBOpResult res = Validate(EValidationOperation.AddRecord);
            try
            {
                if (res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
                {
                    if (!this.m_baseRecord.Save())
                    {
                        res.Result = EDBResult.GenericOperationFailure;
                        res.AdditionalInfoText = "Document Category could not be added";
                    }
                    else
                        m_theMan.AddCategoryToCache(this);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from Save or the cache update are written to the console and turned
                // into a failed result; Validate runs outside the try and is not covered.
                System.Console.WriteLine("Error, Adding new document category :" + ex.Message);
                res.Result = EDBResult.GenericOperationFailure;
                res.AdditionalInfoText = "Document Category could not be added";
            }
            return res;
        }

        /// <summary>
        /// On a good update the manager, not this object, raises ExistingItemModified with this
        /// category as the modified object.
        /// </summary>
        public DBOpResult DbUpdate()
        {
            DBOpResult res = Validate(EValidationOperation.UpdateRecord);
            if (res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
            {
                if (!this.m_baseRecord.Update())
                {
                    res.Result = EDBResult.GenericOperationFailure;
                    res.AdditionalInfoText = "Document Category could not be updated";
                }
                else
                {
                    POAEventArgs poa = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
                    poa.ModifiedObjects = new object[1] { this };
                    m_theMan.OnInfoChanged(poa);
                }
            }
            return res;
        }

        /// <summary>
        /// Validation first loads the category's documents, so a delete goes ahead only when none
        /// remain, and the cache entry is removed only after Delete succeeds.
        /// </summary>
        public DBOpResult DbDelete()
        {
            DBOpResult res = Validate(EValidationOperation.DeleteRecord);
            if (res.Result == EDBResult.Success || res.Result == EDBResult.SuccessWithInfo)
            {
                if (!this.m_baseRecord.Delete())
                {
                    res.Result = EDBResult.GenericOperationFailure;
                    res.AdditionalInfoText = "Document Category could not be deleted";
                }
                else
                    m_theMan.RemoveCategoryFromCache(this);
            }
            return res;
        }

        public DBOpResult Validate(EValidationOperation eOperation)
        {
            // Starts as ValidationFailed, so each branch only has to set Success or add its
            // reason.
            DBOpResult res = new DBOpResult(EDBResult.ValidationFailed);
            switch (eOperation)
            {
                case EValidationOperation.AddRecord:
                    {
                        // Compares the manager's current category count with
                        // MAX_ALLOWED_CATEGORIES.
                        if (this.m_theMan.Categories.Length > MAX_ALLOWED_CATEGORIES)
                        {
                            res.AdditionalInformation = EDBAdditionalInformation.RecordLimitExeceded;
                            res.AdditionalInfoText = "Only " + MAX_ALLOWED_CATEGORIES.ToString() + " document categories may be added.";
                        }
                        else if (0 == string.Compare(Name, MISSING_CATEGORY_NAME, true))
                        {
                            // Only the missing-category name is refused here, ignoring case; the
                            // consent name is not tested on add.
                            res.AdditionalInfoText = this.Name + " is a reserved name and may not be used";
                        }
                        else
                            res.Result = EDBResult.Success;
                    }
                    break;

                case EValidationOperation.UpdateRecord:
                    {
                        // The category passes itself along with its name to the manager's in-use
                        // check.
                        if (this.m_theMan.IsCategoryNameInUse(this.Name, this))
                        {
                            res.AdditionalInformation = EDBAdditionalInformation.DatabaseConstraintFailed;
                            res.AdditionalInfoText = "The category name " + Name + " is already in use";
                        }
                        else
                            res.Result = EDBResult.Success;
                    }
                    break;

                case EValidationOperation.DeleteRecord:
                    {
                        // Any document still tied to the category blocks deletion with a
                        // constraint failure.
                        DCDocument[] docs = this.m_theMan.LoadDocumentsForCategory(this);
                        if (docs.Length > 0)
                        {
                            res.AdditionalInformation = EDBAdditionalInformation.DatabaseConstraintFailed;
                            res.AdditionalInfoText = "There are still documents tied to document category " + Name + ".";
                        }
                        else
                            res.Result = EDBResult.Success;
                    }
                    break;

                case EValidationOperation.ReloadRecord:
                    // Reload validity rests only on a nonzero key.
                    if (IsValid)
                        res.Result = EDBResult.Success;
                    break;
            }
            return res;
        }

        /// <summary>
        /// The load runs with the current key whatever Validate returned; after a successful load
        /// the result is the one Validate produced and the manager is told the item changed.
        /// </summary>
        public DBOpResult Reload()
        {
            DBOpResult res = Validate(EValidationOperation.ReloadRecord);
            if (!this.m_baseRecord.Load(this.Key))
            {
                res.Result = EDBResult.GenericOperationFailure;
                res.AdditionalInfoText = "Unable to refresh record";
            }
            else
            {
                POAEventArgs poa = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
                poa.ModifiedObjects = new object[1] { this };
                m_theMan.OnInfoChanged(poa);
            }
            return res;
        }
        #endregion
    }
}
