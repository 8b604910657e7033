/*
 * Turns one patient's treatment cases into XML text, followed by that patient's primary and
 * secondary insurance benefit figures. A Patient object supplies the cases. Each case's procedures
 * are walked visit by visit through a per-case procedure group estimator, and per-case totals
 * accumulate during that walk for a summary written after the procedures. A separate
 * InsuranceEstimator, built from the same patient id, supplies the benefits block.
 */
using System;
using Rallato.POAssist;
using Rallato.Guestimate;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;
using Rallato.POAssist.Progress;


namespace Rallato.BridaTo.BridaToTools
{
	internal class TreatmentPlan
	{
		public TreatmentPlan()
		{
		}

		/// <summary>
		/// Builds the XML fragment as plain concatenation, escaping case names, descriptions and
		/// notes so that '&lt;' or '&amp;' in them go out as entities. The result is a &lt;treatmentplans&gt;
		/// element followed by a sibling &lt;benefits&gt; element, with no single root.
		/// </summary>
		public string GetXMLString(long patID, bool bEstimates, bool bNotes, bool bFriendly )
		{
			// The long id is narrowed for the Patient and InsuranceEstimator constructors;
			// Convert.ToInt32 throws OverflowException outside the Int32 range, and nothing here
			// catches it.
			Int32 PatientId = System.Convert.ToInt32 ( patID );
			// With no cases, the result is still an empty treatmentplans element followed by the
			// full benefits block.
			string xTemp = "\r\n<treatmentplans>\r\n";
			Patient pat = new Patient ( PatientId );

			//generate each case
			if ( pat.Progress.TreatmentCases.AllCases.Length > 0 )
			{
				foreach ( TxCase tx in pat.Progress.TreatmentCases.AllCases ) 
				{
					xTemp += "<treatmentcase>\r\n";
					xTemp += string.Format ( "<casename>{0}</casename>\r\n", System.Security.SecurityElement.Escape ( tx.Description ) );
					xTemp += string.Format ( "<caseseverity>{0}</caseseverity>\r\n", tx.Priority.ToString() );
					// One estimator serves the whole case; it is reused across visits by being
					// cleared at the start of each one below.
					ProcGroupEstimator casePGE = tx.TreamentCases.Progress.Patient.Estimator.ProcedureGroupEstimator ( tx.CaseId, false);
					int highestVisit = tx.GetHighVisitNumber;
					bool bFirstPass = true;

					//estimator values
					decimal decTotBenefitsValue 		= (decimal) 0.0;
					decimal decTotPolicyDeductible 		= (decimal) 0.0;
					decimal decTotInsAmount 			= (decimal) 0.0;
					decimal decTotGuarAmount 			= (decimal) 0.0;

					// When the highest visit is 0, the loop runs once, for visit 0. Otherwise the
					// first pass jumps i to 1, so a highest visit of 3 reads visits 1, 2 and 3,
					// and procedures filed under visit 0 are not read.
					for (int i = 0; i <= highestVisit; i++ )
					{
						if ( highestVisit==0 ) 
						{
							i =0;
						}
						else if ( bFirstPass )
						{
							i = 1;
							bFirstPass = false;
						}
						IProgressItemContainer [] visitProcs =  tx.ProceduresByVisit ( i );
						// Clearing keeps the estimator limited to this visit. Each id is added
						// just before its estimates are requested, so at that point the estimator
						// holds this visit's ids up to and including that procedure.
						casePGE.ClearArray();
						foreach ( IProgressItemContainer itm in visitProcs ) 
						{
							// Every item is taken to be a ProcedureContainer; any other item type
							// makes this cast throw InvalidCastException.
							ProcedureContainer proc = (ProcedureContainer ) itm;
							xTemp += "<caseprocedure>\r\n";
							casePGE.AddProcId ( proc.ProcedureId );
							
							xTemp += string.Format ( "<visit>{0}</visit>\r\n", proc.TxCaseVistNumber ) ;
							xTemp += string.Format ( "<tooth>{0}</tooth>\r\n", proc.ToothString ) ;
							xTemp += string.Format ( "<surface>{0}</surface>\r\n", proc.Surface ) ;
							xTemp += string.Format ( "<code>{0}</code>\r\n", proc.AdaCode ) ;
							if ( bFriendly )
							{
								xTemp += string.Format ( "<description>{0}</description>\r\n", System.Security.SecurityElement.Escape ( proc.ProcedureCode.LaymanDescription ) ) ;
							}
							else
							{
								xTemp += string.Format ( "<description>{0}</description>\r\n", System.Security.SecurityElement.Escape ( proc.Description ) );
							}

							// The f specifier uses the current culture's decimal separator and
							// default digit count, so the text varies with machine settings.
							xTemp += string.Format ( "<fee>{0:f}</fee>\r\n", proc.Amount ) ;

							decimal decPriInsPortion = (decimal) 0.0;
							decimal decSecInsPortion = (decimal) 0.0;
							decimal decPatPortion = (decimal) 0.0;
							// Without estimates, all three portions stay 0.00. With them, a fee of
							// 100.00 with 60.00 primary and 20.00 secondary gives a patient
							// portion of 20.00. The patient portion goes negative if the two
							// shares exceed the fee.
							if ( bEstimates ) 
							{
								decPriInsPortion = casePGE.GetInsEstimator.GetPrimaryInsEstimate ( proc.ProcedureId );
								decSecInsPortion = casePGE.GetInsEstimator.GetSecondaryInsEstimate ( proc.ProcedureId );
								decPatPortion = proc.Amount - decPriInsPortion - decSecInsPortion;
							}
							xTemp += string.Format ( "<patientportion>{0:f}</patientportion>\r\n", decPatPortion ) ;
							xTemp += string.Format ( "<priinsportion>{0:f}</priinsportion>\r\n", decPriInsPortion  ) ;
							xTemp += string.Format ( "<secinsportion>{0:f}</secinsportion>\r\n", decSecInsPortion  ) ;

							// The case total adds every fee regardless of bEstimates. The
							// deductible, insurance and guarantor totals grow only when estimates
							// are on, and stay 0.00 otherwise.
							decTotBenefitsValue = decTotBenefitsValue + proc.Amount;
							if ( bEstimates ) 
							{
								// Primary and secondary deductibles are folded into one case
								// figure.
								decTotPolicyDeductible = decTotPolicyDeductible + casePGE.GetInsEstimator.GetPrimaryDeductible ( proc.ProcedureId ) 
									+ casePGE.GetInsEstimator.GetSecondaryDeductible ( proc.ProcedureId );
								decTotInsAmount = decTotInsAmount + decPriInsPortion + decSecInsPortion;
								decTotGuarAmount = decTotGuarAmount + decPatPortion;
							}
							xTemp += "</caseprocedure>\r\n";
						}
					}

					//update the estimator stuff
					xTemp += "<casesummary>\r\n";
					xTemp += string.Format ( "<casetotal>{0:f}</casetotal>\r\n", decTotBenefitsValue ) ;
					xTemp += string.Format ( "<estded>{0:f}</estded>\r\n", decTotPolicyDeductible ) ;
					xTemp += string.Format ( "<estins>{0:f}</estins>\r\n", decTotInsAmount ) ;
					xTemp += string.Format ( "<estguar>{0:f}</estguar>\r\n", decTotGuarAmount ) ;
					xTemp += "</casesummary>\r\n";

					// Because notes come after the summary, a casenote, when present, is the last
					// child of treatmentcase.
					if ( bNotes ) 
					{
						xTemp += string.Format ( "<casenote>{0}</casenote>\r\n", System.Security.SecurityElement.Escape ( tx.Note ) ) ;
					}
					xTemp += "</treatmentcase>\r\n";
				}
			}
			xTemp += "</treatmentplans>\r\n";

			InsuranceEstimator ie = new InsuranceEstimator(PatientId);

			xTemp += "<benefits>\r\n";

			xTemp += "<primary>\r\n";
			// Both branches open a deductibles element and leave it open for the shared closing
			// tags after the if/else, so each branch must keep that opening tag. Without
			// insurance, each field is written as an empty element, so the shape stays the same.
			if ( ie.HasPrimaryInsurance() )
			{
				xTemp += string.Format ( "<annualbenefits>{0:f}</annualbenefits>\r\n", ie.PatientPrimInsBenefits.AnnualPlanBenefits ) ;
				xTemp += string.Format ( "<paidbenefits>{0:f}</paidbenefits>\r\n", ie.PatientPrimInsBenefits.paidBenefitsYTD ) ;
				xTemp += string.Format ( "<pendingins>{0:f}</pendingins>\r\n", ie.PatientPrimInsBenefits.pendingInsEstYTD ) ;
				xTemp += string.Format ( "<benefitsremain>{0:f}</benefitsremain>\r\n", ie.PatientPrimInsBenefits.EstBenefitsRemainingYTD ) ;
				xTemp += string.Format ( "<benefitsexpire>{0:d}</benefitsexpire>\r\n", ie.PatientPrimInsBenefits.benefitsExpire ) ;
				xTemp += "<deductibles>\r\n";
				xTemp += string.Format ( "<standard>{0:f}</standard>\r\n", ie.PatientPrimInsBenefits.PolicyStandardDeductibleYTD ) ;
				xTemp += string.Format ( "<preventative>{0:f}</preventative>\r\n", ie.PatientPrimInsBenefits.PolicyPreventiveDeductibleYTD ) ;
				xTemp += string.Format ( "<other>{0:f}</other>\r\n", ie.PatientPrimInsBenefits.PolicyOtherDeductibleYTD ) ;
			}
			else
			{
				xTemp += "<annualbenefits/>\r\n";
				xTemp += "<paidbenefits/>\r\n";
				xTemp += "<pendingins/>\r\n";
				xTemp += "<benefitsremain/>\r\n";
				xTemp += "<benefitsexpire/>\r\n";
				xTemp += "<deductibles>\r\n";
				xTemp += "<standard/>\r\n";
				xTemp += "<preventative/>\r\n";
				xTemp += "<other/>\r\n";
			}

			xTemp += "</deductibles>\r\n";
			xTemp += "</primary>\r\n";

			xTemp += "<secondary>\r\n";
			// Mirrors the primary block, including the deductibles element that is closed after
			// the if/else.
			if ( ie.HasSecondaryInsurance())
			{
				xTemp += string.Format ( "<annualbenefits>{0:f}</annualbenefits>\r\n", ie.PatientSecondaryInsBenefits.AnnualPlanBenefits ) ;
				xTemp += string.Format ( "<paidbenefits>{0:f}</paidbenefits>\r\n", ie.PatientSecondaryInsBenefits.paidBenefitsYTD ) ;
				xTemp += string.Format ( "<pendingins>{0:f}</pendingins>\r\n", ie.PatientSecondaryInsBenefits.pendingInsEstYTD ) ;
				xTemp += string.Format ( "<benefitsremain>{0:f}</benefitsremain>\r\n", ie.PatientSecondaryInsBenefits.EstBenefitsRemainingYTD ) ;
				xTemp += string.Format ( "<benefitsexpire>{0:d}</benefitsexpire>\r\n", ie.PatientSecondaryInsBenefits.benefitsExpire ) ;
				xTemp += "<deductibles>\r\n";
				xTemp += string.Format ( "<standard>{0:f}</standard>\r\n", ie.PatientSecondaryInsBenefits.PolicyStandardDeductibleYTD ) ;
				xTemp += string.Format ( "<preventative>{0:f}</preventative>\r\n", ie.PatientSecondaryInsBenefits.PolicyPreventiveDeductibleYTD ) ;
				xTemp += string.Format ( "<other>{0:f}</other>\r\n", ie.PatientSecondaryInsBenefits.PolicyOtherDeductibleYTD ) ;
			}
			else
			{
				xTemp += "<annualbenefits/>\r\n";
				xTemp += "<paidbenefits/>\r\n";
				xTemp += "<pendingins/>\r\n";
				xTemp += "<benefitsremain/>\r\n";
				xTemp += "<benefitsexpire/>\r\n";
				xTemp += "<deductibles>\r\n";
				xTemp += "<standard/>\r\n";
				xTemp += "<preventative/>\r\n";
				xTemp += "<other/>\r\n";
			}

			xTemp += "</deductibles>\r\n";
			xTemp += "</secondary>\r\n";

			xTemp += "</benefits>\r\n";

			// With two top-level elements, a caller must wrap this text in a root before parsing
			// it as a document.
			return xTemp;
		}

	}
}
