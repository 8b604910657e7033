/*
 * Keeps a questionnaire manager, either supplied or newly created, and an XmlDocument created
 * empty with the instance; QuestionnaireToXml returns that same document as it stands, and
 * SaveResponses returns true without other work.
 */
using System.Xml;
using System.Xml.Serialization;
using Rallato.Questionnaire;
using Rallato.Common;
using System.Windows.Forms;


namespace Rallato.Questionnaire
{
  public class XmlManager
  {
      QuestionnaireManager m_QManager;

      XmlDocument m_XmlDoc = new XmlDocument();

      public XmlManager()
      {
          m_QManager = new QuestionnaireManager();
      }

      public XmlManager(QuestionnaireManager qManager)
      {
          m_QManager = qManager;
      }

      public XmlDocument QuestionnaireToXml()
      {
          return m_XmlDoc;
      }

      public bool SaveResponses()
      {
          return true;
      }
  }
}
