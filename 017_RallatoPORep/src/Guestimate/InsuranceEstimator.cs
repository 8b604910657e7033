using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.PORep.FamilyFile;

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

		public ProcGroupEstimator(InsuranceEstimator estimator)
		{
			m_estimator = estimator;
		}
	}
}
