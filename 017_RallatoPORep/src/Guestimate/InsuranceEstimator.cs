using System;
using System.Collections.Generic;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Progress;

namespace Rallato.Guestimate
{
	public class GuesEnums
	{
		public enum GuestimateOptions
		{
			UnlimitedPatientResponsibility = 0,
			UsePlanMaximums
		}
	}

	/// <summary>
	/// What a patient's plan with one carrier still covers: the carrier's plan figures with the
	/// coverage the patient's insured record has used.
	/// </summary>
	public class InsuranceBenefits
	{
		private readonly InsuredRecord m_insured;
		private readonly InsCarrierRecord m_carrier;

		internal InsuranceBenefits(int insuredId)
		{
			m_insured = new InsuredRecord(insuredId);
			m_carrier = new InsCarrierRecord(m_insured.InsPlanId);
		}

		/// <summary>The share of a fee the plan pays, in percent.</summary>
		internal decimal CoveragePercent
		{
			get { return m_carrier.InsuranceCoverage; }
		}

		public decimal AnnualPlanBenefits
		{
			get { return m_carrier.MaxCoveragePerson; }
		}

		public decimal paidBenefitsYTD
		{
			get { return m_insured.FamilyBenefits; }
		}

		public decimal pendingInsEstYTD
		{
			get { return 0m; }
		}

		public decimal EstBenefitsRemainingYTD
		{
			get { return Math.Max(0m, AnnualPlanBenefits - paidBenefitsYTD - pendingInsEstYTD); }
		}

		/// <summary>The last day of the plan year, which starts in the carrier's renewal month (January when none).</summary>
		public DateTime benefitsExpire
		{
			get
			{
				int month = m_carrier.RenewMonth >= 1 && m_carrier.RenewMonth <= 12 ? m_carrier.RenewMonth : 1;
				DateTime renewal = new DateTime(DateTime.Today.Year, month, 1);
				if (renewal <= DateTime.Today)
					renewal = renewal.AddYears(1);
				return renewal.AddDays(-1);
			}
		}

		public decimal PolicyStandardDeductibleYTD
		{
			get { return Math.Max(0m, m_carrier.StdDeductPerson - m_insured.FamStdDeductMet); }
		}

		public decimal PolicyPreventiveDeductibleYTD
		{
			get { return Math.Max(0m, m_carrier.PrevDeductPerson - m_insured.FamPrvDeductMet); }
		}

		public decimal PolicyOtherDeductibleYTD
		{
			get { return Math.Max(0m, m_carrier.OtherDeductPerson - m_insured.FamOthDeductMet); }
		}
	}

	/// <summary>
	/// The insurance estimate of a patient's treatment case, worked out from the patient's primary
	/// and secondary dental coverage; no benefits when the patient has no such coverage.
	/// </summary>
	public class InsuranceEstimator
	{
		private readonly int m_patientId;
		private int m_caseId;
		private GuesEnums.GuestimateOptions m_option;
		private InsuranceBenefits m_primary;
		private InsuranceBenefits m_secondary;

		/// <summary>Per procedure of the group last estimated: primary deductible, primary share, secondary deductible, secondary share.</summary>
		private Dictionary<int, decimal[]> m_estimates = new Dictionary<int, decimal[]>();

		public InsuranceEstimator(int patientId)
			: this(null, patientId, 0, GuesEnums.GuestimateOptions.UsePlanMaximums)
		{
		}

		public InsuranceEstimator(Connection connection, int patientId, int caseId, GuesEnums.GuestimateOptions option)
		{
			m_patientId = patientId;
			RecalculateEstimates(caseId, option);
		}

		public void RecalculateEstimates(int caseId, GuesEnums.GuestimateOptions option)
		{
			m_caseId = caseId;
			m_option = option;
			PatientRecord patient = new PatientRecord(m_patientId);
			m_primary = patient.PrimInsuredId != 0 ? new InsuranceBenefits(patient.PrimInsuredId) : null;
			m_secondary = patient.SecInsuredId != 0 ? new InsuranceBenefits(patient.SecInsuredId) : null;
		}

		public bool HasPrimaryInsurance()
		{
			return m_primary != null;
		}

		public bool HasSecondaryInsurance()
		{
			return m_secondary != null;
		}

		public decimal GetPrimaryDeductible(int procId) { return Estimate(procId, 0); }
		public decimal GetPrimaryInsEstimate(int procId) { return Estimate(procId, 1); }
		public decimal GetSecondaryDeductible(int procId) { return Estimate(procId, 2); }
		public decimal GetSecondaryInsEstimate(int procId) { return Estimate(procId, 3); }

		private decimal Estimate(int procId, int part)
		{
			decimal[] estimate;
			return m_estimates.TryGetValue(procId, out estimate) ? estimate[part] : 0m;
		}

		/// <summary>
		/// Works out the procedures' shares in order: each plan first takes what is left of its
		/// standard deductible from the fee, then pays its coverage percent of the rest, within the
		/// benefits remaining when plan maximums apply; the secondary plan does the same with what
		/// the primary left.
		/// </summary>
		internal void EstimateGroup(List<int> procIds)
		{
			m_estimates.Clear();
			decimal[] deductible = { Deductible(m_primary), Deductible(m_secondary) };
			decimal[] remaining = { Remaining(m_primary), Remaining(m_secondary) };
			InsuranceBenefits[] plans = { m_primary, m_secondary };
			foreach (int procId in procIds)
			{
				decimal[] estimate = new decimal[4];
				decimal left = new ProcedureRecord(procId).Amount;
				for (int i = 0; i < 2 && plans[i] != null; i++)
				{
					decimal ded = Math.Min(deductible[i], left);
					decimal share = Math.Round((left - ded) * plans[i].CoveragePercent / 100m, 2);
					if (m_option == GuesEnums.GuestimateOptions.UsePlanMaximums)
						share = Math.Min(share, remaining[i]);
					deductible[i] -= ded;
					remaining[i] -= share;
					estimate[2 * i] = ded;
					estimate[2 * i + 1] = share;
					left -= share;
				}
				m_estimates[procId] = estimate;
			}
		}

		private static decimal Deductible(InsuranceBenefits plan)
		{
			return plan == null ? 0m : plan.PolicyStandardDeductibleYTD;
		}

		private static decimal Remaining(InsuranceBenefits plan)
		{
			return plan == null ? 0m : plan.EstBenefitsRemainingYTD;
		}

		public InsuranceBenefits PatientPrimInsBenefits
		{
			get { return m_primary; }
		}

		public InsuranceBenefits PatientSecondaryInsBenefits
		{
			get { return m_secondary; }
		}
	}

	/// <summary>The estimate of a group of procedures, over an InsuranceEstimator.</summary>
	public class ProcGroupEstimator
	{
		private readonly InsuranceEstimator m_estimator;

		private readonly List<int> m_procIds = new List<int>();

		public ProcGroupEstimator(InsuranceEstimator estimator)
		{
			m_estimator = estimator;
		}

		public InsuranceEstimator GetInsEstimator
		{
			get { return m_estimator; }
		}

		public void ClearArray()
		{
			m_procIds.Clear();
			m_estimator.EstimateGroup(m_procIds);
		}

		/// <summary>Adds a procedure to the group and estimates the group again.</summary>
		public void AddProcId(int procId)
		{
			m_procIds.Add(procId);
			m_estimator.EstimateGroup(m_procIds);
		}
	}
}
