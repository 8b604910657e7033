/*
 * Maps one coverage row: its own InsuredId, the plan and party ids it links, a text id number, a
 * short Ins value and eight family money totals, four plain and four marked LastYr. Each setter
 * marks the record dirty only on a real change, and only InsuredId also sets KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.FamilyFile
{
	/// <summary>
	/// A patient's coverage under a carrier's plan: InsPlanId is the carrier, InsPartyId the subscriber.
	/// </summary>
	[TableMapping("Insured_dat")]
	public class InsuredRecord : Persistent
	{
		private int m_insuredId;
		/// <summary>
		/// Plain ints with no lookup logic here; they stay 0 on a new record until assigned.
		/// </summary>
		private int m_insPlanId;
		private int m_insPartyId;
		private string m_idNum = "";
		private short m_ins;
		/// <summary>
		/// Decimal fields start at 0 and hold amounts exactly, without binary rounding.
		/// </summary>
		private decimal m_familyBenefits;
		private decimal m_famStdDeductMet;
		private decimal m_famPrvDeductMet;
		private decimal m_famOthDeductMet;
		private decimal m_famBenefitsLastYr;
		private decimal m_famStdDeductLastYr;
		private decimal m_famPrvDeductLastYr;
		private decimal m_famOthDeductLastYr;

		public InsuredRecord()
		{
		}

		public InsuredRecord(int insuredId)
		{
			Load(insuredId);
		}

		[ColumnMapping("InsuredId")]
		[AutoNumber]
		public int InsuredId
		{
			get { return m_insuredId; }
			set
			{
				if (m_insuredId != value)
				{
					// Changing the id marks both the key and the record as changed; the other
					// setters touch Dirty alone.
					KeyValueChanged = true;
					Dirty = true;
					m_insuredId = value;
				}
			}
		}

		[ColumnMapping("InsPlanId")]
		public int InsPlanId
		{
			get { return m_insPlanId; }
			set
			{
				if (m_insPlanId != value)
				{
					Dirty = true;
					m_insPlanId = value;
				}
			}
		}

		[ColumnMapping("InsPartyId")]
		public int InsPartyId
		{
			get { return m_insPartyId; }
			set
			{
				if (m_insPartyId != value)
				{
					Dirty = true;
					m_insPartyId = value;
				}
			}
		}

		[ColumnMapping("IdNum")]
		public string IdNum
		{
			get { return m_idNum; }
			set
			{
				// IdNum is text, so leading zeros such as 00123 are kept and compared exactly.
				if (m_idNum != value)
				{
					Dirty = true;
					m_idNum = value;
				}
			}
		}

		[ColumnMapping("Ins")]
		public short Ins
		{
			get { return m_ins; }
			set
			{
				if (m_ins != value)
				{
					Dirty = true;
					m_ins = value;
				}
			}
		}

		[ColumnMapping("FamilyBenefits")]
		public decimal FamilyBenefits
		{
			get { return m_familyBenefits; }
			set
			{
				// Decimal != ignores trailing zeros, so setting 25.00 over 25.0 is no change and
				// Dirty stays as it was.
				if (m_familyBenefits != value)
				{
					Dirty = true;
					m_familyBenefits = value;
				}
			}
		}

		[ColumnMapping("FamStdDeductMet")]
		public decimal FamStdDeductMet
		{
			get { return m_famStdDeductMet; }
			set
			{
				if (m_famStdDeductMet != value)
				{
					Dirty = true;
					m_famStdDeductMet = value;
				}
			}
		}

		[ColumnMapping("FamPrvDeductMet")]
		public decimal FamPrvDeductMet
		{
			get { return m_famPrvDeductMet; }
			set
			{
				if (m_famPrvDeductMet != value)
				{
					Dirty = true;
					m_famPrvDeductMet = value;
				}
			}
		}

		[ColumnMapping("FamOthDeductMet")]
		public decimal FamOthDeductMet
		{
			get { return m_famOthDeductMet; }
			set
			{
				if (m_famOthDeductMet != value)
				{
					Dirty = true;
					m_famOthDeductMet = value;
				}
			}
		}

		[ColumnMapping("FamBenefitsLastYr")]
		public decimal FamBenefitsLastYr
		{
			get { return m_famBenefitsLastYr; }
			set
			{
				// Last-year totals are separate columns with their own setters; nothing here
				// copies current totals into them.
				if (m_famBenefitsLastYr != value)
				{
					Dirty = true;
					m_famBenefitsLastYr = value;
				}
			}
		}

		[ColumnMapping("FamStdDeductLastYr")]
		public decimal FamStdDeductLastYr
		{
			get { return m_famStdDeductLastYr; }
			set
			{
				if (m_famStdDeductLastYr != value)
				{
					Dirty = true;
					m_famStdDeductLastYr = value;
				}
			}
		}

		[ColumnMapping("FamPrvDeductLastYr")]
		public decimal FamPrvDeductLastYr
		{
			get { return m_famPrvDeductLastYr; }
			set
			{
				if (m_famPrvDeductLastYr != value)
				{
					Dirty = true;
					m_famPrvDeductLastYr = value;
				}
			}
		}

		[ColumnMapping("FamOthDeductLastYr")]
		public decimal FamOthDeductLastYr
		{
			get { return m_famOthDeductLastYr; }
			set
			{
				if (m_famOthDeductLastYr != value)
				{
					Dirty = true;
					m_famOthDeductLastYr = value;
				}
			}
		}
	}
}
