/*
 * Maps one row of QForm_dat: a versioned questionnaire form with its name, category, respondent
 * type, version and signature flags. Each setter marks the record Dirty only when the value really
 * changes, and only FormUniqueID, the AutoNumber column, also raises KeyValueChanged. The record
 * also supplies list columns through IMetaDataCollection: MetaData builds three columns and
 * QueryMetaData hands back the same set. The static loaders run their filters through the given
 * connection or, when it is null, through one made by a new Manager.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Questionaire
{
	/// <summary>
	/// One version of a questionnaire form; FormID is kept by every version of the form.
	/// </summary>
	[TableMapping("QForm_dat")]
	public class QFormRecord : Persistent, IMetaDataCollection
	{
		private int m_formUniqueID;
		private int m_formID;
		/// <summary>
		/// The strings start as "" so that reads of a new record return "" rather than null.
		/// </summary>
		private string m_formName = "";
		private string m_formGUID = "";
		private short m_categoryID;
		private short m_formRespondentType;
		private short m_versionNumber;
		/// <summary>
		/// A new record's VersionDate is DateTime.MinValue until it is set or loaded.
		/// </summary>
		private DateTime m_versionDate;
		private bool m_active;
		private bool m_patientSignatureFlag;
		private bool m_providerSignatureFlag;
		private bool m_witnessSignatureFlag;
		private bool m_practiceInfoFlag;

		public QFormRecord()
		{
		}

		/// <summary>
		/// Fills the fields from the row with this FormUniqueID through the base Load.
		/// </summary>
		public QFormRecord(int formUniqueID)
		{
			Load(formUniqueID);
		}

		[ColumnMapping("FormUniqueID")]
		[AutoNumber]
		public int FormUniqueID
		{
			get { return m_formUniqueID; }
			set
			{
				if (m_formUniqueID != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_formUniqueID = value;
				}
			}
		}

		/// <summary>
		/// FormID is not a key column, so changing it marks the record Dirty but does not raise
		/// KeyValueChanged.
		/// </summary>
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

		[ColumnMapping("FormGUID")]
		public string FormGUID
		{
			get { return m_formGUID; }
			set
			{
				if (m_formGUID != value)
				{
					Dirty = true;
					m_formGUID = value;
				}
			}
		}

		[ColumnMapping("CategoryID")]
		public short CategoryID
		{
			get { return m_categoryID; }
			set
			{
				if (m_categoryID != value)
				{
					Dirty = true;
					m_categoryID = value;
				}
			}
		}

		[ColumnMapping("FormRespondentType")]
		public short FormRespondentType
		{
			get { return m_formRespondentType; }
			set
			{
				if (m_formRespondentType != value)
				{
					Dirty = true;
					m_formRespondentType = value;
				}
			}
		}

		[ColumnMapping("VersionNumber")]
		public short VersionNumber
		{
			get { return m_versionNumber; }
			set
			{
				if (m_versionNumber != value)
				{
					Dirty = true;
					m_versionNumber = value;
				}
			}
		}

		[ColumnMapping("VersionDate")]
		public DateTime VersionDate
		{
			get { return m_versionDate; }
			set
			{
				if (m_versionDate != value)
				{
					Dirty = true;
					m_versionDate = value;
				}
			}
		}

		[ColumnMapping("Active")]
		public bool Active
		{
			get { return m_active; }
			set
			{
				if (m_active != value)
				{
					Dirty = true;
					m_active = value;
				}
			}
		}

		[ColumnMapping("PatientSignatureFlag")]
		public bool PatientSignatureFlag
		{
			get { return m_patientSignatureFlag; }
			set
			{
				if (m_patientSignatureFlag != value)
				{
					Dirty = true;
					m_patientSignatureFlag = value;
				}
			}
		}

		[ColumnMapping("ProviderSignatureFlag")]
		public bool ProviderSignatureFlag
		{
			get { return m_providerSignatureFlag; }
			set
			{
				if (m_providerSignatureFlag != value)
				{
					Dirty = true;
					m_providerSignatureFlag = value;
				}
			}
		}

		[ColumnMapping("WitnessSignatureFlag")]
		public bool WitnessSignatureFlag
		{
			get { return m_witnessSignatureFlag; }
			set
			{
				if (m_witnessSignatureFlag != value)
				{
					Dirty = true;
					m_witnessSignatureFlag = value;
				}
			}
		}

		[ColumnMapping("PracticeInfoFlag")]
		public bool PracticeInfoFlag
		{
			get { return m_practiceInfoFlag; }
			set
			{
				if (m_practiceInfoFlag != value)
				{
					Dirty = true;
					m_practiceInfoFlag = value;
				}
			}
		}

		/// <summary>The columns of a form list.</summary>
		public DUGMetaData MetaData
		{
			get
			{
				// A new DUGMetaData is built on every read and named by the runtime type's full
				// name. Changes a caller makes to it are therefore gone on the next read.
				DUGMetaData metaData = new DUGMetaData(GetType().ToString());
				// The columns are added as FormName, VersionNumber and VersionDate, each marked
				// DGC_DEFAULT_SHOW.
				metaData.Add(new DUGMetaDataElement("FormName", "Form Name", EDefaultColumnState.DGC_DEFAULT_SHOW, 0, 250));
				metaData.Add(new DUGMetaDataElement("VersionNumber", "Version", EDefaultColumnState.DGC_DEFAULT_SHOW, 1, 60));
				metaData.Add(new DUGMetaDataElement("VersionDate", "Date", EDefaultColumnState.DGC_DEFAULT_SHOW, 2, 90));
				return metaData;
			}
		}

		/// <summary>
		/// The type argument is ignored, so every request gets the same column set as MetaData.
		/// </summary>
		public object QueryMetaData(EMetaDataType type)
		{
			return MetaData;
		}

		public static EntityCollection LoadActiveForms(Connection connection)
		{
			// Only forms with Active = 1 are returned, sorted by name; inactive forms are left
			// out.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(QFormRecord), "WHERE `Active` = 1 ORDER BY `FormName`");
		}

		public static EntityCollection LoadByFormId(Connection connection, int formID)
		{
			// Returns every version that shares one FormID, lowest VersionNumber first, so the
			// highest version is the last item.
			return (connection ?? new Manager().CreateConnection()).GetEntities(typeof(QFormRecord), "WHERE `FormID` = ? ORDER BY `VersionNumber`", formID);
		}
	}
}
