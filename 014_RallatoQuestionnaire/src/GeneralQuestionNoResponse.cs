/*
 * Base for questionnaire items that take no answer: it carries the item's type, id and text, moves
 * them to and from XML, and gives every answer-related virtual an empty result or no action, which
 * answering subclasses override. Data arrives through AddData from a form definition, and
 * GetXmlString wraps the single item in the form data's XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Rallato.POAssist;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// A form item that takes no answer (text, header, separator, blank line, page break), and the
    /// base of the general questions that do.
    /// </summary>
    public class GeneralQuestionNoResponse : IQuestionData
    {
        protected QuestionnaireData m_QData;
        private eQuestionTypes m_QuestionType;
        private int m_UniqueID;
        private string m_Text;
        private bool m_Changed;

        public GeneralQuestionNoResponse(eQuestionTypes type, QuestionnaireData qData)
        {
            m_QuestionType = type;
            m_QData = qData;
        }

        public eQuestionTypes QuestionType
        {
            get { return m_QuestionType; }
            set { m_QuestionType = value; }
        }

        public int UniqueID
        {
            get { return m_UniqueID; }
            set { m_UniqueID = value; }
        }

        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }

        public bool Changed
        {
            get { return m_Changed; }
            set { m_Changed = value; }
        }

        public virtual List<ResponseData> Responses
        {
            // A new empty list each call, so a caller adding to it changes nothing here.
            get { return new List<ResponseData>(0); }
        }

        public virtual void AddData(QuestionManager question)
        {
            UniqueID = question.QuestionUniqueID;
            Text = question.QuestionText;
        }

        public virtual void AddResponse(QResponseManager response)
        {
        }

        public virtual void AddInfo(Patient patient)
        {
        }

        public virtual void ReadXml(XmlReader xmlReader)
        {
            // Move to the question element, then through its children.
            xmlReader.Read();
            // The loop ends only when Read returns false, at the end of the reader's input.
            bool more = xmlReader.Read();
            while (more)
            {
                if (xmlReader.NodeType == XmlNodeType.Element && QuestionnaireData.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name))
                {
                    // ReadElementString already moves past the element, so continue avoids the
                    // Read below, which would skip a node; with several text elements the last one
                    // wins.
                    Text = xmlReader.ReadElementString();
                    continue;
                }
                more = xmlReader.Read();
            }
        }

        public virtual void WriteXml(XmlWriter xmlWriter)
        {
            // The enum member's name becomes the element name and its number the type attribute;
            // the text element is left out when Text is null.
            xmlWriter.WriteStartElement(QuestionType.ToString("G"));
            xmlWriter.WriteAttributeString(QuestionnaireData.TYPE_ATTRIB_TEXT, QuestionType.ToString("D"));
            xmlWriter.WriteAttributeString(QuestionnaireData.QUESTION_ID_ATTRIB_TEXT, UniqueID.ToString());
            if (Text != null)
            {
                xmlWriter.WriteElementString(QuestionnaireData.TEXT_ELEMENT_TEXT, Text);
            }
            xmlWriter.WriteEndElement();
        }

        public virtual string GetXmlString()
        {
            return QuestionnaireData.GetXmlString(m_QData, new IQuestionData[] { this });
        }

        public virtual IEnumerable<QResponseManager> ResponseList(int responseSetUniqueID)
        {
            yield break;
        }

        public virtual void MarkChanges(IQuestionData otherQuestion)
        {
            MarkChanges(otherQuestion, true);
        }

        public virtual void MarkChanges(IQuestionData otherQuestion, bool includeSkipAbleValues)
        {
            // Nothing is answered, so there is nothing to compare with otherQuestion and the item
            // is always marked unchanged.
            Changed = false;
        }
    }
}
