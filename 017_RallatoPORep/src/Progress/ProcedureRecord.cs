/*
 * Maps one charted procedure of a patient: ids linking it to the patient, guarantor, code, claim,
 * pre-authorization, referral and treatment case; provider and surface text; dates; money amounts;
 * surface and status flags; and enum-typed chart, authorization, tooth-range and referral fields.
 * The static loaders fetch a patient's procedures, either all of them or filtered by chart status,
 * ordered by Date then ProcId, and reuse the caller's connection when one is passed. Note is not a
 * column: LoadProgressNotes fills it afterwards by reading, for each procedure, the nested
 * ProgressNoteRecord whose NoteId equals that procedure's ProcedureId.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Referral;

namespace Rallato.PORep.Progress
{
	/// <summary>
	/// A charted procedure of a patient. Its progress note is a ProgressNoteRecord with the same id.
	/// </summary>
	[TableMapping("Proc_dat")]
	public class ProcedureRecord : Persistent
	{
		private int m_procedureId;
		private int m_patientId;
		/// <summary>
		/// Each linking id is a plain int, and nothing here checks that the row it names exists.
		/// </summary>
		private int m_guarantorId;
		private int m_procCodeId;
		private int m_claimId;
		private int m_preAuthId;
		private int m_referralId;
		private int m_txCaseId;
		private int m_paintFlag;
		private string m_providerId = "";
		private string m_surface = "";
		/// <summary>
		/// Date, CreateDate and TpDate are independent, and the loaders sort by Date only.
		/// </summary>
		private DateTime m_date;
		private DateTime m_createDate;
		private DateTime m_tpDate;
		private decimal m_amount;
		private decimal m_materialCost;
		private decimal m_labExpense;
		/// <summary>
		/// The Pr and Sc amounts come in pairs of paid and pre-authorization amounts, and each is
		/// an independent decimal column.
		/// </summary>
		private decimal m_prInsPaidAmt;
		private decimal m_scInsPaidAmt;
		private decimal m_prPreAuthAmt;
		private decimal m_scPreAuthAmount;
		/// <summary>
		/// Mesial is a short while the other surface fields are bools; it is written through
		/// unchanged.
		/// </summary>
		private short m_mesial;
		private short m_cdaReason;
		private short m_cdaLabCode;
		private short m_txCasePosition;
		/// <summary>
		/// TxCasePosition and TxCaseVistNumber are shorts set without range checks.
		/// </summary>
		private short m_txCaseVistNumber;
		private bool m_occlusal;
		private bool m_distal;
		private bool m_lingual;
		private bool m_facial;
		private bool m_classFive;
		private bool m_history;
		private bool m_diagnostic;
		private bool m_donotBillIns;
		private bool m_procHasMedXCode;
		private EChartStatus m_chartStatus;
		private EPreAuthStatus m_authStatus;
		private EPreAuthStatus m_authStatus2;
		/// <summary>
		/// RangeStart and RangeEnd are separate columns, and nothing here keeps RangeStart before
		/// RangeEnd.
		/// </summary>
		private ERallatoToothNumber m_rangeStart;
		private ERallatoToothNumber m_rangeEnd;
		private EProviderReferralType m_referralType;
		private SurfaceRestorationFlags m_surfaceRestorationFlags;
		/// <summary>
		/// This field is not mapped to any column and has no setter. It stays null until
		/// LoadProgressNotes runs, and is null again for a procedure with no note row.
		/// </summary>
		private string m_note;

		public ProcedureRecord()
		{
		}

		public ProcedureRecord(int procedureId)
		{
			// Loads by ProcId; the result of Load is discarded.
			Load(procedureId);
		}

		[ColumnMapping("ProcId")]
		[AutoNumber]
		public int ProcedureId
		{
			get { return m_procedureId; }
			set
			{
				if (m_procedureId != value)
				{
					// ProcedureId is the auto-numbered column, so its setter flags a key change
					// too. Because LoadProgressNotes looks notes up by this id, changing it points
					// the record at a different note.
					KeyValueChanged = true;
					Dirty = true;
					m_procedureId = value;
				}
			}
		}

		[ColumnMapping("PatientId")]
		public int PatientId
		{
			get { return m_patientId; }
			set
			{
				if (m_patientId != value)
				{
					Dirty = true;
					m_patientId = value;
				}
			}
		}

		[ColumnMapping("GuarantorId")]
		public int GuarantorId
		{
			get { return m_guarantorId; }
			set
			{
				if (m_guarantorId != value)
				{
					Dirty = true;
					m_guarantorId = value;
				}
			}
		}

		[ColumnMapping("ProcCodeId")]
		public int ProcCodeId
		{
			get { return m_procCodeId; }
			set
			{
				if (m_procCodeId != value)
				{
					Dirty = true;
					m_procCodeId = value;
				}
			}
		}

		[ColumnMapping("ClaimId")]
		public int ClaimId
		{
			get { return m_claimId; }
			set
			{
				if (m_claimId != value)
				{
					Dirty = true;
					m_claimId = value;
				}
			}
		}

		[ColumnMapping("PreAuthId")]
		public int PreAuthId
		{
			get { return m_preAuthId; }
			set
			{
				if (m_preAuthId != value)
				{
					Dirty = true;
					m_preAuthId = value;
				}
			}
		}

		[ColumnMapping("ReferralId")]
		public int ReferralId
		{
			get { return m_referralId; }
			set
			{
				if (m_referralId != value)
				{
					Dirty = true;
					m_referralId = value;
				}
			}
		}

		[ColumnMapping("TxCaseId")]
		public int TxCaseId
		{
			get { return m_txCaseId; }
			set
			{
				if (m_txCaseId != value)
				{
					Dirty = true;
					m_txCaseId = value;
				}
			}
		}

		[ColumnMapping("PaintFlag")]
		public int PaintFlag
		{
			get { return m_paintFlag; }
			set
			{
				if (m_paintFlag != value)
				{
					Dirty = true;
					m_paintFlag = value;
				}
			}
		}

		[ColumnMapping("ProviderId")]
		public string ProviderId
		{
			get { return m_providerId; }
			set
			{
				if (m_providerId != value)
				{
					Dirty = true;
					m_providerId = value;
				}
			}
		}

		[ColumnMapping("Surface")]
		public string Surface
		{
			get { return m_surface; }
			set
			{
				// Surface is free text and is not reconciled here with the Occlusal, Distal,
				// Lingual, Facial and Mesial fields; each is set on its own.
				if (m_surface != value)
				{
					Dirty = true;
					m_surface = value;
				}
			}
		}

		[ColumnMapping("Date")]
		public DateTime Date
		{
			get { return m_date; }
			set
			{
				if (m_date != value)
				{
					Dirty = true;
					m_date = value;
				}
			}
		}

		[ColumnMapping("CreateDate")]
		public DateTime CreateDate
		{
			get { return m_createDate; }
			set
			{
				if (m_createDate != value)
				{
					Dirty = true;
					m_createDate = value;
				}
			}
		}

		[ColumnMapping("TpDate")]
		public DateTime TpDate
		{
			get { return m_tpDate; }
			set
			{
				if (m_tpDate != value)
				{
					Dirty = true;
					m_tpDate = value;
				}
			}
		}

		[ColumnMapping("Amount")]
		public decimal Amount
		{
			get { return m_amount; }
			set
			{
				// decimal equality ignores scale, so changing 150.0 to 150.00 leaves the record
				// clean.
				if (m_amount != value)
				{
					Dirty = true;
					m_amount = value;
				}
			}
		}

		[ColumnMapping("MaterialCost")]
		public decimal MaterialCost
		{
			get { return m_materialCost; }
			set
			{
				if (m_materialCost != value)
				{
					Dirty = true;
					m_materialCost = value;
				}
			}
		}

		[ColumnMapping("LabExpense")]
		public decimal LabExpense
		{
			get { return m_labExpense; }
			set
			{
				if (m_labExpense != value)
				{
					Dirty = true;
					m_labExpense = value;
				}
			}
		}

		[ColumnMapping("PrInsPaidAmt")]
		public decimal PrInsPaidAmt
		{
			get { return m_prInsPaidAmt; }
			set
			{
				if (m_prInsPaidAmt != value)
				{
					Dirty = true;
					m_prInsPaidAmt = value;
				}
			}
		}

		[ColumnMapping("ScInsPaidAmt")]
		public decimal ScInsPaidAmt
		{
			get { return m_scInsPaidAmt; }
			set
			{
				if (m_scInsPaidAmt != value)
				{
					Dirty = true;
					m_scInsPaidAmt = value;
				}
			}
		}

		[ColumnMapping("PrPreAuthAmt")]
		public decimal PrPreAuthAmt
		{
			get { return m_prPreAuthAmt; }
			set
			{
				if (m_prPreAuthAmt != value)
				{
					Dirty = true;
					m_prPreAuthAmt = value;
				}
			}
		}

		[ColumnMapping("ScPreAuthAmount")]
		public decimal ScPreAuthAmount
		{
			get { return m_scPreAuthAmount; }
			set
			{
				if (m_scPreAuthAmount != value)
				{
					Dirty = true;
					m_scPreAuthAmount = value;
				}
			}
		}

		[ColumnMapping("Mesial")]
		public short Mesial
		{
			get { return m_mesial; }
			set
			{
				if (m_mesial != value)
				{
					Dirty = true;
					m_mesial = value;
				}
			}
		}

		[ColumnMapping("CDAReason")]
		public short CDAReason
		{
			get { return m_cdaReason; }
			set
			{
				if (m_cdaReason != value)
				{
					Dirty = true;
					m_cdaReason = value;
				}
			}
		}

		[ColumnMapping("CDALabCode")]
		public short CDALabCode
		{
			get { return m_cdaLabCode; }
			set
			{
				if (m_cdaLabCode != value)
				{
					Dirty = true;
					m_cdaLabCode = value;
				}
			}
		}

		[ColumnMapping("TxCasePosition")]
		public short TxCasePosition
		{
			get { return m_txCasePosition; }
			set
			{
				if (m_txCasePosition != value)
				{
					Dirty = true;
					m_txCasePosition = value;
				}
			}
		}

		[ColumnMapping("TxCaseVistNumber")]
		public short TxCaseVistNumber
		{
			get { return m_txCaseVistNumber; }
			set
			{
				if (m_txCaseVistNumber != value)
				{
					Dirty = true;
					m_txCaseVistNumber = value;
				}
			}
		}

		[ColumnMapping("Occlusal")]
		public bool Occlusal
		{
			get { return m_occlusal; }
			set
			{
				if (m_occlusal != value)
				{
					Dirty = true;
					m_occlusal = value;
				}
			}
		}

		[ColumnMapping("Distal")]
		public bool Distal
		{
			get { return m_distal; }
			set
			{
				if (m_distal != value)
				{
					Dirty = true;
					m_distal = value;
				}
			}
		}

		[ColumnMapping("Lingual")]
		public bool Lingual
		{
			get { return m_lingual; }
			set
			{
				if (m_lingual != value)
				{
					Dirty = true;
					m_lingual = value;
				}
			}
		}

		[ColumnMapping("Facial")]
		public bool Facial
		{
			get { return m_facial; }
			set
			{
				if (m_facial != value)
				{
					Dirty = true;
					m_facial = value;
				}
			}
		}

		[ColumnMapping("ClassFive")]
		public bool ClassFive
		{
			get { return m_classFive; }
			set
			{
				if (m_classFive != value)
				{
					Dirty = true;
					m_classFive = value;
				}
			}
		}

		[ColumnMapping("History")]
		public bool History
		{
			get { return m_history; }
			set
			{
				if (m_history != value)
				{
					Dirty = true;
					m_history = value;
				}
			}
		}

		[ColumnMapping("Diagnostic")]
		public bool Diagnostic
		{
			get { return m_diagnostic; }
			set
			{
				if (m_diagnostic != value)
				{
					Dirty = true;
					m_diagnostic = value;
				}
			}
		}

		[ColumnMapping("DonotBillIns")]
		public bool DonotBillIns
		{
			get { return m_donotBillIns; }
			set
			{
				if (m_donotBillIns != value)
				{
					Dirty = true;
					m_donotBillIns = value;
				}
			}
		}

		[ColumnMapping("ProcHasMedXCode")]
		public bool ProcHasMedXCode
		{
			get { return m_procHasMedXCode; }
			set
			{
				if (m_procHasMedXCode != value)
				{
					Dirty = true;
					m_procHasMedXCode = value;
				}
			}
		}

		[ColumnMapping("ChartStatus")]
		public EChartStatus ChartStatus
		{
			get { return m_chartStatus; }
			set
			{
				// Each enum column stores its underlying number, and any int cast to the enum is
				// accepted without a check.
				if (m_chartStatus != value)
				{
					Dirty = true;
					m_chartStatus = value;
				}
			}
		}

		[ColumnMapping("AuthStatus")]
		public EPreAuthStatus AuthStatus
		{
			get { return m_authStatus; }
			set
			{
				if (m_authStatus != value)
				{
					Dirty = true;
					m_authStatus = value;
				}
			}
		}

		[ColumnMapping("AuthStatus2")]
		public EPreAuthStatus AuthStatus2
		{
			get { return m_authStatus2; }
			set
			{
				// AuthStatus and AuthStatus2 share one enum type but are separate columns, each
				// marking the record dirty on its own.
				if (m_authStatus2 != value)
				{
					Dirty = true;
					m_authStatus2 = value;
				}
			}
		}

		[ColumnMapping("RangeStart")]
		public ERallatoToothNumber RangeStart
		{
			get { return m_rangeStart; }
			set
			{
				if (m_rangeStart != value)
				{
					Dirty = true;
					m_rangeStart = value;
				}
			}
		}

		[ColumnMapping("RangeEnd")]
		public ERallatoToothNumber RangeEnd
		{
			get { return m_rangeEnd; }
			set
			{
				if (m_rangeEnd != value)
				{
					Dirty = true;
					m_rangeEnd = value;
				}
			}
		}

		[ColumnMapping("ReferralType")]
		public EProviderReferralType ReferralType
		{
			get { return m_referralType; }
			set
			{
				if (m_referralType != value)
				{
					Dirty = true;
					m_referralType = value;
				}
			}
		}

		[ColumnMapping("SurfaceRestorationFlags")]
		public SurfaceRestorationFlags SurfaceRestorationFlags
		{
			get { return m_surfaceRestorationFlags; }
			set
			{
				if (m_surfaceRestorationFlags != value)
				{
					Dirty = true;
					m_surfaceRestorationFlags = value;
				}
			}
		}

		/// <summary>The progress note, filled by LoadProgressNotes.</summary>
		public string Note
		{
			// The property is read-only, so the note can only change through LoadProgressNotes.
			get { return m_note; }
		}

		public bool IsExistingWork
		{
			// True for exactly three statuses: ExistingWork, Existing and ExistingOther. Any other
			// status, including the treatment-plan ones, gives false.
			get { return ChartStatus == EChartStatus.ExistingWork || ChartStatus == EChartStatus.Existing || ChartStatus == EChartStatus.ExistingOther; }
		}

		public static EntityCollection LoadAllForPatient(Connection connection, int patientId)
		{
			// Sorting by Date first, then ProcId, returns procedures on the same date in id order.
			return Use(connection).GetEntities(typeof(ProcedureRecord), "WHERE `PatientId` = ? ORDER BY `Date`, `ProcId`", patientId);
		}

		public static EntityCollection LoadByChartStatusForPatient(Connection connection, int patientId, EChartStatus chartStatus)
		{
			// The enum goes in as a parameter rather than being written into the SQL text.
			return Use(connection).GetEntities(typeof(ProcedureRecord), "WHERE `PatientId` = ? AND `ChartStatus` = ? ORDER BY `Date`, `ProcId`", patientId, chartStatus);
		}

		/// <summary>The patient's treatment-planned procedures.</summary>
		public static EntityCollection LoadAllTxPlansForPatient(Connection connection, int patientId)
		{
			// The four statuses fill the four IN placeholders after patientId, in the order
			// listed; adding a status needs both another ? and another argument.
			return Use(connection).GetEntities(typeof(ProcedureRecord), "WHERE `PatientId` = ? AND `ChartStatus` IN (?, ?, ?, ?) ORDER BY `Date`, `ProcId`",
				patientId, EChartStatus.TreatmentPlanned, EChartStatus.TreatmentPlan2, EChartStatus.TreatmentPlan3, EChartStatus.TreatmentPlan3Alt);
		}

		/// <summary>Fills the Note of each procedure from its progress note.</summary>
		public static void LoadProgressNotes(Connection connection, EntityCollection procedures)
		{
			// The foreach casts each entry to ProcedureRecord, so a collection holding anything
			// else throws InvalidCastException; an empty collection does nothing.
			foreach (ProcedureRecord procedure in procedures)
			{
				// A fresh ProgressNoteRecord per procedure means one lookup per procedure, so a
				// list of 40 procedures costs 40 loads.
				ProgressNoteRecord note = new ProgressNoteRecord();
				// Load's bool decides the result: true copies the note text, and false sets Note
				// to null, which clears a note left from an earlier call. Writing the private
				// field directly works because the method belongs to the same class, and it does
				// not mark the procedure dirty.
				procedure.m_note = note.Load(procedure.ProcedureId) ? note.Text : null;
			}
		}

		private static Connection Use(Connection connection)
		{
			// A null connection is replaced by a new one from a fresh Manager; a connection that
			// is given is returned as is.
			return connection ?? new Manager().CreateConnection();
		}

		/// <summary>The progress note of a procedure; NoteId is the procedure's id.</summary>
		[TableMapping("NotesProc_dat")]
		public class ProgressNoteRecord : Persistent
		{
			/// <summary>
			/// NoteId is the note's only key and carries the procedure's ProcId, so Load finds a
			/// note by the procedure id alone.
			/// </summary>
			private int m_noteId;
			/// <summary>
			/// Unlike the other string fields in these records, m_text has no initializer, so a new
			/// note's Text is null.
			/// </summary>
			private string m_text;

			public ProgressNoteRecord()
			{
			}

			[KeyColumn]
			[ColumnMapping("NoteID")]
			public int NoteId
			{
				get { return m_noteId; }
				set
				{
					// As with the outer record's id, changing NoteId flags a key change.
					if (m_noteId != value)
					{
						KeyValueChanged = true;
						Dirty = true;
						m_noteId = value;
					}
				}
			}

			[ColumnMapping("Text")]
			public string Text
			{
				get { return m_text; }
				set
				{
					if (m_text != value)
					{
						Dirty = true;
						m_text = value;
					}
				}
			}
		}
	}
}
