using System;
using System.Text;
using System.Xml;
using System.Collections.Generic;

using Rallato.Shared;
using Rallato.POAssist;
using Rallato.POAssist.Insurance;

namespace Rallato.Questionnaire {
	/// <summary>
	/// One insurance question. It holds the subscriber, employer and plan responses as three
	/// separate lists, which are kept apart through the XML, response and change-marking paths.
	/// </summary>
	public class InsuranceQuestion : IQuestionData, ICloneable {
		/// <summary>
		/// Kept for writing the XML header in GetXmlString.
		/// </summary>
		private QuestionnaireData				m_QData;					// so we can pull the location identifier from the root
		private string									m_InsuredRelationship;
		private string									m_InsuredID;
		private eQuestionTypes					m_QuestionType;
		private System.Int32						m_UniqueID;
		private List<ResponseData>			m_Insured;
		private List<ResponseData>			m_Employer;
		private List<ResponseData>			m_Plan;
		private bool						m_Changed;

		private static readonly string ELEMENT_INSURED_LIST			= "insured";
		private static readonly string ELEMENT_EMPLOYER_LIST		= "employer";
		private static readonly string ELEMENT_PLAN_LIST			= "plan";

		/// <summary>
		/// The type of questions 
		/// </summary>
		public eQuestionTypes QuestionType { get { return m_QuestionType; } set { m_QuestionType = value; } }
		public int UniqueID { get { return m_UniqueID; } set { m_UniqueID = value; } }

		/// <summary>
		/// The list of the subscriber data
		/// </summary>
		public List<ResponseData> Insured {
			get {
				if( m_Insured == null ) {
					// The starting capacities are 11 insured, 7 employer and 9 plan entries. These
					// are sizes only, and the lists grow beyond them if needed.
					m_Insured = new List<ResponseData>( 11 );
				}

				return m_Insured;
			}
			set { m_Insured = value; }
		}

		/// <summary>
		/// The list of the subscriber's employer data
		/// </summary>
		public List<ResponseData> Employer {
			get {
				if( m_Employer == null ) {
					m_Employer = new List<ResponseData>( 7 );
				}

				return m_Employer;
			}
			set { m_Employer = value; }
		}

		/// <summary>
		/// The list of the insurance plan data
		/// </summary>
		public List<ResponseData> Plan {
			get {
				if( m_Plan == null ) {
					m_Plan = new List<ResponseData>( 9 );
				}

				return m_Plan;
			}
			set { m_Plan = value; }
		}

		public bool Changed { get { return m_Changed; }	set { m_Changed = value; } }

		/// <summary>
		/// Build a single list from the three lists and return it
		/// </summary>
		public List<ResponseData> Responses {
			// A new list is built on each get, in the order insured, employer, plan. Adding to the
			// result does not change this question.
			get {
				List<ResponseData> retVal = new List<ResponseData>();
				retVal.AddRange( Insured );
				retVal.AddRange( Employer );
				retVal.AddRange( Plan );

				return retVal;
			}
		}

		/// <summary>
		/// This class contains all the infomration for one set of Insurnace.
		/// </summary>
		/// <param name="type">The type of question that is captured in this data structure.</param>
		/// <param name="qData">OJB parentQuestionnaireData, used later to pull the current location member</param>
		public InsuranceQuestion( eQuestionTypes type, QuestionnaireData qData ) {
			QuestionType	= type;
			m_QData			= qData;
		}

		/// <summary>
		/// Take the questiondata and plug it into this object.
		/// </summary>
		/// <param name="question">The QuestionManager object to plug information from.</param>
		public virtual void AddData( QuestionManager question ) {
			UniqueID		= question.QuestionUniqueID;
		}

		/// <summary>
		/// Read in the XML and store that information inside the data structure
		/// </summary>
		/// <param name="xmlReader">Pull the XML from this object.</param>
		public virtual void ReadXml( XmlReader xmlReader ) {
			bool	isWorking;
			List<ResponseData>   responses = null;

			// move to the containing node
			xmlReader.Read();

			// The first Read moves onto the question node and this one moves into its content.
			// Nothing is read if the reader is already at the end.
			isWorking = xmlReader.Read();

			while( isWorking ) {
				if( XmlNodeType.Element == xmlReader.NodeType ) {
					if( ELEMENT_INSURED_LIST.Equals(xmlReader.Name) ) {
						responses = Insured;
					} else if( ELEMENT_EMPLOYER_LIST.Equals(xmlReader.Name) ) {
						responses = Employer;
					} else if( ELEMENT_PLAN_LIST.Equals(xmlReader.Name) ) {
						responses = Plan;
					} else if( null != responses ) {
						if( QuestionnaireData.DATE_TYPE_TEXT.Equals(xmlReader.Name) ) {
							try {
								string		elementName = xmlReader.Name;
								string		type = null;

								while( xmlReader.MoveToNextAttribute() ) {
									if( ResponseData.ATTRIB_TYPE_TEXT.Equals(xmlReader.Name) ) {
										type	= xmlReader.Value;
									}
								}
								string		value = xmlReader.ReadElementString().Trim();
								// Empty or whitespace-only values are not stored, so they never
								// reach the response lists.
								if( 0 < value.Length ) {
									responses.Add( new ResponseData(elementName, value, type, null,
										false, (short)ePatientResponseTypes.bday) );
								}
							} catch( Exception ) {
								isWorking = xmlReader.Read();
							}
						} else {
							try {
								short			responseType;

								if( Insured == responses) {
									// An element name that is not a member of the list's enum
									// makes Enum.Parse throw. The catch then skips that element
									// and the read goes on.
									responseType	= (short)(ePatientResponseTypes)Enum.Parse( typeof(ePatientResponseTypes), xmlReader.Name );
								} else if( Employer == responses ) {
									responseType	= (short)(eEmployerResponseTypes)Enum.Parse( typeof(eEmployerResponseTypes), xmlReader.Name );
								} else {
									responseType	= (short)(eInsuranceResponseTypes)Enum.Parse( typeof(eInsuranceResponseTypes), xmlReader.Name );
								}

								string		elementName = xmlReader.Name;
								string		value = xmlReader.ReadElementString().Trim();
								if( 0 < value.Length ) {
									responses.Add( new ResponseData(elementName, value,
										(string)null, (bool?)null, false, responseType) );
								}
							} catch( Exception ) {
								isWorking = xmlReader.Read();
							}
						}

						// ReadElementString has already moved the reader past this element, and
						// the catch has moved it on as well. Skipping the Read at the bottom of
						// the loop avoids stepping over the next element.
						continue;
					}
				}

				isWorking = xmlReader.Read();
			}
		}

		/// <summary>
		/// Given the response data I need to add it to the lists in this class.
		/// </summary>
		/// <param name="response"></param>
		public void AddResponse( QResponseManager response ) {
			// The enums are tested in this order, so a number defined in more than one of them
			// always goes to Insured first, then Employer, and only then Plan. Numbers in none of
			// the three are ignored.
			if( Enum.IsDefined( typeof(ePatientResponseTypes), response.ResponseType ) ) {
				// Birthdays are stored under the shared date element name with the type attribute
				// set to bday, which is the same shape ReadXml expects.
				if( (short)ePatientResponseTypes.bday == response.ResponseType ) {
					Insured.Add( new ResponseData(QuestionnaireData.DATE_TYPE_TEXT, response.ResponseText,
						ePatientResponseTypes.bday.ToString("G"), (bool?)null, false, response.ResponseType) );
				} else {
					Insured.Add( new ResponseData(((ePatientResponseTypes)response.ResponseType).ToString("G"),
						response.ResponseText, response.ResponseType) );
				}
			} else if( Enum.IsDefined( typeof(eEmployerResponseTypes), response.ResponseType) ) {
				Employer.Add( new ResponseData(((eEmployerResponseTypes)response.ResponseType).ToString("G"),
					response.ResponseText, response.ResponseType) );
			} else if( Enum.IsDefined(typeof(eInsuranceResponseTypes), response.ResponseType) ) {
				Plan.Add( new ResponseData(((eInsuranceResponseTypes)response.ResponseType).ToString("G"),
					response.ResponseText, response.ResponseType) );
			}
		}

		/// <summary>
		/// Write out the XML to the xmlWriter.
		/// </summary>
		/// <param name="xmlWriter"></param>
		public void WriteXml( XmlWriter xmlWriter ) {
			// The element is named after the type's name ("G") and carries its number ("D") as an
			// attribute. Empty lists still write their element.
			xmlWriter.WriteStartElement( QuestionType.ToString("G") );
			xmlWriter.WriteAttributeString( QuestionnaireData.TYPE_ATTRIB_TEXT, QuestionType.ToString("D") );
			xmlWriter.WriteAttributeString( QuestionnaireData.QUESTION_ID_ATTRIB_TEXT, UniqueID.ToString() );
			
			xmlWriter.WriteStartElement( ELEMENT_INSURED_LIST );
			foreach( ResponseData response in Insured ) {
				response.WriteXml( xmlWriter );
			}
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement( ELEMENT_EMPLOYER_LIST );
			foreach (ResponseData response in Employer) {
				response.WriteXml(xmlWriter);
			}
			xmlWriter.WriteEndElement();

			xmlWriter.WriteStartElement( ELEMENT_PLAN_LIST );
			foreach( ResponseData response in Plan ) {
				response.WriteXml( xmlWriter );
			}
			xmlWriter.WriteEndElement();

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Return a string with all the xml properly formatted in it.
		/// </summary>
		/// <returns>string: The strnig with the information in it.</returns>
		public virtual string GetXmlString() {
			StringBuilder	sb = new StringBuilder();
			XmlWriter		xmlWriter = XmlWriter.Create( sb );

			// The header and footer wrap the question so that the string can stand alone as a
			// questionnaire document.
			QuestionnaireData.WriteHeader( xmlWriter, m_QData, null );
			WriteXml( xmlWriter );
			QuestionnaireData.WriteFooter( xmlWriter );

			xmlWriter.Close();
			return sb.ToString();
		}

		/// <summary>
		/// Get each of the values stored in the list as a seperate element so that 
		/// the database can go through and persist all the information easily.
		/// </summary>
		/// <param name="responseSetUniqueID"></param>
		/// <returns></returns>
		public virtual IEnumerable<QResponseManager> ResponseList( int responseSetUniqueID ) {
			// Responses are produced lazily, so lists changed before enumeration finishes are what
			// get stored. All responses share this question's UniqueID.
			foreach( ResponseData response in this.Insured ) {
				QResponseManager qResponse		= new QResponseManager();

				qResponse.QuestionUniqueID		= this.UniqueID;
				qResponse.ResponseSetUniqueID	= responseSetUniqueID;
				qResponse.ResponseText			= response.Value;
				qResponse.ResponseType			= response.ResponseType;

				yield return qResponse;
			}

			foreach( ResponseData response in this.Employer ) {
				QResponseManager qResponse		= new QResponseManager();

				qResponse.QuestionUniqueID		= this.UniqueID;
				qResponse.ResponseSetUniqueID	= responseSetUniqueID;
				qResponse.ResponseText			= response.Value;
				qResponse.ResponseType			= response.ResponseType;

				yield return qResponse;
			}

			foreach( ResponseData response in this.Plan ) {
				QResponseManager qResponse		= new QResponseManager();

				qResponse.QuestionUniqueID		= this.UniqueID;
				qResponse.ResponseSetUniqueID	= responseSetUniqueID;
				qResponse.ResponseText			= response.Value;
				qResponse.ResponseType			= response.ResponseType;

				yield return qResponse;
			}
		}

		/// <summary>
		/// Add the patient information, Insurance carrier information and the employer information
		/// </summary>
		/// <param name="patient">Add the patient, the insuranceinformation in the patient, and the employer from the patient.</param>
		public void AddInfo( Patient patient ) {
			if( (QuestionType == eQuestionTypes.PriDentInsAll || QuestionType == eQuestionTypes.PriDentInsBrief)
			 && patient.HasPrimaryDentalIns ) {
				// AddPatient must run before AddInsurancePlan, or the relationship and ID it
				// stores in Plan have nothing to preserve them. If the patient lacks the insurance
				// matching QuestionType, nothing is filled in and all three lists stay as they
				// were.
				AddPatient( patient, patient.PrimaryDentalInsuranceSubscriber );
				AddInsurancePlan( patient.PrimaryDentalInsurance );
				AddEmployer( patient.PrimaryDentalInsuranceSubscriber.PatientEmployer );
			 } else if( (QuestionType == eQuestionTypes.SecDentInsAll || QuestionType == eQuestionTypes.SecDentInsBrief)
			 && patient.HasSecondaryDentalIns ) {
				AddPatient( patient, patient.SecondaryDentalInsuranceSubscriber );
				AddInsurancePlan( patient.SecondaryDentalInsurance );
				AddEmployer( patient.SecondaryDentalInsuranceSubscriber.PatientEmployer );
			 } else if( (QuestionType == eQuestionTypes.PriMedInsAll || QuestionType == eQuestionTypes.PriMedInsBrief)
			 && patient.HasPrimaryMedicalInsurance ) {
				AddPatient( patient, patient.PrimaryMedicalInsuranceSubscriber );
				AddInsurancePlan( patient.PrimaryMedicalInsurance );
				AddEmployer( patient.PrimaryMedicalInsuranceSubscriber.PatientEmployer );
			 } else if( (QuestionType == eQuestionTypes.SecMedInsAll || QuestionType == eQuestionTypes.SecMedInsBrief)
			 && patient.HasSecondaryMedicalInsurance ) {
				AddPatient( patient, patient.SecondaryMedicalInsuranceSubscriber );
				AddInsurancePlan( patient.SecondaryMedicalInsurance );
				AddEmployer( patient.SecondaryMedicalInsuranceSubscriber.PatientEmployer );
			}
		}

		/// <summary>
		/// Add the data from the patient to the insured responses.
		/// </summary>
		/// <param name="patient">The patient to pull the data from.</param>
		/// <param name="insSubscriber">The subscriber to pull information from.</param>
		public void AddPatient( Patient patient, Patient insSubscriber ) {
			if( null != insSubscriber && insSubscriber.IsValid ) {
				// Dropping the list makes the Insured getter build a new one, so a repeated call
				// replaces the insured entries rather than appending to them.
				m_Insured	= null;

				if( QuestionType == eQuestionTypes.PriDentInsAll ||
					QuestionType == eQuestionTypes.PriDentInsBrief ) {
					AddRelationShip( patient.PriInsRelationship.ToString() );

					if( QuestionType == eQuestionTypes.PriDentInsAll ) {
						AddID( patient.PrimaryDentalInsuranceIDNum );
					}
				} else if( QuestionType == eQuestionTypes.SecDentInsAll ||
					QuestionType == eQuestionTypes.SecDentInsBrief ) {
					AddRelationShip( patient.SecInsRelationship.ToString() );

					if( QuestionType == eQuestionTypes.SecDentInsAll ) {
						AddID( patient.SecondaryDentalInsuranceIDNum );
					}
				} else if( QuestionType == eQuestionTypes.PriMedInsAll ||
					QuestionType == eQuestionTypes.PriMedInsBrief ) {
					AddRelationShip( patient.PriMedInsRelationship.ToString() );

					if( QuestionType == eQuestionTypes.PriMedInsAll ) {
						AddID( patient.PrimaryMedicalInsuranceIDNum );
					}
				} else if( QuestionType == eQuestionTypes.SecMedInsAll ||
					QuestionType == eQuestionTypes.SecMedInsBrief ) {
					AddRelationShip( patient.SecMedInsRelationship.ToString() );

					if( QuestionType == eQuestionTypes.SecMedInsAll ) {
						AddID( patient.SecondaryMedicalInsuranceIDNum );
					}
				}

				Insured.Add( new ResponseData(ePatientResponseTypes.last.ToString("G"),
					insSubscriber.LastName, (short)ePatientResponseTypes.last ) );
				Insured.Add( new ResponseData(ePatientResponseTypes.first.ToString("G"),
					insSubscriber.FirstName, (short)ePatientResponseTypes.first ) );
				Insured.Add( new ResponseData(ePatientResponseTypes.mi.ToString("G"),
					insSubscriber.MiddleName, (short)ePatientResponseTypes.mi ) );

				// Only the "All" question types carry the birthday and address. The "Brief" types
				// stop at the name.
				if( QuestionType == eQuestionTypes.PriDentInsAll ||
					QuestionType == eQuestionTypes.SecDentInsAll ||
					QuestionType == eQuestionTypes.PriMedInsAll ||
					QuestionType == eQuestionTypes.SecMedInsAll ) {
					// DateTime.MinValue marks an unknown birth date, so no bday entry is added in
					// that case.
					if( DateTime.MinValue != insSubscriber.BirthDate ) {
						Insured.Add( new ResponseData(QuestionnaireData.DATE_TYPE_TEXT,
							insSubscriber.BirthDay.ToShortDateString(), ePatientResponseTypes.bday.ToString("G"), (bool?)null, false, (short)ePatientResponseTypes.bday ) );
					}

					if( insSubscriber.Address.IsValid ) {
						Insured.Add( new ResponseData(ePatientResponseTypes.street1.ToString("G"),
							insSubscriber.Address.Street, (short)ePatientResponseTypes.street1 ) );
						Insured.Add( new ResponseData(ePatientResponseTypes.street2.ToString("G"),
							insSubscriber.Address.Street2, (short)ePatientResponseTypes.street2 ) );
						Insured.Add( new ResponseData(ePatientResponseTypes.city.ToString("G"),
							insSubscriber.Address.City, (short)ePatientResponseTypes.city ) );
						Insured.Add( new ResponseData(ePatientResponseTypes.state.ToString("G"),
							insSubscriber.Address.State, (short)ePatientResponseTypes.state ) );
						Insured.Add( new ResponseData(ePatientResponseTypes.zip.ToString("G"),
							QuestionnaireData.FormatZip(insSubscriber.Address.Zip), (short)ePatientResponseTypes.zip ) );
					}
				}
			}
		}

		/// <summary>
		/// Add on the employer information given an employer object
		/// </summary>
		/// <param name="employer"></param>
		public void AddEmployer( Employer employer ) {
			// The employer list is reset on every call, even for Brief types or an invalid
			// employer, which leaves Employer empty.
			m_Employer = null;
			if( QuestionType == eQuestionTypes.PriDentInsAll ||
				QuestionType == eQuestionTypes.SecDentInsAll ||
				QuestionType == eQuestionTypes.PriMedInsAll ||
				QuestionType == eQuestionTypes.SecMedInsAll ) {
				if( null != employer && employer.IsValid ) {
					Employer.Add( new ResponseData(eEmployerResponseTypes.name.ToString("G"),
						employer.Name, (short)eEmployerResponseTypes.name ) );
					Employer.Add( new ResponseData(eEmployerResponseTypes.street1.ToString("G"),
						employer.Street, (short)eEmployerResponseTypes.street1 ) );
					Employer.Add( new ResponseData(eEmployerResponseTypes.street2.ToString("G"),
						employer.Street2, (short)eEmployerResponseTypes.street2 ) );
					Employer.Add( new ResponseData(eEmployerResponseTypes.city.ToString("G"),
						employer.City, (short)eEmployerResponseTypes.city ) );
					Employer.Add( new ResponseData(eEmployerResponseTypes.state.ToString("G"),
						employer.State, (short)eEmployerResponseTypes.state ) );
					Employer.Add( new ResponseData(eEmployerResponseTypes.zip.ToString("G"),
						QuestionnaireData.FormatZip(employer.Zip), (short)eEmployerResponseTypes.zip ) );
				}
			}
		}

		public void AddInsurancePlan( InsuranceCarrier insCarrier ) {
			// Relationship and ID are written into Plan by AddPatient, which AddInfo runs before
			// this method, so ClearPlan keeps those two entries and drops the rest.
			ClearPlan();

			if( null != insCarrier && insCarrier.IsValid ) {
				Plan.Add( new ResponseData(eInsuranceResponseTypes.name.ToString("G"),
					insCarrier.CompanyName, (short)eInsuranceResponseTypes.name ) );

				// Brief types keep only the carrier name. The "All" types add the group and the
				// address.
				if( QuestionType == eQuestionTypes.PriDentInsAll ||
					QuestionType == eQuestionTypes.SecDentInsAll ||
					QuestionType == eQuestionTypes.PriMedInsAll ||
					QuestionType == eQuestionTypes.SecMedInsAll ) {
					Plan.Add( new ResponseData(eInsuranceResponseTypes.group.ToString("G"),
						insCarrier.GroupNum, (short)eInsuranceResponseTypes.group ) );
					Plan.Add( new ResponseData(eInsuranceResponseTypes.street1.ToString("G"),
						insCarrier.CompanyStreet, (short)eInsuranceResponseTypes.street1 ) );
					Plan.Add( new ResponseData(eInsuranceResponseTypes.street2.ToString("G"),
						insCarrier.CompanyStreet2, (short)eInsuranceResponseTypes.street2 ) );
					Plan.Add( new ResponseData(eInsuranceResponseTypes.city.ToString("G"),
						insCarrier.CompanyCity, (short)eInsuranceResponseTypes.city ) );
					Plan.Add( new ResponseData(eInsuranceResponseTypes.state.ToString("G"),
						insCarrier.CompanyState, (short)eInsuranceResponseTypes.state ) );
					Plan.Add( new ResponseData(eInsuranceResponseTypes.zip.ToString("G"),
						QuestionnaireData.FormatZip(insCarrier.CompanyZip), (short)eInsuranceResponseTypes.zip ) );
				}
			}
		}

		private void AddRelationShip( string relationship ) {
			bool		hadRelationship = false;

			if( null == relationship || 0 == relationship.Length ) {
				// A missing relationship is stored as "0" so that the entry always has a value.
				relationship = "0";
			}

			// Only the first relationship entry is updated. A new entry is added only when none
			// exists.
			foreach( ResponseData response in Plan ) {
				if( (short)eInsuranceResponseTypes.relationship == response.ResponseType ) {
					response.Value	= relationship;
					hadRelationship	= true;
					break;
				}
			}

			if( !hadRelationship ) {
				Plan.Add( new ResponseData(
					eInsuranceResponseTypes.relationship.ToString("G"),
					relationship, (short)eInsuranceResponseTypes.relationship ) );
			}
		}

		private void AddID( string ID ) {
			bool		hadId = false;

			// The same rule applies here: the first id entry is overwritten, otherwise one is
			// added. A null ID is stored as it is.
			foreach( ResponseData response in Plan ) {
				if( (short)eInsuranceResponseTypes.id == response.ResponseType ) {
					response.Value	= ID;
					hadId			= true;
					break;
				}
			}

			if( !hadId ) {
				Plan.Add( new ResponseData(eInsuranceResponseTypes.id.ToString("G"), ID,
					(short)eInsuranceResponseTypes.id ) );
			}
		}

		/// <summary>
		/// Empties Plan but keeps the first relationship and the first id entry found, in that
		/// order. Every other plan entry, such as the name or group, is discarded.
		/// </summary>
		private void ClearPlan() {
			ResponseData		relationship	= null;
			ResponseData		id				= null;

			foreach( ResponseData insPlanResponse in Plan ) {
				if( (short)eInsuranceResponseTypes.relationship == insPlanResponse.ResponseType ) {
					relationship	= insPlanResponse;
				} else if( (short)eInsuranceResponseTypes.id == insPlanResponse.ResponseType ) {
					id				= insPlanResponse;
				}
			}

			Plan.Clear();
			if( null != relationship ) {
				Plan.Add( relationship );
			}
			if( null != id ) {
				Plan.Add( id );
			}
		}

		/// <summary>
		/// Determine if there is valid name information.
		/// </summary>
		public bool HasValidNameData() {
			string firstName	= null;
			string lastName		= null;

			foreach( ResponseData response in Insured ) {
				if( (short)ePatientResponseTypes.last == response.ResponseType ) {
					lastName	= response.Value;
				} else if( (short)ePatientResponseTypes.first == response.ResponseType ) {
					firstName	= response.Value;
				}

				// The loop stops once both names are found. Only the first non-null last and first
				// entries count, even if they are empty.
				if( null != firstName && null != lastName ) {
					break;
				}
			}

			if( null != firstName && 0 < firstName.Length
				&& null != lastName && 0 < lastName.Length ) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Determine if this questionnaire had a valid InsurancePlan's name in it.
		/// </summary>
		/// <returns>bool: True if it has an Insurance plan's name, false otherwise.</returns>
		public bool HasValidInsurancePlanName() {
			if( null != GetInsurancePlanName() ) {
				return true;
			}

			return false;
		}

		public string GetInsurancePlanName() {
			string name			= null;

			foreach( ResponseData response in Plan ) {
				if( (short)eInsuranceResponseTypes.name == response.ResponseType ) {
					name		= response.Value;

					// Only the first name entry is looked at. If it is null or empty, the result
					// is null even when a later name entry has a value.
					if( null != name && 0 < name.Length ) {
						return name;
					}

					break;
				}
			}

			return null;
		}

		public string GetEmployerName() {
			foreach( ResponseData response in Employer ) {
				if( (short)eEmployerResponseTypes.name == response.ResponseType ) {
					// As with the plan name, only the first employer name entry counts.
					if( null != response.Value && 0 < response.Value.Length ) {
						return response.Value;
					}

					break;
				}
			}

			return null;
		}

		/// <summary>
		/// Determine if this questionnaire had a valid Employer's name in it.
		/// </summary>
		/// <returns>bool: True if it has an Employer's name, false otherwise.</returns>
		public bool HasValidEmployerName() {
			if( null != GetEmployerName() ) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// Mark the items as changed or not as compared to some other question.
		/// </summary>
		/// <param name="other">The other question to compare this one to.</param>
		public void MarkChanges( IQuestionData other ) {
			MarkChanges( other, true );
		}

		/// <summary>
		/// Mark the items as changed or not as compared to some other question.
		/// </summary>
		/// <param name="other">The other question to compare this one to.</param>
		/// <param name="includeSkipAbleValues">
		/// If false, then a blank response, that is marked as change-able will be marked as
		/// unchanged.  This flag is used when saving the completed questionnaire.
		/// </param>
		public void MarkChanges( IQuestionData other, bool includeSkipAbleValues ) {
			// Changed is cleared first, so a question of a different type is always reported as
			// unchanged.
			Changed							= false;

			if( QuestionType == other.QuestionType ) {
				bool						hasChangedItems;

				// All three lists are compared even after a change is found, so every item gets
				// its own mark. When the types match, other must be an InsuranceQuestion or the
				// cast throws.
				hasChangedItems				= QuestionnaireData.MarkChanges( Insured,
					((InsuranceQuestion)other).Insured, includeSkipAbleValues );
				if( hasChangedItems ) { Changed = true; }

				hasChangedItems				= QuestionnaireData.MarkChanges( Employer,
					((InsuranceQuestion)other).Employer, includeSkipAbleValues );
				if( hasChangedItems ) { Changed = true; }

				hasChangedItems				= QuestionnaireData.MarkChanges( Plan,
					((InsuranceQuestion)other).Plan, includeSkipAbleValues );
				if( hasChangedItems ) { Changed = true; }
			}
		}

		public object Clone() {
			// MemberwiseClone gives the copy the same list objects and the same QuestionnaireData,
			// so changing a list in one copy changes it in the other.
			return this.MemberwiseClone();
		}
	}
}
