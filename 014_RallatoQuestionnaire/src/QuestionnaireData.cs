/*
 * Holds one filled-in questionnaire and turns it into XML and back. A new form starts from the
 * constructor that takes the form ID, gets questions through AddQuestion, then answers and patient
 * data through AddResponse and AddInfo. The XML constructor rebuilds the same object from GetXml
 * output. GetXml goes through GetXmlString, which calls WriteHeader, then each question's WriteXml
 * in list order, then WriteFooter; WriteFooter must close the root that WriteHeader leaves open.
 * MarkChanges compares two instances question by question, matched by UniqueID, and sets the
 * Changed flags that HasPIChangesMarked reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Rallato.POAssist;
using Rallato.PORep.Misc;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// A questionnaire as one document: the form, its respondent and response set, the practice
    /// header, signatures and one IQuestionData per question. GetXml writes it for the web and the
    /// report; the XML constructor reads it back.
    /// </summary>
    public class QuestionnaireData
    {
        /// <summary>
        /// These names are public so that code outside this class can write and read the same
        /// element and attribute names. The XML constructor reads TYPE_ATTRIB_TEXT and
        /// QUESTION_ID_ATTRIB_TEXT from each question element, so a question element has to carry
        /// both.
        /// </summary>
        public static readonly string RESPONSE_ELEMENT_TEXT = "response";
        public static readonly string TEXT_ELEMENT_TEXT = "text";
        public static readonly string TYPE_ATTRIB_TEXT = "type";
        public static readonly string QUESTION_ID_ATTRIB_TEXT = "questionID";
        public static readonly string RESPONSE_LIST_ELEMENT_TEXT = "responses";
        public static readonly string DATE_TYPE_TEXT = "date";
        public static readonly string PHONE_TYPE_TEXT = "phone";
        /// <summary>Choice and medical-alert items are given one a line.</summary>
        public static readonly char[] QUESTION_LIST_SEPERATOR = new char[] { '\r', '\n' };

        /// <summary>
        /// WriteHeader writes the root element and its attributes under these names, and the XML
        /// constructor reads them back. A change on one side without the other breaks reading saved
        /// documents.
        /// </summary>
        private const string ROOT_ELEMENT = "Questionnaire";
        private const string GENERAL_INFO_ELEMENT = "GeneralInfo";
        private const string FORM_ID_ATTRIB = "formUniqueID";
        private const string NAME_ATTRIB = "name";
        private const string RESPONDENT_ATTRIB = "respondentType";
        private const string FORM_GUID_ATTRIB = "formGuid";
        private const string SET_ID_ATTRIB = "respSetUniqueID";
        private const string DATE_ATTRIB = "responseDate";
        private const string PATIENT_ID_ATTRIB = "patientID";
        private const string PATIENT_GUID_ATTRIB = "patientGuid";
        private const string PROVIDER_ID_ATTRIB = "providerID";

        private int m_FormUniqueID;
        private string m_Name;
        private FormRespondentTypes m_RespondentType;
        private bool m_IncludeDefaults;
        private string m_FormGuid;
        private int m_RespSetUniqueID;
        /// <summary>
        /// This is only the starting value for a new form. The XML constructor always replaces it
        /// with the date stored in the document.
        /// </summary>
        private DateTime m_ResponseDate = DateTime.Today;
        private int m_PatientID;
        private string m_PatientGuid;
        private string m_ProviderID;
        private bool m_OverrideMedicalAlerts;
        private GeneralInfo m_GeneralInfo = new GeneralInfo();
        /// <summary>
        /// Only SetSignatures assigns this, and the XML constructor never does. While it is null,
        /// WriteHeader writes no signatures.
        /// </summary>
        private Signatures m_Signatures;
        /// <summary>
        /// The list keeps the order of AddQuestion or of the XML elements, and GetXml writes
        /// questions in this same order.
        /// </summary>
        private List<IQuestionData> m_Questions = new List<IQuestionData>();

        /// <summary>
        /// The other header fields keep their defaults: 0, null and today's date. Callers fill them
        /// through the setters.
        /// </summary>
        public QuestionnaireData(int formUniqueID, string name, FormRespondentTypes respondentType, bool includeDefaults)
        {
            m_FormUniqueID = formUniqueID;
            m_Name = name;
            m_RespondentType = respondentType;
            m_IncludeDefaults = includeDefaults;
        }

        /// <summary>
        /// Reads a questionnaire written by GetXml, with its answers. Each question reads its own
        /// element through a reader that ends with it.
        /// </summary>
        public QuestionnaireData(string xml)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                // Moves the reader to the root element, past any declaration, so the GetAttribute
                // calls that follow read the root's attributes.
                reader.MoveToContent();
                // The form ID, respondent type and response date must be present, because parsing
                // a missing attribute throws. A missing set ID or patient ID reads as 0.
                m_FormUniqueID = int.Parse(reader.GetAttribute(FORM_ID_ATTRIB));
                m_Name = reader.GetAttribute(NAME_ATTRIB);
                m_RespondentType = (FormRespondentTypes)int.Parse(reader.GetAttribute(RESPONDENT_ATTRIB));
                m_FormGuid = reader.GetAttribute(FORM_GUID_ATTRIB);
                m_RespSetUniqueID = int.Parse(reader.GetAttribute(SET_ID_ATTRIB) ?? "0");
                m_ResponseDate = DateTime.Parse(reader.GetAttribute(DATE_ATTRIB), CultureInfo.InvariantCulture);
                m_PatientID = int.Parse(reader.GetAttribute(PATIENT_ID_ATTRIB) ?? "0");
                m_PatientGuid = reader.GetAttribute(PATIENT_GUID_ATTRIB);
                m_ProviderID = reader.GetAttribute(PROVIDER_ID_ATTRIB);
                // Only direct children of the root are read here. Elements nested inside a
                // question belong to that question's subtree reader.
                int depth = reader.Depth + 1;
                while (reader.Read())
                {
                    if (reader.NodeType != XmlNodeType.Element || reader.Depth != depth)
                        continue;
                    // The type attribute is read from the outer reader before the subtree reader
                    // takes over the element.
                    string typeText = reader.GetAttribute(TYPE_ATTRIB_TEXT);
                    // Disposing the subtree reader leaves the outer reader on the end of this
                    // element, so the next Read moves on to the following sibling.
                    using (XmlReader question = reader.ReadSubtree())
                    {
                        // GeneralInfo is matched by its element name. Any other child without a
                        // type attribute, such as a signatures element, is skipped.
                        if (reader.Name == GENERAL_INFO_ELEMENT)
                        {
                            m_GeneralInfo.ReadXml(question);
                        }
                        else if (typeText != null)
                        {
                            // The type number is cast to eQuestionTypes, so CreateQuestion builds
                            // the same class that wrote the element. UniqueID is set before
                            // ReadXml runs.
                            IQuestionData data = CreateQuestion((eQuestionTypes)short.Parse(typeText));
                            data.UniqueID = int.Parse(reader.GetAttribute(QUESTION_ID_ATTRIB_TEXT));
                            data.ReadXml(question);
                            m_Questions.Add(data);
                        }
                    }
                }
            }
        }

        #region Properties
        public int FormUniqueID
        {
            get { return m_FormUniqueID; }
        }

        public FormRespondentTypes RespondentType
        {
            get { return m_RespondentType; }
        }

        public bool IncludeDefaults
        {
            get { return m_IncludeDefaults; }
        }

        public string FormGuid
        {
            get { return m_FormGuid; }
            set { m_FormGuid = value; }
        }

        public int RespSetUniqueID
        {
            get { return m_RespSetUniqueID; }
            set { m_RespSetUniqueID = value; }
        }

        public DateTime ResponseDate
        {
            get { return m_ResponseDate; }
            set { m_ResponseDate = value; }
        }

        public int PatientID
        {
            get { return m_PatientID; }
            set { m_PatientID = value; }
        }

        public string PatientGuid
        {
            get { return m_PatientGuid; }
            set { m_PatientGuid = value; }
        }

        public string ProviderID
        {
            get { return m_ProviderID; }
            set { m_ProviderID = value; }
        }

        /// <summary>Medical alerts list every alert of the practice rather than the form's.</summary>
        public bool OverrideMedicalAlerts
        {
            get { return m_OverrideMedicalAlerts; }
            set { m_OverrideMedicalAlerts = value; }
        }

        public GeneralInfo GeneralInfo
        {
            get { return m_GeneralInfo; }
        }

        public IEnumerable<IQuestionData> Questions
        {
            get { return m_Questions; }
        }

        /// <summary>True when the form has a patient, responsible party, employer or insurance block.</summary>
        public bool HasPatientInfo
        {
            // A form is treated as having patient information when any of its questions falls in
            // the range that IsPatientInfo accepts.
            get { return m_Questions.Exists(IsPatientInfo); }
        }

        /// <summary>True when MarkChanges found a change in one of the patient-info blocks.</summary>
        public bool HasPIChangesMarked
        {
            // This is false until MarkChanges has flagged a patient-info question. It is also
            // false on a form that has no patient-info questions.
            get { return m_Questions.Exists(q => IsPatientInfo(q) && q.Changed); }
        }
        #endregion

        #region Questions
        /// <summary>
        /// The question object is chosen by the definition's question type, and the definition's
        /// data is then loaded through AddData.
        /// </summary>
        public void AddQuestion(QuestionManager question)
        {
            IQuestionData data = CreateQuestion(question.QuestionType);
            data.AddData(question);
            m_Questions.Add(data);
        }

        /// <summary>The question object for a question type.</summary>
        private IQuestionData CreateQuestion(eQuestionTypes type)
        {
            // The grouping relies on the numeric order of eQuestionTypes. Every insurance type
            // from PriDentInsAll through SecMedInsBrief becomes an InsuranceQuestion. Any other
            // type not listed here, such as a heading, becomes a GeneralQuestionNoResponse.
            switch (type)
            {
                case eQuestionTypes.NoteText:
                case eQuestionTypes.ShortText:
                case eQuestionTypes.DateText:
                case eQuestionTypes.YesNo:
                case eQuestionTypes.Number:
                case eQuestionTypes.Amount:
                case eQuestionTypes.Confirmation:
                case eQuestionTypes.SignatureAndDate:
                    return new GeneralQuestionWithResponse(type, this);
                case eQuestionTypes.OneChoiceList:
                case eQuestionTypes.CheckboxList:
                    return new GeneralQuestionChoice(type, this);
                case eQuestionTypes.PatientAll:
                case eQuestionTypes.PatientBrief:
                case eQuestionTypes.PatientName:
                case eQuestionTypes.PatientAddress:
                case eQuestionTypes.PatientPhone:
                    return new PatientQuestion(type, this);
                case eQuestionTypes.MedicalAlerts:
                    return new MedicalAlertsQuestion(type, this);
                case eQuestionTypes.Referral:
                    return new ReferralQuestion(type, this);
                case eQuestionTypes.RespPartyAll:
                case eQuestionTypes.RespPartyBrief:
                case eQuestionTypes.RespPartyName:
                    return new ResponsiblePartyQuestion(type, this);
                case eQuestionTypes.Employer:
                    return new EmployerQuestion(type, this);
                default:
                    if (type >= eQuestionTypes.PriDentInsAll && type <= eQuestionTypes.SecMedInsBrief)
                        return new InsuranceQuestion(type, this);
                    return new GeneralQuestionNoResponse(type, this);
            }
        }

        private static bool IsPatientInfo(IQuestionData question)
        {
            // The test is purely numeric, so every type numbered at or above PatientAll counts as
            // patient info. A new type added to the enum past that point counts as well.
            return question.QuestionType >= eQuestionTypes.PatientAll;
        }

        /// <summary>Prefills every question from the patient record.</summary>
        public void AddInfo(Patient patient)
        {
            foreach (IQuestionData question in m_Questions)
                question.AddInfo(patient);
        }

        /// <summary>Hands a stored answer to the question it belongs to.</summary>
        public void AddResponse(QResponseManager response)
        {
            // Only the first question with a matching UniqueID receives the response. A response
            // whose question is not on this form is dropped without any error.
            IQuestionData question = m_Questions.Find(q => q.UniqueID == response.QuestionUniqueID);
            if (question != null)
                question.AddResponse(response);
        }

        public void SetSignatures(int patientSignatureID, string relation, int providerSignatureID, int witnessSignatureID)
        {
            m_Signatures = new Signatures(patientSignatureID, relation, providerSignatureID, witnessSignatureID);
        }

        /// <summary>
        /// Marks each question's changes against the same question of the other data; blank
        /// skip-able answers do not count.
        /// </summary>
        public void MarkChanges(QuestionnaireData other)
        {
            // A question that has no counterpart in the other data keeps its flags as they are.
            // Passing false means that a blank skip-able answer is never marked as changed.
            foreach (IQuestionData question in m_Questions)
            {
                IQuestionData otherQuestion = other.m_Questions.Find(q => q.UniqueID == question.UniqueID);
                if (otherQuestion != null)
                    question.MarkChanges(otherQuestion, false);
            }
        }

        /// <summary>
        /// Marks each of my responses that differs from the other list's response of the same type,
        /// and adds a blank changed response for each type only the other list has. Returns true
        /// when anything changed.
        /// </summary>
        public static bool MarkChanges(List<ResponseData> responses, List<ResponseData> otherResponses, bool includeSkipAbleValues)
        {
            // Worked example: responses hold type 1 = "A" and a skip-able, blank type 2, and the
            // other list holds type 1 = "B" and type 3 = "x". Type 1 differs, so it is marked.
            // Type 2 has no counterpart, which makes CompareTo return 1, but it is blank and
            // skip-able, so with includeSkipAbleValues false it is not marked. Type 3 is added as
            // a blank, changed response, and the method returns true.
            bool changed = false;
            foreach (ResponseData response in responses)
            {
                // Find takes the first response of the same type, so if a list holds duplicate
                // types, each of them is compared with that first one.
                ResponseData other = otherResponses.Find(r => r.ResponseType == response.ResponseType);
                response.Changed = response.CompareTo(other) != 0 &&
                    (includeSkipAbleValues || !response.SkipAble || !string.IsNullOrEmpty(response.Value));
                changed |= response.Changed;
            }
            foreach (ResponseData other in otherResponses)
            {
                if (!responses.Exists(r => r.ResponseType == other.ResponseType))
                {
                    // Clone is a memberwise copy. Clearing Value and setting Changed on the copy
                    // leaves the other list's response untouched.
                    ResponseData blank = (ResponseData)other.Clone();
                    blank.Value = "";
                    blank.Changed = true;
                    responses.Add(blank);
                    changed = true;
                }
            }
            return changed;
        }
        #endregion

        #region XML
        public string GetXml()
        {
            return GetXmlString(this, m_Questions);
        }

        /// <summary>A whole document with the given questions of the data.</summary>
        internal static string GetXmlString(QuestionnaireData qData, IEnumerable<IQuestionData> questions)
        {
            // Close must run before ToString, because it flushes the writer into the
            // StringBuilder.
            StringBuilder sb = new StringBuilder();
            XmlWriter xmlWriter = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true });
            // A null qData is allowed, and then WriteHeader writes a bare root element with no
            // attributes.
            WriteHeader(xmlWriter, qData, qData == null ? null : qData.m_Signatures);
            foreach (IQuestionData question in questions)
                question.WriteXml(xmlWriter);
            WriteFooter(xmlWriter);
            xmlWriter.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Opens the document: the root element with the form and respondent, the practice header
        /// and the signatures when there are any.
        /// </summary>
        public static void WriteHeader(XmlWriter xmlWriter, QuestionnaireData qData, Signatures signatures)
        {
            // The root is left open here so that question elements can be written inside it, and
            // only WriteFooter closes it.
            xmlWriter.WriteStartElement(ROOT_ELEMENT);
            if (qData == null)
                return;
            xmlWriter.WriteAttributeString(FORM_ID_ATTRIB, qData.m_FormUniqueID.ToString());
            xmlWriter.WriteAttributeString(NAME_ATTRIB, qData.m_Name);
            xmlWriter.WriteAttributeString(RESPONDENT_ATTRIB, ((int)qData.m_RespondentType).ToString());
            xmlWriter.WriteAttributeString(FORM_GUID_ATTRIB, qData.m_FormGuid);
            xmlWriter.WriteAttributeString(SET_ID_ATTRIB, qData.m_RespSetUniqueID.ToString());
            // The date is written as yyyy-MM-dd in the invariant culture, which the constructor's
            // invariant parse reads back. The time of day is dropped.
            xmlWriter.WriteAttributeString(DATE_ATTRIB, qData.m_ResponseDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            xmlWriter.WriteAttributeString(PATIENT_ID_ATTRIB, qData.m_PatientID.ToString());
            xmlWriter.WriteAttributeString(PATIENT_GUID_ATTRIB, qData.m_PatientGuid);
            xmlWriter.WriteAttributeString(PROVIDER_ID_ATTRIB, qData.m_ProviderID);
            // GeneralInfo and then the signatures come first, before any question element.
            qData.m_GeneralInfo.WriteXml(xmlWriter);
            if (signatures != null)
                signatures.WriteXml(xmlWriter);
        }

        public static void WriteFooter(XmlWriter xmlWriter)
        {
            xmlWriter.WriteEndElement();
        }
        #endregion

        #region Helpers
        /// <summary>The selected attribute: true, false, or null when it reads as neither.</summary>
        public static bool? ParseSelected(string text)
        {
            bool selected;
            // bool.TryParse ignores letter case, so both "True" and "false" parse. "1" and "0" are
            // accepted next. Anything else, such as "yes", "" or null, gives null.
            if (bool.TryParse(text, out selected))
                return selected;
            if (text == "1")
                return true;
            if (text == "0")
                return false;
            return null;
        }

        /// <summary>A 9-digit zip code as ZIP+4 (12345-6789); others as they are.</summary>
        public static string FormatZip(string zip)
        {
            // For example, "123456789" becomes "12345-6789". Input such as "12345", "12345-6789"
            // or null is returned unchanged.
            if (zip != null && zip.Length == 9 && !zip.Contains("-"))
                return zip.Substring(0, 5) + "-" + zip.Substring(5);
            return zip;
        }

        /// <summary>Every medical alert of the practice as "text[id]", one a line.</summary>
        public static string GetMedAlerts()
        {
            List<string> alerts = new List<string>();
            // Each line has the form Description[DefId]. The lines are joined with "\n", one of
            // the QUESTION_LIST_SEPERATOR characters, and if there are no alerts the result is an
            // empty string.
            foreach (DefMedAlertRecord alert in DefMedAlertRecord.LoadAll())
                alerts.Add(alert.Description + "[" + alert.DefId + "]");
            return string.Join("\n", alerts.ToArray());
        }
        #endregion
    }
}
