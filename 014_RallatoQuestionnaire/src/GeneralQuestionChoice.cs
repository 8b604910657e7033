/*
 * Models a multiple-choice question whose options are kept in a lazily created list of
 * ResponseData. Options come either from a QuestionManager, whose string response is split into
 * entries numbered by position, or from XML, where each response element carries its own item ID
 * and selected flag. AddResponse marks options selected when their item ID appears in a stored
 * response's list, and ResponseList turns the selected options back into one record. WriteXml and
 * MarkChanges read the same list to serialize it or to flag differences against another question
 * of the same type.
 */
using System;
using System.Collections.Generic;
using System.Xml;


namespace Rallato.Questionnaire
{
   public class GeneralQuestionChoice : GeneralQuestionNoResponse
    {
        /// <summary>
        /// Stays null until the Responses getter is first read.
        /// </summary>
        private List<ResponseData> m_Responses;
        public override List<ResponseData> Responses
        {
            get
            {
                if (m_Responses == null)
                {
                    m_Responses = new List<ResponseData>(5);
                }
                return m_Responses;
            }
        }

        #region Constructor


        public GeneralQuestionChoice(eQuestionTypes type, QuestionnaireData qData)
            : base(type, qData)
        {
        }

        #endregion

        #region IPO Management

        public override void AddData(QuestionManager question)
        {
            base.AddData(question);
            if (question.StringResponse != null && question.StringResponse.Length > 0)
            {
                string[] list = question.StringResponse.Split(QuestionnaireData.QUESTION_LIST_SEPERATOR,StringSplitOptions.RemoveEmptyEntries);
                for (int x = 0; x < list.Length; x++)
                {
                    // Each option's item ID is its zero-based position after empty entries are
                    // dropped, so two non-empty entries get IDs "0" and "1". Options are appended,
                    // so calling AddData again adds a second set whose IDs restart at "0".
                    Responses.Add(new ResponseData(QuestionnaireData.RESPONSE_ELEMENT_TEXT, list[x], x.ToString(),question.ResponseType));
                }
            }
        }

        /// <summary>
        /// The first Read moves off the current node and the second starts the scan.
        /// ReadElementString already moves the reader past the element, so each branch uses
        /// continue to skip the loop's own Read, which would otherwise pass over the next node.
        /// </summary>
        public override void ReadXml(XmlReader xmlReader)
        {
            //Move to the next element
            xmlReader.Read();

            // read through getting the elements that we want
            bool lb = xmlReader.Read();
            while (lb)
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (QuestionnaireData.TEXT_ELEMENT_TEXT.Equals(xmlReader.Name))
                    {
                        Text = xmlReader.ReadElementString();
                        continue;
                    }
                    else if (QuestionnaireData.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name))
                    {
                        string itemID = null;
                        bool? selected = null;
                        // Attributes must be read before ReadElementString moves the reader off
                        // the element; selected stays null when the attribute is absent.
                        while (xmlReader.MoveToNextAttribute()) // Read attributes
                        {
                            if (ResponseData.ATTRIB_SELECTED_TEXT.Equals(xmlReader.Name))
                            {
                                selected = QuestionnaireData.ParseSelected(xmlReader.Value);
                            }
                            else if (ResponseData.ATTRIB_ITEM_ID_TEXT.Equals(xmlReader.Name))
                            {
                                itemID = xmlReader.Value;
                            }
                        }
                        string text = xmlReader.ReadElementString().Trim();
                        if (text != null)
                        {
                            Responses.Add(new ResponseData(QuestionnaireData.RESPONSE_ELEMENT_TEXT, text, (string)null, selected, false, itemID, (short)QuestionType));
                        }
                        continue;
                    }
                }
                lb = xmlReader.Read();
            }
        }

        int ConvertStringToInt(string str)
        {
            // Int32.Parse throws FormatException for text that is not a whole number.
            return Int32.Parse(str);
        }

        public override void AddResponse(QResponseManager response)
        {
            // Nothing happens when the record has no text. Options are only ever set to selected
            // here, never cleared, so earlier selections remain.
            if (response.ResponseText != null && response.ResponseText.Length > 0)
            {
                List<string> selected = response.ResponseList;
                foreach (ResponseData re in Responses)
                {
                    if (selected.Contains(re.ItemID))
                    {
                        re.Selected = true;
                    }
                }
            }
        }

        public override void WriteXml(XmlWriter xmlWriter)
        {
            // The element is named after the enum member ("G" format), and the type attribute
            // holds its numeric value ("D" format).
            xmlWriter.WriteStartElement(QuestionType.ToString("G"));
            xmlWriter.WriteAttributeString(QuestionnaireData.TYPE_ATTRIB_TEXT, QuestionType.ToString("D"));
            xmlWriter.WriteAttributeString(QuestionnaireData.QUESTION_ID_ATTRIB_TEXT, this.UniqueID.ToString());

            if (Text != null)
            {
                xmlWriter.WriteElementString(QuestionnaireData.TEXT_ELEMENT_TEXT, Text);
            }

            // The list wrapper is written even when there are no options.
            xmlWriter.WriteStartElement(QuestionnaireData.RESPONSE_LIST_ELEMENT_TEXT);
            foreach (ResponseData resp in Responses)
            {
                resp.WriteXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Returns one response record holding the IDs of the selected items.
        /// </summary>
        /// <param name="responseSetUniqueID"></param>
        /// <returns></returns>
        public override IEnumerable<QResponseManager> ResponseList(int responseSetUniqueID)
        {
            QResponseManager response = new QResponseManager();
            response.ResponseType = (short)this.QuestionType;
            response.QuestionUniqueID = this.UniqueID;
            response.ResponseSetUniqueID = responseSetUniqueID;

            List<string> selectedIDs = new List<string>();
            foreach (ResponseData resp in this.Responses)
            {
                // An option whose Selected is null counts as not selected.
                if (resp.Selected.GetValueOrDefault(false))
                {
                    selectedIDs.Add(resp.ItemID);
                }
            }

            response.ResponseList = selectedIDs;
            
            // As an iterator, nothing is built until the caller enumerates; exactly one record is
            // yielded, even when no option is selected.
            yield return response;
        }
        #endregion
        #region IQuestionData Members
        public override void MarkChanges( IQuestionData other)
        {
            MarkChanges(other, true);
        }

        public override void MarkChanges(IQuestionData other, bool includeSkipAbleValues)
        {
            // The question flag is reset first, while per-option Changed flags are only ever set,
            // never cleared, here.
            Changed = false;
            if (QuestionType == other.QuestionType)
            {
                // The cast throws InvalidCastException if the other question is not a
                // GeneralQuestionChoice.
                GeneralQuestionChoice otherChoice = (GeneralQuestionChoice)other;
                //compare responses
                for (int x = 0; x < Responses.Count; x++)
                {
                    // Options are matched by index, so the other question must have at least as
                    // many responses as this one.
                    if (Responses[x].CompareTo(other.Responses[x]) != 0)
                    {
                        Responses[x].Changed = true;
                        Changed = true;
                    }
                }
            }
        }
        #endregion
 
    }
}
