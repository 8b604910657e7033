/*
 * Exposes a questionnaire response set as properties that read and write a QResponseSetRecord.
 * That record holds all the state except the collection of response records, which is kept in a
 * field of its own. The constructor fills the record with defaults for a new, unsaved set, while
 * SetResponseSetRecord swaps in a record built from a unique ID. Save, Update and SavePatientInfo
 * pass straight through to the record, and the caller picks between Save and Update because this
 * class does not choose by ID.
 */
using System;
using Rallato.Persist;
using Rallato.PORep;
using Rallato.PORep.Questionaire;

namespace Rallato.Questionnaire
{
    //=============================================================================
    // ResponseSet Class
    //=============================================================================
    public class QResponseSet 
    {
        /// <summary>
        /// Assigning a record changes every property value at once, since all of them except
        /// QResponseRecords read through it.
        /// </summary>
        public QResponseSetRecord   QResponseSetRecord {
            get { return m_ResponseSetRecord; }
            set { m_ResponseSetRecord = value; }
        }
        
        public int      UniqueID
        {
            get { return m_ResponseSetRecord.ResponseSetUniqueID; }
            set { m_ResponseSetRecord.ResponseSetUniqueID = value; }
        }

        /// <summary>
        /// Maps between FormRespondentTypes and the record's own respondent-type enum by numeric
        /// value, passing through short on write, so both enums must keep the same numbers for each
        /// respondent type.
        /// </summary>
        public FormRespondentTypes NewRespondentTypes
        {
            get { return (FormRespondentTypes)m_ResponseSetRecord.RespondentType; }
            set { m_ResponseSetRecord.RespondentType = (QResponseSetRecord.PQ_ResondentType)(short) value; }
        }

        public int      RespondentPatientID
        {
            get { return m_ResponseSetRecord.RespondentPatientId; }
            set { m_ResponseSetRecord.RespondentPatientId = value; }
        }

        /// <summary>
        /// Backed by the record's NewPatientGUID rather than a member with this property's name.
        /// </summary>
        public string   RespondentPatientGuid
        {
            get { return m_ResponseSetRecord.NewPatientGUID; }
            set { m_ResponseSetRecord.NewPatientGUID = value; }
        }

        public string   RespondentProviderID
        {
            get { return m_ResponseSetRecord.RespondentProviderId; }
            set { m_ResponseSetRecord.RespondentProviderId = value; }
        }

        public int      FormUniqueID
        {
            get { return m_ResponseSetRecord.FormUniqueID; }
            set { m_ResponseSetRecord.FormUniqueID = value; }
        }

        public DateTime ResponseDate
        {
            get { return m_ResponseSetRecord.ResponseDate; }
            set { m_ResponseSetRecord.ResponseDate = value; }
        }

        public DateTime EntryDate
        {
            get { return m_ResponseSetRecord.EntryDate; }
            set { m_ResponseSetRecord.EntryDate = value; }
        }

        /// <summary>
        /// Read-only here, and this class never sets it, so any value comes from the record itself.
        /// </summary>
        public DateTime ModifiedDate
        {
            get { return m_ResponseSetRecord.ModifiedDate; }
        }

        public DateTime ApptDate
        {
            get { return m_ResponseSetRecord.ApptDate; }
            set { m_ResponseSetRecord.ApptDate = value; }
        }

        public int      PatientSignatureID
        {
            get { return m_ResponseSetRecord.PatientSignatureID; }
            set { m_ResponseSetRecord.PatientSignatureID = value; }
        }

        public string   ResponseSetProviderID
        {
            get { return m_ResponseSetRecord.ResponseSetProviderId; }
            set { m_ResponseSetRecord.ResponseSetProviderId = value; }
        }

        public int      ProviderSignatureID
        {
            get { return m_ResponseSetRecord.ProviderSignatureID; }
            set { m_ResponseSetRecord.ProviderSignatureID = value; }
        }

        public string   SignRelationToPatient
        {
            get { return m_ResponseSetRecord.SignRelationToPatient; }
            set { m_ResponseSetRecord.SignRelationToPatient = value; }
        }
        
        public int      WitnessSignatureID
        {
            get { return m_ResponseSetRecord.WitnessSignatureID; }
            set { m_ResponseSetRecord.WitnessSignatureID = value; }
        }
        
        public string   FormName
        {
            get { return m_ResponseSetRecord.FormName; }
            set { m_ResponseSetRecord.FormName = value; }
        }

        public int      FormID
        {
            get { return m_ResponseSetRecord.FormID; }
            set { m_ResponseSetRecord.FormID = value; }
        }

        public DateTime FormDate
        {
            get { return m_ResponseSetRecord.FormDate; }
            set { m_ResponseSetRecord.FormDate = value; }
        }

        /// <summary>
        /// Backed by the record's Category member.
        /// </summary>
        public string   CategoryDesc
        {
            get { return m_ResponseSetRecord.Category; }
            set { m_ResponseSetRecord.Category = value; }
        }

        public bool     isWebResponse
        {
            get { return m_ResponseSetRecord.WebResponse; }
            set { m_ResponseSetRecord.WebResponse = value; }
        }

        public bool     isNewPatient
        {
            get { return m_ResponseSetRecord.NewPatient; }
            set { m_ResponseSetRecord.NewPatient = value; }
        }

        /// <summary>
        /// Kept in this class rather than in the record, and null until assigned, since the
        /// constructor does not set it.
        /// </summary>
        public EntityCollection QResponseRecords
        {
            get { return m_ResponseRecords; }
            set { m_ResponseRecords = value; }
        }

        public bool HasResponses
        {
            get { return m_ResponseSetRecord.HasResponses; }
            set { m_ResponseSetRecord.HasResponses = value; }
        }

        public bool HasPatientInfo
        {
            get { return m_ResponseSetRecord.FormHasPatientInfo; }
            set { m_ResponseSetRecord.FormHasPatientInfo = value; }
        }

        public bool PatientInfoHasUpdated
        {
            get { return m_ResponseSetRecord.PatientInfoHasUpdated; }
            set { m_ResponseSetRecord.PatientInfoHasUpdated = value; }
        }

        /// <summary>
        /// A set counts as valid once it has a nonzero unique ID; the constructor's default of 0
        /// makes a new set invalid.
        /// </summary>
        public bool isValid
        {
            get { return (m_ResponseSetRecord.ResponseSetUniqueID != 0); }
        }

        //-------------------------------------------Construction/Destruction
        public QResponseSet()
        {
            m_ResponseSetRecord = new QResponseSetRecord();
            // Zero marks a set that has not been stored, which is the value isValid tests.
            m_ResponseSetRecord.ResponseSetUniqueID = 0;
            m_ResponseSetRecord.RespondentType = (QResponseSetRecord.PQ_ResondentType)0;
            m_ResponseSetRecord.RespondentPatientId = 0;
            // The patient GUID and respondent provider ID start as empty strings, while the
            // response-set provider ID, relation, form name and category start as null.
            m_ResponseSetRecord.NewPatientGUID = "";	
            m_ResponseSetRecord.RespondentProviderId = "";
            m_ResponseSetRecord.FormUniqueID = 0;
            // Entry and form dates start at the time of construction, while the response and
            // appointment dates start at MinValue.
            m_ResponseSetRecord.EntryDate = DateTime.Now; 
            m_ResponseSetRecord.ResponseDate = DateTime.MinValue; 
            m_ResponseSetRecord.ApptDate = DateTime.MinValue; 	
            m_ResponseSetRecord.PatientSignatureID = 0;	
            m_ResponseSetRecord.ResponseSetProviderId = null;
            m_ResponseSetRecord.ProviderSignatureID = 0;	
            m_ResponseSetRecord.SignRelationToPatient = null;	
            m_ResponseSetRecord.WitnessSignatureID = 0; 	
            m_ResponseSetRecord.HasResponses = false; 	
            m_ResponseSetRecord.FormName = null;
            m_ResponseSetRecord.FormID = 0;
            m_ResponseSetRecord.FormDate = DateTime.Now; 
            m_ResponseSetRecord.Category = null;
            m_ResponseSetRecord.WebResponse = false;
            m_ResponseSetRecord.NewPatient = false;
            m_ResponseSetRecord.FormHasPatientInfo = false;
            m_ResponseSetRecord.PatientInfoHasUpdated = false;
        }

        //--------------------------------------------------------Public Methods
        public void SetResponseSetRecord(int uniqueID)
        {
            // Replaces the record, and with it every default set in the constructor; the response
            // record collection is left unchanged.
            m_ResponseSetRecord = new QResponseSetRecord(uniqueID);
        }

        public bool SavePatientInfo(string last, string first, string mi)
        {
            // Passes the three name parts to the record in the order given and returns its result.
            return m_ResponseSetRecord.SavePatientInfo(last, first, mi);
        }

        /// <summary>
        /// Returns the record's own success flag; Update below works the same way.
        /// </summary>
        public bool Save()
        {
            return m_ResponseSetRecord.Save();
        }

        public bool Update()
        {
            return m_ResponseSetRecord.Update();
        }

        //-------------------------------------------------member fields
        private EntityCollection        m_ResponseRecords;
        private QResponseSetRecord      m_ResponseSetRecord;
    }
}
