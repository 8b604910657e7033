namespace Rallato.Questionnaire
{
    using Rallato.POAssist;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Medical Alerts Question specifics.
    /// </summary>
    public class MedicalAlertsQuestion : IQuestionData
    {
        /// <summary>
        /// Parent object of this question.
        /// </summary>
        private QuestionnaireData m_QData;
        /// <summary>
        /// Flag to signal if the medical alerts have been changed.
        /// </summary>
        private bool m_HasMedicalAlertsChanged;
        /// <summary>
        /// <see cref="QuestionType"/>
        /// </summary>
        private eQuestionTypes m_QuestionType;
        /// <summary>
        /// <see cref="UniqueID"/>
        /// </summary>
        private int m_UniqueID;
        /// <summary>
        /// Responses to this question.
        /// </summary>
        private List<ResponseData> m_Responses;
        /// <summary>
        /// <see cref="Changed"/>
        /// </summary>
        private bool m_Changed;

        /// <summary>
        /// <see cref="m_HasMedicalAlertsChanged"/>
        /// </summary>
        public bool HasMedicalAlertsChanged
        {
            get { return m_HasMedicalAlertsChanged; }
        }

        /// <summary>
        /// What type of question is this.
        /// </summary>
        public eQuestionTypes QuestionType
        {
            get { return m_QuestionType; }
            set { m_QuestionType = value; }
        }

        /// <summary>
        /// Unique ID of the question from the database.
        /// </summary>
        public int UniqueID
        {
            get { return m_UniqueID; }
            set { m_UniqueID = value; }
        }

        /// <summary>
        /// <see cref="m_Responses"/>
        /// </summary>
        public List<ResponseData> Responses
        {
            get
            {
                if (m_Responses == null)
                {
                    m_Responses = new List<ResponseData>();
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
        public MedicalAlertsQuestion(eQuestionTypes type, QuestionnaireData qData)
        {
            QuestionType = type;
            m_QData = qData;
        }

        /// <summary>
        /// Sets the question id and the available medical alerts from the
        /// question definition.
        /// </summary>
        /// <param name="question"></param>
        public virtual void AddData(QuestionManager question)
        {
            UniqueID = question.QuestionUniqueID;
            AddMedicalAlerts(question.StringResponse);
        }

        private void AddMedicalAlerts(string strList)
        {
            // The list is replaced instead of cleared, so a caller holding the old Responses list
            // keeps the old items. Each entry has the form "text[id]": the text before '[' becomes
            // the response value and the part between the brackets becomes the item id. For
            // example, "Diabetes[12]" gives the value "Diabetes" and the id "12". Entries without
            // both brackets are skipped.
            m_Responses = new List<ResponseData>(Responses.Count);
            if ((strList != null) && (strList.Length > 0))
            {
                string[] alerts = strList.Split(QuestionnaireData.QUESTION_LIST_SEPERATOR, StringSplitOptions.RemoveEmptyEntries);

                foreach (string alertVal in alerts)
                {
                    try
                    {
                        int start = alertVal.IndexOf('[');
                        int end = -1;
                        if (start > -1)
                        {
                            end = alertVal.IndexOf(']', start);
                            if (end > -1)
                            {
                                Responses.Add(new ResponseData(QuestionnaireData.RESPONSE_ELEMENT_TEXT, alertVal.Substring(0, start), alertVal.Substring(start + 1, end - start - 1), (short)eResponseTypes.MedicalAlert));
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Console.Out.WriteLine("QuestionnaireData: Error getting Medical Alerts: " + exc.Message);
                    }
                }
            }
        }

        public virtual void ReadXml(XmlReader xmlReader)
        {
            // Move the reader forward till we get the question end tag
            xmlReader.Read(); // question list.

            // ReadElementString moves the reader past the element it reads. So after a response
            // element the loop must not call Read again, or it would skip the next sibling. Only
            // non-response nodes advance with Read.
            bool more = xmlReader.Read(); // response
            while (more)
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (QuestionnaireData.RESPONSE_ELEMENT_TEXT.Equals(xmlReader.Name))
                    {
                        // Response element - which we always want
                        string itemID = null;
                        bool? selected = null;

                        while (xmlReader.MoveToNextAttribute())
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
                        // Responses read from XML are added to the existing list, not swapped in
                        // for it. Reading into a list that was already filled therefore produces
                        // duplicate items.
                        Responses.Add(new ResponseData(QuestionnaireData.RESPONSE_ELEMENT_TEXT, xmlReader.ReadElementString(), null, selected, false, itemID, (short)eResponseTypes.MedicalAlert));
                    }
                    else
                    {
                        more = xmlReader.Read();
                    }
                }
                else
                {
                    more = xmlReader.Read();
                }
            }
        }

        public void AddResponse(QResponseManager response)
        {
            List<string> responses = response.ResponseList;

            foreach (ResponseData data in Responses)
            {
                // Selection only ever gets turned on here. Items missing from the response list
                // keep whatever Selected value they already had.
                if (responses.Contains(data.ItemID))
                {
                    data.Selected = true;
                }
            }
        }

        /// <summary>
        /// Write the question to the xml writer.
        /// Name of element is the question type, use type name attribute to identify the question type by name.
        /// </summary>
        /// <param name="xmlWriter"></param>
        public void WriteXml(XmlWriter xmlWriter)
        {
            // Question start
            xmlWriter.WriteStartElement(QuestionType.ToString("G"));
            xmlWriter.WriteAttributeString(QuestionnaireData.TYPE_ATTRIB_TEXT, QuestionType.ToString("D"));
            xmlWriter.WriteAttributeString(QuestionnaireData.QUESTION_ID_ATTRIB_TEXT, UniqueID.ToString());

            // Responses.
            xmlWriter.WriteStartElement(QuestionnaireData.RESPONSE_LIST_ELEMENT_TEXT);
            foreach (ResponseData response in Responses)
            {
                response.WriteXml(xmlWriter);
            }
            xmlWriter.WriteEndElement(); // question response list end
            xmlWriter.WriteEndElement(); // question end
        }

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

        /// <summary>
        /// Every selected alert is packed into one response row as a list of item ids. If nothing
        /// is selected, a row is still produced with an empty list.
        /// </summary>
        public virtual IEnumerable<QResponseManager> ResponseList(int responseSetUniqueID)
        {
            QResponseManager answer = new QResponseManager();
            answer.QuestionUniqueID = UniqueID; 
            answer.ResponseSetUniqueID = responseSetUniqueID;
            answer.ResponseType = (short)eResponseTypes.MedicalAlert;

            List<string> selectedStrings = new List<string>();
            foreach (ResponseData r in Responses)
            {
                if (r.Selected == true)
                {
                    selectedStrings.Add(r.ItemID);
                }
            }
            answer.ResponseList = selectedStrings;

            yield return answer;
        }

        public void AddInfo(Patient patient)
        {
            // Set the responses based on the actual patient data.
            if (m_QData.OverrideMedicalAlerts)
            {
                AddMedicalAlerts(QuestionnaireData.GetMedAlerts());
            }

            int[] medicalAlertIDList = patient.MedicalAlertIDList;
            if (medicalAlertIDList != null)
            {
                List<int> medIDList = new List<int>(patient.MedicalAlertIDList);

                if (medIDList != null)
                {
                    foreach (ResponseData data in Responses)
                    {
                        try
                        {
                            // Item ids that are not integers fail int.Parse, and those responses
                            // are left unselected without any error.
                            if (medIDList.Contains(int.Parse(data.ItemID)))
                            {
                                data.Selected = true;
                            }
                        }
                        catch (Exception)
                        { }
                    }
                }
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
            MedicalAlertsQuestion otherMedAlerts = other as MedicalAlertsQuestion;
            if (otherMedAlerts != null)
            {
                Changed = MarkMedicalAlertChanges(otherMedAlerts.Responses);
            }
            else
            {
                // A question of any other type is always treated as changed, including the medical
                // alerts flag.
                Changed = true;
                m_HasMedicalAlertsChanged = true;
            }
        }

        /// <summary>
        /// Specialized function that takes the list of responses and will compare
        /// them to what this currently has in order to determine responses that have
        /// change values.
        /// </summary>
        /// <param name="otherResponses">A list of responses to compare to the one this has.</param>
        /// <returns>True if one or more of the responses were changed, else false.</returns>
        public bool MarkMedicalAlertChanges(List<ResponseData> otherResponses)
        {
            bool returnVal = false;

            // Both lists are sorted by item id so the two queues can be walked in step like a
            // merge: the lower id is the one missing from the other list. The ordinal sort of
            // strings means "10" sorts before "9"; both sides use the same order, so matching
            // still works.
            Responses.Sort((rd1, rd2) => Comparer<string>.Default.Compare(rd1.ItemID, rd2.ItemID));
            otherResponses.Sort((rd1, rd2) => Comparer<string>.Default.Compare(rd1.ItemID, rd2.ItemID));
            Queue<ResponseData> myStack = new Queue<ResponseData>(Responses);
            Queue<ResponseData> otherStack = new Queue<ResponseData>(otherResponses);

            ResponseData myData = null;
            ResponseData otherData = null;

            try
            {
                // The loop stops as soon as either side has no queued or held item left. Any item
                // still held or queued on this side is then handled by the finally block, and items
                // left over on the other side are ignored.
                while ((myStack.Count > 0 || myData != null) && (otherStack.Count > 0 || otherData != null))
                {
                    if (myData == null)
                    {
                        myData = myStack.Dequeue();
                    }

                    if (otherData == null)
                    {
                        otherData = otherStack.Dequeue();
                    }

                    // Same id on both sides. A different value means the alert itself differs,
                    // which also raises the medical alerts flag. A difference only in selection
                    // marks the response as changed but leaves that flag alone. A null Selected
                    // counts the same as false.
                    if (String.Compare(myData.ItemID, otherData.ItemID) == 0)
                    {
                        if (!myData.Value.Equals(otherData.Value))
                        {
                            m_HasMedicalAlertsChanged = true;
                            myData.Changed = true;
                            returnVal = true;
                        }
                        else if ((myData.Selected == true) != (otherData.Selected == true))
                        {
                            myData.Changed = true;
                            returnVal = true;
                        }

                        otherData = null;
                        myData = null;
                    }
                    else if (String.Compare(myData.ItemID, otherData.ItemID) < 0)
                    {
                        m_HasMedicalAlertsChanged = true;
                        myData.Changed = true;
                        returnVal = true;
                        myData = null;
                    }
                    else
                    {
                        // The other side holds an id that this list lacks. It is dropped without
                        // marking anything, because only this object's responses carry change
                        // flags.
                        otherData = null;
                    }
                }
            }
            catch (InvalidOperationException)
            { }
            finally
            {
                // Anything left on this side after the loop, including an item already dequeued
                // but not yet compared, had no match. For example, ids {1,2,3} against {1} leave 2
                // and 3 here, and both are marked changed.
                while (myStack.Count > 0 || myData != null)
                {
                    if (myData == null)
                    {
                        myData = myStack.Dequeue();
                    }
                    m_HasMedicalAlertsChanged = true;
                    myData.Changed = true;
                    returnVal = true;
                    myData = null;
                }
            }
            // The lists are sorted again by ResponseData's own default comparison, so the id order
            // used above does not persist. This call needs ResponseData to be comparable, or Sort
            // throws.
            Responses.Sort();
            otherResponses.Sort();
            return returnVal;
        }
    }
}
