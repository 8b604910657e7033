/*
 * Maps one row of the carrier table onto a record whose setters mark it dirty only when a value
 * really changes; the auto-numbered InsId key also flags KeyValueChanged. One constructor fills
 * the record from a key. The two static loaders each open a new connection and return carriers
 * ordered by company name, one of them narrowed to a name range and to dental or medical. The
 * insurance estimator reads the coverage percent, per-person maximum and deductibles, and renewal
 * month from these records.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep
{
	/// <summary>
	/// An insurance carrier's plan, dental (InsuranceType 0) or medical (1).
	/// </summary>
	[TableMapping("Ins_dat")]
	public class InsCarrierRecord : Persistent
	{
		/// <summary>
		/// Backing fields mirror the column properties below; numeric ones, the key included, stay
		/// zero until set or loaded.
		/// </summary>
		private int m_carrierId;
		private int m_employerId;
		private int m_feeSchedule;
		private int m_insuranceTableId;
		private int m_ucr;
		/// <summary>
		/// String fields start non-null, so a new record hands out no null text before a setter
		/// runs.
		/// </summary>
		private string m_companyName = "";
		private string m_groupName = "";
		private string m_groupNum = "";
		private string m_street = "";
		private string m_street2 = "";
		private string m_city = "";
		private string m_state = "";
		private string m_zip = "";
		private string m_contact = "";
		private string m_initialADACodeChar = "";
		private string m_unionNum = "";
		private string m_carrierIdNumber = "";
		private string m_secondaryNumber = "";
		private string m_trojanNumber = "";
		private string m_payerId = "";
		private string m_hmoCode = "";
		private string m_nationalPlanId = "";
		private string m_carrierNote = "";
		private short m_renewMonth;
		private short m_claimFormat;
		private short m_electronicFormat;
		private short m_altProcedureCodeId;
		private short m_feeScheduleType;
		private short m_timeLimit;
		private short m_sourceOfPayment;
		private short m_xRay;
		/// <summary>
		/// Whole percent of a fee the plan pays; the estimator divides it by 100.
		/// </summary>
		private short m_insuranceCoverage;
		private short m_secInsuranceCoverage;
		private short m_insuranceType;
		private short m_insuranceFlag;
		private short m_claimType;
		private short m_diagPrint;
		private short m_dnigpn;
		/// <summary>
		/// Yearly benefit limit per person, from which the estimator subtracts the insured's paid
		/// benefits.
		/// </summary>
		private decimal m_maxCoveragePerson;
		private decimal m_maxCoverageFamily;
		/// <summary>
		/// Per-person standard deductible, the only one of the three deductibles the estimator
		/// takes from fees.
		/// </summary>
		private decimal m_stdDeductPerson;
		private decimal m_prevDeductPerson;
		private decimal m_otherDeductPerson;
		private decimal m_stdDeductPersonLT;
		private decimal m_prevDeductPersonLT;
		private decimal m_otherDeductLT;
		private decimal m_stdDeductFamily;
		private decimal m_prevDeductFamily;
		private decimal m_otherDeductFamily;
		private DateTime m_lastUpdate;
		private bool m_doNotBill;

		/// <summary>
		/// Leaves every field at its initial value: numbers zero, text fields non-null, dates
		/// DateTime.MinValue.
		/// </summary>
		public InsCarrierRecord()
		{
		}

		/// <summary>
		/// Fills this record from the row whose key is planId; InsuranceBenefits passes an
		/// insured's InsPlanId here.
		/// </summary>
		public InsCarrierRecord(int planId)
		{
			Load(planId);
		}

		/// <summary>
		/// CarrierId reads and writes the InsId column; as the auto-numbered key, its setter also
		/// raises KeyValueChanged, which no other setter in this class does.
		/// </summary>
		[ColumnMapping("InsId")]
		[AutoNumber]
		public int CarrierId
		{
			get { return m_carrierId; }
			set
			{
				if (m_carrierId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_carrierId = value;
				}
			}
		}

		/// <summary>
		/// Property and column names differ for a few members: EmployerId is EmpId and CompanyName
		/// is InsCoName.
		/// </summary>
		[ColumnMapping("EmpId")]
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

		[ColumnMapping("InsuranceTableId")]
		public int InsuranceTableId
		{
			get { return m_insuranceTableId; }
			set
			{
				if (m_insuranceTableId != value)
				{
					Dirty = true;
					m_insuranceTableId = value;
				}
			}
		}

		[ColumnMapping("UCR")]
		public int UCR
		{
			get { return m_ucr; }
			set
			{
				if (m_ucr != value)
				{
					Dirty = true;
					m_ucr = value;
				}
			}
		}

		/// <summary>
		/// InsCoName is the column both loaders sort by and the one the name range filters.
		/// </summary>
		[ColumnMapping("InsCoName")]
		public string CompanyName
		{
			get { return m_companyName; }
			set
			{
				// String inequality compares content, so an equal string from another instance
				// leaves Dirty unchanged.
				if (m_companyName != value)
				{
					Dirty = true;
					m_companyName = value;
				}
			}
		}

		[ColumnMapping("GroupName")]
		public string GroupName
		{
			get { return m_groupName; }
			set
			{
				if (m_groupName != value)
				{
					Dirty = true;
					m_groupName = value;
				}
			}
		}

		[ColumnMapping("GroupNum")]
		public string GroupNum
		{
			get { return m_groupNum; }
			set
			{
				if (m_groupNum != value)
				{
					Dirty = true;
					m_groupNum = value;
				}
			}
		}

		[ColumnMapping("Street")]
		public string Street
		{
			get { return m_street; }
			set
			{
				if (m_street != value)
				{
					Dirty = true;
					m_street = value;
				}
			}
		}

		[ColumnMapping("Street2")]
		public string Street2
		{
			get { return m_street2; }
			set
			{
				if (m_street2 != value)
				{
					Dirty = true;
					m_street2 = value;
				}
			}
		}

		[ColumnMapping("City")]
		public string City
		{
			get { return m_city; }
			set
			{
				if (m_city != value)
				{
					Dirty = true;
					m_city = value;
				}
			}
		}

		[ColumnMapping("State")]
		public string State
		{
			get { return m_state; }
			set
			{
				if (m_state != value)
				{
					Dirty = true;
					m_state = value;
				}
			}
		}

		[ColumnMapping("Zip")]
		public string Zip
		{
			get { return m_zip; }
			set
			{
				if (m_zip != value)
				{
					Dirty = true;
					m_zip = value;
				}
			}
		}

		[ColumnMapping("Contact")]
		public string Contact
		{
			get { return m_contact; }
			set
			{
				if (m_contact != value)
				{
					Dirty = true;
					m_contact = value;
				}
			}
		}

		[ColumnMapping("InitialADACodeChar")]
		public string InitialADACodeChar
		{
			get { return m_initialADACodeChar; }
			set
			{
				if (m_initialADACodeChar != value)
				{
					Dirty = true;
					m_initialADACodeChar = value;
				}
			}
		}

		[ColumnMapping("UnionNum")]
		public string UnionNum
		{
			get { return m_unionNum; }
			set
			{
				if (m_unionNum != value)
				{
					Dirty = true;
					m_unionNum = value;
				}
			}
		}

		[ColumnMapping("CarrierIdNumber")]
		public string CarrierIdNumber
		{
			get { return m_carrierIdNumber; }
			set
			{
				if (m_carrierIdNumber != value)
				{
					Dirty = true;
					m_carrierIdNumber = value;
				}
			}
		}

		[ColumnMapping("SecondaryNumber")]
		public string SecondaryNumber
		{
			get { return m_secondaryNumber; }
			set
			{
				if (m_secondaryNumber != value)
				{
					Dirty = true;
					m_secondaryNumber = value;
				}
			}
		}

		[ColumnMapping("TrojanNumber")]
		public string TrojanNumber
		{
			get { return m_trojanNumber; }
			set
			{
				if (m_trojanNumber != value)
				{
					Dirty = true;
					m_trojanNumber = value;
				}
			}
		}

		[ColumnMapping("PayerId")]
		public string PayerId
		{
			get { return m_payerId; }
			set
			{
				if (m_payerId != value)
				{
					Dirty = true;
					m_payerId = value;
				}
			}
		}

		[ColumnMapping("HMOCode")]
		public string HMOCode
		{
			get { return m_hmoCode; }
			set
			{
				if (m_hmoCode != value)
				{
					Dirty = true;
					m_hmoCode = value;
				}
			}
		}

		[ColumnMapping("NationalPlanId")]
		public string NationalPlanId
		{
			get { return m_nationalPlanId; }
			set
			{
				if (m_nationalPlanId != value)
				{
					Dirty = true;
					m_nationalPlanId = value;
				}
			}
		}

		[ColumnMapping("CarrierNote")]
		public string CarrierNote
		{
			get { return m_carrierNote; }
			set
			{
				if (m_carrierNote != value)
				{
					Dirty = true;
					m_carrierNote = value;
				}
			}
		}

		/// <summary>
		/// There is no range check here, and the estimator treats values outside 1 to 12 as
		/// January. With RenewMonth 7 and today in March, the plan year ends on the last day of
		/// June this year. Today in August, it ends on the last day of June next year, since the
		/// July renewal has already passed.
		/// </summary>
		[ColumnMapping("RenewMonth")]
		public short RenewMonth
		{
			get { return m_renewMonth; }
			set
			{
				if (m_renewMonth != value)
				{
					Dirty = true;
					m_renewMonth = value;
				}
			}
		}

		[ColumnMapping("ClaimFormat")]
		public short ClaimFormat
		{
			get { return m_claimFormat; }
			set
			{
				if (m_claimFormat != value)
				{
					Dirty = true;
					m_claimFormat = value;
				}
			}
		}

		[ColumnMapping("ElectronicFormat")]
		public short ElectronicFormat
		{
			get { return m_electronicFormat; }
			set
			{
				if (m_electronicFormat != value)
				{
					Dirty = true;
					m_electronicFormat = value;
				}
			}
		}

		[ColumnMapping("AltProcedureCodeId")]
		public short AltProcedureCodeId
		{
			get { return m_altProcedureCodeId; }
			set
			{
				if (m_altProcedureCodeId != value)
				{
					Dirty = true;
					m_altProcedureCodeId = value;
				}
			}
		}

		[ColumnMapping("FeeScheduleType")]
		public short FeeScheduleType
		{
			get { return m_feeScheduleType; }
			set
			{
				if (m_feeScheduleType != value)
				{
					Dirty = true;
					m_feeScheduleType = value;
				}
			}
		}

		[ColumnMapping("TimeLimit")]
		public short TimeLimit
		{
			get { return m_timeLimit; }
			set
			{
				if (m_timeLimit != value)
				{
					Dirty = true;
					m_timeLimit = value;
				}
			}
		}

		[ColumnMapping("SourceOfPayment")]
		public short SourceOfPayment
		{
			get { return m_sourceOfPayment; }
			set
			{
				if (m_sourceOfPayment != value)
				{
					Dirty = true;
					m_sourceOfPayment = value;
				}
			}
		}

		[ColumnMapping("XRay")]
		public short XRay
		{
			get { return m_xRay; }
			set
			{
				if (m_xRay != value)
				{
					Dirty = true;
					m_xRay = value;
				}
			}
		}

		/// <summary>
		/// A value of 80 on a 150 fee with 50 of standard deductible left gives the estimator a
		/// share of Math.Round((150 - 50) * 80 / 100, 2) = 80.00. That share is capped by the
		/// benefits remaining when plan maximums apply.
		/// </summary>
		[ColumnMapping("InsuranceCoverage")]
		public short InsuranceCoverage
		{
			get { return m_insuranceCoverage; }
			set
			{
				if (m_insuranceCoverage != value)
				{
					Dirty = true;
					m_insuranceCoverage = value;
				}
			}
		}

		[ColumnMapping("SecInsuranceCoverage")]
		public short SecInsuranceCoverage
		{
			get { return m_secInsuranceCoverage; }
			set
			{
				if (m_secInsuranceCoverage != value)
				{
					Dirty = true;
					m_secInsuranceCoverage = value;
				}
			}
		}

		/// <summary>
		/// 0 for dental and 1 for medical, the two values LoadByCarrierNameAndType binds.
		/// </summary>
		[ColumnMapping("InsuranceType")]
		public short InsuranceType
		{
			get { return m_insuranceType; }
			set
			{
				if (m_insuranceType != value)
				{
					Dirty = true;
					m_insuranceType = value;
				}
			}
		}

		[ColumnMapping("InsuranceFlag")]
		public short InsuranceFlag
		{
			get { return m_insuranceFlag; }
			set
			{
				if (m_insuranceFlag != value)
				{
					Dirty = true;
					m_insuranceFlag = value;
				}
			}
		}

		[ColumnMapping("ClaimType")]
		public short ClaimType
		{
			get { return m_claimType; }
			set
			{
				if (m_claimType != value)
				{
					Dirty = true;
					m_claimType = value;
				}
			}
		}

		[ColumnMapping("DiagPrint")]
		public short DiagPrint
		{
			get { return m_diagPrint; }
			set
			{
				if (m_diagPrint != value)
				{
					Dirty = true;
					m_diagPrint = value;
				}
			}
		}

		[ColumnMapping("DNIGPN")]
		public short DNIGPN
		{
			get { return m_dnigpn; }
			set
			{
				if (m_dnigpn != value)
				{
					Dirty = true;
					m_dnigpn = value;
				}
			}
		}

		/// <summary>
		/// The estimator's remaining benefits are this less the insured's FamilyBenefits and a
		/// pending figure that is always 0, floored at zero: 1500 - 1200 - 0 = 300.
		/// </summary>
		[ColumnMapping("MaxCoveragePerson")]
		public decimal MaxCoveragePerson
		{
			get { return m_maxCoveragePerson; }
			set
			{
				if (m_maxCoveragePerson != value)
				{
					Dirty = true;
					m_maxCoveragePerson = value;
				}
			}
		}

		[ColumnMapping("MaxCoverageFamily")]
		public decimal MaxCoverageFamily
		{
			get { return m_maxCoverageFamily; }
			set
			{
				if (m_maxCoverageFamily != value)
				{
					Dirty = true;
					m_maxCoverageFamily = value;
				}
			}
		}

		/// <summary>
		/// Less the insured's FamStdDeductMet, floored at zero, this is the deductible still owed,
		/// e.g. 50 - 20 = 30. The estimator takes it from a group's first fees before any share:
		/// fees of 20 then 100 take 20 and 10.
		/// </summary>
		[ColumnMapping("StdDeductPerson")]
		public decimal StdDeductPerson
		{
			get { return m_stdDeductPerson; }
			set
			{
				if (m_stdDeductPerson != value)
				{
					Dirty = true;
					m_stdDeductPerson = value;
				}
			}
		}

		/// <summary>
		/// Less FamPrvDeductMet, floored at zero, it gives the preventive deductible still owed,
		/// which InsuranceBenefits reports but the group estimate does not take.
		/// </summary>
		[ColumnMapping("PrevDeductPerson")]
		public decimal PrevDeductPerson
		{
			get { return m_prevDeductPerson; }
			set
			{
				if (m_prevDeductPerson != value)
				{
					Dirty = true;
					m_prevDeductPerson = value;
				}
			}
		}

		/// <summary>
		/// Same for the other deductible, against FamOthDeductMet.
		/// </summary>
		[ColumnMapping("OtherDeductPerson")]
		public decimal OtherDeductPerson
		{
			get { return m_otherDeductPerson; }
			set
			{
				if (m_otherDeductPerson != value)
				{
					Dirty = true;
					m_otherDeductPerson = value;
				}
			}
		}

		[ColumnMapping("StdDeductPersonLT")]
		public decimal StdDeductPersonLT
		{
			get { return m_stdDeductPersonLT; }
			set
			{
				if (m_stdDeductPersonLT != value)
				{
					Dirty = true;
					m_stdDeductPersonLT = value;
				}
			}
		}

		[ColumnMapping("PrevDeductPersonLT")]
		public decimal PrevDeductPersonLT
		{
			get { return m_prevDeductPersonLT; }
			set
			{
				if (m_prevDeductPersonLT != value)
				{
					Dirty = true;
					m_prevDeductPersonLT = value;
				}
			}
		}

		[ColumnMapping("OtherDeductLT")]
		public decimal OtherDeductLT
		{
			get { return m_otherDeductLT; }
			set
			{
				if (m_otherDeductLT != value)
				{
					Dirty = true;
					m_otherDeductLT = value;
				}
			}
		}

		[ColumnMapping("StdDeductFamily")]
		public decimal StdDeductFamily
		{
			get { return m_stdDeductFamily; }
			set
			{
				if (m_stdDeductFamily != value)
				{
					Dirty = true;
					m_stdDeductFamily = value;
				}
			}
		}

		[ColumnMapping("PrevDeductFamily")]
		public decimal PrevDeductFamily
		{
			get { return m_prevDeductFamily; }
			set
			{
				if (m_prevDeductFamily != value)
				{
					Dirty = true;
					m_prevDeductFamily = value;
				}
			}
		}

		[ColumnMapping("OtherDeductFamily")]
		public decimal OtherDeductFamily
		{
			get { return m_otherDeductFamily; }
			set
			{
				if (m_otherDeductFamily != value)
				{
					Dirty = true;
					m_otherDeductFamily = value;
				}
			}
		}

		/// <summary>
		/// Nothing in this class stamps it; a new record holds DateTime.MinValue.
		/// </summary>
		[ColumnMapping("LastUpdate")]
		public DateTime LastUpdate
		{
			get { return m_lastUpdate; }
			set
			{
				if (m_lastUpdate != value)
				{
					Dirty = true;
					m_lastUpdate = value;
				}
			}
		}

		/// <summary>
		/// Bools compare by value, so setting false on a new record changes nothing and keeps it
		/// clean.
		/// </summary>
		[ColumnMapping("DoNotBill")]
		public bool DoNotBill
		{
			get { return m_doNotBill; }
			set
			{
				if (m_doNotBill != value)
				{
					Dirty = true;
					m_doNotBill = value;
				}
			}
		}

		/// <summary>
		/// Opens a new connection on each call and returns every carrier, sorted by company name.
		/// </summary>
		public static EntityCollection LoadAll()
		{
			return new Manager().CreateConnection().GetEntities(typeof(InsCarrierRecord), "ORDER BY `InsCoName`");
		}

		/// <summary>The dental (InsuranceType 0) or medical (1) carriers whose company name lies in the range.</summary>
		public static EntityCollection LoadByCarrierNameAndType(string rangeStart, string rangeEnd, bool dental)
		{
			// NameRange builds the name filter; Values gives the three arguments that go with its
			// Clause.
			object[] range = NameRange.Values(rangeStart, rangeEnd);
			// Arguments bind to placeholders by position, so the three range values go first and
			// the type last; dental true binds 0, false binds 1.
			return new Manager().CreateConnection().GetEntities(typeof(InsCarrierRecord),
				NameRange.Clause("`InsCoName`") + " AND `InsuranceType` = ? ORDER BY `InsCoName`",
				range[0], range[1], range[2], dental ? 0 : 1);
		}
	}
}
