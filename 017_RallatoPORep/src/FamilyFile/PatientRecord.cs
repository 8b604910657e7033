/*
 * Maps a patient table row to properties: links to family, guarantor, address, employer, claim
 * info and four coverage ids, names and contact text, four dates, several short codes, a 64-bit
 * alert mask, three flags, and status and privacy enums. Every setter compares before assigning
 * and sets Dirty only on a real change; PatientId alone also sets KeyValueChanged. Three static
 * queries, each on a new connection, return patients sorted by name, limited to a name range, or
 * sharing one guarantor in family order.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// A patient: the row of the family file.
	/// </summary>
	[TableMapping("Pat_dat")]
	public class PatientRecord : Persistent
	{
		private int m_patientId;
		/// <summary>
		/// Link ids are plain ints that stay 0 on a new record; setting one does not load or check
		/// the row it names.
		/// </summary>
		private int m_familyId;
		private int m_guarantorId;
		private int m_addressId;
		private int m_employerId;
		private int m_claimInfoId;
		private int m_primInsuredId;
		private int m_secInsuredId;
		private int m_primMedInsuredId;
		private int m_secMedInsuredId;
		private int m_feeSchedule;
		/// <summary>
		/// Every text column starts as an empty string rather than null on a fresh record.
		/// </summary>
		private string m_firstName = "";
		private string m_lastName = "";
		private string m_middleName = "";
		private string m_preferredName = "";
		private string m_title = "";
		private string m_salutation = "";
		/// <summary>
		/// SSN, driver's license and chart number are held as text, so leading zeros and dashes are
		/// kept exactly as given.
		/// </summary>
		private string m_ssn = "";
		private string m_driversLicense = "";
		private string m_chartNum = "";
		private string m_email = "";
		private string m_fax = "";
		private string m_otherPhone = "";
		private string m_pager = "";
		private string m_workPhone = "";
		private string m_workExt = "";
		private string m_bestTime = "";
		private string m_guidId = "";
		private string m_primProviderId = "";
		private string m_secProviderId = "";
		private string m_gender = "";
		/// <summary>
		/// Date fields start at DateTime.MinValue until assigned or loaded.
		/// </summary>
		private DateTime m_birthDate;
		private DateTime m_firstVisit;
		private DateTime m_lastVisit;
		private DateTime m_consentDate;
		private short m_patientAlert;
		private short m_famPos;
		private short m_prInsCDADepCode;
		private short m_scInsCDADepCode;
		private short m_primInsRelation;
		private short m_secInsRelation;
		private short m_primMedInsRelation;
		private short m_secMedInsRelation;
		/// <summary>
		/// Stored as one long; its setter compares the whole value, so flipping any single bit sets
		/// Dirty.
		/// </summary>
		private long m_medicalAlertMask;
		private bool m_isGuarantor;
		private bool m_isHeadOfHouse;
		private bool m_isInsSubcriber;
		/// <summary>
		/// Enum fields start at the enum's zero value on a new record.
		/// </summary>
		private EPatientStatus m_status;
		private EPrivacyFlag m_privacyFlags;

		public PatientRecord()
		{
		}

		public PatientRecord(int patientId)
		{
			// Hands the id to the base Load; the parameterless constructor leaves all fields at
			// their defaults.
			Load(patientId);
		}

		[ColumnMapping("PatId")]
		[AutoNumber]
		public int PatientId
		{
			get { return m_patientId; }
			set
			{
				// Assigning the same id is ignored; a different one sets KeyValueChanged as well
				// as Dirty, which no other property here does.
				if (m_patientId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_patientId = value;
				}
			}
		}

		[ColumnMapping("FamilyId")]
		public int FamilyId
		{
			get { return m_familyId; }
			set
			{
				if (m_familyId != value)
				{
					Dirty = true;
					m_familyId = value;
				}
			}
		}

		[ColumnMapping("GuarantorId")]
		public int GuarantorId
		{
			get { return m_guarantorId; }
			set
			{
				// GuarantorId is the column LoadFamily filters on, so rows are grouped there by
				// this value.
				if (m_guarantorId != value)
				{
					Dirty = true;
					m_guarantorId = value;
				}
			}
		}

		[ColumnMapping("AddressId")]
		public int AddressId
		{
			get { return m_addressId; }
			set
			{
				if (m_addressId != value)
				{
					Dirty = true;
					m_addressId = value;
				}
			}
		}

		[ColumnMapping("EmployerId")]
		public int EmployerId
		{
			get { return m_employerId; }
			set
			{
				if (m_employerId != value)
				{
					Dirty = true;
					m_employerId = value;
				}
			}
		}

		[ColumnMapping("ClaimInfoId")]
		public int ClaimInfoId
		{
			get { return m_claimInfoId; }
			set
			{
				if (m_claimInfoId != value)
				{
					Dirty = true;
					m_claimInfoId = value;
				}
			}
		}

		[ColumnMapping("PrimInsuredId")]
		public int PrimInsuredId
		{
			get { return m_primInsuredId; }
			set
			{
				if (m_primInsuredId != value)
				{
					Dirty = true;
					m_primInsuredId = value;
				}
			}
		}

		[ColumnMapping("SecInsuredId")]
		public int SecInsuredId
		{
			get { return m_secInsuredId; }
			set
			{
				if (m_secInsuredId != value)
				{
					Dirty = true;
					m_secInsuredId = value;
				}
			}
		}

		[ColumnMapping("PrimMedInsuredId")]
		public int PrimMedInsuredId
		{
			get { return m_primMedInsuredId; }
			set
			{
				if (m_primMedInsuredId != value)
				{
					Dirty = true;
					m_primMedInsuredId = value;
				}
			}
		}

		[ColumnMapping("SecMedInsuredId")]
		public int SecMedInsuredId
		{
			get { return m_secMedInsuredId; }
			set
			{
				if (m_secMedInsuredId != value)
				{
					Dirty = true;
					m_secMedInsuredId = value;
				}
			}
		}

		[ColumnMapping("FeeSchedule")]
		public int FeeSchedule
		{
			get { return m_feeSchedule; }
			set
			{
				if (m_feeSchedule != value)
				{
					Dirty = true;
					m_feeSchedule = value;
				}
			}
		}

		[ColumnMapping("FirstName")]
		public string FirstName
		{
			get { return m_firstName; }
			set
			{
				// String != compares content, so re-entering the same name leaves Dirty unchanged.
				if (m_firstName != value)
				{
					Dirty = true;
					m_firstName = value;
				}
			}
		}

		[ColumnMapping("LastName")]
		public string LastName
		{
			get { return m_lastName; }
			set
			{
				if (m_lastName != value)
				{
					Dirty = true;
					m_lastName = value;
				}
			}
		}

		[ColumnMapping("MiddleName")]
		public string MiddleName
		{
			get { return m_middleName; }
			set
			{
				if (m_middleName != value)
				{
					Dirty = true;
					m_middleName = value;
				}
			}
		}

		[ColumnMapping("PreferredName")]
		public string PreferredName
		{
			get { return m_preferredName; }
			set
			{
				if (m_preferredName != value)
				{
					Dirty = true;
					m_preferredName = value;
				}
			}
		}

		[ColumnMapping("Title")]
		public string Title
		{
			get { return m_title; }
			set
			{
				if (m_title != value)
				{
					Dirty = true;
					m_title = value;
				}
			}
		}

		[ColumnMapping("Salutation")]
		public string Salutation
		{
			get { return m_salutation; }
			set
			{
				if (m_salutation != value)
				{
					Dirty = true;
					m_salutation = value;
				}
			}
		}

		[ColumnMapping("SSN")]
		public string SSN
		{
			get { return m_ssn; }
			set
			{
				if (m_ssn != value)
				{
					Dirty = true;
					m_ssn = value;
				}
			}
		}

		[ColumnMapping("DriversLicense")]
		public string DriversLicense
		{
			get { return m_driversLicense; }
			set
			{
				if (m_driversLicense != value)
				{
					Dirty = true;
					m_driversLicense = value;
				}
			}
		}

		[ColumnMapping("ChartNum")]
		public string ChartNum
		{
			get { return m_chartNum; }
			set
			{
				// ChartNum is text: '0042' and '42' differ here, and either one replacing the
				// other marks the record dirty.
				if (m_chartNum != value)
				{
					Dirty = true;
					m_chartNum = value;
				}
			}
		}

		[ColumnMapping("Email")]
		public string Email
		{
			get { return m_email; }
			set
			{
				if (m_email != value)
				{
					Dirty = true;
					m_email = value;
				}
			}
		}

		[ColumnMapping("Fax")]
		public string Fax
		{
			get { return m_fax; }
			set
			{
				if (m_fax != value)
				{
					Dirty = true;
					m_fax = value;
				}
			}
		}

		[ColumnMapping("OtherPhone")]
		public string OtherPhone
		{
			get { return m_otherPhone; }
			set
			{
				if (m_otherPhone != value)
				{
					Dirty = true;
					m_otherPhone = value;
				}
			}
		}

		[ColumnMapping("Pager")]
		public string Pager
		{
			get { return m_pager; }
			set
			{
				if (m_pager != value)
				{
					Dirty = true;
					m_pager = value;
				}
			}
		}

		[ColumnMapping("WorkPhone")]
		public string WorkPhone
		{
			get { return m_workPhone; }
			set
			{
				if (m_workPhone != value)
				{
					Dirty = true;
					m_workPhone = value;
				}
			}
		}

		[ColumnMapping("WorkExt")]
		public string WorkExt
		{
			get { return m_workExt; }
			set
			{
				if (m_workExt != value)
				{
					Dirty = true;
					m_workExt = value;
				}
			}
		}

		[ColumnMapping("BestTime")]
		public string BestTime
		{
			get { return m_bestTime; }
			set
			{
				if (m_bestTime != value)
				{
					Dirty = true;
					m_bestTime = value;
				}
			}
		}

		/// <summary>
		/// GuidId is kept as plain text; nothing here checks that it parses as a Guid.
		/// </summary>
		[ColumnMapping("GuidId")]
		public string GuidId
		{
			get { return m_guidId; }
			set
			{
				if (m_guidId != value)
				{
					Dirty = true;
					m_guidId = value;
				}
			}
		}

		/// <summary>
		/// Provider ids are text, unlike the integer link ids above.
		/// </summary>
		[ColumnMapping("PrimProviderId")]
		public string PrimProviderId
		{
			get { return m_primProviderId; }
			set
			{
				if (m_primProviderId != value)
				{
					Dirty = true;
					m_primProviderId = value;
				}
			}
		}

		[ColumnMapping("SecProviderId")]
		public string SecProviderId
		{
			get { return m_secProviderId; }
			set
			{
				if (m_secProviderId != value)
				{
					Dirty = true;
					m_secProviderId = value;
				}
			}
		}

		/// <summary>
		/// Gender is free text compared exactly, so 'F' and 'f' count as different values.
		/// </summary>
		[ColumnMapping("Gender")]
		public string Gender
		{
			get { return m_gender; }
			set
			{
				if (m_gender != value)
				{
					Dirty = true;
					m_gender = value;
				}
			}
		}

		[ColumnMapping("BirthDate")]
		public DateTime BirthDate
		{
			get { return m_birthDate; }
			set
			{
				// DateTime != compares ticks only, so a value that differs just in Kind, Local
				// versus Utc, counts as no change.
				if (m_birthDate != value)
				{
					Dirty = true;
					m_birthDate = value;
				}
			}
		}

		[ColumnMapping("FirstVisit")]
		public DateTime FirstVisit
		{
			get { return m_firstVisit; }
			set
			{
				if (m_firstVisit != value)
				{
					Dirty = true;
					m_firstVisit = value;
				}
			}
		}

		/// <summary>
		/// Nothing here checks LastVisit against FirstVisit; each date is set on its own.
		/// </summary>
		[ColumnMapping("LastVisit")]
		public DateTime LastVisit
		{
			get { return m_lastVisit; }
			set
			{
				if (m_lastVisit != value)
				{
					Dirty = true;
					m_lastVisit = value;
				}
			}
		}

		[ColumnMapping("ConsentDate")]
		public DateTime ConsentDate
		{
			get { return m_consentDate; }
			set
			{
				if (m_consentDate != value)
				{
					Dirty = true;
					m_consentDate = value;
				}
			}
		}

		[ColumnMapping("PatientAlert")]
		public short PatientAlert
		{
			get { return m_patientAlert; }
			set
			{
				if (m_patientAlert != value)
				{
					Dirty = true;
					m_patientAlert = value;
				}
			}
		}

		/// <summary>
		/// FamPos is the first sort key of LoadFamily, so its value decides the patient's place in
		/// the family list.
		/// </summary>
		[ColumnMapping("FamPos")]
		public short FamPos
		{
			get { return m_famPos; }
			set
			{
				if (m_famPos != value)
				{
					Dirty = true;
					m_famPos = value;
				}
			}
		}

		[ColumnMapping("PrInsCDADepCode")]
		public short PrInsCDADepCode
		{
			get { return m_prInsCDADepCode; }
			set
			{
				if (m_prInsCDADepCode != value)
				{
					Dirty = true;
					m_prInsCDADepCode = value;
				}
			}
		}

		[ColumnMapping("ScInsCDADepCode")]
		public short ScInsCDADepCode
		{
			get { return m_scInsCDADepCode; }
			set
			{
				if (m_scInsCDADepCode != value)
				{
					Dirty = true;
					m_scInsCDADepCode = value;
				}
			}
		}

		/// <summary>
		/// Relation codes are shorts compared as numbers; this class gives no meaning to their
		/// values.
		/// </summary>
		[ColumnMapping("PrimInsRelation")]
		public short PrimInsRelation
		{
			get { return m_primInsRelation; }
			set
			{
				if (m_primInsRelation != value)
				{
					Dirty = true;
					m_primInsRelation = value;
				}
			}
		}

		[ColumnMapping("SecInsRelation")]
		public short SecInsRelation
		{
			get { return m_secInsRelation; }
			set
			{
				if (m_secInsRelation != value)
				{
					Dirty = true;
					m_secInsRelation = value;
				}
			}
		}

		[ColumnMapping("PrimMedInsRelation")]
		public short PrimMedInsRelation
		{
			get { return m_primMedInsRelation; }
			set
			{
				if (m_primMedInsRelation != value)
				{
					Dirty = true;
					m_primMedInsRelation = value;
				}
			}
		}

		[ColumnMapping("SecMedInsRelation")]
		public short SecMedInsRelation
		{
			get { return m_secMedInsRelation; }
			set
			{
				if (m_secMedInsRelation != value)
				{
					Dirty = true;
					m_secMedInsRelation = value;
				}
			}
		}

		[ColumnMapping("MedicalAlertMask")]
		public long MedicalAlertMask
		{
			get { return m_medicalAlertMask; }
			set
			{
				if (m_medicalAlertMask != value)
				{
					Dirty = true;
					m_medicalAlertMask = value;
				}
			}
		}

		[ColumnMapping("IsGuarantor")]
		public bool IsGuarantor
		{
			get { return m_isGuarantor; }
			set
			{
				// Set independently of GuarantorId; the class does not derive one from the other.
				if (m_isGuarantor != value)
				{
					Dirty = true;
					m_isGuarantor = value;
				}
			}
		}

		[ColumnMapping("IsHeadOfHouse")]
		public bool IsHeadOfHouse
		{
			get { return m_isHeadOfHouse; }
			set
			{
				if (m_isHeadOfHouse != value)
				{
					Dirty = true;
					m_isHeadOfHouse = value;
				}
			}
		}

		[ColumnMapping("IsInsSubcriber")]
		public bool IsInsSubcriber
		{
			get { return m_isInsSubcriber; }
			set
			{
				if (m_isInsSubcriber != value)
				{
					Dirty = true;
					m_isInsSubcriber = value;
				}
			}
		}

		[ColumnMapping("Status")]
		public EPatientStatus Status
		{
			get { return m_status; }
			set
			{
				// Enums compare by underlying value, so the setter reacts only to a different
				// member.
				if (m_status != value)
				{
					Dirty = true;
					m_status = value;
				}
			}
		}

		[ColumnMapping("PrivacyFlags")]
		public EPrivacyFlag PrivacyFlags
		{
			get { return m_privacyFlags; }
			set
			{
				// Compared as a whole value, so any change to its underlying number sets Dirty.
				if (m_privacyFlags != value)
				{
					Dirty = true;
					m_privacyFlags = value;
				}
			}
		}

		/// <summary>
		/// Loads every patient in one call on a new connection, with no paging.
		/// </summary>
		public static EntityCollection LoadAll()
		{
			// Sorting on last, then first, then middle name keeps people with the same last name
			// together.
			return new Manager().CreateConnection().GetEntities(typeof(PatientRecord), "ORDER BY `LastName`, `FirstName`, `MiddleName`");
		}

		/// <summary>
		/// The patients whose "Last First Middle" name lies between the two bounds; a bound is
		/// compared with as many characters of the name as it has, and a trailing '%' is dropped.
		/// </summary>
		public static EntityCollection LoadByLFMNameRange(string rangeStart, string rangeEnd)
		{
			// CONCAT_WS joins the three names with single spaces and skips NULLs but not empty
			// strings: Smith, Ann and an empty middle name give 'Smith Ann ' with a trailing
			// space. Only the three range values fill the placeholders.
			return new Manager().CreateConnection().GetEntities(typeof(PatientRecord), NameRange.Clause("CONCAT_WS(' ', `LastName`, `FirstName`, `MiddleName`)") +
				" ORDER BY `LastName`, `FirstName`, `MiddleName`", NameRange.Values(rangeStart, rangeEnd));
		}

		public static EntityCollection LoadFamily(int guarantorId)
		{
			// Rows sort by FamPos and then PatId, so two patients with the same FamPos still come
			// in a fixed order.
			return new Manager().CreateConnection().GetEntities(typeof(PatientRecord), "WHERE `GuarantorId` = ? ORDER BY `FamPos`, `PatId`", guarantorId);
		}
	}
}
