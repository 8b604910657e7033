/*
 * Maps one row of the procedure-code table: identifiers and category, display texts, alternate
 * codes, five surface-mapping codes, billing and expense values, and enum-typed charting settings.
 * Every property follows one pattern: the setter compares with the current value and, only on a
 * change, marks the record dirty and stores the value. CodeId, the auto-numbered column, also
 * flags a key change. Load reads the whole table ordered by CodeId, with no filter.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep
{
	/// <summary>
	/// A procedure or diagnosis code (DiagnosisCode 0 is a procedure) with its charting rules.
	/// </summary>
	[TableMapping("ProcCode_dat")]
	public class ProcedureCodeRecord : Persistent
	{
		/// <summary>
		/// CodeId is the row's identity. Category, DiagnosisCode and MedCrossCode are plain ints
		/// with no check here against other tables.
		/// </summary>
		private int m_codeId;
		private int m_category;
		private int m_diagnosisCode;
		private int m_medCrossCode;
		/// <summary>
		/// Condition, TreatmentFlag and RemoveTooth are shorts written through unchanged, with no
		/// range enforced.
		/// </summary>
		private short m_condition;
		private short m_treatmentFlag;
		private short m_removeTooth;
		/// <summary>
		/// String fields start empty rather than null, so a new record's string properties return
		/// "".
		/// </summary>
		private string m_adaCode = "";
		private string m_truncatedAdaCode = "";
		private string m_description = "";
		private string m_laymanDescription = "";
		private string m_anteriorCode = "";
		private string m_posteriorCode = "";
		private string m_primaryCode = "";
		private string m_permanentCode = "";
		private string m_mapCode1Surface = "";
		private string m_mapCode2Surface = "";
		private string m_mapCode3Surface = "";
		private string m_mapCode4Surface = "";
		private string m_mapCode5Surface = "";
		private bool m_doNotBill;
		/// <summary>
		/// The expense values are decimal, so amounts like 12.35 keep their exact cents.
		/// </summary>
		private decimal m_labExpense;
		private decimal m_matExpense;
		/// <summary>
		/// The enum fields hold whatever number they are given; a value with no named member is
		/// stored as is, since nothing here validates it.
		/// </summary>
		private EProcedureTreatmentArea m_treatmentArea;
		private EAdditionalCodesFlag m_additionalCodesFlag;
		private EPaintType m_paintId;
		private ECopyProcedureCodeNoteTo m_copyNoteTo;
		private short m_chartShow;
		private bool m_multiCodeEnabled;

		/// <summary>
		/// The empty constructor loads nothing, and there is no constructor taking a CodeId.
		/// </summary>
		public ProcedureCodeRecord()
		{
		}

		[ColumnMapping("CodeId")]
		[AutoNumber]
		public int CodeId
		{
			get { return m_codeId; }
			set
			{
				// Although CodeId carries no KeyColumn attribute, its setter flags KeyValueChanged
				// like the key columns of the other records.
				if (m_codeId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_codeId = value;
				}
			}
		}

		[ColumnMapping("Category")]
		public int Category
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

		[ColumnMapping("DiagnosisCode")]
		public int DiagnosisCode
		{
			get { return m_diagnosisCode; }
			set
			{
				if (m_diagnosisCode != value)
				{
					Dirty = true;
					m_diagnosisCode = value;
				}
			}
		}

		[ColumnMapping("MedCrossCode")]
		public int MedCrossCode
		{
			get { return m_medCrossCode; }
			set
			{
				if (m_medCrossCode != value)
				{
					Dirty = true;
					m_medCrossCode = value;
				}
			}
		}

		[ColumnMapping("Condition")]
		public short Condition
		{
			get { return m_condition; }
			set
			{
				if (m_condition != value)
				{
					Dirty = true;
					m_condition = value;
				}
			}
		}

		[ColumnMapping("TreatmentFlag")]
		public short TreatmentFlag
		{
			get { return m_treatmentFlag; }
			set
			{
				if (m_treatmentFlag != value)
				{
					Dirty = true;
					m_treatmentFlag = value;
				}
			}
		}

		[ColumnMapping("RemoveTooth")]
		public short RemoveTooth
		{
			get { return m_removeTooth; }
			set
			{
				if (m_removeTooth != value)
				{
					Dirty = true;
					m_removeTooth = value;
				}
			}
		}

		[ColumnMapping("ADACode")]
		public string ADACode
		{
			get { return m_adaCode; }
			set
			{
				// String comparison with != is ordinal and case-sensitive, so changing "d0120" to
				// "D0120" does mark the record dirty.
				if (m_adaCode != value)
				{
					Dirty = true;
					m_adaCode = value;
				}
			}
		}

		[ColumnMapping("TruncatedAdaCode")]
		public string TruncatedAdaCode
		{
			get { return m_truncatedAdaCode; }
			set
			{
				if (m_truncatedAdaCode != value)
				{
					Dirty = true;
					m_truncatedAdaCode = value;
				}
			}
		}

		[ColumnMapping("Description")]
		public string Description
		{
			get { return m_description; }
			set
			{
				if (m_description != value)
				{
					Dirty = true;
					m_description = value;
				}
			}
		}

		[ColumnMapping("LaymanDescription")]
		public string LaymanDescription
		{
			get { return m_laymanDescription; }
			set
			{
				if (m_laymanDescription != value)
				{
					Dirty = true;
					m_laymanDescription = value;
				}
			}
		}

		[ColumnMapping("AnteriorCode")]
		public string AnteriorCode
		{
			get { return m_anteriorCode; }
			set
			{
				if (m_anteriorCode != value)
				{
					Dirty = true;
					m_anteriorCode = value;
				}
			}
		}

		[ColumnMapping("PosteriorCode")]
		public string PosteriorCode
		{
			get { return m_posteriorCode; }
			set
			{
				if (m_posteriorCode != value)
				{
					Dirty = true;
					m_posteriorCode = value;
				}
			}
		}

		[ColumnMapping("PrimaryCode")]
		public string PrimaryCode
		{
			get { return m_primaryCode; }
			set
			{
				if (m_primaryCode != value)
				{
					Dirty = true;
					m_primaryCode = value;
				}
			}
		}

		[ColumnMapping("PermanentCode")]
		public string PermanentCode
		{
			get { return m_permanentCode; }
			set
			{
				if (m_permanentCode != value)
				{
					Dirty = true;
					m_permanentCode = value;
				}
			}
		}

		/// <summary>
		/// The five MapCode surface properties are separate columns with identical handling; adding
		/// another needs its own field, property and ColumnMapping.
		/// </summary>
		[ColumnMapping("MapCode1Surface")]
		public string MapCode1Surface
		{
			get { return m_mapCode1Surface; }
			set
			{
				if (m_mapCode1Surface != value)
				{
					Dirty = true;
					m_mapCode1Surface = value;
				}
			}
		}

		[ColumnMapping("MapCode2Surface")]
		public string MapCode2Surface
		{
			get { return m_mapCode2Surface; }
			set
			{
				if (m_mapCode2Surface != value)
				{
					Dirty = true;
					m_mapCode2Surface = value;
				}
			}
		}

		[ColumnMapping("MapCode3Surface")]
		public string MapCode3Surface
		{
			get { return m_mapCode3Surface; }
			set
			{
				if (m_mapCode3Surface != value)
				{
					Dirty = true;
					m_mapCode3Surface = value;
				}
			}
		}

		[ColumnMapping("MapCode4Surface")]
		public string MapCode4Surface
		{
			get { return m_mapCode4Surface; }
			set
			{
				if (m_mapCode4Surface != value)
				{
					Dirty = true;
					m_mapCode4Surface = value;
				}
			}
		}

		[ColumnMapping("MapCode5Surface")]
		public string MapCode5Surface
		{
			get { return m_mapCode5Surface; }
			set
			{
				if (m_mapCode5Surface != value)
				{
					Dirty = true;
					m_mapCode5Surface = value;
				}
			}
		}

		[ColumnMapping("DoNotBill")]
		public bool DoNotBill
		{
			get { return m_doNotBill; }
			set
			{
				// Only a flip between true and false marks the record dirty.
				if (m_doNotBill != value)
				{
					Dirty = true;
					m_doNotBill = value;
				}
			}
		}

		[ColumnMapping("LabExpense")]
		public decimal LabExpense
		{
			get { return m_labExpense; }
			set
			{
				// decimal comparison ignores scale, so replacing 10.0 with 10.00 leaves the record
				// clean, while 10.00 to 10.01 marks it dirty.
				if (m_labExpense != value)
				{
					Dirty = true;
					m_labExpense = value;
				}
			}
		}

		[ColumnMapping("MatExpense")]
		public decimal MatExpense
		{
			get { return m_matExpense; }
			set
			{
				if (m_matExpense != value)
				{
					Dirty = true;
					m_matExpense = value;
				}
			}
		}

		[ColumnMapping("TreatmentArea")]
		public EProcedureTreatmentArea TreatmentArea
		{
			get { return m_treatmentArea; }
			set
			{
				// Assigning an enum value equal to the current one, even by casting its number,
				// changes nothing.
				if (m_treatmentArea != value)
				{
					Dirty = true;
					m_treatmentArea = value;
				}
			}
		}

		[ColumnMapping("AdditionalCodesFlag")]
		public EAdditionalCodesFlag AdditionalCodesFlag
		{
			get { return m_additionalCodesFlag; }
			set
			{
				if (m_additionalCodesFlag != value)
				{
					Dirty = true;
					m_additionalCodesFlag = value;
				}
			}
		}

		[ColumnMapping("PaintId")]
		public EPaintType PaintId
		{
			get { return m_paintId; }
			set
			{
				// PaintId holds an EPaintType, so the stored value is that enum's number.
				if (m_paintId != value)
				{
					Dirty = true;
					m_paintId = value;
				}
			}
		}

		[ColumnMapping("CopyNoteTo")]
		public ECopyProcedureCodeNoteTo CopyNoteTo
		{
			get { return m_copyNoteTo; }
			set
			{
				if (m_copyNoteTo != value)
				{
					Dirty = true;
					m_copyNoteTo = value;
				}
			}
		}

		[ColumnMapping("ChartShow")]
		public short ChartShow
		{
			get { return m_chartShow; }
			set
			{
				if (m_chartShow != value)
				{
					Dirty = true;
					m_chartShow = value;
				}
			}
		}

		[ColumnMapping("MultiCodeEnabled")]
		public bool MultiCodeEnabled
		{
			get { return m_multiCodeEnabled; }
			set
			{
				if (m_multiCodeEnabled != value)
				{
					Dirty = true;
					m_multiCodeEnabled = value;
				}
			}
		}

		public static EntityCollection Load()
		{
			// With no WHERE clause, procedures and diagnosis codes come back together, sorted by
			// CodeId. Each call opens a fresh connection from a new Manager.
			return new Manager().CreateConnection().GetEntities(typeof(ProcedureCodeRecord), "ORDER BY `CodeId`");
		}
	}
}
