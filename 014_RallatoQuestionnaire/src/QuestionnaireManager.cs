/*
 * Loads, edits and saves a questionnaire form and turns it into a cached QuestionnaireData
 * snapshot for XML output. Both SetQuestionnaireBy methods set the form record and then discard
 * the cached snapshot, so the next CurrentQData or GetQuestionnaireXml call rebuilds it. Building
 * a snapshot copies the form's identity, fills general info from the practice cache and the shared
 * static form properties, and adds one QuestionManager per linked question in link order. Saving
 * writes the form record and, for an existing form, its questions and their form-to-question
 * links.
 */
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep.Questionaire;
using Rallato.POAssist;
using Rallato.Customizer;

namespace Rallato.Questionnaire
{
	public class QuestionnaireManager
	{
		private Questionnaire m_Questionnaire;
		/// <summary>
		/// Static and public, so every manager reads the same style, web address and email when it
		/// builds general info.
		/// </summary>
		public static QFormProperties m_FormProperties = new QFormProperties();
		private bool m_ValidQuestionnaire;
		private QuestionnaireData m_QData;

		public Questionnaire CurrentQ
		{
			get { return m_Questionnaire; }
			set { m_Questionnaire = value; }
		}
		public bool ValidQuestionnaire
		{
			get { return m_ValidQuestionnaire; }
			set { m_ValidQuestionnaire = value; }
		}
		public FormRespondentTypes RespondentType
		{
			get { return m_Questionnaire.RespondentType; }
		}
		public bool QHasQuestions
		{
			get { return (m_Questionnaire.QuestionRecords != null) && m_Questionnaire.QuestionRecords.Count > 0 ; }
		}
		public bool FormIncludesSignatures
		{
			get
			{
				return m_Questionnaire.PatientSignatureFlag || m_Questionnaire.ProviderSignatureFlag || m_Questionnaire.WitnessSignatureFlag;
			}
		}
		/// <summary>
		/// Built on first access and kept in m_QData until LoadQuestionnaire resets it; NewQData
		/// builds a fresh snapshot on every call and leaves this cache alone.
		/// </summary>
		public QuestionnaireData CurrentQData
		{
			get
			{
				if(m_QData == null)
					m_QData = LoadQuestionnaireData();
				return m_QData;
			}
		}
		public QuestionnaireData NewQData
		{
			get { return LoadQuestionnaireData(); }
		}
		private bool m_includeQuestionDefaults = true;
		public bool IncludeQuestionDefaults
		{
			get { return m_includeQuestionDefaults; }
			set { m_includeQuestionDefaults = value; }
		}
		public QuestionnaireManager()
		{
			m_Questionnaire = new Questionnaire();
		}

		public void SetQuestionnaireByFormID(int FormUniqueID)
		{
			m_Questionnaire.QRecord = new QFormRecord(FormUniqueID);
			LoadQuestionnaire();
		}
		
		public void SetQuestionnaireByObject(QFormRecord qFormRecord)
		{
			m_Questionnaire.QRecord = qFormRecord;
			LoadQuestionnaire();
		}

		private QuestionnaireData LoadQuestionnaireData()
		{
			QuestionnaireData qData = new QuestionnaireData(
				m_Questionnaire.UniqueID,
				m_Questionnaire.Name,
				m_Questionnaire.RespondentType,
				m_includeQuestionDefaults);

			qData.FormGuid = m_Questionnaire.QRecord.FormGUID;

			// With the practice flag set, all contact fields are filled; otherwise they are
			// cleared and only the style from the shared form properties is kept.
			if (CurrentQ.PracticeInfoFlag)
				AddGeneralInfo(qData);
			else
				ClearGeneralInfo(qData);

			foreach (QuestionManager qManager in QuestionsList())
				qData.AddQuestion(qManager);

			return qData;
		}

		private void AddGeneralInfo(QuestionnaireData qData)
		{
			Rallato.POAssist.Practice practice = RallatoSysCache.Practice;
			GeneralInfo general = qData.GeneralInfo;
			general.Doctor = practice.Title;
			general.Street1 = practice.Street;
			general.Street2 = practice.Street2;
			general.City = practice.City;
			general.State = practice.State;
			general.Zip = practice.ZipCode;
			general.Phone = practice.Phone;
			general.Style = m_FormProperties.Style;
			general.Website = m_FormProperties.WebAddress;
			general.Email = m_FormProperties.Email;
		}

		private void ClearGeneralInfo(QuestionnaireData qData)
		{
			GeneralInfo general = qData.GeneralInfo;
			general.Clear();
			general.Style = m_FormProperties.Style;
		}

		//used to add user-changed (from the selected form) preferences to the QData (which is xml'zed for web
		public void AddPracticeInfo(string style, string webaddress, string email)
		{
			// Writes into the cached snapshot, creating it if needed; a later LoadQuestionnaire
			// discards these values, and the rebuilt snapshot takes them from the shared form
			// properties again.
			GeneralInfo general = CurrentQData.GeneralInfo;
			general.Style = style;
			general.Website = webaddress;
			general.Email = email;
		}

		public string GetQuestionnaireXml()
		{
			if(m_QData == null)
				m_QData = LoadQuestionnaireData();
			return m_QData.GetXml();
		}

		public void IncrementToNextVersion()
		{
			m_Questionnaire.VersionNumber += 1;
		}

		public void LoadQuestionnaire()
		{
			m_QData = null;
		}

		/// <summary>
		/// Lazy iterator: the query runs when enumeration starts and runs again on each new
		/// enumeration, so every pass yields new QuestionManager objects.
		/// </summary>
		public IEnumerable<QuestionManager> QuestionsList()
		{
			EntityCollection eCollection = GetFormQuestionRecords();

			foreach (QQuestionRecord qRecord in eCollection)
			{
				QuestionManager qManager = new QuestionManager();
				qManager.SetQuestionObject(qRecord);
				yield return qManager;
			}
		}

		public EntityCollection GetFormQuestionRecords()
		{
			Manager mgr = new Manager();
			Connection cn = mgr.CreateConnection();

			EntityCollection linkCollection = QFormQuestionLinkRecord.LoadByFormUID(cn, m_Questionnaire.UniqueID); 
			
			EntityCollection orderedQuestionCollection = null;
			// For each position cc from 0 to Count-1, all links are scanned for that order, so
			// only orders in that range are picked up, and links that share an order keep their
			// scan order; links with orders 2, 0, 1 give the questions for orders 0, 1, 2.
			for (int cc = 0; cc < linkCollection.Count; cc++)
			{
				foreach (QFormQuestionLinkRecord qLinkRecord in linkCollection)
				{
					if (cc == qLinkRecord.QuestionOrder)
					{
						if (orderedQuestionCollection == null)
							orderedQuestionCollection = QQuestionRecord.LoadByQuestionId(cn, qLinkRecord.QuestionUniqueID);
						else
							orderedQuestionCollection.Append(QQuestionRecord.LoadByQuestionId(cn, qLinkRecord.QuestionUniqueID));
					}
				}
			}

			// When no link matched any position, the result comes from a lookup with question ID 0
			// instead of staying null.
			if (orderedQuestionCollection == null)
				orderedQuestionCollection = QQuestionRecord.LoadByQuestionId(cn, 0);

			return orderedQuestionCollection;
		}

		/// <summary>
		/// The result reflects only the form record's save or update; question and link writes do
		/// not change it, and a negative UniqueID does nothing and returns false.
		/// </summary>
		public bool SaveQuestionnaire()
		{
			bool ret = false;
			//UPDATE FORM RECORD ALONG WITH LINK RECORDS
			if (m_Questionnaire.UniqueID == 0)
			{
				ret = AddQuestionnaireToDB();
			}
			else if (m_Questionnaire.UniqueID > 0)
			{
				ret = UpdateQuestionnaireToDB();

				if (QHasQuestions)
				{
					// Orders start at 0 and follow list position, matching the 0-based positions
					// GetFormQuestionRecords reads back.
					short order = 0;
					foreach (QQuestionRecord qRecord in m_Questionnaire.QuestionRecords)
					{
						((Persistent)qRecord).Update();
						// Finds the link by question ID and uses the one belonging to this form.
						EntityCollection linkCollection = QFormQuestionLinkRecord.LoadByQuestionUID((Connection)null, qRecord.QuestionUniqueID);
						QFormQuestionLinkRecord linkRecord = null;
						foreach (QFormQuestionLinkRecord candidate in linkCollection)
						{
							if (candidate.FormUniqueID == m_Questionnaire.UniqueID)
							{
								linkRecord = candidate;
								break;
							}
						}
						// An existing link for this form gets its order rewritten; a question with
						// no link to this form gets a new link saved at the current position.
						if (linkRecord != null)
						{
							linkRecord.QuestionOrder = order;
							((Persistent)linkRecord).Update();
						}
						else
						{
							QFormQuestionLinkRecord qFormQuestionLinkRecord = new QFormQuestionLinkRecord();
							qFormQuestionLinkRecord.FormUniqueID = m_Questionnaire.UniqueID;
							qFormQuestionLinkRecord.QuestionUniqueID = qRecord.QuestionUniqueID;
							qFormQuestionLinkRecord.QuestionOrder = order;
							((Persistent)qFormQuestionLinkRecord).Save();
						}
						order++;
					}
				}
			}
			return ret;
		}

		public bool DeleteQuestionnaire()
		{
			return DeleteQuestionnaireFromDB();
		}

		public void SetOrderOfQuestionsOnForm()
		{ }

		/// <summary>
		/// True when at least one response set is stored for this form's UniqueID.
		/// </summary>
		public bool DoesQuestionnaireHaveResponses()
		{
			bool responses = false;
			EntityCollection responseCollection = QResponseSetRecord.LoadByFormUID((Connection)null, m_Questionnaire.UniqueID);
			responses = responseCollection.Count > 0;
			return responses;
		}

		/// <summary>
		/// Saves one link per question, numbered from 0 in list order; the result is the outcome of
		/// the last Save, or false when the form has no questions.
		/// </summary>
		public bool CreateFormQuestionLinkRecords()
		{
			bool success = false;
			int order = 0;
			if (QHasQuestions)
			{
				foreach(QQuestionRecord qRecord in m_Questionnaire.QuestionRecords)
				{
					QFormQuestionLinkRecord linkRecord = new QFormQuestionLinkRecord();
					linkRecord.QuestionUniqueID = qRecord.QuestionUniqueID;
					linkRecord.FormUniqueID = m_Questionnaire.UniqueID;
					linkRecord.QuestionOrder = (short)order++;

					success = ((Persistent)linkRecord).Save();
				}
			}
			return success;
		}

		#region SQL ADD/UPDATE/DELETE
		private bool AddQuestionnaireToDB()
		{
			bool success = m_Questionnaire.QRecord.Save();
			return success;
		}
		private bool UpdateQuestionnaireToDB()
		{
			bool success = ((Persistent)m_Questionnaire.QRecord).Update();
			return success;
		}
		private bool DeleteQuestionnaireFromDB()
		{
			bool success = ((Persistent)m_Questionnaire.QRecord).Delete();
			return success;
		}
		#endregion
	}
}
