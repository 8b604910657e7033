/*
 * Holds the answers to one patient or responsible-party question as a flat list of ResponseData,
 * so that both kinds of answer share one list keyed by a short response type. The list can be
 * filled from saved XML, from QResponseManager records or from a Patient record. It can be written
 * back out as an XML fragment, a full XML document or a sequence of QResponseManager records.
 * Responses is created on first access, and the name properties cache values scanned from it on
 * first read. MarkChanges compares this list with another question's list to set Changed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using Rallato.Customizer;
using Rallato.POAssist;

namespace Rallato.Questionnaire
{

	public class PatientQuestion : IQuestionData
	{
		#region Data
		/// <summary>
		/// Used only by GetXmlString, where it is passed to the document header.
		/// </summary>
		private QuestionnaireData m_QData;

		/// <summary>
		/// Name caches filled by SetNameFields; a null value means the cache has not been filled
		/// yet.
		/// </summary>
		private string m_LastName;
		private string m_FirstName;
		private string m_MiddleInitial;

		protected eQuestionTypes m_QuestionType;
		private int m_UniqueID;
		/// <summary>
		/// Holds both ePatientResponseTypes and eResponsiblePartyResponseTypes values, stored as
		/// short.
		/// </summary>
		protected List<ResponseData> m_Responses;
		private bool m_Changed;
		#endregion

		#region Public properties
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

		public List<ResponseData> Responses
		{
			// Created on demand with room for 24 entries, so a null assigned through the setter is
			// replaced by an empty list on the next read.
			get
			{
				if (m_Responses == null)
				{
					m_Responses = new List<ResponseData>(24);
				}
				return m_Responses;
			}
			set
			{
				m_Responses = value;
			}
		}

		public bool Changed
		{
			get { return m_Changed; }
			set { m_Changed = value; }
		}
		#endregion

		#region Constructor
		public PatientQuestion(eQuestionTypes type, QuestionnaireData qData)
		{
			this.QuestionType = type;
			this.m_QData = qData;
		}
		#endregion

		#region Public methods
		public virtual void AddData(QuestionManager question)
		{
			UniqueID = question.QuestionUniqueID;
		}

		public virtual void ReadXml(XmlReader xmlReader)
		{
			// Two reads move past the current node and its first follow-on before element scanning
			// starts.
			xmlReader.Read();

			bool check = xmlReader.Read();

			// Element branches advance by ReadElementString, which consumes the whole element.
			// Only non-element nodes call Read, so the loop stops only when a Read at a
			// non-element node returns false.
			while (check)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					if (QuestionnaireData.DATE_TYPE_TEXT.Equals(xmlReader.Name) ||
						QuestionnaireData.PHONE_TYPE_TEXT.Equals(xmlReader.Name))
					{
						string qType = xmlReader.Name;
						string type = null;
						// The type attribute names the specific date or phone kind, such as bday
						// or home. If it is absent, type stays null and Enum.Parse throws below.
						while (xmlReader.MoveToNextAttribute())
						{
							if (ResponseData.ATTRIB_TYPE_TEXT.Equals(xmlReader.Name))
							{
								type = xmlReader.Value;
							}
						}
						try
						{
							string val = xmlReader.ReadElementString().Trim();
							// Blank or whitespace-only values are dropped rather than stored as
							// empty responses.
							if (val.Length > 0)
							{
								// Any parse failure, including a missing or unknown type
								// attribute, is swallowed, and that element adds no response.
								Responses.Add(new ResponseData(qType, val, type, null, false, (short)Enum.Parse(typeof(ePatientResponseTypes), type)));
							}
						}
						catch (Exception)
						{
						}
					}
					else
					{
						try
						{
							string responseType = xmlReader.Name;
							string text = xmlReader.ReadElementString().Trim();

							// The element name itself is the response type. A name defined in
							// neither enum makes the second Enum.Parse throw, and the response is
							// skipped.
							if (text.Length > 0)
							{
								short respType;
								// differentiate between patient response types and responsible party response types so that
								// responses from each can be stored in the same list
								if (Enum.IsDefined(typeof(ePatientResponseTypes), responseType)) // is it a patient response?
								{
									respType = (short)Enum.Parse(typeof(ePatientResponseTypes), responseType);
								}
								else
								{
									respType = (short)Enum.Parse(typeof(eResponsiblePartyResponseTypes), responseType);
								}
								Responses.Add(new ResponseData(responseType, text, respType));
							}
						}
						catch (Exception)
						{
						}
					}
				}
				else
				{
					check = xmlReader.Read();
				}
			} // while loop
		}

		public virtual void AddResponse(QResponseManager response)
		{
			try
			{
				// Dates and phones get a wrapper name, DATE_TYPE_TEXT or PHONE_TYPE_TEXT, with the
				// specific kind carried separately, matching the shape ReadXml expects. ext is not
				// in the phone list, so here it is stored under its own name.
				ePatientResponseTypes type = (ePatientResponseTypes)response.ResponseType;
				if (type == ePatientResponseTypes.bday || type == ePatientResponseTypes.prevvisit)
				{
					Responses.Add(new ResponseData(QuestionnaireData.DATE_TYPE_TEXT, response.ResponseText, type.ToString("G"), null, false, (short)type));
				}
				else if (type == ePatientResponseTypes.home || type == ePatientResponseTypes.work || type == ePatientResponseTypes.mobile || type == ePatientResponseTypes.fax || type == ePatientResponseTypes.other)
				{
					Responses.Add(new ResponseData(QuestionnaireData.PHONE_TYPE_TEXT, response.ResponseText, type.ToString("G"), null, false, (short)type));
				}
				else
				{
					Responses.Add(new ResponseData(type.ToString("G"), response.ResponseText, (short)type));
				}
			}
			catch (Exception)
			{
			}
		}


		/// <summary>
		/// Writes the element name as the enum name and the type attribute as its numeric value.
		/// For example, a PatientAll question is written as an element named PatientAll whose type
		/// attribute holds its number. Each ResponseData writes its own child element.
		/// </summary>
		public void WriteXml(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement(QuestionType.ToString("G"));
			xmlWriter.WriteAttributeString(QuestionnaireData.TYPE_ATTRIB_TEXT, QuestionType.ToString("D"));
			xmlWriter.WriteAttributeString(QuestionnaireData.QUESTION_ID_ATTRIB_TEXT, UniqueID.ToString());
			foreach (ResponseData responseData in Responses)
			{
				responseData.WriteXml(xmlWriter);
			}
			xmlWriter.WriteEndElement(); // QuestionType
		}

		public virtual string GetXmlString()
		{
			StringBuilder sb = new StringBuilder();
			// The writer fills the StringBuilder, so it must be closed before sb is read, or
			// buffered output may be missing.
			XmlWriter xmlWriter = XmlWriter.Create(sb);
			QuestionnaireData.WriteHeader(xmlWriter, m_QData, null);
			WriteXml(xmlWriter);
			QuestionnaireData.WriteFooter(xmlWriter);
			xmlWriter.Close();
			return sb.ToString();
		}

		/// <summary>
		/// This is a deferred iterator: records are built only as the caller enumerates. Changing
		/// Responses during enumeration makes the List enumerator throw.
		/// </summary>
		public virtual IEnumerable<QResponseManager> ResponseList(int responseSetUniqueID)
		{
			foreach (ResponseData data in Responses)
			{
				QResponseManager m = new QResponseManager();
				m.QuestionUniqueID = UniqueID;
				m.ResponseType = data.ResponseType;
				m.ResponseText = data.Value;
				m.ResponseSetUniqueID = responseSetUniqueID;
				yield return m;
			}
		}

		/// <summary>
		/// Appends to Responses without clearing them, so calling this twice adds duplicate
		/// entries. Each QuestionType picks a subset of blocks. For example, PatientName gets only
		/// last, mi, first and preferred; PatientAddress gets only the address block; PatientAll
		/// gets every block. Null patient fields are skipped.
		/// </summary>
		public virtual void AddInfo(Patient patient)
		{
			if (QuestionType == eQuestionTypes.PatientAll || QuestionType == eQuestionTypes.PatientBrief ||
				QuestionType == eQuestionTypes.PatientName ||
				QuestionType == eQuestionTypes.RespPartyAll || QuestionType == eQuestionTypes.RespPartyBrief ||
				QuestionType == eQuestionTypes.RespPartyName)
			{
				if (patient.LastName != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.last.ToString("G"), patient.LastName, (short)ePatientResponseTypes.last));
				}
				if (patient.MiddleName != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.mi.ToString("G"), patient.MiddleName, (short)ePatientResponseTypes.mi));
				}
				if (patient.FirstName != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.first.ToString("G"), patient.FirstName, (short)ePatientResponseTypes.first));
				}
				if (patient.PreferredName != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.preferred.ToString("G"), patient.PreferredName, (short)ePatientResponseTypes.preferred));
				}
			}
			if (QuestionType == eQuestionTypes.PatientAll || QuestionType == eQuestionTypes.PatientBrief ||
				QuestionType == eQuestionTypes.RespPartyAll || QuestionType == eQuestionTypes.RespPartyBrief)
			{
				if (patient.Title != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.title.ToString("G"), patient.Title, (short)ePatientResponseTypes.title));
				}
				// Gender and status are added whenever this block applies, even without a null
				// check. Gender is stored as its numeric value.
				Responses.Add(new ResponseData(ePatientResponseTypes.gender.ToString("G"), patient.Gender.ToString("D"), (short)ePatientResponseTypes.gender));
				Responses.Add(new ResponseData(ePatientResponseTypes.status.ToString("G"), patient.FamPos.ToString(), (short)ePatientResponseTypes.status));
				// DateTime.MinValue marks an unset date. Set dates are stored as culture-dependent
				// short date strings.
				if (patient.BirthDay != DateTime.MinValue)
				{
					Responses.Add(new ResponseData(QuestionnaireData.DATE_TYPE_TEXT, patient.BirthDay.ToShortDateString(), ePatientResponseTypes.bday.ToString("G"), null, false, (short)ePatientResponseTypes.bday));
				}
				if (patient.Email_Address != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.email.ToString("G"), patient.Email_Address, (short)ePatientResponseTypes.email));
				}
			}
			if (QuestionType == eQuestionTypes.PatientAll || QuestionType == eQuestionTypes.PatientBrief ||
				QuestionType == eQuestionTypes.RespPartyAll || QuestionType == eQuestionTypes.RespPartyBrief ||
				QuestionType == eQuestionTypes.PatientAddress)
			{
				// Address is checked on every line, so a patient with no Address adds no address
				// responses.
				if (patient.Address != null && patient.Address.Street != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.street1.ToString("G"), patient.Address.Street, (short)ePatientResponseTypes.street1));
				}
				if (patient.Address != null && patient.Address.Street2 != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.street2.ToString("G"), patient.Address.Street2, (short)ePatientResponseTypes.street2));
				}
				if (patient.Address != null && patient.Address.City != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.city.ToString("G"), patient.Address.City, (short)ePatientResponseTypes.city));
				}
				if (patient.Address != null && patient.Address.State != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.state.ToString("G"), patient.Address.State, (short)ePatientResponseTypes.state));
				}
				if (patient.Address != null && patient.Address.Zip != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.zip.ToString("G"), QuestionnaireData.FormatZip(patient.Address.Zip), (short)ePatientResponseTypes.zip));
				}
			}
			if (QuestionType == eQuestionTypes.PatientAll || QuestionType == eQuestionTypes.PatientBrief ||
				QuestionType == eQuestionTypes.RespPartyAll || QuestionType == eQuestionTypes.RespPartyBrief ||
				QuestionType == eQuestionTypes.PatientPhone)
			{
				if (patient.HomePhone != null)
				{
					Responses.Add(new ResponseData(QuestionnaireData.PHONE_TYPE_TEXT, patient.HomePhone, ePatientResponseTypes.home.ToString("G"), null, false, (short)ePatientResponseTypes.home));
				}
				if (patient.WorkPhone != null)
				{
					Responses.Add(new ResponseData(QuestionnaireData.PHONE_TYPE_TEXT, patient.WorkPhone, ePatientResponseTypes.work.ToString("G"), null, false, (short)ePatientResponseTypes.work));
				}
				if (patient.WorkExt != null)
				{
					Responses.Add(new ResponseData(QuestionnaireData.PHONE_TYPE_TEXT, patient.WorkExt, ePatientResponseTypes.ext.ToString("G"), null, false, (short)ePatientResponseTypes.ext));
				}
				if (patient.BestTime != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.call.ToString("G"), patient.BestTime, (short)ePatientResponseTypes.call));
				}
				if (patient.MobilePhone != null)
				{
					Responses.Add(new ResponseData(QuestionnaireData.PHONE_TYPE_TEXT, patient.MobilePhone, ePatientResponseTypes.mobile.ToString("G"), null, false, (short)ePatientResponseTypes.mobile));
				}
			}
			// SSN, fax and other phone are added only for the All variants.
			if (QuestionType == eQuestionTypes.PatientAll || QuestionType == eQuestionTypes.RespPartyAll)
			{
				if (patient.SSN != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.ssn.ToString("G"), patient.SSN, (short)ePatientResponseTypes.ssn));
				}
				if (patient.Fax != null)
				{
					Responses.Add(new ResponseData(QuestionnaireData.PHONE_TYPE_TEXT, patient.Fax, ePatientResponseTypes.fax.ToString("G"), null, false, (short)ePatientResponseTypes.fax));
				}
				if (patient.OtherPhone != null)
				{
					Responses.Add(new ResponseData(QuestionnaireData.PHONE_TYPE_TEXT, patient.OtherPhone, ePatientResponseTypes.other.ToString("G"), null, false, (short)ePatientResponseTypes.other));
				}
			}
			// Chart number and last visit are patient-only, so the RespParty types never receive
			// them.
			if (QuestionType == eQuestionTypes.PatientAll || QuestionType == eQuestionTypes.PatientBrief)
			{
				if (patient.ChartNumber != null)
				{
					Responses.Add(new ResponseData(ePatientResponseTypes.chart.ToString("G"), patient.ChartNumber, (short)ePatientResponseTypes.chart));
				}
				if (patient.LastVisit != DateTime.MinValue)
				{
					Responses.Add(new ResponseData(QuestionnaireData.DATE_TYPE_TEXT, patient.LastVisit.ToShortDateString(), ePatientResponseTypes.prevvisit.ToString("G"), null, false, (short)ePatientResponseTypes.prevvisit));
				}
			}
		}


		/// <summary>
		/// Returns true only when both a last and a first name response exist with non-empty
		/// values. The scan stops once both are found. A null or empty Value counts as missing, so
		/// {last:"Doe", first:""} returns false.
		/// </summary>
		public bool HasValidNameData()
		{
			string lastName = null;
			string firstName = null;

			foreach (ResponseData data in this.Responses)
			{
				if (data.ResponseType == (int)ePatientResponseTypes.last)
				{
					lastName = data.Value;
				}
				else if (data.ResponseType == (int)ePatientResponseTypes.first)
				{
					firstName = data.Value;
				}
				if (lastName != null && firstName != null)
				{
					break;
				}
			}

			if (lastName != null && lastName.Length > 0 && firstName != null && firstName.Length > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// LastName, FirstName and MI are filled by one scan on first read and are not refreshed if
		/// Responses changes later. When a name is absent, the field stays null, so every read
		/// rescans the list.
		/// </summary>
		public string LastName
		{
			get
			{
				if (this.m_LastName == null)
				{
					SetNameFields();
				}
				return this.m_LastName;
			}
		}

		public string FirstName
		{
			get
			{
				if (this.m_FirstName == null)
				{
					SetNameFields();
				}
				return this.m_FirstName;
			}
		}

		public string MI
		{
			get
			{
				if (this.m_MiddleInitial == null)
				{
					SetNameFields();
				}
				return this.m_MiddleInitial;
			}
		}

		/// <summary>
		/// Scans the whole list, so if a type appears more than once, its last occurrence wins.
		/// This differs from HasValidNameData, which can stop early.
		/// </summary>
		private void SetNameFields()
		{
			foreach (ResponseData data in this.Responses)
			{
				if (data.ResponseType == (int)ePatientResponseTypes.last)
				{
					this.m_LastName = data.Value;
				}
				else if (data.ResponseType == (int)ePatientResponseTypes.first)
				{
					this.m_FirstName = data.Value;
				}
				else if (data.ResponseType == (int)ePatientResponseTypes.mi)
				{
					this.m_MiddleInitial = data.Value;
				}
			}
		}

		public virtual void MarkChanges(IQuestionData other)
		{
			// Defaults to including skippable values in the comparison.
			MarkChanges(other, true);
		}

		/// <summary>
		/// When the question types differ, Changed is left as it was. When they match, other must
		/// be a PatientQuestion, or the cast throws InvalidCastException.
		/// QuestionnaireData.MarkChanges decides the result by comparing the two response lists.
		/// </summary>
		public virtual void MarkChanges(IQuestionData other, bool includeSkipAbleValues)
		{
			if (QuestionType == other.QuestionType)
			{
				PatientQuestion other2 = (PatientQuestion)other;
				Changed = QuestionnaireData.MarkChanges(Responses, other2.Responses, includeSkipAbleValues);
			}
		}

		#endregion
	}
}
