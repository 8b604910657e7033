/*
 * Wraps one form record and loads its question records lazily through a QuestionnaireManager given
 * this form; replacing the record drops the loaded questions so they are fetched again for the new
 * form.
 */
using System;
using Rallato.Persist;
using Rallato.PORep.Questionaire;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// One version of a questionnaire form: its record and its questions in order.
    /// </summary>
    public class Questionnaire
    {
        private QFormRecord m_QRecord = new QFormRecord();
        private EntityCollection m_QuestionRecords;

        public QFormRecord QRecord
        {
            get { return m_QRecord; }
            set
            {
                m_QRecord = value;
                // Clears the cache so QuestionRecords reloads for the new record on next use.
                m_QuestionRecords = null;
            }
        }

        /// <summary>
        /// The form's QQuestionRecords in question order, loaded on first use; empty for a form
        /// not yet saved.
        /// </summary>
        public EntityCollection QuestionRecords
        {
            get
            {
                if (m_QuestionRecords == null)
                {
                    QuestionnaireManager manager = new QuestionnaireManager();
                    manager.CurrentQ = this;
                    // UniqueID above 0 marks a saved form; 0 or below gives an empty collection,
                    // which is cached too and stays until QRecord or QuestionRecords is assigned.
                    m_QuestionRecords = UniqueID > 0 ? manager.GetFormQuestionRecords() : new EntityCollection();
                }
                return m_QuestionRecords;
            }
            set { m_QuestionRecords = value; }
        }

        public int UniqueID
        {
            get { return m_QRecord.FormUniqueID; }
        }

        public int FormID
        {
            get { return m_QRecord.FormID; }
        }

        public string Name
        {
            get { return m_QRecord.FormName; }
        }

        public FormRespondentTypes RespondentType
        {
            get { return (FormRespondentTypes)m_QRecord.FormRespondentType; }
        }

        public short VersionNumber
        {
            get { return m_QRecord.VersionNumber; }
            // Writes straight into the record; there is no separate copy.
            set { m_QRecord.VersionNumber = value; }
        }

        public DateTime VersionDate
        {
            get { return m_QRecord.VersionDate; }
        }

        public bool PatientSignatureFlag
        {
            get { return m_QRecord.PatientSignatureFlag; }
        }

        public bool ProviderSignatureFlag
        {
            get { return m_QRecord.ProviderSignatureFlag; }
        }

        public bool WitnessSignatureFlag
        {
            get { return m_QRecord.WitnessSignatureFlag; }
        }

        public bool PracticeInfoFlag
        {
            get { return m_QRecord.PracticeInfoFlag; }
        }
    }
}
