using System;
using System.Collections.Generic;
using System.Text;
using Rallato.POAssist;
using System.Xml;

namespace Rallato.Questionnaire
{
    public class EmployerQuestion : IQuestionData, ICloneable
    {
        /// <summary>
        /// Parent object that holds this question.
        /// </summary>
        private QuestionnaireData m_QData;
        /// <summary>
        /// <see cref="QuestionType"/>
        /// </summary>
        private eQuestionTypes m_QuestionType;
        /// <summary>
        /// <see cref="UniqueID"/>
        /// </summary>
        private int m_UniqueID;
        /// <summary>
        /// List of responses of type ResponseData
        /// </summary>
        private List<ResponseData> m_Responses = null;
        /// <summary>
        /// <see cref="Changed"/>
        /// </summary>
        private bool m_Changed = false;

        /// <summary>
        /// What type of question is this.
        /// </summary>
        public eQuestionTypes QuestionType
        {
            get { return m_QuestionType; }
            set { m_QuestionType = value; }
        }

        /// <summary>
        /// Unique Id of the question from the database.
        /// </summary>
        public int UniqueID
        {
            get { return m_UniqueID; }
            set { m_UniqueID = value; }
        }

        /// <summary>
        /// List of responses from the user's input of type ResponseData
        /// </summary>
        public List<ResponseData> Responses
        {
            get
            {
                if (m_Responses == null)
                {
                    m_Responses = new List<ResponseData>(8);
                }
                return m_Responses;
            }
            set { m_Responses = value; }
        }

        /// <summary>
        /// <see cref="m_Changed"/>
        /// </summary>
        public bool Changed
        {
            get { return m_Changed; }
            set { m_Changed = value; }
        }

        /// <summary>
        /// Constructor to set the question type and the parent object
        /// that contains this.
        /// </summary>
        /// <param name="type">The type of question this is.</param>
        /// <param name="qData">The parent object that contains this.</param>
        public EmployerQuestion(eQuestionTypes type, QuestionnaireData qData)
        {
            QuestionType = type;
            m_QData = qData;
        }

        /// <summary>
        /// Sets the question id from the question definition.
        /// </summary>
        /// <param name="question"></param>
        public virtual void AddData(QuestionManager question)
        {
            UniqueID = question.QuestionUniqueID;
        }

        public virtual void ReadXml(XmlReader xmlReader)
        {
            // Move the reader forward till we get the question end tag
            xmlReader.Read(); // question list.

            // Child elements sit directly under the question element, with no response list
            // wrapper, to match WriteXml. ReadElementString already advances the reader, so Read
            // runs only for nodes that are not elements. An element name that is not an
            // eEmployerResponseTypes member is skipped, as is empty text.
            bool more = xmlReader.Read();
            while (more)
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    try
                    {
                        // Response element
                        string respEle = xmlReader.Name;
                        string text = xmlReader.ReadElementString().Trim();

                        eEmployerResponseTypes elementEnum = (eEmployerResponseTypes)Enum.Parse(typeof(eEmployerResponseTypes), respEle);

                        if (text.Length > 0)
                        {
                            Responses.Add(new ResponseData(respEle, text, (short)elementEnum));
                        }
                    }
                    catch (Exception)
                    { }
                }
                else if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    // Question end tag reached.
                    more = false;
                }
                else
                {
                    more = xmlReader.Read();
                }
            }
        }

        public void AddResponse(QResponseManager response)
        {
            try
            {
                // Casting a short to an enum never throws. A response type with no named member
                // still gets added, and its element name is the number as text.
                eEmployerResponseTypes respType = (eEmployerResponseTypes)response.ResponseType;

                Responses.Add(new ResponseData(respType.ToString("G"), response.ResponseText, response.ResponseType));
            }
            catch (InvalidCastException)
            { }
        }

        /// <summary>
        /// Returns the xml for the question.
        /// </summary>
        public void WriteXml(XmlWriter xmlWriter)
        {
            // Question start
            xmlWriter.WriteStartElement(QuestionType.ToString("G"));
            xmlWriter.WriteAttributeString(QuestionnaireData.TYPE_ATTRIB_TEXT, QuestionType.ToString("D"));
            xmlWriter.WriteAttributeString(QuestionnaireData.QUESTION_ID_ATTRIB_TEXT, UniqueID.ToString());

            // Responses.  Don't wrap these in a Response list element...
            // they should be directly inside the specific question
            // element.
            foreach (ResponseData response in Responses)
            {
                response.WriteXml(xmlWriter);
            }
            xmlWriter.WriteEndElement(); // question end
        }

        /// <summary>
        /// Gets the question data in an xml string format for writing to the xml file.
        /// </summary>
        /// <returns>XML string representing the data for this question.</returns>
        public virtual string GetXmlString()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriter xmlWriter = XmlWriter.Create(sb);
            QuestionnaireData.WriteHeader(xmlWriter, m_QData, null);
            WriteXml(xmlWriter);
            QuestionnaireData.WriteFooter(xmlWriter);
            xmlWriter.Close();
            return sb.ToString();
        }

        public virtual IEnumerable<QResponseManager> ResponseList(int responseSetUniqueID)
        {
            foreach (ResponseData r in Responses)
            {
                QResponseManager answer = new QResponseManager();
                answer.QuestionUniqueID = UniqueID;
                answer.ResponseSetUniqueID = responseSetUniqueID;
                answer.ResponseText = r.Value;
                answer.ResponseType = r.ResponseType;
                yield return answer;
            }
        }

        /// <summary>
        /// Will use the current patient and get the correct data that needs to be filled
        /// out into here for the questionnaire.
        /// </summary>
        /// <param name="patient">Which patient to get the information.</param>
        public void AddInfo(Patient patient)
        {
            Employer patientEmployer = null;
            // Head of house codes: "0" none, "1" the patient's own employer, "2" the guarantor's
            // employer, "3" the patient who is head of house. GetCheckedEmployer reads these codes
            // back. A patient who is not head of house prefers the guarantor's employer over their
            // own.
            string hoh = "0";
            if (patient.IsHeadOfHouse)
            {
                if (patient.PatientEmployer.IsValid)
                {
                    patientEmployer = patient.PatientEmployer;
                    hoh = "3";
                }
                else
                {
                    patientEmployer = null;
                    hoh = "0";
                }
            }
            else
            {
                Patient guarantor = patient.Guarantor;
                if (guarantor != null && guarantor.PatientEmployer.IsValid)
                {
                    patientEmployer = guarantor.PatientEmployer;
                    hoh = "2";
                }
                else if (patient.PatientEmployer.IsValid)
                {
                    patientEmployer = patient.PatientEmployer;
                    hoh = "1";
                }
                else
                {
                    hoh = "0";
                    patientEmployer = null;
                }
            }

            if (patientEmployer != null && patientEmployer.IsValid)
            {
                AddEmployer(patientEmployer, hoh);
            }
        }

        /// <summary>
        /// Will add the information for the employer.
        /// </summary>
        /// <param name="employer">Employer to create the response data for.</param>
        public void AddEmployer(Rallato.POAssist.Employer employer, string newHOH)
        {
            List<ResponseData> responses = new List<ResponseData>(8);

            // AddInfo always passes a code, so the else branch runs only for callers that pass
            // null. In that case the existing head of house response is kept. The check for newHOH
            // inside that branch can never succeed.
            if (newHOH != null)
            {
                responses.Add(new ResponseData(eEmployerResponseTypes.headofhouse.ToString("G"), newHOH, (short)eResponseTypes.Employer));
            }
            else
            {
                foreach (ResponseData data in Responses)
                {
                    if (data.ResponseType == (short)eResponseTypes.Employer)
                    {
                        // This is the hoh selection.
                        if (newHOH != null)
                        {
                            data.Value = newHOH;
                        }
                        responses.Add(data);
                        break;
                    }
                }
            }

            // The whole list is replaced. The earlier employer fields are dropped, and only the
            // head of house entry and the fields below are kept. Null fields are left out, but
            // empty strings are added.
            m_Responses = responses;

            if (employer.Name != null)
            {
                Responses.Add(new ResponseData(eEmployerResponseTypes.name.ToString("G"), employer.Name, (short)eResponseTypes.EmployerName));
            }
            if (employer.Street != null)
            {
                Responses.Add(new ResponseData(eEmployerResponseTypes.street1.ToString("G"), employer.Street, (short)eResponseTypes.EmployerStreet));
            }
            if (employer.Street2 != null)
            {
                Responses.Add(new ResponseData(eEmployerResponseTypes.street2.ToString("G"), employer.Street2, (short)eResponseTypes.EmployerStreet2));
            }
            if (employer.City != null)
            {
                Responses.Add(new ResponseData(eEmployerResponseTypes.city.ToString("G"), employer.City, (short)eResponseTypes.EmployerCity));
            }
            if (employer.State != null)
            {
                Responses.Add(new ResponseData(eEmployerResponseTypes.state.ToString("G"), employer.State, (short)eResponseTypes.EmployerState));
            }
            if (employer.Zip != null)
            {
                Responses.Add(new ResponseData(eEmployerResponseTypes.zip.ToString("G"), QuestionnaireData.FormatZip(employer.Zip), (short)eResponseTypes.EmployerZip));
            }
            if (employer.Phone != null)
            {
                Responses.Add(new ResponseData(eEmployerResponseTypes.phone.ToString("G"), employer.Phone, (short)eResponseTypes.EmployerPhone));
            }
        }

        /// <summary>
        /// Compares the to IQuestionData objects to determine if the contained responses and
        /// so on, are in fact different. Sets the appropriate flags.
        /// </summary>
        /// <param name="other">The IQuestionData to compare the current object to.</param>
        public virtual void MarkChanges(IQuestionData other)
        {
            MarkChanges(other, true);
        }

        /// <summary>
        /// Compares the to IQuestionData objects to determine if the contained responses and
        /// so on, are in fact different. Sets the appropriate flags.
        /// </summary>
        /// <param name="other">The IQuestionData to compare the current object to.</param>
        /// <param name="includeSkipAbleValues">Whether skipable values will count as a change.</param>
        public virtual void MarkChanges(IQuestionData other, bool includeSkipAbleValues)
        {
            if (this.QuestionType == other.QuestionType)
            {
                // The cast assumes that a matching question type always means an EmployerQuestion.
                // If the types differ, Changed keeps its previous value.
                Changed = QuestionnaireData.MarkChanges(Responses, ((EmployerQuestion)other).Responses, includeSkipAbleValues);
            }
        }

        /// <summary>
        /// Returns a memberwise copy of the employer question.
        /// </summary>
        /// <returns>A new, copied object.</returns>
        public object Clone()
        {
            // The clone is shallow, so it shares the Responses list with the original.
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Returns the head of house selection.
        /// </summary>
        /// <returns>0 - none, 1 - patient, 2 - guarantor, 3 - head of house patient</returns>
        public short GetCheckedEmployer()
        {
            foreach (ResponseData data in Responses)
            {
                if (data.ResponseType == (short)eResponseTypes.Employer)
                {
                    short answer;
                    // A value that cannot be parsed comes back as 0, the same as "none". Only the
                    // first head of house response is read.
                    Int16.TryParse(data.Value, out answer);
                    return answer;
                }
            }
            return 0;
        }

        public string GetEmployerName()
        {
            foreach (ResponseData data in Responses)
            {
                if (data.ResponseType == (short)eResponseTypes.EmployerName)
                {
                    // Empty names are skipped so that a later non-empty name entry can still be
                    // returned.
                    if (data.Value != null && data.Value.Length > 0)
                    {
                        return data.Value;
                    }
                }
            }
            return null;
        }

        public bool HasValidEmployerData()
        {
            if (GetEmployerName() != null)
            {
                return true;
            }
            return false;
        }
    }
}
