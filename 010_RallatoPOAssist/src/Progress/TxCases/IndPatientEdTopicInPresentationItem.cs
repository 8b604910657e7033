/*
 * Holds a patient education topic entry of a presentation: a position, a string topic ID and a
 * description, with the type fixed to IndPatientEducationTopic. Attributes tie each property to a
 * node of a PrItem document.
 */
using Rallato.XMLEngine;

namespace Rallato.POAssist.Progress.TxCases
{
    [XMLDocument("PrItem")]
    public class IndPatientEdTopicInPresentationItem : TxPresentationItemBase
    {
        private string topicID;
        private string topicDescription;
        private int m_position;

        [XMLSingleNode("Position")]
        public int ItemPosition
        {
            get { return m_position; }
            set { m_position = value; }
        }

        public IndPatientEdTopicInPresentationItem(string topicid, string topicdescription)
        {
            topicID = topicid;
            topicDescription = topicdescription;
        }

        public IndPatientEdTopicInPresentationItem()
        {
            // Without arguments the ID is the string "-1" and the description "none", the values
            // an unset item reads back.
            topicID = "-1";
            topicDescription = "none";
        }

        [XMLSingleNode("Type")]
        public ETxPresentationItemType ItemType
        {
            get { return ETxPresentationItemType.IndPatientEducationTopic; }
            // Assigned values are ignored; the type always reads IndPatientEducationTopic.
            set { ; }
        }

        [XMLSingleNode("Desc")]
        public string Description
        {
            get { return topicDescription; }
            set { topicDescription = value; }
        }

        [XMLSingleNode("TopicID")]
        public string TopicID
        {
            get { return topicID; }
            set { topicID = value; }
        }

    }
}
