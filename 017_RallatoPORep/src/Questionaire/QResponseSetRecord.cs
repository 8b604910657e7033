/*
 * Maps one row of QResponseSet_dat, the header record that QResponseRecord rows point to through
 * ResponseSetUniqueID. It records who answered: a patient number, a provider ID string, or a new
 * patient's GUID and name. It also holds the form version used, the dates, three signature IDs and
 * several state flags. Setters mark Dirty only on a changed value, and only the AutoNumber
 * ResponseSetUniqueID raises KeyValueChanged. Reads go through the ID constructor or the static
 * loaders, which select by patient, provider or form version. SavePatientInfo writes a name
 * straight back through Update.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Questionaire
{
	/// <summary>
	/// One filled-in questionnaire: the form it answers, its respondent and its signatures.
	/// </summary>
	[TableMapping("QResponseSet_dat")]
	public class QResponseSetRecord : Persistent
	{
		private int m_responseSetUniqueID;
		/// <summary>
		/// Holds 0 until set, which is neither named respondent type, so a new set matches neither
		/// LoadByPatient nor LoadByProvider.
		/// </summary>
		private PQ_ResondentType m_respondentType;
		private int m_respondentPatientId;
		/// <summary>
		/// The string fields start as "" so that reads of a new record never return null.
		/// </summary>
		private string m_newPatientGUID = "";
		private string m_respondentProviderId = "";
		private string m_responseSetProviderId = "";
		private int m_formUniqueID;
		private int m_formID;
		private string m_formName = "";
		/// <summary>
		/// Each date starts at DateTime.MinValue, and each signature ID at 0, until set or loaded.
		/// </summary>
		private DateTime m_formDate;
		private string m_category = "";
		private DateTime m_entryDate;
		private DateTime m_responseDate;
		private DateTime m_modifiedDate;
		private DateTime m_apptDate;
		private int m_patientSignatureID;
		private int m_providerSignatureID;
		private int m_witnessSignatureID;
		private string m_signRelationToPatient = "";
		private bool m_hasResponses;
		private bool m_webResponse;
		private bool m_newPatient;
		private bool m_formHasPatientInfo;
		private bool m_patientInfoHasUpdated;
		private string m_patientLastName = "";
		private string m_patientFirstName = "";
		private string m_patientMiddleInitial = "";

		public QResponseSetRecord()
		{
		}

		/// <summary>
		/// Loads the row with this ID into the new record through the base Load.
		/// </summary>
		public QResponseSetRecord(int responseSetUniqueID)
		{
			Load(responseSetUniqueID);
		}

		/// <summary>
		/// The property name and the column name differ: the key column is ResponseSetId.
		/// </summary>
		[ColumnMapping("ResponseSetId")]
		[AutoNumber]
		public int ResponseSetUniqueID
		{
			get { return m_responseSetUniqueID; }
			set
			{
				if (m_responseSetUniqueID != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_responseSetUniqueID = value;
				}
			}
		}

		/// <summary>
		/// Stored as the short value of PQ_ResondentType, and the loaders below compare this column
		/// with the literals 1 and 2.
		/// </summary>
		[ColumnMapping("RespondentType")]
		public PQ_ResondentType RespondentType
		{
			get { return m_respondentType; }
			set
			{
				if (m_respondentType != value)
				{
					Dirty = true;
					m_respondentType = value;
				}
			}
		}

		/// <summary>
		/// Mapped to the column PatientId, which LoadByPatient filters on together with
		/// RespondentType = 1.
		/// </summary>
		[ColumnMapping("PatientId")]
		public int RespondentPatientId
		{
			get { return m_respondentPatientId; }
			set
			{
				if (m_respondentPatientId != value)
				{
					Dirty = true;
					m_respondentPatientId = value;
				}
			}
		}

		[ColumnMapping("NewPatientGUID")]
		public string NewPatientGUID
		{
			get { return m_newPatientGUID; }
			set
			{
				if (m_newPatientGUID != value)
				{
					Dirty = true;
					m_newPatientGUID = value;
				}
			}
		}

		/// <summary>
		/// A provider is identified by a string, unlike a patient's int, and LoadByProvider matches
		/// on this column.
		/// </summary>
		[ColumnMapping("RespondentProviderId")]
		public string RespondentProviderId
		{
			get { return m_respondentProviderId; }
			set
			{
				if (m_respondentProviderId != value)
				{
					Dirty = true;
					m_respondentProviderId = value;
				}
			}
		}

		[ColumnMapping("ResponseSetProviderId")]
		public string ResponseSetProviderId
		{
			get { return m_responseSetProviderId; }
			set
			{
				if (m_responseSetProviderId != value)
				{
					Dirty = true;
					m_responseSetProviderId = value;
				}
			}
		}

		/// <summary>
		/// FormUniqueID is the column LoadByFormUID filters on.
		/// </summary>
		[ColumnMapping("FormUniqueID")]
		public int FormUniqueID
		{
			get { return m_formUniqueID; }
			set
			{
				if (m_formUniqueID != value)
				{
					Dirty = true;
					m_formUniqueID = value;
				}
			}
		}

		[ColumnMapping("FormID")]
		public int FormID
		{
			get { return m_formID; }
			set
			{
				if (m_formID != value)
				{
					Dirty = true;
					m_formID = value;
				}
			}
		}

		[ColumnMapping("FormName")]
		public string FormName
		{
			get { return m_formName; }
			set
			{
				if (m_formName != value)
				{
					Dirty = true;
					m_formName = value;
				}
			}
		}

		[ColumnMapping("FormDate")]
		public DateTime FormDate
		{
			get { return m_formDate; }
			set
			{
				if (m_formDate != value)
				{
					Dirty = true;
					m_formDate = value;
				}
			}
		}

		[ColumnMapping("Category")]
		public string Category
		{
			get { return m_category; }
			set
			{
				if (m_category != value)
				{
					Dirty = true;
					m_category = value;
				}
			}
		}

		[ColumnMapping("EntryDate")]
		public DateTime EntryDate
		{
			get { return m_entryDate; }
			set
			{
				if (m_entryDate != value)
				{
					Dirty = true;
					m_entryDate = value;
				}
			}
		}

		[ColumnMapping("ResponseDate")]
		public DateTime ResponseDate
		{
			get { return m_responseDate; }
			set
			{
				if (m_responseDate != value)
				{
					Dirty = true;
					m_responseDate = value;
				}
			}
		}

		[ColumnMapping("ModifiedDate")]
		public DateTime ModifiedDate
		{
			get { return m_modifiedDate; }
			set
			{
				if (m_modifiedDate != value)
				{
					Dirty = true;
					m_modifiedDate = value;
				}
			}
		}

		[ColumnMapping("ApptDate")]
		public DateTime ApptDate
		{
			get { return m_apptDate; }
			set
			{
				if (m_apptDate != value)
				{
					Dirty = true;
					m_apptDate = value;
				}
			}
		}

		[ColumnMapping("PatientSignatureID")]
		public int PatientSignatureID
		{
			get { return m_patientSignatureID; }
			set
			{
				if (m_patientSignatureID != value)
				{
					Dirty = true;
					m_patientSignatureID = value;
				}
			}
		}

		[ColumnMapping("ProviderSignatureID")]
		public int ProviderSignatureID
		{
			get { return m_providerSignatureID; }
			set
			{
				if (m_providerSignatureID != value)
				{
					Dirty = true;
					m_providerSignatureID = value;
				}
			}
		}

		[ColumnMapping("WitnessSignatureID")]
		public int WitnessSignatureID
		{
			get { return m_witnessSignatureID; }
			set
			{
				if (m_witnessSignatureID != value)
				{
					Dirty = true;
					m_witnessSignatureID = value;
				}
			}
		}

		[ColumnMapping("SignRelationToPatient")]
		public string SignRelationToPatient
		{
			get { return m_signRelationToPatient; }
			set
			{
				if (m_signRelationToPatient != value)
				{
					Dirty = true;
					m_signRelationToPatient = value;
				}
			}
		}

		[ColumnMapping("HasResponses")]
		public bool HasResponses
		{
			get { return m_hasResponses; }
			set
			{
				if (m_hasResponses != value)
				{
					Dirty = true;
					m_hasResponses = value;
				}
			}
		}

		[ColumnMapping("WebResponse")]
		public bool WebResponse
		{
			get { return m_webResponse; }
			set
			{
				if (m_webResponse != value)
				{
					Dirty = true;
					m_webResponse = value;
				}
			}
		}

		[ColumnMapping("NewPatient")]
		public bool NewPatient
		{
			get { return m_newPatient; }
			set
			{
				if (m_newPatient != value)
				{
					Dirty = true;
					m_newPatient = value;
				}
			}
		}

		[ColumnMapping("FormHasPatientInfo")]
		public bool FormHasPatientInfo
		{
			get { return m_formHasPatientInfo; }
			set
			{
				if (m_formHasPatientInfo != value)
				{
					Dirty = true;
					m_formHasPatientInfo = value;
				}
			}
		}

		[ColumnMapping("PatientInfoHasUpdated")]
		public bool PatientInfoHasUpdated
		{
			get { return m_patientInfoHasUpdated; }
			set
			{
				if (m_patientInfoHasUpdated != value)
				{
					Dirty = true;
					m_patientInfoHasUpdated = value;
				}
			}
		}

		[ColumnMapping("PatientLastName")]
		public string PatientLastName
		{
			get { return m_patientLastName; }
			set
			{
				if (m_patientLastName != value)
				{
					Dirty = true;
					m_patientLastName = value;
				}
			}
		}

		[ColumnMapping("PatientFirstName")]
		public string PatientFirstName
		{
			get { return m_patientFirstName; }
			set
			{
				if (m_patientFirstName != value)
				{
					Dirty = true;
					m_patientFirstName = value;
				}
			}
		}

		[ColumnMapping("PatientMiddleInitial")]
		public string PatientMiddleInitial
		{
			get { return m_patientMiddleInitial; }
			set
			{
				if (m_patientMiddleInitial != value)
				{
					Dirty = true;
					m_patientMiddleInitial = value;
				}
			}
		}

		/// <summary>Numbered as the questionnaire's respondent types: 1 a patient, 2 a provider or staff member.</summary>
		public enum PQ_ResondentType : short
		{
			/// <summary>
			/// These numbers appear as literals in LoadByPatient (1) and LoadByProvider (2).
			/// Renumbering them would make those queries select the wrong sets.
			/// </summary>
			Patient = 1,
			Provider_Staff = 2
		}

		/// <summary>Stores the name of a new patient, who has no patient row yet.</summary>
		public bool SavePatientInfo(string last, string first, string mi)
		{
			// Each setter marks Dirty only when its name part changes. Update then writes the
			// record, and its result is returned. NewPatient is neither checked nor set here.
			PatientLastName = last;
			PatientFirstName = first;
			PatientMiddleInitial = mi;
			return Update();
		}

		public static EntityCollection LoadByPatient(Connection connection, int patientID)
		{
			// Returns only patient respondents (RespondentType 1) with this patient number,
			// earliest ResponseDate first.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(QResponseSetRecord), "WHERE `RespondentType` = 1 AND `PatientId` = ? ORDER BY `ResponseDate`", patientID);
		}

		public static EntityCollection LoadByProvider(Connection connection, string providerID)
		{
			// Returns only provider or staff respondents (RespondentType 2), matched on the
			// provider string, earliest ResponseDate first.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(QResponseSetRecord), "WHERE `RespondentType` = 2 AND `RespondentProviderId` = ? ORDER BY `ResponseDate`", providerID);
		}

		public static EntityCollection LoadByFormUID(Connection connection, int formUniqueID)
		{
			// There is no RespondentType filter and no ORDER BY, so sets from both kinds of
			// respondent come back in whatever order the store returns.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(QResponseSetRecord), "WHERE `FormUniqueID` = ?", formUniqueID);
		}
	}
}
