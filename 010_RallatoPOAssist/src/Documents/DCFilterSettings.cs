/*
 * Holds the criteria for choosing entities of one attachment type and then their document
 * attachments. It converts to and from XML through XLMGenerator, and the XMLEngine attributes map
 * its properties to short node names. FilteredEntities picks entities by mode: one default entity,
 * a patient's family, or a name range loaded through the manager and cached until the mode or a
 * range bound changes. FilteredAttachmentsForEntity then keeps the attachments whose document
 * reference date and category fit the date window and category list. FilterDescription summarizes
 * the same settings as text.
 */
using System;
using System.Collections.Generic;
using Rallato.PORep;
using Rallato.PORep.Documents;
using Rallato.Common.Documents;
using Rallato.XMLEngine;

namespace Rallato.POAssist.Documents
{
    [XMLDocument("FilterSettings")]
    public class DCFilterSettings
    {
        public DCFilterSettings() { }

        /// <summary>
        /// The entity type decides which default entity DefaultEntity accepts and which labels the
        /// description uses.
        /// </summary>
        public DCFilterSettings(EAttachmentEntityType entityType)
        {
            _entityType = entityType;
        }

        #region Class properties
        /// <summary>
        /// Builds text for the current mode. Single-entity mode adds a type label before the name
        /// for employers, referrals and insurance, while patients and provider staff get the name
        /// alone. Family mode shows the guarantor's name, and range mode delegates to
        /// GenerateFilterDescriptionForRange. A missing or invalid default entity gives an empty
        /// string.
        /// </summary>
        public string FilterDescription
        {
            get
            {
                string retVal = "";
                switch (_filterMode)
                {
                    case EFilterMode.BySingleEntity:
                        if (_defaultEntity != null && _defaultEntity.IsValid)
                        {
                            switch (_entityType)
                            {
                                 case EAttachmentEntityType.Employer:
                                    retVal = "Employer: ";
                                    break;
                                case EAttachmentEntityType.ReferredBy:
                                    retVal = "Referred BY: ";
                                    break;
                                case EAttachmentEntityType.ReferredTo:
                                    retVal = "Referred TO: ";
                                    break;
                                case EAttachmentEntityType.DentalInsurance:
                                    retVal = "Dental Insurance: ";
                                    break;
                                case EAttachmentEntityType.MedicalInsurance:
                                    retVal = "Medical Insurance: ";
                                    break;
                            }
                            retVal += _defaultEntity.Name_TitleBar;
                        }
                        break;
                    case EFilterMode.ByFamily:
                        {
                            if (_defaultEntity != null && _defaultEntity.IsValid )
                            {
                                retVal = (_defaultEntity as Patient).Guarantor.Name_TitleBar;
                            }
                        }
                        break;
                    case EFilterMode.ByEntitySearchRange:
                        {
                            switch(_entityType)
                            {
                                case EAttachmentEntityType.Patient:
                                    retVal = GenerateFilterDescriptionForRange("Patient Range");
                                    break;
                                case EAttachmentEntityType.ProviderStaff:
                                    retVal = GenerateFilterDescriptionForRange("Provider and Staff Range ");
                                    break;
                                case EAttachmentEntityType.Employer:
                                    retVal = GenerateFilterDescriptionForRange("Employer Range ");
                                    break;
                                case EAttachmentEntityType.ReferredBy:
                                    retVal = GenerateFilterDescriptionForRange("Referred BY Range ");
                                    break;
                                case EAttachmentEntityType.ReferredTo:
                                    retVal = GenerateFilterDescriptionForRange("Referred TO Range ");
                                    break;
                                case EAttachmentEntityType.DentalInsurance:
                                    retVal = GenerateFilterDescriptionForRange("Dental Insurance Range ");
                                    break;
                                case EAttachmentEntityType.MedicalInsurance:
                                    retVal = GenerateFilterDescriptionForRange("Medical Insurance Range ");
                                    break;
                            }
                        }
                        break;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Appends the range in brackets, and an empty, null or &lt;ALL&gt; bound (in any letter
        /// case) is shown as &lt;ALL&gt;. Begin "Smith" with no end gives "Patient Range [Smith -
        /// &lt;ALL&gt;]". No begin with end "Jones" gives "[&lt;ALL&gt; - Jones]", and with neither
        /// bound the result is just "[&lt;ALL&gt;]".
        /// </summary>
        private string GenerateFilterDescriptionForRange(string returnValue)
        {
            returnValue += " [";
            bool baseIsAll = false;
            if(BeginNameRange == null || BeginNameRange.Length == 0 || String.Compare(BeginNameRange,ALL_PLACE_HOLDER,true) == 0)
            {
                baseIsAll = true;
                returnValue += ALL_PLACE_HOLDER;
            }
            else
                returnValue += BeginNameRange;

            if(EndNameRange == null || EndNameRange.Length == 0 || String.Compare(EndNameRange,ALL_PLACE_HOLDER,true) == 0)
            {
                if( baseIsAll == false)
                    returnValue += " - " + ALL_PLACE_HOLDER;
            }
            else
                returnValue += " - " + EndNameRange;

            returnValue += "]";
            return returnValue;
        }
        [XMLSingleNodeAttribute("ET")]
        public EAttachmentEntityType EntityType { get { return _entityType; } set { _entityType = value; } }
        /// <summary>
        /// The setter silently ignores an entity whose attachment key type differs from EntityType.
        /// </summary>
        internal IDocumentAttachmentEntity DefaultEntity 
        { 
            get
            {
                return _defaultEntity;
            }
            set
            {
                if (value.AttachmentKey.Type == _entityType)
                    _defaultEntity = value;
            }

        }

        /// <summary>
        /// Changing the mode drops the cached range result. Mode and DefaultEntity carry no XML
        /// attribute.
        /// </summary>
        public EFilterMode Mode 
        {
            get
            {
                return _filterMode;
            }
            set
            {
                if (_filterMode != value)
                    _EntitiesByRange = null;
                _filterMode = value;
            }
        }

        [XMLSingleNodeAttribute("TD")]
        public DateTime ToDate { get { return _toDate; } set { _toDate = value; } }
        [XMLSingleNodeAttribute("FD")]
        public DateTime FromDate { get { return _fromDate; } set { _fromDate = value; } }

        [XMLSingleNodeAttribute("AAT")]
        public EAdditionalPatientAttachmentTypes AdditionalAttachmentsTypes 
        { 
            get
            {
                return _additionalAttachmentTypes;
            }
            set
            {
                _additionalAttachmentTypes = value;
            }
        }

        /// <summary>
        /// An empty list lets every category pass. IsValidFilteredAttachment matches these ids
        /// against the Key of the document's category.
        /// </summary>
        [XMLListAttribute("CATS")]
        public List<int> CategoryIds
        {
            get
            {
                return _filteredCategories;
            }
            set
            {
                _filteredCategories = value;
            }
        }

        /// <summary>
        /// Changing a bound clears the cached range result, so the next FilteredEntities call loads
        /// it again.
        /// </summary>
        [XMLSingleNodeAttribute("RS")]
        public string BeginNameRange 
        {
            get
            {
                return _beginNameRange;
            }
            set
            {
                if(_beginNameRange != value)
                    _EntitiesByRange = null;
                _beginNameRange = value;
            }
        }

        /// <summary>
        /// Follows the same cache rule as BeginNameRange.
        /// </summary>
        [XMLSingleNodeAttribute("RE")]
        public string EndNameRange 
        { 
            get
            {
                return _endNameRange;
            }
            set
            {
                if (_endNameRange != value)
                    _EntitiesByRange = null;
                _endNameRange = value;
            }
        }

        
        /// <summary>
        /// Returns a new list on each call. In range mode the cached list is reused while mode and
        /// bounds stay the same, so manager is used only when a reload is needed.
        /// </summary>
        public List<IDocumentAttachmentEntity> FilteredEntities(DocumentManager manager)
        {
            List<IDocumentAttachmentEntity> returnContainer = new List<IDocumentAttachmentEntity>();

            switch (_filterMode)
            {
                case EFilterMode.BySingleEntity:
                    if (_defaultEntity != null && _defaultEntity.IsValid)
                        returnContainer.Add(_defaultEntity);
                    break;
                case EFilterMode.ByFamily:
                    if(_defaultEntity != null && _defaultEntity.IsValid && _defaultEntity is Patient)
                    {
						returnContainer.AddRange((_defaultEntity as Patient).FamilyMembers);
                    }
                    break;
                case EFilterMode.ByEntitySearchRange:
                    {
                        if(_EntitiesByRange == null)
                            _EntitiesByRange = manager.LoadByNameRange(BeginNameRange,EndNameRange+((String.IsNullOrEmpty(EndNameRange))?"":"z"),EntityType);
                        if(_EntitiesByRange.Count != 0)
                            returnContainer.AddRange(_EntitiesByRange);
                    }
                        break;
            }
            return returnContainer;
        }

        /// <summary>
        /// Returns an empty list for an invalid entity. When no date or category filter is set, all
        /// of the entity's attachments are taken as loaded; otherwise each one is checked with
        /// IsValidFilteredAttachment.
        /// </summary>
        internal List<DCDocumentAttachment> FilteredAttachmentsForEntity(DocumentManager manager, IDocumentAttachmentEntity entity)
        {
            List<DCDocumentAttachment> returnContainer = new List<DCDocumentAttachment>();
            if (IsValidFilteredEntity(entity))
            {
                if (NoFilterPassNeeded)
                    returnContainer.AddRange(manager.LoadAttachmentsForEntity(entity.AttachmentKey));
                else
                {
                    foreach (DCDocumentAttachment dda in manager.LoadAttachmentsForEntity(entity.AttachmentKey))
                    {
                        if (IsValidFilteredAttachment(manager, dda) == true)
                            returnContainer.Add(dda);
                    }
                }
            }
            return returnContainer;
        }

        private bool IsValidFilteredEntity(IDocumentAttachmentEntity entity)
        {
            return entity.IsValid;
        }

        /// <summary>
        /// True only when the date window is open and no categories are listed. The default ToDate,
        /// DateTime.MaxValue, is not earlier than MaxValue.Date, so it counts as open. A ToDate on
        /// an earlier day, a FromDate other than MinValue, or any category id turns filtering on.
        /// </summary>
        private bool NoFilterPassNeeded 
        { 
            get 
            {
                return !((_toDate < DateTime.MaxValue.Date)
                        || (_fromDate != DateTime.MinValue) || (_filteredCategories.Count != 0));
            }
        }

        /// <summary>
        /// Compares calendar days only and includes both ends. For example, with FromDate at 10:00
        /// on some day, a document referenced at 08:00 that same day still passes.
        /// </summary>
        private bool IsValidFilteredAttachment(DocumentManager manager, DCDocumentAttachment attachment)
        {
            bool retval = false;
            if (attachment.Document.ReferenceDate.Date <= this.ToDate.Date)
                if (attachment.Document.ReferenceDate.Date >= this.FromDate.Date)
                    if(_filteredCategories.Count == 0 || _filteredCategories.Contains(attachment.Document.Category.Key))
                           retval = true;
            return retval;
        }
        #endregion

        #region XML Methods

        /// <summary>
        /// Produces the XML text that FromXML turns back into a new settings object.
        /// </summary>
        public string GetXMLVersion()
        {
            XLMGenerator generator = new XLMGenerator();
            string retString;
            retString = generator.ToXML(this);

            return retString;
        }

        public static DCFilterSettings FromXML(string xml)
        {
            XLMGenerator generator = new XLMGenerator();
            DCFilterSettings retVal = (DCFilterSettings)generator.ToClass(typeof(DCFilterSettings), xml);

            return retVal;
        }

        #endregion

        /// <summary>
        /// Placeholder for an unbounded end of the name range in descriptions.
        /// </summary>
        internal const string ALL_PLACE_HOLDER = "<ALL>";

        EAdditionalPatientAttachmentTypes _additionalAttachmentTypes;
        /// <summary>
        /// MaxValue and MinValue mark an open date window; see NoFilterPassNeeded.
        /// </summary>
        DateTime _toDate = DateTime.MaxValue;
        DateTime _fromDate = DateTime.MinValue;
        EFilterMode _filterMode;
        IDocumentAttachmentEntity _defaultEntity;
        List<int> _filteredCategories = new List<int>();
        /// <summary>
        /// Result of the last name-range load; null means it must be loaded again.
        /// </summary>
        List<IDocumentAttachmentEntity> _EntitiesByRange;
        
        EAttachmentEntityType _entityType;
        string _beginNameRange;
        string _endNameRange;

        /// <summary>
        /// Refreshes the default entity only when it implements IPOAssist; other entities are left
        /// unchanged.
        /// </summary>
        internal void RefreshDefaultEntity()
        {
            if (_defaultEntity is IPOAssist)
                (_defaultEntity as IPOAssist).Refresh();
        }

    }
}
