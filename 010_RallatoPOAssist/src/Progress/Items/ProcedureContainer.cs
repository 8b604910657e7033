using System;
using System.Drawing;
using System.Collections;
using Rallato.Common;
using Rallato.Common.Referral;
using Rallato.POAssist.Progress.Mouth;
using Rallato.POAssist.Progress.TxCases;
using Rallato.PORep;
using Rallato.PORep.Practice;
using Rallato.PORep.Progress;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Persist;

namespace Rallato.POAssist.Progress.Items
{
	/// <summary>
	/// Encapsulates the procedure record, and allows it to be used uniformly
	/// alongside the other item containers.
	/// </summary>
	/// <remarks>This class currently contains a fair amount of logic geared to the data relationship aspect, as well
	/// as well business logic.  The goal is to work to divorce these concerns primarily in the realm of business
	/// logic so that there is a clear demarcation between what is static data versus a point of behavior.  This will 
	/// allow more flexibility overall and make the code easier to maintain.
	/// </remarks>
	public class ProcedureContainer : IProgressItemContainer, IPatientRelatedDBAware
	{
		#region Invalidate Result Enum
		/// <summary>
		/// Current set of possible results from methods that attempt to invalidate conditions.
		/// </summary>
		public enum EInvalidateConditionResult
		{
			/// <summary>Procedure was successfully invalidated or updated with an invalidated flag.</summary>
			Sucess,
			/// <summary>Some unknown occurred that wasn't detected earlier in the method.</summary>
			UndefinedError,
			/// <summary>Procedure does not represent an insurance identified condition.</summary>
			NotACondition,
			/// <summary>Was submitted with an invalid date value.</summary>
			InvalidDate,
			/// <summary>Procedure/Condition was already invalidated.</summary>
			AlreadyInvalidated
		}
		#endregion
		#region Procedure Code Remapping
		internal class ProcedureCodeRemapper
		{
			private ProcedureCodeRemapper()
			{
			}

			#region Remapping AdditionalCodes
			internal static void EachAdditionalCodeRemap( ProgressItems progressItems, Rallato.PORep.Progress.ProcedureRecord procedure )
			{
				ProcedureCodeRecord procedureCode = RallatoSysCache.ProcedureCodes.LookUpById(procedure.ProcCodeId);
				
				// This only runs for codes flagged MapCode1Surface that actually have a
				// one-surface code, and never for treatment-planned statuses.
				if(procedureCode == null || procedureCode.MapCode1Surface.Length == 0 
					|| procedureCode.AdditionalCodesFlag != EAdditionalCodesFlag.MapCode1Surface
					|| procedure.ChartStatus == EChartStatus.TreatmentPlan3Alt
					|| procedure.ChartStatus == EChartStatus.TreatmentPlanned
					|| procedure.ChartStatus == EChartStatus.TreatmentPlan2
					|| procedure.ChartStatus == EChartStatus.TreatmentPlan3)
				{
					//all statuses other than TP1, TP2 or PreTreatment
					return;
				}

				//we only need to do this if there are additional code surfaces available.
				foreach(IProgressItemContainer iiContainer in progressItems.LoadByFilter(EProgressFilterMask.AllProcedureBased))
				{
					if(iiContainer is ProcedureContainer)
					{
						ProcedureContainer container = (ProcedureContainer)iiContainer;
						//if this has the current procedures AdditionalRoot
						if(container.ProcedureCodeId == procedure.ProcCodeId && container.Date.Date == procedure.Date.Date && container.ProcedureId != procedure.ProcedureId)
						{
							ProcedureCodeRecord changedCode = procedureCode;
							LoadAltCode(ref changedCode, procedureCode.MapCode1Surface);
							procedure.ProcCodeId = changedCode.CodeId;
						}
					}
				}
			}
			#endregion
			#region Remapping Codes
			internal static void Remap(ProcedureRecord procedure)
			{
				// A null record or a zero code id leaves the record untouched.
				if (procedure == null || procedure.ProcCodeId == 0)
					return;

				ProcedureCodeRecord currentProcedureCode = RallatoSysCache.ProcedureCodes.LookUpById(procedure.ProcCodeId);
				ProcedureCodeRecord remappedProcedureCode = currentProcedureCode;
			
				if (currentProcedureCode != null && currentProcedureCode.CodeId != 0)
				{
					if (currentProcedureCode.TreatmentFlag == 1)
					{
						// Dentition and position remapping happens only when the ShowDentPosFlags
						// setting is 0, which is also its default.
						if (RegFuncs.GetAppSettingsInt("General", "ShowDentPosFlags", 0) == 0)
						{
							switch(currentProcedureCode.TreatmentArea) 
							{
								case EProcedureTreatmentArea.Mouth:
									RemapMouthCode(procedure, currentProcedureCode, ref remappedProcedureCode);
									break;
								case EProcedureTreatmentArea.Surfaces:
								case EProcedureTreatmentArea.ToothRange:
									RemapCodeBasedOnDentitionAndPosition(procedure, currentProcedureCode, ref remappedProcedureCode);
									break;
							}
						}
					}


					if (currentProcedureCode.AdditionalCodesFlag == EAdditionalCodesFlag.MapCodeSurface)
					{
						// Surface remapping starts from the result of any dentition or position
						// remap, so the two steps build on each other.
						RemapSurfaceCode(procedure, remappedProcedureCode, ref remappedProcedureCode);
					}

					// The record's code is replaced only when a valid remapped code was found.
					if (remappedProcedureCode != null && remappedProcedureCode.CodeId != 0)
					{
						procedure.ProcCodeId = remappedProcedureCode.CodeId;
					}
				}
			}

			private static void LoadAltCode(ref ProcedureCodeRecord altCode, string altAdaCode)
			{
				// An empty or null alternate code, a code equal to the current one (ignoring
				// case), or an unknown code each leave altCode unchanged.
				if (altAdaCode is string && altAdaCode.Length > 0)
				{
				    if(string.Compare(altCode.ADACode, altAdaCode, true) != 0)
					{
						ProcedureCodeRecord remappedCode = RallatoSysCache.ProcedureCodes.LookUpByADACode(altAdaCode);
						if (remappedCode is ProcedureCodeRecord)
						{
							altCode = (ProcedureCodeRecord)remappedCode;
						}
					}
				}
			}

			private static void RemapCodeBasedOnDentitionAndPosition(ProcedureRecord procedure, ProcedureCodeRecord currentProcedureCode, ref ProcedureCodeRecord remappedProcedureCode)
			{
				ERallatoToothNumber rangeStart = procedure.RangeStart;
				EToothPosition tPosition = MouthFilter.Position(MouthFilter.GetToothPosition(rangeStart));
				EDentitionState dState = MouthFilter.DentitionStateFromRallatoToothNumber(rangeStart);
				string altAdaCode = null;
				if (dState == EDentitionState.Primary || dState == EDentitionState.PrimarySuperNumerary)
				{
					altAdaCode = currentProcedureCode.PrimaryCode;
				}
				else if (dState == EDentitionState.Permanent || dState == EDentitionState.PermamentSuperNumerary)
				{
					altAdaCode = currentProcedureCode.PermanentCode;
				}

				// The code is first switched to its primary or permanent variant, based on the
				// dentition of the starting tooth.
				LoadAltCode(ref remappedProcedureCode, altAdaCode);
				//now try permanent or primary based on position
						
				string reamapCode = null;

				// With no starting tooth, reamapCode is the original code, so the later
				// position-based lookup does nothing.
				if (rangeStart == ERallatoToothNumber.None)
				{
					reamapCode = currentProcedureCode.ADACode;
				}
				else if (tPosition == EToothPosition.Anteriors)
				{
					reamapCode = remappedProcedureCode.AnteriorCode;
				}
				else if (tPosition == EToothPosition.Posteriors)
				{
					reamapCode = remappedProcedureCode.PosteriorCode;
				}
						
				LoadAltCode(ref remappedProcedureCode, reamapCode);
				//now try position based on whichever worked out (primary or permanent)
				if (string.Compare(reamapCode, altAdaCode, true) != 0 && string.Compare(reamapCode, currentProcedureCode.ADACode) != 0)
				{
					string positionNewCode = null;
					if (dState == EDentitionState.Primary || dState == EDentitionState.PrimarySuperNumerary)
					{
						positionNewCode = remappedProcedureCode.PrimaryCode;
					}
					else if (dState == EDentitionState.Permanent || dState == EDentitionState.PermamentSuperNumerary)
					{
						positionNewCode = remappedProcedureCode.PermanentCode;
					}
							
					LoadAltCode(ref remappedProcedureCode, positionNewCode);
					if (string.Compare(positionNewCode, reamapCode) != 0)
					{
						string copyAdaCode = null;
						if (tPosition == EToothPosition.Anteriors)
						{
							copyAdaCode = remappedProcedureCode.AnteriorCode;
						}
						else if (tPosition == EToothPosition.Posteriors)
						{
							copyAdaCode = remappedProcedureCode.PosteriorCode;
						}

						LoadAltCode(ref remappedProcedureCode, copyAdaCode);
					}
				}

			}

			private static void RemapMouthCode(ProcedureRecord procedure, ProcedureCodeRecord currentProcedureCode, ref ProcedureCodeRecord remappedProcedureCode)
			{
				
				if(currentProcedureCode.AdditionalCodesFlag == EAdditionalCodesFlag.AnteriorPosteriorChoice)
				{
					EArch archStart = MouthFilter.Arch(MouthFilter.GetToothPosition(procedure.RangeStart));
					EArch archEnd = MouthFilter.Arch(MouthFilter.GetToothPosition(procedure.RangeEnd));

					// The arch choice applies only when both ends of the range fall in the same
					// arch. Upper picks AnteriorCode and lower picks PosteriorCode.
					if (archStart == archEnd)
					{
						string adaCode = null;
						if (archStart == EArch.Upper)
							adaCode = currentProcedureCode.AnteriorCode;
						else if (archStart == EArch.Lower)
							adaCode = currentProcedureCode.PosteriorCode;

						LoadAltCode(ref remappedProcedureCode, adaCode);
					}
				}
			}

			private static void RemapSurfaceCode(ProcedureRecord procedure, ProcedureCodeRecord currentProcedureCode, ref ProcedureCodeRecord remappedProcedureCode)
			{
				
				if (currentProcedureCode.AdditionalCodesFlag == EAdditionalCodesFlag.MapCodeSurface)
				{
					int numSurfaces = 0;
					// For single-tooth codes, the surface count comes from the tooth type: molar
					// 3, bicuspid 2, incisor 1. Other teeth give 0, which means no remap.
					if (currentProcedureCode.TreatmentArea == EProcedureTreatmentArea.Tooth && procedure.RangeStart != ERallatoToothNumber.None)
					{
						if (MouthFilter.IsMolar(procedure.RangeStart))
						{
							numSurfaces = 3;
						}
						else if (MouthFilter.IsBicuspid(procedure.RangeStart))
						{
							numSurfaces = 2;
						}
						else if (MouthFilter.IsIncisor(procedure.RangeStart))
						{
							numSurfaces = 1;
						}
					}
					else if (currentProcedureCode.TreatmentArea == EProcedureTreatmentArea.Surfaces)
					{
						string surfaceCounter = procedure.Surface;
						// Only letters are counted, so "M,D" counts as 2 and a "5" is ignored.
						// More than five surfaces selects no mapped code.
						for(int i =0; i < surfaceCounter.Length; i++)
						{
							char currChar = surfaceCounter[i];
							if(char.IsLetter(currChar))
							{
								numSurfaces ++;
							}
						}
					}

					//now remap

					string altAdaCode = null;
					switch (numSurfaces)
					{
						case 1:
							altAdaCode = currentProcedureCode.MapCode1Surface;
							break;
						case 2:
							altAdaCode = currentProcedureCode.MapCode2Surface;
							break;
						case 3:
							altAdaCode = currentProcedureCode.MapCode3Surface;
							break;
						case 4:
							altAdaCode = currentProcedureCode.MapCode4Surface;
							break;
						case 5:
							altAdaCode = currentProcedureCode.MapCode5Surface;
							break;
						default:
							break;
					}

					LoadAltCode(ref remappedProcedureCode, altAdaCode);
				}
			}
			#endregion
		}
		#endregion
		#region Members


		Rallato.PORep.Progress.ProcedureRecord	m_procedure;
		ProcedureCodeRecord					m_procCode = null;
		#endregion
		#region Internal Constructors
		internal ProcedureContainer(Rallato.PORep.Progress.ProcedureRecord proc)
		{
			m_procedure = proc;
		}
		#endregion
		#region Constructors
		private ProcedureContainer()
		{
		}
		#endregion
		#region IPatientRelatedDBAware Members
		
		/// <summary>
		/// Property provides access to Record's patientId
		/// </summary>
		public int PatientId
		{
			get { return m_procedure.PatientId; }
			set { m_procedure.PatientId = value; }
		}

		/// <summary>
		/// Property provides access to Record's ProcedureId
		/// </summary>
		public int ProcedureId
		{
			get { return m_procedure.ProcedureId; }
			set { m_procedure.ProcedureId = value; }
		}

		/// <summary>
		/// Property provides access to Record's GuarantorId
		/// </summary>
		public int GuarantorId
		{
			get { return m_procedure.GuarantorId; }
			set { m_procedure.GuarantorId = value; }
		}

		/// <summary>
		/// Updates the chart status in the object and parsitently
		/// causes it to contain a chart status variable. This is different
		/// than simply setting the variable in that we do a narrow
		/// update of the chart status to prevent the need to update
		/// all of the other available information.
		/// </summary>
		/// <param name="status">Status to update the record.</param>
		/// <param name="patient">The patient that this record applies to.</param>
		/// <returns>DBOpResult containing information about this operation's success</returns>
		public DBOpResult UpdateChartStatus(EChartStatus status, Patient patient)
		{

			DBOpResult result = new DBOpResult(EDBResult.Success);
			// Setting the same status again does nothing and returns Success.
			if(status != m_procedure.ChartStatus)
			{
				switch (status)
				{
						#region Existing and existing work
					case EChartStatus.Existing:
					case EChartStatus.ExistingWork:
						m_procedure.Amount = 0.00M;
						m_procedure.ChartStatus = status;
						result = DbUpdate(patient);
						break;
					#endregion
						#region Completed
					case EChartStatus.Completed:
						//re-calculate amount if it's a treament planned procedure or if
						//amount is zero.
						if(m_procedure.Amount == 0.00M && !IsTreatementPlanned)
						{
							CalculateAmount(patient);
						}
						result = SetStatusToComplete(patient);
						break;
					#endregion
						#region PreTreatment
					case EChartStatus.TreatmentPlan2:
					case EChartStatus.TreatmentPlan3:
					case EChartStatus.TreatmentPlan3Alt:
					case EChartStatus.TreatmentPlanned:
						//bring values over if empty and not TP2
						if(m_procedure.Amount == 0.00M && m_procedure.ChartStatus != EChartStatus.Completed)
						{
							CalculateAmount(patient);
						}
						m_procedure.ChartStatus = status;
						AssignProcToDefaultTxCase(patient);
						result = DbUpdate(patient);
						break;
					#endregion
						#region Incomplete and Condition
					case EChartStatus.Consult:
					case EChartStatus.EvaluationReferral:
					case EChartStatus.Condition:
						m_procedure.Amount = 0.00M;
						m_procedure.ChartStatus = status;
						result = DbUpdate(patient);
						break;
					default:
						#endregion
						// Any other status is rejected without changing the record.
						result.Result = EDBResult.GenericOperationFailure;
						System.Console.WriteLine("Unexpected type encountered in ProcedureContianer.UpdateChartStatus");
						break;
				}
			}
			return result;
		}

		/// <summary>
		/// Property provides access to Record's ChartStatusId
		/// </summary>
		public EChartStatus ChartStatus
		{
			get { return m_procedure.ChartStatus; }
		}

		/// <summary>
		/// Property provides access to Record's AuthStatus
		/// </summary>
		public EPreAuthStatus AuthStatus
		{
			get { return m_procedure.AuthStatus; }
			set { m_procedure.AuthStatus = value; }
		}

		#endregion
		#region IProgressItemContainer Members

		/// <summary>
		/// Property providing access to record date.
		/// </summary>
		public DateTime Date
		{
			get { return m_procedure.Date; }
			set { m_procedure.Date = value; }
		}

		/// <summary>
		/// Provides a a shorthand way to view the procedure code id
		/// </summary>
		public int ProcedureCodeId
		{
			get { return m_procedure.ProcCodeId; }
			set { m_procedure.ProcCodeId = value; }
		}

		/// <summary>
		/// Provides a a shorthand way to view the preauthid
		/// </summary>
		public int PreAuthId
		{
			get { return m_procedure.PreAuthId; }
			set { m_procedure.PreAuthId = value; }
		}

		/// <summary>
		/// Gets the attached state of the record
		/// </summary>
		public bool IsAttachedToClaim
		{
			get { return (ClaimId != 0); }
		}

		/// <summary>
		/// Provides an idiomatic manner of viewing the claim Id
		/// </summary>
		public int ClaimId
		{
			get { return m_procedure.ClaimId; }
			set { m_procedure.ClaimId = value; }
		}

		/// <summary>
		/// Provides a way to get or set the visit number of a case to which
		/// this procedure presently belongs.
		/// </summary>
		public short TxCaseVistNumber
		{
			get { return m_procedure.TxCaseVistNumber; }			
			set { m_procedure.TxCaseVistNumber = value; }
		}

		/// <summary>
		/// Provides access to ProviderID
		/// </summary>
		public string ProviderId
		{
			get { return m_procedure.ProviderId; }
		}

		/// <summary>
		/// Exposes whether or not the procedure is considered history based
		/// </summary>
		public bool History
		{
			get { return m_procedure.History; }
			set { m_procedure.History = value; }
		}

		/// <summary>
		/// Provides access to the value of record's AuthStatus2
		/// </summary>
		public EPreAuthStatus AuthStatus2
		{
			get { return m_procedure.AuthStatus2; }
			set { m_procedure.AuthStatus2 = value; }
		}

		/// <summary>
		/// Provides access to the Amount (Fee) for this procedure
		/// </summary>
		public decimal Amount
		{
			get { return m_procedure.Amount; }
			set { m_procedure.Amount = value; }
		}

		/// <summary>
		/// Provides access to the Primary Insurance amount
		/// </summary>
		public decimal PrimInsurancePaidAmount
		{
			get { return m_procedure.PrInsPaidAmt; }
			set { m_procedure.PrInsPaidAmt = value; }
		}

		/// <summary>
		/// Provides access to the Secondary Insurance Amount
		/// </summary>
		public decimal SecInsPaidAmount
		{
			get { return m_procedure.ScInsPaidAmt; }
			set { m_procedure.ScInsPaidAmt = value; }
		}

		/// <summary>
		/// Provides access to the Primary Preauthorization amount.
		/// </summary>
		public decimal PrimPreAuthAmount
		{
			get { return m_procedure.PrPreAuthAmt; }
			set { m_procedure.PrPreAuthAmt = value; }
		}

		/// <summary>
		/// Provide access to the creation date of this procedure (not the actual date it was done).
		/// </summary>
		public DateTime CreateDate
		{
			get { return m_procedure.CreateDate; }
			set { m_procedure.CreateDate = value; }
		}

		/// <summary>
		/// Proviede access to the secondary pre auth amount.
		/// </summary>
		public decimal ScPreAuthAmount
		{
			get { return m_procedure.ScPreAuthAmount; }
			set { m_procedure.ScPreAuthAmount = value; }
		}

		/// <summary>Wether or not this procedure represent an invalidated condition.</summary>
		/// <remarks>Conditions require a TpDate in order to be invalidated.  Procedures are invalidated
		/// with a paintflag value of one (1).
		/// </remarks>
		public bool IsInvalidated
		{
			get
			{
				// A condition counts as invalidated once a TpDate has been set. A completed
				// history procedure counts as invalidated when PaintFlag is nonzero.
				if(m_procedure.ChartStatus == EChartStatus.Condition && m_procedure.TpDate != DateTime.MinValue)
				{
					{
						return true;
					}
				}
				if(m_procedure.ChartStatus == EChartStatus.Completed && m_procedure.History && m_procedure.PaintFlag != 0)
				{
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Provides access to the MaterialCost of the procedure's code
		/// </summary>
		public decimal MaterialCost
		{
			get { return m_procedure.MaterialCost; }
			set { m_procedure.MaterialCost = value; }
		}

		/// <summary>
		/// Provides access to the LabExpense of the procedure's code
		/// </summary>
		public decimal LabExpense
		{
			get { return m_procedure.LabExpense; }
			set { m_procedure.LabExpense = value; }
		}

		/// <summary>
		/// Gets or sets the Canadian CDA reason for a procedure.
		/// </summary>
		public short CDAReason
		{
			get { return m_procedure.CDAReason; }
			set { m_procedure.CDAReason = value; }
		}

		/// <summary>
		/// Gets or sets the Canadian CDA lab code for a procedure.
		/// </summary>
		public short CDALabCode
		{
			get { return m_procedure.CDALabCode; }
			set { m_procedure.CDALabCode = value; }
		}

		/// <summary>
		/// Provides access to the beginning tooth range (if applicable).
		/// </summary>
		public ERallatoToothNumber RangeStart
		{
			get { return m_procedure.RangeStart; }
			set { m_procedure.RangeStart = value; }
		}
	
		/// <summary>
		/// Provides access to the ending tooth range (if applicable).
		/// </summary>
		public ERallatoToothNumber RangeEnd
		{
			get { return m_procedure.RangeEnd; }
			set { m_procedure.RangeEnd = value; }
		}
	
		/// <summary>
		/// Echaustively adds all the teeth in the given range to the addToMe array.
		/// </summary>
		/// <param name="addToMe">Array to add teeth to.</param>
		/// <param name="starting">Starting tooth in range (inclusive)</param>
		/// <param name="ending">Ending tooth in the range (inclusive)</param>
		private void AddTeethInRange(ref ArrayList addToMe, ERallatoToothNumber starting, ERallatoToothNumber ending)
		{
			// A reversed range is swapped so the loop still runs. Teeth already in the list are
			// skipped, which keeps overlapping ranges free of duplicates.
			if (starting > ending)
			{
				ERallatoToothNumber temp = starting;
				starting = ending;
				ending = temp;
			}

			for (ERallatoToothNumber counter = starting; counter <= ending; counter++)
			{
				if (!addToMe.Contains(counter))
				{
					addToMe.Add(counter);
				}
			}
		}

		/// <summary>
		/// Provides access to an array of tooth numbers that this procedure affects.  This 
		/// is particularly useful when displaying treatement plans, etc.
		/// </summary>
		public ERallatoToothNumber[] AffectedTeeth
		{
		

			get 
			{
				ArrayList teeth = new ArrayList();
				try
				{
					ERallatoToothNumber start = RangeStart;
					ERallatoToothNumber end = RangeEnd;
					if (ProcedureCode.TreatmentArea == EProcedureTreatmentArea.Mouth && ProcedureCode.AdditionalCodesFlag == EAdditionalCodesFlag.AnteriorPosteriorChoice
						&& m_procedure.Surface != null && m_procedure.Surface.Length > 0)
					{
						int sIndex = 0;
						char [] surfChars = m_procedure.Surface.ToCharArray();
						if (m_procedure.Surface != null && m_procedure.Surface.Length > 0)
						{
							for (; sIndex < m_procedure.Surface.Length; sIndex += 2)
							{
								// For mouth-wide anterior/posterior codes, Surface holds tooth
								// ranges rather than surface letters. Each char is a tooth number,
								// read in pairs of start and end.
								start = (ERallatoToothNumber)((short)surfChars[sIndex]);
								// An odd-length Surface leaves its last start tooth without a
								// partner, so that range is closed with RangeEnd.
								if (sIndex + 1 < m_procedure.Surface.Length)
								{
									end = (ERallatoToothNumber)((short)surfChars[sIndex + 1]);
								}
								else
								{
									end = this.RangeEnd;
								}
								AddTeethInRange(ref teeth, start, end);
							}
						}
					}
					else
					{
						AddTeethInRange(ref teeth, start, end);
					}
				}
				catch(Exception e)
				{
					Console.WriteLine("Error getting AffectedTeeth in ProcedureContainer: " + e.Message);
				}
				return (ERallatoToothNumber[])teeth.ToArray(typeof(ERallatoToothNumber));
			}
			set
			{
				// The incoming array is copied and sorted, so the order the caller passes in does
				// not matter. An empty array leaves both the range and Surface unchanged.
				ArrayList teeth = new ArrayList(value);
				teeth.Sort();
				if (ProcedureCode.TreatmentArea == EProcedureTreatmentArea.Mouth && ProcedureCode.AdditionalCodesFlag == EAdditionalCodesFlag.AnteriorPosteriorChoice)
				{
					int i = 0;
					if (teeth.Count >= 1)
					{
						m_procedure.Surface = "";
						// Sorted teeth are packed into runs of consecutive numbers, and each run
						// is written as two chars. For example, teeth 3,4,5,9 become the chars for
						// 3 and 5, then 9 and 9.
						while (i < teeth.Count)
						{
							ERallatoToothNumber startSurf, endSurf;
							startSurf = endSurf = (ERallatoToothNumber)teeth[i++];
							while(i < teeth.Count && endSurf == ((ERallatoToothNumber)teeth[i]) - 1)
							{
								endSurf = (ERallatoToothNumber)teeth[i++];
							}
							m_procedure.Surface += ((char)startSurf).ToString();
							m_procedure.Surface += ((char)endSurf).ToString();
						}
					}
				}
				else if (teeth.Count > 0)
				{
					m_procedure.RangeStart = (ERallatoToothNumber)teeth[0];
					m_procedure.RangeEnd = (ERallatoToothNumber)teeth[teeth.Count - 1];
				}
			}
		}

		/// <summary>
		/// Gets or sets the surface string.
		/// </summary>
		/// <remarks>If this procedure represents surface treatment, it may not be set.
		/// </remarks>
		public string Surface
		{
			get
			{
				// Mouth-wide procedures store tooth ranges in Surface, so callers get an empty
				// string for them instead of those raw chars.
				if(ProcedureCode.TreatmentArea != EProcedureTreatmentArea.Mouth)
				{
					return m_procedure.Surface;
				}
				return "";
			}
			set
			{
				string tempSurfaces = "";

				if (MouthFilter.Position(MouthFilter.GetToothPosition(m_procedure.RangeStart)) == EToothPosition.Anteriors)
				{
					//stupid legacy, dumb arse
					tempSurfaces = value.Replace('O', 'I');
					tempSurfaces = tempSurfaces.Replace('B', 'F');
				}
				else
				{
					tempSurfaces = value.Replace('I', 'O');
					tempSurfaces = tempSurfaces.Replace('F', 'B');
				}
						
						
				m_procedure.Surface = tempSurfaces;
			}
		}

		/// <summary>
		/// Provides access to the mesial surface as a short for consistency w/ the record.
		/// </summary>
		public short Mesial
		{
			get { return m_procedure.Mesial; }
			set { m_procedure.Mesial = value; }
		}

		/// <summary>
		/// Provides access to the occlusal surface.
		/// </summary>
		public bool Occlusal
		{
			get { return m_procedure.Occlusal; }
			set { m_procedure.Occlusal = value; }
		}

		/// <summary>
		/// Provides access to the distal surface.
		/// </summary>
		public bool Distal
		{
			get { return m_procedure.Distal; }
			set { m_procedure.Distal = value; }
		}

		/// <summary>
		/// Provides access to the lingual surface.
		/// </summary>
		public bool Lingual
		{
			get { return m_procedure.Lingual; }
			set{ m_procedure.Lingual = value; }
		}

		/// <summary>
		/// Provides access to the facial surface.
		/// </summary>
		public bool Facial
		{
			get { return m_procedure.Facial; }
			set { m_procedure.Facial = value; }
		}

		/// <summary>
		/// Provides access to the record's existing work flag.
		/// </summary>
		public bool IsExistingWork
		{
			get { return m_procedure.IsExistingWork; }
		}

		/// <summary>
		/// Provides access to the classfive flag.
		/// </summary>
		public bool ClassFive
		{
			get { return m_procedure.ClassFive; }
			set { m_procedure.ClassFive = value; }
		}

		/// <summary>
		/// Provides access to the record's TPDate.
		/// </summary>
		public DateTime TpDate
		{
			get { return m_procedure.TpDate.Date; }
			set { m_procedure.TpDate = value; }
		}

		/// <summary>Access to the flag used to determine if this procedure is one in which there is a supplementary NOTE.</summary>
		/// <remarks>Procedures may have a PERIO or Diagnostic code that provides the reason for the procedure. It is particularly
		/// for carriers that require additional information to do justification of having this done.  The flag can be checked,
		/// and if true, then the data is present.</remarks>
		public bool ProcHasMedXCode
		{
			get { return !IsExistingWork && m_procedure.ProcHasMedXCode; }
			set { m_procedure.ProcHasMedXCode = value; }
		}

		/// <summary>
		/// Gets or Sets the procedures' customization flags
		/// </summary>
		public SurfaceRestorationFlags SurfaceRestorationCustomizationFlags
		{
			get { return m_procedure.SurfaceRestorationFlags; }
			set
			{
				if (MouthFilter.IsIncisor(RangeStart))
				{
					//mask for all the ant surface flags
					m_procedure.SurfaceRestorationFlags = value & unchecked((SurfaceRestorationFlags)(-964));
					return;
				}
				m_procedure.SurfaceRestorationFlags = value;
			}
		}

		/// <summary>
		/// Gets or sets the DBI state of the procedure.
		/// </summary>
		public bool DonotBillToInsurance
		{
			get { return m_procedure.DonotBillIns; }
			set { m_procedure.DonotBillIns = value; }
		}

		/// <summary>
		/// Gets or sets a boolean value indicating whether or not this 
		/// procedure is diagnostic in nature.
		/// </summary>
		public bool Diagnostic
		{
			get { return m_procedure.Diagnostic; }
			set { m_procedure.Diagnostic = value; }
		}

		/// <summary>Gets or sets the referral id associated with this record (or 0 if none).</summary>
		/// <remarks>A value less than zero may not be assigned.</remarks>
		public int ReferralId
		{
			get { return m_procedure.ReferralId; }
			set { m_procedure.ReferralId = value; }
		}

		/// <summary>Gets or sets the type of referral (either outgoing or incomming).</summary>
		/// <remarks>Meaningless if <see cref="ReferralId"/> is 0.</remarks>
		public EProviderReferralType ReferralType
		{
			get { return m_procedure.ReferralType; }
			set { m_procedure.ReferralType = value; }
		}

		/// <summary>Gets or sets the ID of the tx case this procedure belongs to (zero if none) .</summary>
		public int TxCaseId
		{
			get
			{
				return m_procedure.TxCaseId;
			}
			set
			{
				if(m_procedure.TxCaseId != value)
				{
					m_procedure.TxCaseId = value;
				}
			}
		}

		/// <summary>
		/// Provides access to the color value that maps to the visit number.
		/// </summary>
		public Color TxCaseVisitColor
		{
			get
			{
				return Helpers.GetCaseVisitColor(TxCaseVistNumber);
			}
		}

		/// <summary>
		/// Provides access to the indpendent dimension used to provide a sense
		/// of order for the procedures inside the Tx Case.
		/// </summary>
		public short TxCasePosition
		{
			get
			{
				return m_procedure.TxCasePosition;
			}
			set
			{
				m_procedure.TxCasePosition = value;
			}
		}
		#endregion
		#region IAtomicDataAccessFacade Members

		/// <summary>
		/// Gets an object reference to the underlying data record (suitable for
		/// serialization). 
		/// </summary>
		/// <remarks>Elements used for business rule referential constraints,
		/// or dependent objects (those used to define an objects practical
		/// context assert as part of its "state" for all intents and purposes and
		/// are used - ie note, procedure code, etc.) should only be accessed through the 
		/// concrete class object for clarity and maintainability.
		/// </remarks>
		public Rallato.PORep.Progress.ProcedureRecord Procedure
		{
			get{ return m_procedure; }
		}
		#endregion

		#region Add, Update, Delete, Reload
		
		/// <summary>
		/// Adds this item to the persistent data store, resorts the ItemCollection and invokes events.
		/// </summary>
		/// <param name="patientInformation">The object to which this record corresponds.</param>
		/// <returns>False if the add fails.</returns>
		public DBOpResult DbAdd(Patient patient)
		{
			return DbAdd(patient, patient.PrimaryProviderId);
		}

		/// <summary>
		/// Adds this item to the persistent data store, resorts the ItemCollection and invokes events.
		/// </summary>
		/// <seealso cref="IPatientRelatedDBAware"/>
		/// <see cref="DatabaseOperationResult"/>
		public DBOpResult DbAdd(Patient patient, string providerId)
		{

			DBOpResult result = Validate(EValidationOperation.AddRecord, patient);
			//Now add the record using default procedures.
			if (result.Result == EDBResult.Success)
			{
				result.Result = this.InsertNewChartingProcedure(patient, providerId);
			}
			return result;
		}

		/// <summary>
		/// See <see cref="IDBAware"/>
		/// </summary>
		/// <seealso cref="IDBAware"/>
		/// <see cref="DatabaseOperationResult"/>
		public DBOpResult  DbUpdate(Patient patient)
		{
			DBOpResult result = Validate(EValidationOperation.UpdateRecord, patient);
			if (result.Result == EDBResult.Success)
			{

				if (!((Persistent)m_procedure).Update())
				{
					result.Result = EDBResult.GenericOperationFailure;
				}
				else
				{
					// If the collection reloaded a copy of this container, the change event is
					// skipped here.
					if(!patient.Progress.Items.ReloadIfUpdatedContainerIsCopy(this))
					{
						POAEventArgs eventArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
						eventArgs.ModifiedObjects = new object[]{this};
						patient.Progress.Items.OnInfoChanged(eventArgs);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// See <see cref="IDBAware"/>
		/// </summary>
		/// <seealso cref="IDBAware"/>
		/// <seealso cref="AssistDataGovernor">
		/// <see cref="DatabaseOperationResult"/>
		public DBOpResult DbDelete(Patient patient)
		{

			DBOpResult result = Validate(EValidationOperation.DeleteRecord, patient);
			if (result.Result == EDBResult.Success)
			{
				bool persisted = LegacyFuncs.DeleteProcedure(ProcedureId, false);
				if (!persisted)
				{
					result.Result = EDBResult.GenericOperationFailure;
				}
				else
				{
					patient.Progress.Items.Remove(this);
				}

			}
			return result;
		}
		/// <summary>
		/// Reloads the values from the backing store based on the key provided at construction time.
		/// </summary>
		/// <param name="patient">The object to which this record corresponds.</param>
		/// <returns>Value false if record could not be reloaded.</returns>
		public DBOpResult Reload(Patient patient)
		{
			DBOpResult returnVal = Validate(EValidationOperation.ReloadRecord, patient);
			if (returnVal.Result == EDBResult.Success)
			{
				try
				{
					Rallato.PORep.Progress.ProcedureRecord proc = new Rallato.PORep.Progress.ProcedureRecord();
					// On a load failure the container is dropped from the collection. The old
					// record stays in place.
					if (((Rallato.PORep.Progress.ProcedureRecord)proc).Load(m_procedure.ProcedureId))
					{
						m_procedure = proc;
						POAEventArgs eventArgs = new POAEventArgs(EInfoChangedReason.ObjectRefreshed, EPOAEventSpecifics.ExistingItemModified);
						eventArgs.ModifiedObjects = new object[]{this};
						patient.Progress.Items.OnInfoChanged(eventArgs);
					}
					else
					{
						patient.Progress.Items.Remove(this);
						returnVal.Result = EDBResult.GenericOperationFailure;
						Console.WriteLine("Unable to reload procedure #" + m_procedure.ProcedureId.ToString());
					}

				}
				catch(Exception e)
				{
					returnVal.Result = EDBResult.GenericOperationFailure;
					returnVal.AdditionalInfoText = e.Message;
					Console.WriteLine("Error Refreshing object : " + e.Message);
				}
			}
			return returnVal;
		}
		#endregion
	
		/// <summary>Validate takes a validation operation type and a patient and performs some checks.</summary>
		/// <remarks>As a rule records are not validated in Add or Update.  Validation needs to be explicitly
		/// accessed in some manner for it to occur.  Also when adding a procedure there are elements taht will be validated
		/// when the reference the <see cref="IPatientRelatedDBAware.DbAdd"/>
		/// operation of the method. Not relevant for others.</remarks>
		/// <param name="eOperation">The particular context for the validation operation.</param>
		/// <param name="patient">Needed in contexts in which the backing store for a record
		/// does not match the data found in the current object. Also needed when an operation can not be
		/// performed if another objects precense is a requirement (ie: post claim modifications).</param>
		/// <returns>A Database operation result.  Successful validation is indicated by <see cref="EDBResult.Success"/>.
		/// The code provides additional information in these cases, but also indicates the requirements for success.
		/// An application utilizing this code should simply check for success, and display the additional information.
		/// It is also possible to compose a message from <see cref="DBOpResult.ToString()"/>.</returns>
		public DBOpResult Validate(EValidationOperation eOperation, Patient patient)
		{
			DBOpResult returnVal = new DBOpResult(EDBResult.Success);
			switch(eOperation)
			{
					#region DeleteRecord
				case EValidationOperation.DeleteRecord:
					// A fresh record is loaded by id so the checks use the stored state. If
					// nothing is stored yet, the in-memory instance is checked instead.
					ProcedureContainer localProcedure = new ProcedureContainer(new ProcedureRecord(ProcedureId));
					//No database update yet at this point, use instance to check.
					if (localProcedure.ProcedureId == 0)
						localProcedure = this;
					//Normal Checks2
					if (localProcedure.History)
					{
						returnVal.Result = EDBResult.OperationNotValidForArchivedRecord;
						returnVal.AdditionalInfoText = "History Procedures may not be deleted";
					}
					else if (localProcedure.IsAttachedToClaim)
					{
						returnVal.Result = EDBResult.NotInValidStateForDeletion;
						returnVal.AdditionalInfoText = "Procedure is attached to a claim and may not be deleted.";
					}
					else if (this.Amount != 0.0M && RallatoSysCache.Practice.AutoPrepayAllocationEnabled 
						&& String.Compare(RallatoSysCache.Practice.GetDefaultPrepayProviderId, this.ProviderId, true) != 0 
						&& localProcedure.ChartStatus != EChartStatus.TreatmentPlan2
						&& localProcedure.ChartStatus != EChartStatus.TreatmentPlan3
						&& localProcedure.ChartStatus != EChartStatus.TreatmentPlan3Alt)
					{
						returnVal.Result = EDBResult.NotInValidStateForDeletion;
						returnVal.AdditionalInformation = EDBAdditionalInformation.AutopaymentProviderDiffers;
						returnVal.AdditionalInfoText = "Auto-Prepayment provider is not the provider of the procedure.";
					}
					break;
					#endregion
					#region UpdateRecord
				case EValidationOperation.UpdateRecord:
					// Codes with RemoveTooth 2 change the dentition and cannot be saved as plain
					// updates.
					if (this.ProcedureCode.RemoveTooth == 2)
					{
						returnVal.Result = EDBResult.ValidationFailed;
						returnVal.AdditionalInfoText = "Dentition changes must occur with the dentition class.";
					}
					break;
					#endregion

			}
			return returnVal;
		}

		/// <summary>
		/// Property providing access to the unique identifier for this object.
		/// <see cref="IProgressItemContainer.UniqueIdentifier"/>
		/// </summary>
		public long UniqueIdentifier
		{
			get 
			{ 
				long code = 0;
				//Type specification
				code = 2;
				//ProcedureID;
				code <<=32;
				code += ProcedureId;
				return code;
			}
		}
		#region Display, lookup and intra-object associated items.
		/// <summary>
		/// Provides access to the internal note of the procedure
		/// </summary>
		public string Note
		{
			get { return m_procedure.Note; }
		}

		/// <summary>
		/// Returns the ada code for the procedure code associated with this item
		/// </summary>
		public string AdaCode
		{
			get { return ProcedureCode.ADACode; }
		}

		/// <summary>
		/// Provides the procedure code description for "this" object.
		/// </summary>
		public string Description
		{
			get{return ProcedureCode.Description;}
		}

		/// <summary>
		/// Provides a string approximation of the tooth number a particular
		/// procedure covers.
		/// </summary>
		public string ToothString
		{
			get
			{
				string returnVal = "";
				int codeId = this.ProcedureCodeId;
				if (codeId != 0)
				{
					ProcedureCodeRecord procCode = this.ProcedureCode;
					if (procCode != null)
					{
						returnVal = GetToothString(m_procedure.RangeStart, m_procedure.RangeEnd, procCode.TreatmentArea, procCode.AdditionalCodesFlag, RallatoSysCache.Practice.ToothNumberingSystem);
					}
				}
				return returnVal;
			}
		}

		/// <summary>
		/// Provides a string version of a procedure's label. Specifically
		/// the ada code along with the surface string.
		/// </summary>
		public string TxCaseNodeLabel
		{
			get
			{
				string returnVal = "";
				try
				{
					string surf = null;
					string procDescrip = this.ProcedureCode.Description;
					if (this.ToothString.Length > 0)
					{
						surf = "#" + ToothString;
						switch (this.ProcedureCode.TreatmentArea)
						{
							case EProcedureTreatmentArea.Surfaces:
							case EProcedureTreatmentArea.AreaSextant:
							case EProcedureTreatmentArea.AreaQuadrant:
								surf += " " + this.Surface;
								break;
						}
					}
					else
					{
						surf = this.Surface;
					}
					if (this.ReferralId > 0)
					{
						if (this.ReferralType == EProviderReferralType.Provider)
						{
							procDescrip += " (R>) ";
						}
						if (this.ReferralType == EProviderReferralType.Patient)
						{
							procDescrip += " (<R) ";
						}
					}
					if (surf.Length > 0)
					{
						returnVal = string.Format("{0}: {1} [{2}]", this.ProcedureCode.TruncatedAdaCode, procDescrip, surf);
					}
					else
					{
						returnVal = string.Format("{0}: {1}", this.ProcedureCode.TruncatedAdaCode, procDescrip);
					}
				}
				catch
				{
				}
				return returnVal;
			}
		}

		/// <summary>
		/// Gets a short version of the chart status(how it displays in the UI).
		/// </summary>
		public string StatusString
		{
			get
			{
				string retVal = "";
				switch(this.m_procedure.ChartStatus)
				{
					case EChartStatus.Existing:
						retVal = "EO";
						break;
					case EChartStatus.ExistingWork:
						retVal = "E";
						break;
					case EChartStatus.TreatmentPlan2:
					case EChartStatus.TreatmentPlan3:
					case EChartStatus.TreatmentPlan3Alt:
					case EChartStatus.TreatmentPlanned:
						retVal = "TP";
						break;
					case EChartStatus.Condition:
						retVal = "CON";
						break;
					default:
						retVal = "C";
						break;


				}
				return retVal;
			}
		}

		/// <summary>
		/// Gets a boolean value indicating whether or not this object represents
		/// a treatment planned procedure.
		/// </summary>
		public bool IsTreatementPlanned
		{
			get
			{
				bool isTxPlan = false;
				switch(m_procedure.ChartStatus)
				{
					case EChartStatus.TreatmentPlan2:
					case EChartStatus.TreatmentPlanned:
					case EChartStatus.TreatmentPlan3:
					case EChartStatus.TreatmentPlan3Alt:
						isTxPlan = true;
						break;
				}
				return isTxPlan;
			}
		}

		/// <summary>
		/// Provides a handy way to look up the procedure code information
		/// associated with this objects procedure code Id.
		/// </summary>
		public ProcedureCodeRecord ProcedureCode
		{
			get
			{
				if (m_procCode == null || m_procCode.CodeId != m_procedure.ProcCodeId)
				{
					// A cached code whose CodeId is -1234321 is kept even when it no longer
					// matches ProcCodeId, so it is never replaced by a lookup.
					if (m_procCode == null || m_procCode.CodeId != -1234321)
					{
						m_procCode = RallatoSysCache.ProcedureCodes.LookUpById(m_procedure.ProcCodeId);
					}
				}
				return m_procCode;
			}
		}
	
		/// <summary>Provides a string version of some tooth sets.</summary>
		/// <param name="toothRangeStart">First tooth of set.</param>
		/// <param name="toothRangeEnd">Last tooth of set.</param>
		/// <param name="etreatmentArea">Tremtment area of associated procedure.</param>
		/// <param name="additionalCF">Additional code flags of associated procedure (if treatment area is mouth).</param>
		/// <param name="toothSystem">The tooth numbering system to use for display.</param>
		/// <returns>A string version of the begin end tooth numbers.</returns>
		/// <remarks>The code in here should move out of here and into a centralized static
		/// location for the assist project.  This is where it belongs but did not originally look like
		/// it would be static code.  We should at the very least create a interface or abstract base class
		/// that we can inherit in the future, a procedure code cursor for example, that would be of help in this regard.
		/// </remarks>
		public static string GetToothString(ERallatoToothNumber toothRangeStart, ERallatoToothNumber toothRangeEnd, EProcedureTreatmentArea etreatmentArea, EAdditionalCodesFlag additionalCF, EToothNumberingSystem toothSystem)
		{
			string retstring = "";
			switch(etreatmentArea)
			{
				case EProcedureTreatmentArea.AreaQuadrant:
					// For quadrant and sextant codes, the additional-codes flag value is reused as
					// the quadrant or sextant number.
					retstring = MouthFilter.GetQuadrantString((EProcedureQuadrant)(byte)(int) additionalCF);
					break;
				case EProcedureTreatmentArea.AreaSextant:
					retstring = MouthFilter.GetSextantString((EProcedureSextant)(byte)(int) additionalCF);
					break;
				default:
					// A zero start tooth yields an empty string for tooth-based areas.
					if (toothRangeStart != 0)
					{
						retstring = MouthFilter.GetToothString(toothRangeStart);
						if (toothRangeStart != toothRangeEnd)
						{
							// Anterior/posterior mouth codes join the two teeth with "*" rather
							// than "-", because they list separate ranges and not one span.
							if (etreatmentArea == EProcedureTreatmentArea.Mouth && additionalCF == EAdditionalCodesFlag.AnteriorPosteriorChoice)
							{
								retstring += "*";
							}
							else
							{
								retstring += "-";
							}
							retstring += MouthFilter.GetToothString(toothRangeEnd);
						}
					}
					break;
			}
			return retstring;
		}

		/// <summary>Constructor method used to obtain an instance of procedure container.</summary>
		/// <param name="patient">Patient to which the created procedure will belong.</param>
		/// <param name="procedureCodeId">Id of the procedure code used to create the underlying procedure record.</param>
		/// <param name="echartStatus">Status of the underlying procedure record.</param>
		/// <param name="erangeStart">Beginning of the tooth range covered.</param>
		/// <param name="erangeEnd">End of the tooth range covered.</param>
		/// <returns>An instance of the procedure container class.</returns>
		public static ProcedureContainer SetupCreateContainer(Patient patient, int procedureCodeId, EChartStatus echartStatus, ERallatoToothNumber erangeStart, ERallatoToothNumber erangeEnd)
		{

			Rallato.PORep.Progress.ProcedureRecord currentProcedure = new Rallato.PORep.Progress.ProcedureRecord();
			ProcedureCodeRecord procedureCode = RallatoSysCache.ProcedureCodes.LookUpById(procedureCodeId);
			ProcedureContainer procedureContainer = new ProcedureContainer(currentProcedure);

			// A code marked as a condition always creates a Condition record, whatever status is
			// requested.
			if (procedureCode.Condition == 1)
			{
				currentProcedure.ChartStatus = EChartStatus.Condition;
			}
			else
			{
				currentProcedure.ChartStatus = echartStatus;
			}
			currentProcedure.PatientId =patient.PatientId;
			currentProcedure.GuarantorId = patient.GuarantorId;
			currentProcedure.ProviderId = patient.PrimaryProviderId;
			currentProcedure.ProcCodeId = procedureCodeId;
			currentProcedure.CreateDate = DateTime.Now;
			currentProcedure.Date = DateTime.Now;
			currentProcedure.RangeStart = erangeStart;
			currentProcedure.RangeEnd = erangeEnd;
			currentProcedure.MaterialCost = procedureCode.MatExpense;
			currentProcedure.LabExpense = procedureCode.LabExpense;
			// The surface string has to exist before the amount is calculated.
			procedureContainer.GenerateSurfaceString();
			procedureContainer.FigureDBIState(patient);
			//This results in a database update - also have to save surfaces before doing this.
			procedureContainer.CalculateAmount(patient);
			return procedureContainer;
		}

		/// <summary>Sets the mesial, occlusal, distal, lingual, facial, and class five properties.</summary>
		/// <param name="mesial">Mesial value.</param>
		/// <param name="occlusal">Occlusal value.</param>
		/// <param name="distal">Distal value.</param>
		/// <param name="lingual">Lingual value.</param>
		/// <param name="facial">Facial value.</param>
		/// <param name="classFive">Class Five value.</param>
		public void SetSurfaces(short mesial, bool occlusal, bool distal, bool lingual, bool facial, bool classFive)
		{
			m_procedure.Mesial = mesial;
			m_procedure.Occlusal = occlusal;
			m_procedure.Distal = distal;
			m_procedure.Lingual = lingual;
			m_procedure.Facial = facial;
			m_procedure.ClassFive = classFive;
			GenerateSurfaceString();
		}

		/// <summary>Determines surface values based on the surface letter string.</summary>
		public void SetSurfaces()
		{
			string OSurfaces = "OI";
			string FSurfaces = "BF";

			m_procedure.Mesial = m_procedure.Surface.IndexOf('M',0) != -1?(short) 1:(short) 0;
			m_procedure.Occlusal = (m_procedure.Surface.IndexOfAny(OSurfaces.ToCharArray(),0) == -1) ? false : true;
			m_procedure.Distal = (m_procedure.Surface.IndexOf('D', 0) == -1) ? false : true;
			m_procedure.Lingual = (m_procedure.Surface.IndexOf('L', 0) == -1) ? false : true;
			m_procedure.Facial = (m_procedure.Surface.IndexOfAny(FSurfaces.ToCharArray(),0) == -1)?false:true;
			m_procedure.ClassFive = (m_procedure.Surface.IndexOf('5', 0) == -1) ? false : true;
		}

		/// <summary>Sets the surface of the record as well as the surface values ( <see cref="SetSurfaces()"/> ).</summary>
		/// <param name="SurfaceString"> String used to set the surface property and the surface values.</param>
		public void SetSurfaces (string SurfaceString)
		{

			Surface = SurfaceString;
			SetSurfaces();
		}	
	
		/// <summary>Invalidates a procedure if possible.</summary>
		/// <param name="invaliateTime">The date used to "invalidate" a procedure.</param>
		/// <returns>If succesful the procedure associated with this container will be marked as "invalid."  An appropriate
		/// result will be returned if it is not. The procedure should be resorted via ItemCollection(ItemCollection.Resort())
		/// or refreshed.</returns>
		/// <remarks>This code is historical, i.e, not what you are seeing works.  There is a method call in the legacy that does
		/// exactly this instead, and without the use of an amount.  We need to update this code to accomodate that. </remarks>
		public EInvalidateConditionResult InvalidateCondition(DateTime invaliateTime)
		{
			EInvalidateConditionResult res = EInvalidateConditionResult.UndefinedError;
			if (m_procedure.ChartStatus == EChartStatus.Condition || (m_procedure.ChartStatus == EChartStatus.Completed && this.History))
			{
				if (this.ChartStatus == EChartStatus.Condition)
				{
					// Conditions cannot be invalidated before their own date. An earlier date
					// leaves the result as UndefinedError.
					if (invaliateTime.Date >= Date.Date)
					{
						m_procedure.TpDate = invaliateTime;
						res = EInvalidateConditionResult.Sucess;
					}
				}
				else if(!IsInvalidated)
				{
					m_procedure.PaintFlag = 1;
					res = EInvalidateConditionResult.Sucess;
				}
				else
				{
					res = EInvalidateConditionResult.AlreadyInvalidated;
				}
			}
			else
			{
				res = EInvalidateConditionResult.NotACondition;
			}
			return res;
		}
		#endregion
		#region Helpers

		/// <summary>
		/// Creates an copy of procedures (for TP) and associates it w/ a given case.
		/// </summary>
		/// <param name="itemCollection">Used to add the procedure to the internal observer list.</param>
		/// <param name="chartStatus">Chart status of the clone</param>
		/// <param name="caseId">Case to associate this copy with.</param>
		/// <returns>A new procedure clone, or null if there was an error. </returns>
		internal ProcedureContainer CreateTxClone(ProgressItems itemCollection, EChartStatus chartStatus, int caseId)
		{
			
			try
			{
				//First clone the object and set it to a new treatement plan procedure.
				//Clone does not initialize all members with a new instance.
				ProcedureContainer retProc = new ProcedureContainer();
				Rallato.PORep.Progress.ProcedureRecord newRecord =(Rallato.PORep.Progress.ProcedureRecord)(m_procedure.Clone());
				newRecord.ChartStatus = chartStatus;
				newRecord.TxCaseId = caseId;
				// A zero id with KeyValueChanged false makes Save insert a new row. The new id is
				// then used for the cloned note.
				newRecord.ProcedureId = 0;	//<-- required for save
				newRecord.KeyValueChanged = false;
				bool success = false; 
				if(newRecord.Save())
				{
					success = true;
					// A null note, or any non-empty note, is copied to the clone.
					if(this.Note == null || this.Note.Length != 0)
					{
						ProcedureRecord.ProgressNoteRecord clonedNote = new ProcedureRecord.ProgressNoteRecord();

						clonedNote.Text = this.Note;

						clonedNote.NoteId = newRecord.ProcedureId; //<-- generated from result of save
						clonedNote.KeyValueChanged = false;	//<--This is required for save operation
						clonedNote.Save();
					}
				}
				if(success)
				{
					retProc.m_procedure = newRecord;

					//Now that the record has been created in the database we just need to add it to the queue and resort.
					itemCollection.Add(retProc);
				}
				// If the save fails, null is returned and nothing is added to the
				// collection.
				return success ? retProc : null;
			}
			catch(Exception e)
			{
				Console.WriteLine("Error creating procedure clone." + e.Message);
			}
			return null;
		}

		//Used by DbAdd
		private EDBResult InsertNewChartingProcedure(Patient patient, string providerId)
		{
			EDBResult retVal = EDBResult.GenericOperationFailure;
			m_procedure.ProviderId = providerId;		//beginning info.

			// Dentition codes only toggle the tooth's dentition. No procedure row is saved and
			// nothing is added to the collection.
			if (this.ProcedureCode.RemoveTooth == 2)
			{
				////The procedure code ends with the pos flag.
				if (patient.Progress.Dentition.SetDentition(MouthFilter.GetToothPosition(m_procedure.RangeStart), EDentitionChangeRequest.Toggle))
				{
					retVal = EDBResult.Success;
				}
				return retVal;
			}

			//Not Added: Determination if procedure should be auto validated.
			//Not Tested: Logically there should be a condition start date and end date used to 
			//establish validity.  These elements are not shown anywhere.

			ProcedureContainer.ProcedureCodeRemapper.Remap(m_procedure);

			if ((this.ChartStatus == EChartStatus.ExistingWork) 
				|| (this.ChartStatus == EChartStatus.Existing) 
				|| (this.ChartStatus == EChartStatus.Completed))
			{
				ProcedureCodeRemapper.EachAdditionalCodeRemap(patient.Progress.Items, m_procedure);
			}
			// A referral resets the amount, but CalculateAmount runs afterwards and also yields
			// zero for provider referrals, so the two steps agree.
			if(patient.Progress.ReferralInfo.ReferralId != 0)
			{
				UpdateReferralInfo(patient);
				//Need to update ClaimInforec Rec.
				patient.UpdateClaimInfoRec(patient.Progress.ReferralInfo.ReferralId, patient.Progress.ReferralInfo.ReferralIdNumber, patient.Progress.ReferralInfo.ReferralType);
			}

			GenerateSurfaceString();

			//This results in a database update - also have to save surfaces before doing this.
			CalculateAmount(patient);
			//Not Tested: specifications require that a tx case be auto assigned if it did not exist already.
			if(this.ChartStatus == EChartStatus.TreatmentPlan2
				|| this.ChartStatus == EChartStatus.TreatmentPlan3
				|| this.ChartStatus == EChartStatus.TreatmentPlan3Alt)
			{
				if(this.TxCaseId == 0)
				{
					AssignProcToDefaultTxCase(patient);
				}
			}
			
			//Attempt to save the record, if success, attempt to use internal legacy database functions to update all financial information and
			//auto attach any neccessary diagnostic codes.
			if (((Persistent)m_procedure).Save())
			{
				
				LegacyFuncs.UpdateProcedureFinancials(m_procedure.ProcedureId);
				if (LegacyFuncs.AutoAttachDiagnosticCodes(ProcedureId))
				{
					//Set the procedure back to ensure that it's status is the same as that of the db.
					if(!m_procedure.Load(m_procedure.ProcedureId))
					{
						this.Diagnostic = true;
					}
				}

				patient.Progress.Items.Add(this);	//implicit events
				switch (this.ProcedureCode.CopyNoteTo)
				{
					case ECopyProcedureCodeNoteTo.Clinical:
						patient.Progress.Items.RefreshClinicalNotes();
						break;
					case ECopyProcedureCodeNoteTo.Receipt:
						break;
				}
	
				retVal = EDBResult.Success;
			}
			return retVal;
		}

		/// <summary>
		/// Verifies and if necessary assigns a record to the default case.
		/// </summary>
		public void AssignProcToDefaultTxCase(Patient patient)
		{
			TxCase defaultCase = patient.Progress.TreatmentCases.DefaultCase;
			if (defaultCase == null)
			{
				// A missing default case is created here, expiring one year from now.
				patient.Progress.TreatmentCases.CreateNewDefaultCase("Case created as a result of newly added procedure", DateTime.Now.AddYears(1), null);
				defaultCase = patient.Progress.TreatmentCases.DefaultCase;
			}
			if (defaultCase != null)
			{
				// A procedure is reassigned only when it has no case or its case no longer exists.
				if(this.TxCaseId == 0 || patient.Progress.TreatmentCases.FindCaseById(this.TxCaseId) == null)
				{
					this.TxCaseId = defaultCase.CaseId;
					this.TxCasePosition = 0;
				}
			}
			else
			{
				this.TxCaseId = 0;
				this.TxCasePosition = 0;
				System.Console.WriteLine("Error default case not created");
			}
		}

		private void UpdateReferralInfo(Patient patient)
		{

			// Conditions never carry a referral.
			if (this.m_procedure.ChartStatus != EChartStatus.Condition)
			{
				this.m_procedure.ReferralId = patient.Progress.ReferralInfo.ReferralId;

				if (patient.Progress.ReferralInfo.ProviderReferralType == EProviderReferralType.Provider)
				{
					//Referral From.
					m_procedure.Amount = 0.00M;
				}
				m_procedure.ReferralType = patient.Progress.ReferralInfo.ProviderReferralType;
					
				ReferralContainer refContainer = new ReferralContainer(m_procedure.ReferralId, m_procedure.PatientId, m_procedure.Date);
				EReferralType refType = EReferralType.ProviderReferral;
				if (m_procedure.ReferralType == EProviderReferralType.Provider)
				{
					refType = EReferralType.ProviderReferral;
				}
				else
				{
					refType = EReferralType.PatientRefer;
				}
				refContainer.UpdateReferralActRec(m_procedure.ReferralId, m_procedure.PatientId, m_procedure.ReferralType, m_procedure.Date, refType);
			}

		}

		private decimal GetFeeScheduleAmount(Patient patient)
		{
			//Fee Schedule.
			int fSchedNo = patient.FeeSchedule;
			decimal tempVal = 0.0M;
			// The fee schedule is chosen in this order: the patient's own, then the primary dental
			// insurance's, then the provider's, then schedule 1.
			if(fSchedNo == 0 && patient.HasPrimaryDentalIns)
			{
				fSchedNo = patient.PrimaryDentalInsurance.FeeSchedule;
			}
			
			if(fSchedNo == 0)
			{
				//What does this do, and why does it do it, are we assuming that 
				//lookup on a blank will never fail, which we have seen it do.....
				Provider prov = RallatoSysCache.Users.FindById(m_procedure.ProviderId);
				if(prov.ProviderId != "")
				{
					fSchedNo = prov.FeeScheduleId;
				}
			}
			
			if(fSchedNo == 0)	//Provider did not have a fee schedule
				fSchedNo = 1;	//Use default fee schedule.

			FeeScheduleRecord feeSched = new FeeScheduleRecord(this.ProcedureCodeId, (short) fSchedNo);
			tempVal = feeSched.Amount;
			return tempVal;
		}	

		/// <summary>
		/// Calculate Amount, takes all available information into account so that it
		/// is recalculated prior to save operations.
		/// </summary>
		public void CalculateAmount(Patient patient)
		{

			decimal tempFeeSchedAmount = 0.0M;

			// Conditions and procedures referred out to a provider always cost zero.
			if(m_procedure.ChartStatus != EChartStatus.Condition)
			{

				if(m_procedure.ReferralId == 0 || m_procedure.ReferralType != EProviderReferralType.Provider)
				{

					// In Canada, material and lab costs are added on top of the scheduled fee.
					if(RallatoSysCache.Practice.BusinessRegion == EBusinessRuleRegion.Canada)
					{
						tempFeeSchedAmount = m_procedure.MaterialCost + m_procedure.LabExpense;
					}
					tempFeeSchedAmount += GetFeeScheduleAmount(patient);

				}
			}
			m_procedure.Amount = tempFeeSchedAmount;
		}

		#region Reassign Provider
		public EDBResult ReassignProvider(string providerId, Patient patient)
		{
			EDBResult dbResult = EDBResult.Undefined;
			
			//Disable Events
			patient.Progress.Items.SuspendEvents();
			
			try
			{
				// The record is reloaded first so the history check and the provider comparison
				// use stored values.
				Refresh(patient);
				if(this.History)
				{
					dbResult = EDBResult.OperationNotValidForArchivedRecord;
				}
				else if(m_procedure.ProviderId == providerId)
				{
					dbResult = EDBResult.Success;
				}
				else
				{
					//Persist the procedure.
					if(((Persistent)m_procedure).Update() && LegacyFuncs.ChangeProcedureProvider(m_procedure.ProcedureId, providerId))
					{
						dbResult = EDBResult.Success;
					}

					//If success in modification
					if(dbResult == EDBResult.Success)
					{
						// Reload the procedure, otherwise set the provider id local to the object.
						if(!m_procedure.Load(m_procedure.ProcedureId))
						{
							m_procedure.ProviderId = providerId;
						}
						
						//Raise events.
						POAEventArgs eventArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
						eventArgs.ModifiedObjects = new object[]{this};
						patient.Progress.Items.OnInfoChanged(eventArgs);
					}
				}

			}
			catch(Exception e)
			{
				Console.WriteLine("Unexpected exception ocurred in Reassign Provider." + e.Message);
			}
			//re-enable events.
			patient.Progress.Items.ResumeEvents();

			return dbResult;
		}
		#endregion

		///<summary>Reloads the record and calls onInfoChanged if the object's state force it.</summary>
		/// <seealso cref="Rallato.POAssist.Progress.ProgressItems.OnInfoChanged"/>
		public void Refresh(Patient patient)
		{
			//Reload the record.
			if(m_procedure.Load(m_procedure.ProcedureId))
			{
				//INfo changed event.
				POAEventArgs eventArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
				eventArgs.ModifiedObjects = new object[]{this.m_procedure};
				patient.Progress.Items.OnInfoChanged(eventArgs);
			}
		}
		
		//Used In DbAdd
		//Used to generate a single text string using the combinations of M,O/I,D,L,F/B
		private void GenerateSurfaceString()
		{
			ProcedureCodeRecord procCode = ProcedureCode;
			EBusinessRuleRegion  region = RallatoSysCache.Practice.BusinessRegion;
			switch (procCode.TreatmentArea)
			{
				case EProcedureTreatmentArea.AreaQuadrant:
				{
					// For quadrant and sextant codes, the area number lives in Mesial and is
					// turned into its label here.
					m_procedure.Surface = Rallato.POAssist.Progress.Mouth.MouthFilter.GetQuadrantString((EProcedureQuadrant)(byte)m_procedure.Mesial);
					break;
				}
				case EProcedureTreatmentArea.AreaSextant:
				{
					m_procedure.Surface = Rallato.POAssist.Progress.Mouth.MouthFilter.GetSextantString((EProcedureSextant)(byte)m_procedure.Mesial);
					break;
				}
				case EProcedureTreatmentArea.Surfaces:
				{
					// An existing surface string is never rebuilt from the individual flags. The
					// flags are used only when Surface is empty.
					if (m_procedure.Surface == null || m_procedure.Surface.Length == 0)
					{
						{
							string surfaces = "";
							if (m_procedure.RangeStart != ERallatoToothNumber.None)
							{
								//add in surface information.	BF
								EToothPosition tPos = MouthFilter.Position(MouthFilter.GetToothPosition(m_procedure.RangeStart));
								if (m_procedure.Mesial != 0)
								{
									surfaces = "M";
								}
								if (m_procedure.Occlusal == true)
								{
									if (tPos == EToothPosition.Anteriors)
									{
										surfaces += "I";
									}
									else
									{
										surfaces += "O";
									}
								}
								if (m_procedure.Distal == true)
								{
									surfaces += "D";
								}
								if (m_procedure.Lingual == true)
								{
									surfaces += "L";
								}
								if (m_procedure.Facial == true)
								{
									if (tPos == EToothPosition.Anteriors)
									{
										surfaces += "F";
									}
									else
									{
										surfaces += "B";
									}
								}
								if (m_procedure.ClassFive == true)
								{
									surfaces += "5";
								}
								// Only the two-letter pairs MD, LF and LB get a comma between
								// them. All other combinations stay concatenated.
								if (surfaces.Length == 2)
								{
									if (surfaces == "MD")
									{
										surfaces = "M,D";
									}
									else if (surfaces == "LF")
									{
										surfaces = "L,F";
									}
									else if (surfaces == "LB")
									{
										surfaces = "L,B";
									}
								}
							}
							m_procedure.Surface = surfaces;
						}
					}
					break;
									
				}
			}
		}

		//Used in DbAdd.
		private void FigureDBIState(Patient patient)
		{
			m_procedure.DonotBillIns = ProcedureCode.DoNotBill;
			if (!m_procedure.DonotBillIns && patient.HasPrimaryDentalIns)
			{
				//There is dental insurance, figure if we should do not bill it.
				m_procedure.DonotBillIns = patient.PrimaryDentalInsurance.DoNotBill;
			}
		}


		//Used in UpdateChartStatus
		private DBOpResult SetStatusToComplete(Patient patient)
		{
			DBOpResult dbr = new DBOpResult(EDBResult.Success);
			patient.Progress.Items.SuspendEvents();
			//Tell legacy to set all related information correctly.
			try
			{
				Refresh(patient);
				// Only procedures that are not yet completed, existing or conditions are passed to
				// the completion routine. Any other status returns Success without doing anything.
				if(m_procedure.ChartStatus != EChartStatus.Completed && m_procedure.ChartStatus != EChartStatus.ExistingWork && m_procedure.ChartStatus != EChartStatus.Existing && m_procedure.ChartStatus != EChartStatus.Condition)
				{
					bool displayDialog = false;
					//Referral
					if(m_procedure.ReferralId != 0 && m_procedure.ReferralType == EProviderReferralType.Patient && !RegFuncs.GetAppSettingsBool("GENERAL", "RefPrintRemind", false))
					{
						displayDialog = true;
					}

					if (m_procedure.Update())
					{
						//update legacy info.
						if(!LegacyFuncs.SetProcedureToComplete(m_procedure.ProcedureId))
						{
							dbr.Result = EDBResult.GenericOperationFailure;
							dbr.AdditionalInfoText = "The call to the legacy code failed.";
						}
						else
						{
							//Need to print the dialog box AFTER the data has been saved.  This ensures that even if the common dialog
							//fails, the procedure has been completed properly. We pass back a value to the controlling layer
							//indicating that it should gather the necessary information and present the dialog. 
							if(displayDialog)
							{
								//Status returned via dbr object
								dbr.Result = EDBResult.SuccessWithInfo;
								dbr.AdditionalInfoText = "The procedure was referred by another provider, application settings indicate that the user may wish to print a referral recap report.";
								dbr.AdditionalInformation = EDBAdditionalInformation.ShouldQueryReferralRecapReport;
							}
						}
						//Reload the item
						m_procedure.Load(m_procedure.ProcedureId);
						//Raise Event
						POAEventArgs eventArgs = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
						eventArgs.ModifiedObjects = new object[]{this};
						patient.Progress.Items.OnInfoChanged(eventArgs);
						switch(ProcedureCode.CopyNoteTo)
						{
							case ECopyProcedureCodeNoteTo.Clinical:
								patient.Progress.Items.RefreshClinicalNotes();
								break;
						}
					}
					else
					{
						dbr.Result = EDBResult.GenericOperationFailure;
						dbr.AdditionalInfoText = "The procedure record could not be updated.";
					}
				}
			}
			catch(Exception e)
			{
				dbr.Result = EDBResult.GenericOperationFailure;
				dbr.AdditionalInfoText = e.Message;
				Console.WriteLine("SetStatusToComplete failed:" + e.Message);
			}
			//Raise events.
			patient.Progress.Items.ResumeEvents();
			return dbr;
		}

		#endregion

	}
}
