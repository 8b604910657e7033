/*
 * Adapts one document attachment to the third-party print interface. The constructor stores the
 * filter, the attachment and the entity name, and reads the printer default from the settings.
 * Printer name, number of copies and collate are kept in fields that the caller may change before
 * printing. The other properties read from the attachment or from the settings each time they are
 * accessed, so they reflect the current values rather than values captured at construction.
 */
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.POAssist.Documents;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Common.Documents;

namespace Rallato.Document.CommonUtils
{
    internal class ThirdPartyPrintData : Rallato.Common.Reports.IThirdPartyPrint
    {
        #region private data member
        private Rallato.POAssist.Documents.DCDocumentAttachment m_curAttachment;
        private Rallato.POAssist.Documents.DocumentFilter m_filter;
        private string m_activeEntityName;
        private string m_printerName;
        private int m_numberOfCopies;
        private bool m_collate;
        #endregion

        public ThirdPartyPrintData(Rallato.POAssist.Documents.DocumentFilter filter, DCDocumentAttachment curAttachment, string activeEntityName)
        {
            m_filter = filter;
            m_curAttachment = curAttachment;
            m_activeEntityName = activeEntityName;

            m_printerName = Rallato.Document.CommonUtils.Settings.DCSettingsManager.Printer.DefaultPrinterName;
            // Only an exact, case-sensitive match of the settings placeholder is replaced; any
            // other name is passed through unchanged.
            if (string.Compare(m_printerName, "<Default Printer>") == 0)
            {
                m_printerName = "";     //An empty string means the default printer.
            }
            // Until the caller sets them, printing defaults to one copy with no collation.
            m_numberOfCopies = 1;
            m_collate = false;
        }
        #region IThirdPartyPrint members
        public Rallato.Common.Documents.EDocumentFormat DocumentFormat
        {
            get
            {
                return m_curAttachment.Document.DocumentFormat;
            }
        }
        public object DocumentData
        {
            get
            {
                // Only the first page's data is handed over, and the code assumes the document has
                // at least one page.
                return m_curAttachment.Document.DocumentPages[0].PageData;
            }
        }
        public string DefaultPrinterName
        {
            get
            {
                return m_printerName;
            }
            set
            {
                m_printerName = value;
            }
        }
        public int NumberOfCopies
        {
            get
            {
                return m_numberOfCopies;
            }
            set
            {
                m_numberOfCopies = value;
            }
        }
        public bool Collate
        {
            get
            {
                return m_collate;
            }
            set
            {
                m_collate = value;
            }
        }
        public string Date
        {
            get
            {
                // The short date format depends on the current culture, so the same date can print
                // differently on different machines.
                string date = m_curAttachment.Document.ModifiedDate.ToShortDateString();
                return date;
            }
        }
        public string Field2
        {
            get
            {
                // This label names the kind of entity the filter selects, and Field2Value gives
                // the name of the current entity of that kind.
                return ThirdPartyPrintData.GetAttachmentEntityTypeName(m_filter.FilterType);
            }
        }
        public string Field2Value
        {
            get
            {
                return m_activeEntityName;
            }
        }
        public bool IncludeFooters
        {
            get
            {
                // Read from the settings on each access, so a change made after construction still
                // applies.
                return DCSettingsManager.Printer.IncludeFooter;
            }
        }
        #endregion
        #region public static members
        /// <summary>
        /// Maps an attachment entity type to a printable label; any type not listed here, including
        /// new enum values, yields "Undefined".
        /// </summary>
        public static string GetAttachmentEntityTypeName(EAttachmentEntityType eAttachmentType)
        {
            string retValue = "Undefined";
            switch (eAttachmentType)
            {
                case EAttachmentEntityType.ReferringDocumentAttachment:
                    retValue = "Referred BY";
                    break;
                case EAttachmentEntityType.EntityAttachment_Insurance_Dental:
                    retValue = "Dental Insurance";
                    break;
                case EAttachmentEntityType.EntityAttachment_PatientEmployer:
                    retValue = "Employer";
                    break;
                case EAttachmentEntityType.EntityAttachment_Insurance_Medical:
                    retValue = "Medical Insurance";
                    break;
                case EAttachmentEntityType.EntityAttachment_Patient:
                    retValue = "Patient";
                    break;
                case EAttachmentEntityType.EntityAttachment_Provider:
                    retValue = "Provider";
                    break;
                case EAttachmentEntityType.ReferredDocumentAttachment:
                    retValue = "Referred TO";
                    break;
                default:
                    retValue = "Undefined";
                    break;
            }
            return retValue;
        }
        #endregion       
    }
}
