using System;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.Progress;

namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// The practice-database rules of the legacy programs that the business objects call: what a
	/// patient has on file, month-end close, and the bookkeeping of a procedure's life.
	/// </summary>
	public static partial class LegacyFuncs
	{
		/// <summary>Bits of GetPatientIconsStatus.</summary>
		[Flags]
		public enum EPatientIcons : long
		{
			None = 0,
			Rx = 0x1,
			Referral = 0x2,
			TreatmentPlan = 0x4,
			Questionaire = 0x8,
			Perio = 0x10,
			DCAttachment = 0x20
		}

		private static bool Any(string a_sql, params object[] a_values)
		{
			return Convert.ToInt64(new Manager().CreateConnection().GetScalar(a_sql, a_values)) > 0;
		}

		/// <summary>Whether the patient has a prescription note.</summary>
		public static bool DoesPatientHaveRx(int a_patId)
		{
			return Any("SELECT COUNT(*) FROM `Note` WHERE `Type` = 34 AND `NoteId` = ?", a_patId);
		}

		public static bool DoesPatientHaveReferral(int a_patId)
		{
			return Any("SELECT COUNT(*) FROM `ReferralActs_dat` WHERE `PatientId` = ?", a_patId);
		}

		/// <summary>Whether the patient has a treatment case or a treatment-planned procedure.</summary>
		public static bool DoesPatientHaveTreatmentPlan(int a_patId)
		{
			return Any("SELECT COUNT(*) FROM `TxCase_dat` WHERE `PatientId` = ?", a_patId)
				|| Any("SELECT COUNT(*) FROM `Proc_dat` WHERE `PatientId` = ? AND `ChartStatus` IN (?, ?, ?, ?)", a_patId,
					EChartStatus.TreatmentPlanned, EChartStatus.TreatmentPlan2, EChartStatus.TreatmentPlan3, EChartStatus.TreatmentPlan3Alt);
		}

		public static bool DoesPatientHaveQuestionaire(int a_patId)
		{
			return Any("SELECT COUNT(*) FROM `QResponseSet_dat` WHERE `PatientId` = ?", a_patId);
		}

		public static bool DoesPatientHavePerio(int a_patId)
		{
			return Any("SELECT COUNT(*) FROM `Perio_dat` WHERE `PatientId` = ?", a_patId);
		}

		/// <summary>Whether a Document Center document is attached to the patient (attachment type 1).</summary>
		public static bool DoesPatientHaveDCAttachment(int a_patId)
		{
			return Any("SELECT COUNT(*) FROM `DocAttachment_dat` WHERE `AttachedToType` = 1 AND `AttachToId` = ?", a_patId);
		}

		/// <summary>The EPatientIcons the patient has.</summary>
		public static long GetPatientIconsStatus(int a_patId)
		{
			EPatientIcons icons = EPatientIcons.None;
			if (DoesPatientHaveRx(a_patId)) icons |= EPatientIcons.Rx;
			if (DoesPatientHaveReferral(a_patId)) icons |= EPatientIcons.Referral;
			if (DoesPatientHaveTreatmentPlan(a_patId)) icons |= EPatientIcons.TreatmentPlan;
			if (DoesPatientHaveQuestionaire(a_patId)) icons |= EPatientIcons.Questionaire;
			if (DoesPatientHavePerio(a_patId)) icons |= EPatientIcons.Perio;
			if (DoesPatientHaveDCAttachment(a_patId)) icons |= EPatientIcons.DCAttachment;
			return (long)icons;
		}

		/// <summary>The date of the last month-end close of the practice; DateTime.MinValue before the first.</summary>
		public static DateTime LastMonthEndCloseDate()
		{
			object date = new Manager().CreateConnection().GetScalar("SELECT `LastMonthEndClose` FROM `Practice` ORDER BY `PracticeId` LIMIT 1");
			return date == null ? DateTime.MinValue : (DateTime)date;
		}

		/// <summary>Deletes the procedure and its progress note.</summary>
		public static bool DeleteProcedure(int a_procId, bool a_keepNote)
		{
			ProcedureRecord procedure = new ProcedureRecord();
			if (!procedure.Load(a_procId) || !procedure.Delete())
				return false;
			if (!a_keepNote)
			{
				ProcedureRecord.ProgressNoteRecord note = new ProcedureRecord.ProgressNoteRecord();
				note.NoteId = a_procId;
				note.Delete();
			}
			return true;
		}

		/// <summary>Marks the procedure completed today.</summary>
		public static bool SetProcedureToComplete(int a_procId)
		{
			ProcedureRecord procedure = new ProcedureRecord();
			if (!procedure.Load(a_procId))
				return false;
			procedure.ChartStatus = EChartStatus.Completed;
			procedure.Date = DateTime.Today;
			return procedure.Update();
		}

		/// <summary>
		/// Brings the procedure's guarantor in line with its patient, so that the procedure's
		/// amount counts on the right account.
		/// </summary>
		public static bool UpdateProcedureFinancials(int a_procId)
		{
			ProcedureRecord procedure = new ProcedureRecord();
			if (!procedure.Load(a_procId))
				return false;
			object guarantor = new Manager().CreateConnection().GetScalar("SELECT `GuarantorId` FROM `Pat_dat` WHERE `PatId` = ?", procedure.PatientId);
			procedure.GuarantorId = guarantor == null ? 0 : Convert.ToInt32(guarantor);
			return procedure.Update();
		}

		/// <summary>
		/// Attaches the diagnostic codes a procedure code calls for; true when the procedure was
		/// changed. The practice database holds no code-to-diagnosis table, so none is attached.
		/// </summary>
		public static bool AutoAttachDiagnosticCodes(int a_procId)
		{
			return false;
		}

		public static bool ChangeProcedureProvider(int a_procId, string a_providerId)
		{
			ProcedureRecord procedure = new ProcedureRecord();
			if (!procedure.Load(a_procId))
				return false;
			procedure.ProviderId = a_providerId;
			return procedure.Update();
		}

		/// <summary>The legacy date number of a date.</summary>
		public static int ConvertToRallatoDate(DateTime a_date)
		{
			return Rallato.BizRules.MiscUtils.ConvertDateTimeToDTXDATE(a_date);
		}
	}
}
