using System;
using System.Collections;
using System.Collections.Generic;
using Rallato.Persist.Core;
using Rallato.Persist;
using Rallato.PORep.Questionaire;
using Rallato.PORep;
using Rallato.POAssist;
using System.Windows.Forms;

namespace Rallato.Questionnaire
{
	/// <summary>
	/// Manages one questionnaire response set at a time. It holds the form manager, the response
	/// set record, the in-memory QuestionnaireData and the respondent, who is a patient or a
	/// provider. Each Open and Save entry point starts with ClearData, so state from an earlier
	/// call does not carry over. It then picks a form, sets the respondent, and either builds blank
	/// or defaulted data, loads stored responses, or writes XML responses to storage.
	/// </summary>
	public class QResponseSetManager
	{
		/// <summary>
		/// Form manager for the current form. It is null after ClearData until an Open or Save
		/// method sets it, and many members read it without a null check.
		/// </summary>
		private QuestionnaireManager m_QManager;
		/// <summary>
		/// Only LoadPatientInfo reads this, copying it into the data it builds.
		/// </summary>
		private bool m_OverrideMedicalAlerts;
		private QResponseSet m_ResponseSet;
		private bool m_IsWebResponse;
		private bool m_IsNewPatient;
		/// <summary>
		/// The patient fields are kept in step by the properties. Setting PatientInfo rewrites the
		/// ID and GUID. Setting the ID or GUID to a different value drops the cached Patient so
		/// that it is reloaded lazily.
		/// </summary>
		private Patient m_PatientInfo;
		private int m_PatientID;
		private string m_PatientGuid;
		private Provider m_ProviderInfo;
		private string m_ProviderID;
		/// <summary>
		/// MinValue stands for no appointment date, and ClearData resets it to this.
		/// </summary>
		private DateTime m_ApptDate = DateTime.MinValue;
		private bool m_IncludeSignatures;

		/// <summary>
		/// These three values are applied only while m_OverridePracticeInfo is true.
		/// </summary>
		private string m_Style = "";
		private string m_WebAddress = "";
		private string m_EMail = "";

		/// <summary>
		/// The working questionnaire data. CurrentQData builds it lazily from stored responses.
		/// </summary>
		QuestionnaireData m_QData;
		/// <summary>
		/// ClearData resets this flag but not the style, web address or e-mail values, so
		/// AddPracticeInfo must be called again after any Open or Save call.
		/// </summary>
		private bool m_OverridePracticeInfo;

		#region Constructors
		/// <summary>
		/// Starts with a blank set so that members reading m_ResponseSet do not meet null before
		/// any Open call.
		/// </summary>
		public QResponseSetManager()
		{
			m_ResponseSet = new QResponseSet();
		}
		#endregion

		#region Properties

		public QuestionnaireManager QManager
		{
			get { return m_QManager; }
		}

		public int UniqueFormID
		{
			// Requires a selected form: with m_QManager null this throws NullReferenceException.
			get { return QManager.CurrentQ.UniqueID; }
		}

		public string FormName
		{
			get
			{
				// Returns null until a form has been selected.
				if ((m_QManager != null) && (m_QManager.CurrentQ != null))
				{
					return m_QManager.CurrentQ.Name;
				}

				return null;
			}
		}

		public string PatientLastName
		{
			get
			{
				return m_ResponseSet.QResponseSetRecord.PatientLastName;
			}
		}

		public string PatientFirstName
		{
			get
			{
				return m_ResponseSet.QResponseSetRecord.PatientFirstName;
			}
		}
		public string PatientMI
		{
			get
			{
				return m_ResponseSet.QResponseSetRecord.PatientMiddleInitial;
			}
		}
		public QResponseSet ResponseSet
		{
			get { return m_ResponseSet; }
			set { m_ResponseSet = value; }
		}

		public bool IsWebResponse
		{
			get { return m_IsWebResponse; }
			set { m_IsWebResponse = value; }
		}

		public bool IsNewPatient
		{
			get { return m_IsNewPatient; }
			set { m_IsNewPatient = value; }
		}

		public Patient PatientInfo
		{
			get
			{
				// Loads the Patient lazily from the stored ID. An ID of 0 means no patient, so the
				// result stays null.
				if (m_PatientInfo == null && m_PatientID != 0)
				{
					m_PatientInfo = new Patient(m_PatientID);
				}
				return m_PatientInfo;
			}
			set
			{
				m_PatientInfo = value;
				// Keeps the ID and GUID matched to the object, and null clears both.
				if (m_PatientInfo != null)
				{
					m_PatientID = m_PatientInfo.PatientId;
					m_PatientGuid = m_PatientInfo.PatientIdentifier;
				}
				else
				{
					m_PatientID = 0;
					m_PatientGuid = null;
				}
			}
		}

		public int PatientID
		{
			get
			{
				// Falls back to the cached Patient when only the object was set.
				if (m_PatientID == 0 && m_PatientInfo != null)
				{
					m_PatientID = m_PatientInfo.PatientId;
				}
				return m_PatientID;
			}
			set
			{
				// A different ID drops the cached Patient, and the same ID keeps it. Example: with
				// patient 42 cached, setting 42 keeps the object; setting 57 drops it, and the
				// next PatientInfo read builds Patient(57).
				if (m_PatientInfo != null && value != m_PatientInfo.PatientId)
				{
					m_PatientInfo = null;
				}
				m_PatientID = value;
			}
		}

		public string PatientGuid
		{
			get
			{
				if (m_PatientGuid == null && m_PatientInfo != null)
				{
					m_PatientGuid = m_PatientInfo.PatientIdentifier;
				}
				return m_PatientGuid;
			}
			set
			{
				// Assigns first, then drops a cached Patient whose identifier differs from the new
				// GUID.
				m_PatientGuid = value;
				if (m_PatientInfo != null && !m_PatientInfo.PatientIdentifier.Equals(value))
				{
					m_PatientInfo = null;
				}
			}
		}

		public Provider ProviderInfo
		{
			get
			{
				// Provider counterpart of PatientInfo: the Provider is built lazily from the
				// stored ID.
				if (m_ProviderInfo == null && m_ProviderID != null)
				{
					m_ProviderInfo = new Provider(m_ProviderID);
				}

				return m_ProviderInfo;
			}
			set
			{
				m_ProviderInfo = value;
				if (m_ProviderInfo != null)
				{
					m_ProviderID = m_ProviderInfo.ProviderId;
				}
				else
				{
					m_ProviderID = null;
				}
			}
		}

		public string ProviderID
		{
			get
			{
				if (m_ProviderID == null && m_ProviderInfo != null)
				{
					m_ProviderID = m_ProviderInfo.ProviderId;
				}

				return m_ProviderID;
			}
			set
			{
				// A cached Provider with a different ID is dropped so that it reloads on the next
				// read.
				m_ProviderID = value;
				if (m_ProviderInfo != null && !m_ProviderInfo.ProviderId.Equals(m_ProviderID))
				{
					m_ProviderInfo = null;
				}
			}
		}

		public DateTime ApptDate
		{
			get { return m_ApptDate; }
			set { m_ApptDate = value; }
		}

		public bool IncludeSignatures
		{
			get { return m_IncludeSignatures; }
			set
			{
				// Turning this on pushes signature IDs into data that is already loaded. Turning
				// it off leaves m_QData as it is and only affects later LoadResponses rebuilds.
				m_IncludeSignatures = value;
				if (m_QData != null && m_ResponseSet != null && HasSignatures && m_IncludeSignatures)
				{
					m_QData.SetSignatures(m_ResponseSet.PatientSignatureID, m_ResponseSet.SignRelationToPatient, m_ResponseSet.ProviderSignatureID, m_ResponseSet.WitnessSignatureID);
				}
			}
		}

		public bool HasSignatures
		{
			get
			{
				// Only IDs above 0 count. SaveResponseSet stores -1 for signatures the form does
				// not use, and ClearSignatures stores 0, so neither counts as a signature.
				return ((m_ResponseSet.PatientSignatureID > 0) || (m_ResponseSet.ProviderSignatureID > 0) || (m_ResponseSet.WitnessSignatureID > 0));
				
			}
		}

		public bool HasResponses
		{
			get
			{
				bool retVal = false;
				// Returns false when there is no set or no record instead of throwing.
				if ((m_ResponseSet != null) && (m_ResponseSet.QResponseSetRecord != null))
				{
					retVal = m_ResponseSet.QResponseSetRecord.HasResponses;
				}

				return retVal;
			}
		}

		public bool HasNewerResponses
		{
			get
			{
				// Loads every set for the same respondent, by provider or patient depending on the
				// form's respondent type. Returns true if any set with the same FormID has a later
				// ResponseDate. Example: current set at 10:00 and another at 11:00 gives true.
				EntityCollection responsesets = null;
				if (m_QManager.RespondentType == FormRespondentTypes.Provider_Staff)
				{
					responsesets = QResponseSetRecord.LoadByProvider(null, ResponseSet.RespondentProviderID);
				}
				else
				{
					responsesets = QResponseSetRecord.LoadByPatient(null, ResponseSet.RespondentPatientID);
				}

				foreach (QResponseSetRecord responseSet in responsesets)
				{
					if ((ResponseSet.FormID == responseSet.FormID) && (ResponseSet.ResponseDate < responseSet.ResponseDate))
					{
						return true;
					}
				}
				return false;
			}
		}
		#endregion

		#region Public Functions
		/// <summary>
		/// Resets only positive IDs to 0, so the -1 "not used by this form" markers survive. It
		/// also clears the relation and persists the change at once.
		/// </summary>
		public void ClearSignatures()
		{
			if (m_ResponseSet.ProviderSignatureID > 0)
			{
				m_ResponseSet.ProviderSignatureID = 0;
			}
			if (m_ResponseSet.PatientSignatureID > 0)
			{
				m_ResponseSet.PatientSignatureID = 0;
			}
			if (m_ResponseSet.WitnessSignatureID > 0)
			{
				m_ResponseSet.WitnessSignatureID = 0;
			}
			m_ResponseSet.SignRelationToPatient = null;
			m_ResponseSet.Update();
		}

		/// <summary>
		/// Returns the latest set of the same FormID dated strictly before the current set.
		/// Example: sets at 9:00, 10:00 and 12:00 with the current set at 11:00 return the 10:00
		/// set. Returns null if none is earlier.
		/// </summary>
		public QResponseSetRecord GetPreviousResponseSet()
		{
			EntityCollection responsesets = null;
			if (m_QManager.RespondentType == FormRespondentTypes.Provider_Staff)
			{
				responsesets = QResponseSetRecord.LoadByProvider(null, ResponseSet.RespondentProviderID);
			}
			else
			{
				responsesets = QResponseSetRecord.LoadByPatient(null, ResponseSet.RespondentPatientID);
			}

			DateTime foundDate = DateTime.MinValue;
			QResponseSetRecord foundRS = null;
			foreach (QResponseSetRecord responseSet in responsesets)
			{
				if ((ResponseSet.FormID == responseSet.FormID) &&
					(responseSet.ResponseDate < ResponseSet.ResponseDate) &&
					(responseSet.ResponseDate > foundDate))
				{
					foundDate = responseSet.ResponseDate;
					foundRS = responseSet;
				}
			}
			return foundRS;
		}

		public QuestionnaireData CurrentQData
		{
			// Loads stored responses on first access when the manager is valid. Otherwise it
			// returns whatever m_QData holds, which may be null.
			get
			{
				if ((m_QData == null) && isValid)
				{
					LoadResponses();
				}
				return m_QData;
			}
		}
		
		public QuestionnaireData NewQData
		{
			// Clears m_QData so that LoadResponses rebuilds, then restores the previous object.
			// The caller gets a fresh copy while the manager keeps its own. It needs m_QManager
			// set.
			get
			{
				QuestionnaireData oldQData = m_QData;
				m_QData = null;
				LoadResponses();
				QuestionnaireData retVal = m_QData;
				m_QData = oldQData;
				return retVal;
			}
		}

		public bool isValid
		{
			get
			{
				return ((m_ResponseSet != null) && m_ResponseSet.isValid && (m_QManager != null));
			}
		}

		public bool OpenNewResponseSet(int uniqueFormID, int patientID, bool isWebResponse)
		{
			// Builds a local form manager and hands it on with the loaded Patient. The called
			// overload runs ClearData again but reassigns the patient from its argument.
			ClearData();

			QuestionnaireManager QManager = new QuestionnaireManager();
			QManager.SetQuestionnaireByFormID(uniqueFormID);
			PatientID = patientID;
			return OpenNewResponseSet(QManager, PatientInfo, isWebResponse);
		}

		public bool OpenNewResponseSet(int uniqueFormID, int patientID, String patientGuid, bool isWebResponse)
		{
			// Patient ID 0 is treated as a new patient. It gets blank data with no defaults from
			// earlier sets, and a RespSetUniqueID of 0 marks it as unsaved.
			ClearData();
			m_QManager = new QuestionnaireManager();
			m_QManager.SetQuestionnaireByFormID(uniqueFormID);
			PatientID = patientID;
			PatientGuid = patientGuid;
			if (patientID == 0)
			{
				m_IsNewPatient = true;
				m_QData = GetNewQData();
				OverridePracticeDefaults(m_QData);
				m_QData.RespSetUniqueID = 0;
				return true;
			}
			else
			{
				// The called overload sets PatientInfo, which replaces the GUID passed here with
				// the Patient's own identifier.
				return OpenNewResponseSet(m_QManager, this.PatientInfo, isWebResponse);
			}
		}

		public bool OpenNewResponseSet(QuestionnaireManager qManager, Patient patient, bool isWebResponse)
		{
			// ClearData must run before the patient and manager are assigned, since it nulls
			// m_QManager, which OpenDefaults needs.
			ClearData();

			m_IsWebResponse = isWebResponse;
			this.PatientInfo = patient;
			
			m_QManager = qManager;
			return OpenDefaults();
		}

		public bool OpenNewResponseSet(QuestionnaireManager qManager, Provider provider, bool isWebResponse)
		{
			ClearData();
			m_IsWebResponse = isWebResponse;
			// Provider counterpart: the Provider object drives ProviderID, which GetNewQData and
			// GetLatestResponseSetForForm read.
			this.ProviderInfo = provider;
			m_QManager = qManager;
			return OpenDefaults();
		}

		public bool OpenNewResponseSet(int uniqueFormID, string providerID, bool isWebResponse)
		{
			ClearData();
			m_IsWebResponse = isWebResponse;
			// Only the ID is stored here. ProviderInfo is built from it on demand.
			this.ProviderID = providerID;
			
			m_QManager = new QuestionnaireManager();
			m_QManager.SetQuestionnaireByFormID(uniqueFormID);
			return OpenDefaults();
		}

		public bool OpenEmptyResponseSet(QuestionnaireManager qManager)
		{
			// Gives blank data stamped with whatever respondent IDs remain. ClearData leaves
			// m_PatientID and m_PatientGuid untouched. No earlier sets are consulted.
			ClearData();
			m_QManager = qManager;
			m_QData = GetNewQData();
			OverridePracticeDefaults(m_QData);

			return true;
		}

		public bool OpenExistingResponseSet(QResponseSetRecord responseSetRecord)
		{
			bool retVal = true;
			ClearData();

			// A null record leaves no data and reports failure.
			if (responseSetRecord == null)
			{
				m_QData = null;
				return false;
			}
			// Already have it
			if ((m_ResponseSet != null) &&
				(m_ResponseSet.UniqueID == responseSetRecord.ResponseSetUniqueID))
			{
				return true;
			}

			m_ResponseSet = new QResponseSet();
			m_ResponseSet.QResponseSetRecord = responseSetRecord;
			if (m_ResponseSet.QResponseSetRecord != null)
			{
				// Selects the form from the record's FormUniqueID.
				if ((m_QManager == null) || (m_ResponseSet.FormUniqueID != m_QManager.CurrentQ.UniqueID))
				{
					m_QManager = new QuestionnaireManager();
					m_QManager.SetQuestionnaireByFormID(m_ResponseSet.FormUniqueID);
				}
				// The respondent comes from the record field that matches the form's respondent
				// type.
				if (m_QManager.RespondentType == FormRespondentTypes.Provider_Staff)
				{
					ProviderID = m_ResponseSet.RespondentProviderID;
				}
				else
				{
					PatientID = m_ResponseSet.RespondentPatientID;
				}
				// Responses are loaded only when the set records any. Otherwise m_QData stays
				// null.
				if (m_ResponseSet.HasResponses)
				{
					LoadResponses();
				}
				else
				{
					m_QData = null;
				}
			}
			else
			{
				m_QData = null;
				retVal = false;
			}

			return retVal;
		}

		public bool OpenDefaultsByPatient(QuestionnaireManager qManager, Patient patientInfo)
		{
			return OpenDefaultsByPatient(qManager, patientInfo, false);
		}
		
		public bool OpenDefaultsByPatient(QuestionnaireManager qManager, Patient patientInfo,
			bool overrideMedicalAlerts)
		{
			// Unlike OpenNewResponseSet, this does not look at earlier sets. It fills only the
			// patient's stored details. SaveResponseSet and UpdateResponses use it as the baseline
			// for MarkChanges.
			ClearData();

			m_OverrideMedicalAlerts = overrideMedicalAlerts;
			m_QManager = qManager;
			LoadPatientInfo(patientInfo);

			return true;
		}

		public bool SaveNewPatientResponses(string xmlResponses, string lastName, string firstName, string middleInitial,
			string patientGuid, DateTime appointmentDate, bool isWebResponse)
		{
			// Order: parse XML, set the respondent with ID 0, pick the form from the XML, check
			// the form GUID, then save. The set record is saved first so that it gets a UniqueID,
			// which is copied into the data before the responses are saved with it.
			ClearData();

			m_IsWebResponse = isWebResponse;
			m_QData = new QuestionnaireData(xmlResponses);
			PatientID = 0;
			PatientGuid = patientGuid;
			ApptDate = appointmentDate;

			m_QManager = new QuestionnaireManager();
			m_QManager.SetQuestionnaireByFormID(m_QData.FormUniqueID);
			// The form GUID is checked before the set record is saved, so a mismatch
			// throws with nothing stored.
			if (!m_QManager.CurrentQ.QRecord.FormGUID.Equals(m_QData.FormGuid))
			{
				throw new ArgumentException("Error: FormGuid does not match original FormGuid.  Original Guid is: " + m_QManager.CurrentQ.QRecord.FormGUID);
			}
			if (SaveResponseSet())
			{
				ResponseSet.SavePatientInfo(lastName, firstName, middleInitial);
				m_QData.RespSetUniqueID = m_ResponseSet.UniqueID;
				return SaveResponses();
			}
			
			// Returned when the set record did not save. In that case no patient name or responses
			// are written.
			return false;
		}

		public bool SaveResponses(string xmlResponses, bool isWebResponse)
		{
			ClearData();
			m_IsWebResponse = isWebResponse;

			m_QData = new QuestionnaireData(xmlResponses);
			// Validates the respondent before anything is stored. Provider forms need a non-empty
			// ProviderID. Patient forms need a non-empty GUID that matches the loaded Patient.
			// Example: XML with PatientID 42 and GUID "A", where Patient(42) has identifier "B",
			// throws.
			if (m_QData.RespondentType == FormRespondentTypes.Provider_Staff)
			{
				ProviderID = m_QData.ProviderID;

				if ((ProviderID == null) || (ProviderID.Length == 0))
				{
					throw new ArgumentException("Provider ID set in the XML is null.");
				}
			}
			else
			{
				PatientID = m_QData.PatientID;
				PatientGuid = m_QData.PatientGuid;
				if ((m_QData.PatientGuid == null) || (m_QData.PatientGuid.Length == 0) ||
					((PatientInfo != null) && (!PatientInfo.PatientIdentifier.Equals(m_QData.PatientGuid))))
				{
					throw new ArgumentException("PatientGuid is null or it does not match the guid for the given PatientID." + (PatientInfo!= null ?
						"Given patient name is: " + PatientInfo.Name_FML:""));
				}
			}
			m_QManager = new QuestionnaireManager();
			m_QManager.SetQuestionnaireByFormID(m_QData.FormUniqueID);
			// The form GUID ties the XML to the exact form stored under that ID, so a mismatch
			// throws before any write.
			if (!m_QManager.CurrentQ.QRecord.FormGUID.Equals(m_QData.FormGuid))
			{
				throw new ArgumentException("Error: FormGuid does not match original FormGuid.  Original Guid is: " + m_QManager.CurrentQ.QRecord.FormGUID);
			}
			if(SaveResponseSet())
			{
				return SaveResponses();
			}

			return false;
		}

		public bool UpdateResponses(string xmlResponses)
		{
			// This does not call ClearData, so the current set is reused when its ID matches the
			// XML. A RespSetUniqueID of 0 means the data was never saved and cannot be updated.
			m_QData = new QuestionnaireData(xmlResponses);
			if (m_QData.RespSetUniqueID == 0)
				return false;

			if ((m_ResponseSet == null) || (m_ResponseSet.UniqueID != m_QData.RespSetUniqueID))
			{
				m_ResponseSet = new QResponseSet();
				// Loads the record by ID. If the resulting UniqueID differs, no such set was found
				// and the method returns false.
				m_ResponseSet.SetResponseSetRecord(m_QData.RespSetUniqueID);
				if (m_ResponseSet.UniqueID != m_QData.RespSetUniqueID)
				{
					return false;
				}
				m_QManager = new QuestionnaireManager();
				m_QManager.SetQuestionnaireByFormID(m_ResponseSet.FormUniqueID);
			}

			if (!m_QManager.CurrentQ.QRecord.FormGUID.Equals(m_QData.FormGuid))
			{
				throw new ArgumentException("Error: FormGuid does not match original FormGuid.  Original Guid is: " + m_QManager.CurrentQ.QRecord.FormGUID);
			}
			return UpdateResponses();
		}

		public void UpdateResponseSetRecordWebStatus(QResponseSetRecord responseSetRecord)
		{
			// Marks the record as no longer a web response and persists it immediately.
			responseSetRecord.WebResponse = false;
			responseSetRecord.Update();
		}

		public QuestionnaireData GetNewQData()
		{
			// A fresh empty data object from the form, stamped with the current provider ID or
			// patient ID and GUID, depending on the form's respondent type.
			QuestionnaireData retData = m_QManager.NewQData;
			if (retData.RespondentType == FormRespondentTypes.Provider_Staff)
			{
				retData.ProviderID = ProviderID;
			}
			else
			{
				retData.PatientID = PatientID;
				retData.PatientGuid = PatientGuid;
			}

			return retData;
		}

		public void ClearData()
		{
			// m_PatientID, m_PatientGuid, m_ProviderInfo and the practice info values are left as
			// they are. Later property assignments replace them.
			m_QManager = null;
			m_QData = null;
			m_ResponseSet = new QResponseSet();
			m_PatientInfo = null;
			m_ProviderID = null;
			m_IsWebResponse = false;
			m_IsNewPatient = false;
			m_ApptDate = DateTime.MinValue;
			m_IncludeSignatures = false;
			m_OverridePracticeInfo = false;
		}

		#endregion

		#region Private Functions

		private bool OpenDefaults()
		{
			// Pre-fills new data from the latest earlier set of the same FormID for this
			// respondent. RespSetUniqueID 0 marks the data as unsaved.
			m_QData = GetNewQData();
			OverridePracticeDefaults(m_QData);
			m_QData.RespSetUniqueID = 0;

			// Check for an old set that we can default data from
			QResponseSetRecord oldSet = GetLatestResponseSetForForm(m_QManager.CurrentQ.FormID);
			if (oldSet == null)
			{
				// With no earlier set, patient details fill the whole data object, for patient
				// forms only.
				if ((m_QManager.RespondentType == FormRespondentTypes.Patient) && (PatientInfo != null) &&
					PatientInfo.IsValid && (QManager.RespondentType == FormRespondentTypes.Patient))
				{
					m_QData.AddInfo(m_PatientInfo);
				}
				return true;
			}

			// check for responses against this set
			EntityCollection rResponses = this.GetResponseRecords(oldSet.ResponseSetUniqueID);
			foreach (IQuestionData qdb in m_QData.Questions)
			{

				bool bRespUsed = false;
				// Only question types up to DatePicker take earlier responses, and the loop
				// condition skips the scan for the rest. Response types of 32000 and above are
				// excluded, the same filter ResponsesList applies.
				for (int i=0; i<rResponses.Count && qdb.QuestionType <= FormControlTypes.DatePicker; i++)
				{
					QResponseRecord rec = (QResponseRecord)rResponses[i];
					if ((rec.QuestionUniqueID == qdb.UniqueID) && (rec.ResponseType < 32000))
					{
						QResponseManager qResp = new QResponseManager();
						qResp.SetResponseObject(rec);
						qdb.AddResponse(qResp);
						bRespUsed = true;
					}
				}

				// don't overwrite previous responses with gathered data
				if (!bRespUsed && (m_QManager.RespondentType == FormRespondentTypes.Patient) && (PatientInfo != null) && PatientInfo.IsValid)
				{
					// Patient details fill only questions that received no earlier response.
					qdb.AddInfo(PatientInfo);
				}
			}
			
			return true;
		}

		private bool SaveResponseSet()
		{
			bool retVal = false;
			// Builds a new set record from the current form. CurrentQData may load data lazily
			// here.
			if (CurrentQData != null)
			{
				m_ResponseSet = new QResponseSet();
				m_ResponseSet.FormID = m_QManager.CurrentQ.FormID;
				m_ResponseSet.FormName = m_QManager.CurrentQ.Name;
				m_ResponseSet.FormUniqueID = m_QManager.CurrentQ.UniqueID;
				m_ResponseSet.FormDate = m_QManager.CurrentQ.VersionDate;
				if (m_QManager.RespondentType == FormRespondentTypes.Provider_Staff)
				{
					m_ResponseSet.NewRespondentTypes = FormRespondentTypes.Provider_Staff;
					m_ResponseSet.RespondentProviderID = ProviderID;
				}
				else
				{
					m_ResponseSet.NewRespondentTypes = FormRespondentTypes.Patient;
					m_ResponseSet.RespondentPatientID = PatientID;
					m_ResponseSet.RespondentPatientGuid = PatientGuid;

					// Patient ID 0 flags a new patient. Otherwise a throwaway manager builds data
					// filled only from stored patient details as a baseline. PatientInfoHasUpdated
					// is set when MarkChanges leaves HasPIChangesMarked false.
					if (PatientID == 0)
					{
						m_ResponseSet.isNewPatient = true;
					}
					else if(CurrentQData.HasPatientInfo == true)
					{
						QResponseSetManager qRespSetMgr = new QResponseSetManager();
						qRespSetMgr.OpenDefaultsByPatient(QManager, PatientInfo);
						CurrentQData.MarkChanges(qRespSetMgr.CurrentQData);
						if (CurrentQData.HasPIChangesMarked == false)
						{
							m_ResponseSet.PatientInfoHasUpdated = true;
						}
					}
				}
				m_ResponseSet.HasPatientInfo = CurrentQData.HasPatientInfo;
				m_ResponseSet.isWebResponse = m_IsWebResponse;
				// Adds the current time of day to the response date. Example: a date at midnight
				// saved at 14:30 is stored as that date at 14:30.
				m_ResponseSet.ResponseDate = CurrentQData.ResponseDate.Add(DateTime.Now.TimeOfDay);
				m_ResponseSet.HasResponses = true;
				m_ResponseSet.ApptDate = m_ApptDate;
				// Signatures the form does not use are stored as -1, which HasSignatures treats as
				// absent.
				if (!m_QManager.CurrentQ.PatientSignatureFlag)
				{
					m_ResponseSet.PatientSignatureID = -1;
				}
				if (!m_QManager.CurrentQ.ProviderSignatureFlag)
				{
					m_ResponseSet.ProviderSignatureID = -1;
				}
				if (!m_QManager.CurrentQ.WitnessSignatureFlag)
				{
					m_ResponseSet.WitnessSignatureID = -1;
				}
				retVal = AddResponseSetToDB();
				// Copied even when saving failed, so SaveResponses stamps responses with this ID.
				CurrentQData.RespSetUniqueID = m_ResponseSet.UniqueID;
			}

			return retVal;
		}

		private bool SaveResponses()
		{
			bool retVal = true;

			// Does not stop on a failure, so every response is attempted. The result is false if
			// any single save failed.
			foreach (IQuestionData qd in m_QData.Questions)
			{
				var brs = qd.ResponseList(m_ResponseSet.UniqueID);
				foreach (QResponseManager qrm in brs)
				{
					if (!qrm.SaveResponse())
					{
						retVal = false;
					}
				}
			}

			return retVal;
		}

		private bool UpdateResponses()
		{
			bool retVal = false;
			// Runs only when the data belongs to the current set.
			if ((CurrentQData != null) && (m_ResponseSet.UniqueID == CurrentQData.RespSetUniqueID))
			{
				// The date is replaced only when the calendar day changes, so edits on the same
				// day keep the original time.
				if (m_ResponseSet.ResponseDate.Date != m_QData.ResponseDate.Date)
				{
					m_ResponseSet.ResponseDate = m_QData.ResponseDate.Add(DateTime.Now.TimeOfDay);
				}
				m_ResponseSet.HasResponses = true;

				if (m_QData.RespondentType == FormRespondentTypes.Patient)
				{
					PatientID = m_QData.PatientID;
					m_ResponseSet.NewRespondentTypes = FormRespondentTypes.Patient;
					// Throws before any write when the data's GUID does not match the loaded
					// Patient.
					if ((PatientInfo != null) &&
						!PatientInfo.PatientIdentifier.Equals(m_QData.PatientGuid))
					{
						throw new ArgumentException("PatientGuid is null or it does not match the guid for the given PatientID." + (PatientInfo != null ?
							"Given patient name is: " + PatientInfo.Name_FML : ""));
					}
					if (CurrentQData.HasPatientInfo == true)
					{
						QResponseSetManager qRespSetMgr = new QResponseSetManager();
						qRespSetMgr.OpenDefaultsByPatient(QManager, PatientInfo);
						CurrentQData.MarkChanges(qRespSetMgr.CurrentQData);
						if (CurrentQData.HasPIChangesMarked == false)
						{
							m_ResponseSet.PatientInfoHasUpdated = true;
						}
						else
						{
							m_ResponseSet.PatientInfoHasUpdated = false;
						}
					}
				}
				// Update the set, delete every stored response, then save all responses from the
				// data again. The results of the deletions are not checked.
				retVal = UpdateResponseSetToDB();

				foreach (QResponseManager qrm in ResponsesList())
				{
					qrm.DeleteResponse();
				}
				// SaveResponses runs first so that it still runs when the set update failed.
				retVal = SaveResponses() && retVal;
				if (!retVal)
				{
					string patientName = "Questionnaire: Error updating responses";
					if (this.PatientFirstName != null)
					{
						patientName += " for " + this.PatientFirstName + " " + this.PatientLastName;
					}
					// Failure is reported with a Windows Forms message box, naming the patient
					// when the record has a first name.
					MessageBox.Show(patientName,
						"Questionnaire", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}

			return retVal;
		}

		private void LoadPatientInfo(Patient patientInfo)
		{
			// Data is built from the form alone, with no earlier set consulted.
			m_QData = m_QManager.NewQData;
			OverridePracticeDefaults(m_QData);

			m_QData.RespSetUniqueID = 0;
			m_QData.OverrideMedicalAlerts = m_OverrideMedicalAlerts;
			if ((patientInfo != null) && patientInfo.IsValid)
			{
				this.PatientInfo = patientInfo;

				if (m_QManager.RespondentType == FormRespondentTypes.Patient)
				{
					m_QData.AddInfo(m_PatientInfo);
				}
			}
			else
			{
				// Assigns the fields directly, bypassing the setters, so m_PatientGuid keeps its
				// previous value.
				this.m_PatientID = 0;
				this.m_PatientInfo = null;
			}
		}

		public string GetXml()
		{
			// May trigger a lazy load. Returns null when there is no data.
			if (CurrentQData != null)
			{
				return CurrentQData.GetXml();
			}
			return null;

		}

		private void LoadResponses()
		{
			// Rebuilds only when there is no data or the data belongs to a different set, so
			// repeated calls reuse the same object.
			if ((m_QData == null) || (m_QData.RespSetUniqueID != ResponseSet.UniqueID))
			{
				m_QData = m_QManager.NewQData;

				OverridePracticeDefaults(m_QData);

				m_QData.RespSetUniqueID = m_ResponseSet.UniqueID;
				m_QData.ResponseDate = m_ResponseSet.ResponseDate;
				if (m_QManager.RespondentType == FormRespondentTypes.Patient)
				{
					m_QData.PatientID = m_ResponseSet.RespondentPatientID;
					if (m_ResponseSet.RespondentPatientID != 0)
					{
						// The GUID is read from the Patient record because the set stores only the
						// numeric ID.
						Patient patient = new Patient(m_ResponseSet.RespondentPatientID);
						m_QData.PatientGuid = patient.PatientIdentifier;
					}
				}
				else
				{
					m_QData.ProviderID = m_ProviderID;
				}

				if (m_IncludeSignatures && HasSignatures)
				{
					m_QData.SetSignatures(m_ResponseSet.PatientSignatureID, m_ResponseSet.SignRelationToPatient,
						m_ResponseSet.ProviderSignatureID, m_ResponseSet.WitnessSignatureID);
				}

				// Stored responses are added after signatures and respondent fields are set.
				foreach (QResponseManager qResponse in ResponsesList())
				{
					m_QData.AddResponse(qResponse);
				}
			}
		}

		public EntityCollection GetResponseRecords(int responseSetUniqueID)
		{
			// Opens its own connection on each call.
			Manager manager = new Manager();
			Connection connection = manager.CreateConnection();

			EntityCollection qRecords = QResponseRecord.LoadAllForSet(connection, responseSetUniqueID);

			if (qRecords == null)
			{
				// To make sure we don't lazy fetch this guy
				qRecords = QResponseRecord.LoadAllForSet(connection, 0);
			}

			return qRecords;
		}

		/// <summary>
		/// Picks the set with the latest ResponseDate among those for formID that record responses.
		/// Because the comparison is strict, ties keep the first one found. Returns null when none
		/// match.
		/// </summary>
		private QResponseSetRecord GetLatestResponseSetForForm(int formID)
		{
			Manager manager = new Manager();
			Connection connection = manager.CreateConnection();
			DateTime testDate = DateTime.MinValue;
			EntityCollection responsesets = null;
			QResponseSetRecord latestResponseSet = null;

			if (m_QManager.RespondentType == FormRespondentTypes.Provider_Staff)
			{
				responsesets = QResponseSetRecord.LoadByProvider(connection, ProviderID);
			}
			else
			{
				responsesets = QResponseSetRecord.LoadByPatient(connection, PatientID);
			}
			if (responsesets == null)
			{
				// This is to make sure we don't lazy load the responsesets if our patient doesn't have any responsesets
				responsesets = QResponseSetRecord.LoadByPatient(connection, 0);
			}
			foreach (QResponseSetRecord responseset in responsesets)
			{
				if ((responseset.FormID == formID) && (responseset.HasResponses) &&
					(responseset.ResponseDate > testDate))
				{
					testDate = responseset.ResponseDate;
					latestResponseSet = responseset;
				}
			}

			return latestResponseSet;
		}

		/// <summary>
		/// A lazy iterator: records are fetched only when enumeration starts, and each record of
		/// type 32000 or above is skipped.
		/// </summary>
		public IEnumerable<QResponseManager> ResponsesList()
		{
			EntityCollection responses = GetResponseRecords(m_ResponseSet.UniqueID);
			foreach (QResponseRecord rec in responses)
			{
				if (rec.ResponseType < 32000)
				{
					QResponseManager qResp = new QResponseManager();
					qResp.SetResponseObject(rec);
					yield return qResp;
				}
			}
		}

		public void AddPracticeInfo(string style, string webaddress, string email)
		{
			// Stores the values so that OverridePracticeDefaults reapplies them to data built
			// later, then applies them to the current data. CurrentQData must not be null here.
			m_OverridePracticeInfo = true;
			m_Style = style;
			m_WebAddress = webaddress;
			m_EMail = email;

			CurrentQData.GeneralInfo.Style = style;
			CurrentQData.GeneralInfo.Website = webaddress;
			CurrentQData.GeneralInfo.Email = email;
		}

		private void OverridePracticeDefaults(QuestionnaireData qData)
		{
			// Applies only after AddPracticeInfo has been called since the last ClearData.
			if (m_OverridePracticeInfo && (qData != null))
			{
				GeneralInfo generalInfo = qData.GeneralInfo;
				generalInfo.Style = m_Style;
				generalInfo.Website = m_WebAddress;
				generalInfo.Email = m_EMail;
			}
		}

		public bool DeleteResponseSet()
		{
			bool retVal = false;
			// Deletes responses one by one and stops at the first failure, leaving the rest and
			// the set record in place. With no responses, the record is deleted directly.
			foreach (QResponseManager qResponse in ResponsesList())
			{
				retVal = qResponse.DeleteResponse();
				if (!retVal)
				{
					return retVal;
				}
			}
			return DeleteResponseSetFromDB();
		}

		#endregion

		#region Persistent function

		private bool AddResponseSetToDB()
		{
			// Save inserts a new record, which gives m_ResponseSet the UniqueID used by
			// SaveResponseSet.
			bool retVal = m_ResponseSet.Save();
			return retVal;
		}

		private bool UpdateResponseSetToDB()
		{
			bool retVal = m_ResponseSet.Update();
			return retVal;
		}

		private bool DeleteResponseSetFromDB()
		{
			// Deletes only the set record. DeleteResponseSet removes the responses first.
			bool retVal = m_ResponseSet.QResponseSetRecord.Delete();
			return retVal;
		}

		#endregion
	}
}
