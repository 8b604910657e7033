/*
 * Models a question with at most one answer, held in a single ResponseData. The answer is set from
 * a QuestionManager default, only when the questionnaire includes defaults and chosen by question
 * type (today's date, a stored date, a number or a string), or from XML, or from a stored response
 * record. Note questions also carry an optional line count as an XML attribute. WriteXml writes
 * the answer back, ResponseList yields it as at most one record, and MarkChanges compares it with
 * another question's answer, creating an empty placeholder when this one has none.
 */
using System;
using System.Collections.Generic;
using System.Xml;


namespace Rallato.Questionnaire
{
   public class GeneralQuestionWithResponse : GeneralQuestionNoResponse
    {
       /// <summary>
       /// Name of the XML attribute that carries m_LineNumber.
       /// </summary>
       private static readonly String LINES_ATTRIBUTE = "lines";
        private ResponseData m_Response;
        /// <summary>
        /// Kept as text so it is written back exactly as read; null means the attribute is left
        /// out.
        /// </summary>
        private string m_LineNumber;
      
       public ResponseData Response
        {
            get
            {
                return m_Response;
            }
            set
            {
                m_Response = value;
            }
        }
        /// <summary>
        /// A new one-element list is built on each read, so adding to it does not change the
        /// question; its single item is null when no answer is set.
        /// </summary>
        public override List<ResponseData> Responses
        {
            get
            {
                List<ResponseData> responses = new List<ResponseData>(1);
                responses.Add(m_Response);
                return responses;
            }
        }
       

       

        #region Constructor


        public GeneralQuestionWithResponse(eQuestionTypes type, QuestionnaireData qData)
            : base(type, qData)
        {
        }

      
        #endregion

        #region IPO Management

        public override void AddData(QuestionManager question)
        {
            base.AddData(question);
            // Only note questions with a positive number record a line count.
            if (QuestionType == eQuestionTypes.NoteText && question.NumberResponse > 0)
            {
                m_LineNumber = question.NumberResponse.ToString();
            }

            // Defaults are applied only when the questionnaire data asks for them; otherwise the
            // question has no answer after AddData.
            if (m_QData.IncludeDefaults)
            {
                if (QuestionType == eQuestionTypes.DateText)
                {
                    // A true BoolResponse means today's date wins over any stored date; both are
                    // written in the current culture's short date format ("d").
                    if (question.BoolResponse)
                    {
                        AddResponse(new ResponseData(QuestionnaireData.RESPONSE_ELEMENT_TEXT, DateTime.Now.ToString("d"), question.ResponseType));
                    }
                    else if (question.DateResponse != DateTime.MinValue)
                    {
                        // DateTime.MinValue counts as no stored date, leaving the answer unset.
                        AddResponse(new ResponseData(QuestionnaireData.RESPONSE_ELEMENT_TEXT, question.DateResponse.ToString("d"), question.ResponseType));
                    }
                }
                else if (QuestionType == eQuestionTypes.YesNo)
                {
                    // Yes/no questions always get an answer, even when the number is 0.
                    AddResponse(new ResponseData(QuestionnaireData.RESPONSE_ELEMENT_TEXT, question.NumberResponse.ToString(), question.ResponseType));
                }
                else
                {
                    if (question.StringResponse != null && question.StringResponse.Length > 0)
                    {
                        AddResponse(new ResponseData(QuestionnaireData.RESPONSE_ELEMENT_TEXT, question.StringResponse, question.ResponseType));
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same scan as the choice question: continue after each ReadElementString keeps
        /// the loop from skipping the next node.
        /// </summary>
        public override void ReadXml(XmlReader xmlReader)
        {
            // Move to element
            xmlReader.Read();

            // Null when absent.
            m_LineNumber = xmlReader.GetAttribute(LINES_ATTRIBUTE);

            // read through getting the elements that we want
            bool lb = xmlReader.Read();
            while (lb)
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (QuestionnaireData.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name))
                    {
                        this.Text = xmlReader.ReadElementString();
                        continue;
                    }
                    else if (QuestionnaireData.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name))
                    {
                      // The name is captured before ReadElementString moves the reader off the
                      // element.
                      string localName = xmlReader.Name;
                      
                        string text = xmlReader.ReadElementString().Trim();
                      
                        // An empty or whitespace-only element leaves any earlier answer unchanged.
                        if (text.Length > 0)
                        {
                            if (QuestionType != eQuestionTypes.Referral)
                            {
                                Response = new ResponseData(localName, text, (short)QuestionType);
                            }
                            else
                            {
                                // Referral answers get the fixed response type 77 instead of the
                                // question type.
                                Response = new ResponseData(localName, text, (short)77);
                            }
                        }
                        continue;
                    }
                }
                lb = xmlReader.Read();
            }
        }

        public override void AddResponse(QResponseManager responseRecord)
        {
            // Replaces any existing answer and takes the record's text as is, even if it is null
            // or empty.
            m_Response = new ResponseData(QuestionnaireData.RESPONSE_ELEMENT_TEXT, responseRecord.ResponseText, responseRecord.ResponseType);
        }

      
       
        /// <summary>
        /// Takes a ready ResponseData; AddData uses this overload for its defaults.
        /// </summary>
        public void AddResponse(ResponseData response)
        {
            Response = response;
        }

      
        public override void WriteXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(QuestionType.ToString("G"));
            xmlWriter.WriteAttributeString(QuestionnaireData.TYPE_ATTRIB_TEXT, QuestionType.ToString("D"));
            xmlWriter.WriteAttributeString(QuestionnaireData.QUESTION_ID_ATTRIB_TEXT, this.UniqueID.ToString());
            if (m_LineNumber != null)
            {
                xmlWriter.WriteAttributeString(LINES_ATTRIBUTE, m_LineNumber);
            }

            if (Text != null)
            {
                xmlWriter.WriteElementString(QuestionnaireData.TEXT_ELEMENT_TEXT, Text);
            }

         

            // The answer is written directly inside the question element, with no list wrapper,
            // and nothing is written when there is no answer.
            if (m_Response != null)
            {
                m_Response.WriteXml(xmlWriter);
            }

            xmlWriter.WriteEndElement();
        }

        public override IEnumerable<QResponseManager> ResponseList(int responseSetUniqueID)
        {
            // Yields no record at all when there is no answer.
            if (m_Response != null)
            {
                QResponseManager response = new QResponseManager();
                response.ResponseText = m_Response.Value;
                response.ResponseType = m_Response.ResponseType;
                response.QuestionUniqueID = this.UniqueID;
                response.ResponseSetUniqueID = responseSetUniqueID;

                yield return response;
            }
        }
        #endregion
        #region IQuestionData Members
        public override void MarkChanges(IQuestionData otherQuestion)
        {
            MarkChanges(otherQuestion, true);
        }

        public override void MarkChanges(IQuestionData otherQuestion, bool includeSkipAbleValues)
        {
            // The flag is reset first, so a type mismatch leaves the question marked unchanged.
            Changed = false;

            if (QuestionType == otherQuestion.QuestionType)
            {
                // The cast throws InvalidCastException if the other question is not a
                // GeneralQuestionWithResponse.
                GeneralQuestionWithResponse qResponse = (GeneralQuestionWithResponse)otherQuestion;
                //compare responses
                if (Response == null)
                {
                    if (qResponse.Response != null)
                    {
                        // When only the other question has an answer, a clone with an empty Value
                        // is added here so both have a matching answer, and it is flagged as
                        // changed. When neither has one, nothing is flagged.
                        Response = (ResponseData)qResponse.Response.Clone();
                        Response.Value = "";
                        Response.Changed = true;
                        Changed = true;
                    }
                }
                else
                {
                    if (Response.CompareTo(((GeneralQuestionWithResponse)otherQuestion).Response) != 0)
                    {
                        Changed = true;
                        Response.Changed = true;
                    }
                }
            }
        }
        #endregion

    }
}
