/*
 * Holds a report's XML text and a preview flag for report code that takes an IQuestionnaireReport;
 * the XML is fixed at construction, while Preview can still be changed afterwards.
 */
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.Common.Reports;

namespace Rallato.Questionnaire
{
    class QuestionnaireReportData : IQuestionnaireReport
    {
        private string m_XML;
        private bool m_preview;

        public QuestionnaireReportData(string XMLString, bool preview)
        {
            m_XML = XMLString;
            m_preview = preview;
        }

        public string GetXML
        {
            get
            {
                return m_XML;
            }
        }

        public bool Preview
        {
            get
            {
                return m_preview;
            }
            set
            {
                m_preview = value;
            }
        }
    }
}
