/*
 * Builds questionnaire XML and sends it to the report generator under the report name
 * "Questionnaire", either for a blank form or for a filled-in response set. A caller builds the
 * class from a questionnaire manager, which allows blank printing only, or from a response set
 * manager. It then calls Launch, which checks rights and shows the options dialog, or PrintReport,
 * which prints the dialog's form record without showing it. Both entry points dispose the dialog
 * and set it to null, so each instance supports one print and a second call would reach a null
 * dialog.
 */
namespace Rallato.Questionnaire.QManagerForms
{
    using Rallato.PORep;
    using Rallato.PORep.Questionaire;
    using Rallato.POAssist;
    using Rallato.ReportEngine;
    using Rallato.Shared.Legacy;

    public class PrintQuestionnaireDialog
    {
        /// <summary>
        /// Null when built from a questionnaire manager, which sends Launch down the blank-form
        /// path; cleared after each print.
        /// </summary>
        private QResponseSetManager m_responseSetManager;
        private QFormProperties m_qFormProperties;
        private PrintQuestionnaireDlg m_reportDlg;
        private QuestionnaireReportData m_questionnaireReportData;
        private Rallato.POAssist.Patient m_selectedPatient;
        private QuestionnaireManager m_questionnaireManager;
        private bool m_hasResponses;
        private bool m_hasSignatures;
        private bool m_hasPatient;

        /// <summary>
        /// Blank-form constructor: there is no response set and no patient, so the dialog is told
        /// there is no patient.
        /// </summary>
        public PrintQuestionnaireDialog(QuestionnaireManager questionnaireManager, bool hasResponses, bool hasSignatures)
        {
            this.m_responseSetManager = null;
            this.m_hasSignatures = hasSignatures;
            this.m_hasResponses = hasResponses;
            this.m_hasPatient = false;
            this.m_questionnaireManager = questionnaireManager;
            this.m_reportDlg = new PrintQuestionnaireDlg(questionnaireManager, hasResponses, hasSignatures, this.m_hasPatient);
            this.m_selectedPatient = null;
            this.m_qFormProperties = new QFormProperties();
        }

        public PrintQuestionnaireDialog(QResponseSetManager responseSetManager)
        {
            this.m_responseSetManager = responseSetManager;
            this.m_hasSignatures = responseSetManager.HasSignatures;
            this.m_hasResponses = responseSetManager.HasResponses;
            this.m_hasPatient = false;
            // A patient is counted only when patient info exists, the current questionnaire data
            // carries patient info, the form's respondent type is Patient, and the info is valid;
            // any failed test leaves the flag false.
            if (((responseSetManager.PatientInfo != null) && responseSetManager.CurrentQData.HasPatientInfo) && (responseSetManager.QManager.RespondentType == FormRespondentTypes.Patient))
            {
                this.m_hasPatient = responseSetManager.PatientInfo.IsValid;
            }
            this.m_questionnaireManager = responseSetManager.QManager;
            this.m_reportDlg = new PrintQuestionnaireDlg(responseSetManager);
            this.m_selectedPatient = responseSetManager.PatientInfo;
            this.m_qFormProperties = new QFormProperties();
        }

        public void Launch()
        {
            // The rights check short-circuits, so the dialog is never shown without the
            // questionnaire-report permission, and nothing prints unless the dialog returns OK;
            // either way the dialog is disposed below.
            if (Password.CheckRights(Password.EPermission.QReportQ) && (this.m_reportDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK))
            {
                string questionnaireXml;

                // Printing a blank questionnaire, or there are no responses to print
                if ((m_reportDlg.BlankForm && m_reportDlg.QFormRecord != null) || m_responseSetManager == null)
                {
                    // The blank path loads the chosen form record into a fresh manager with
                    // question defaults off. It is also taken whenever there is no response set
                    // manager, even when the blank option is not ticked.
                    QuestionnaireManager qManager = new QuestionnaireManager();

                    qManager.IncludeQuestionDefaults = false;
                    // set the QRecord to the manager to print
                    qManager.SetQuestionnaireByObject(this.m_reportDlg.QFormRecord);
                    qManager.AddPracticeInfo(ReportStyle(m_qFormProperties), this.m_qFormProperties.WebAddress, this.m_qFormProperties.Email);
                    questionnaireXml = qManager.GetQuestionnaireXml();
                }
                else
                {
                    // With the patient-info-only option, a fresh manager over the current form is
                    // handed to the response set manager together with the selected patient; that
                    // manager's own XML is not read here.
                    if (this.m_reportDlg.PatientInfoOnly)
                    {
                        QuestionnaireManager manager2 = new QuestionnaireManager();
                        manager2.IncludeQuestionDefaults = false;
                        manager2.SetQuestionnaireByObject(this.m_responseSetManager.QManager.CurrentQ.QRecord);
                        manager2.AddPracticeInfo(ReportStyle(m_qFormProperties), this.m_qFormProperties.WebAddress, this.m_qFormProperties.Email);
                        this.m_responseSetManager.OpenDefaultsByPatient(manager2, this.m_selectedPatient);
                    }

                    // The flag is written on every run, true or false, so the setting from an
                    // earlier print does not carry over; signatures print only when the set has
                    // them and the user asked for them.
                    if (this.m_hasSignatures && this.m_reportDlg.IncludeSignature && (this.m_responseSetManager != null))
                    {
                        this.m_responseSetManager.IncludeSignatures = true;
                    }
                    else
                    {
                        this.m_responseSetManager.IncludeSignatures = false;
                    }
                    this.m_responseSetManager.AddPracticeInfo(ReportStyle(m_qFormProperties), this.m_qFormProperties.WebAddress, this.m_qFormProperties.Email);
                    questionnaireXml = this.m_responseSetManager.GetXml();
                }

                // The preview choice is passed to the constructor and also set on the Preview
                // property.
                this.m_questionnaireReportData = new QuestionnaireReportData(questionnaireXml, this.m_reportDlg.PrintPreview);
                this.m_questionnaireReportData.Preview = this.m_reportDlg.PrintPreview;
                ReportGenerator generator2 = new ReportGenerator();
                generator2.RunReport("Questionnaire", "", this.m_questionnaireReportData);
            }
            // Releases the dialog whether or not anything printed.
            this.m_responseSetManager = null;
            this.m_reportDlg.Dispose();
            this.m_reportDlg = null;
        }

        /// <summary>
        /// Printing a questionnaire, optionally in a print preview
        /// </summary>
        /// <param name="previewReport">true to show the report in a print preview</param>
        public void PrintReport(bool previewReport)
        {
            // Prints whatever form record the dialog currently holds, as a blank form, without
            // showing the dialog; it uses the form's Style as is and ignores the dialog's
            // report-style option.
            QuestionnaireManager qManager = new QuestionnaireManager();
            qManager.IncludeQuestionDefaults = false;

            qManager.SetQuestionnaireByObject(this.m_reportDlg.QFormRecord);
            qManager.AddPracticeInfo(m_qFormProperties.Style, this.m_qFormProperties.WebAddress, this.m_qFormProperties.Email);

            this.m_questionnaireReportData = new QuestionnaireReportData(qManager.GetQuestionnaireXml(), previewReport);
            this.m_questionnaireReportData.Preview = previewReport;
            ReportGenerator generator2 = new ReportGenerator();
            generator2.RunReport("Questionnaire", "", this.m_questionnaireReportData);

            this.m_responseSetManager = null;
            this.m_reportDlg.Dispose();
            this.m_reportDlg = null;
        }

        /// <summary>
        /// Returns the form's style, except when the dialog exists and its report-style option is
        /// off; then it returns the name of ReportTypes.None.
        /// </summary>
        private string ReportStyle(QFormProperties qFormProperties)
        {
            string style = qFormProperties.Style;
            if ((this.m_reportDlg != null) && !this.m_reportDlg.UseReportStyle)
            {
                style = ReportTypes.None.ToString();
            }
            return style;
        }
    }
}
