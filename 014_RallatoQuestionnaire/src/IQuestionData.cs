/*
 * Sets out what a question's data object offers: its type, ID and responses, filling itself from
 * question, response and patient records, reading and writing itself as XML, listing the responses
 * of one response set, and marking where it differs from another question.
 */
using System.Xml;
using System.Collections.Generic;
using Rallato.POAssist;
using System.Data.SqlTypes;
using System.Data.SqlClient;

namespace Rallato.Questionnaire
{
    public interface IQuestionData
    {
        eQuestionTypes QuestionType { get; set; }
        int UniqueID { get; set; }
        bool Changed { get; }
        List<ResponseData> Responses
        {
            get;
        }

        void AddData(QuestionManager question);
        void AddResponse(QResponseManager response);

        void AddInfo(Rallato.POAssist.Patient patient);

        void ReadXml(System.Xml.XmlReader xmlReader);
        void WriteXml(System.Xml.XmlWriter xmlWriter);
        string GetXmlString();

        IEnumerable<QResponseManager> ResponseList(int responseSetUniqueID);

        void MarkChanges(IQuestionData otherQuestion, bool includeSkipAbleValues);
        void MarkChanges(IQuestionData otherQuestion);
    }
}
