/*
 * Wraps the password and security entry points of the native library named by k_PasswordDLLName
 * behind static methods. Enabled, CheckRights, GetLoggedUserId and DoesUserHaveRight first call
 * MiscUtils.InitRallato32, which initialises the database and native startup once and then only
 * checks its cached flag. They then call the native function with a zero window handle and map its
 * integer result to a managed value. ESecurityPermissions members are cast to short and sent as
 * the security option, so each member's position is what the native side receives. GetClinicId
 * dispatches to one of five native ID getters and falls back to -1.
 */
using System;
using System.Runtime.InteropServices;

namespace Rallato.BizRules
{
	// CODESCAN_WARN - CA2101 warnings are defined here on [DllImport] string parameters as these are known
	// to always be strings.  If these were not explicitly defined, the auto-marshaling code could crash
	// as it tries to decide which explicit marshaling is additionally required.
	public sealed class Password
	{
		/// <summary>
		/// Chooses which native getter GetClinicId calls; Undefined (0) matches no case, so it
		/// yields -1.
		/// </summary>
		public enum EClinicIdRequest : int
		{
			Undefined				= 0,
			ClinicInternalId		= 1,
			ClinicInternalDbId		= 2,
			UserInternalDbId		= 3,
			UserInternalId			= 4,
			UserDefaultDbId			= 5
		}

		/// <summary>
		/// Members take implicit values starting at 0 with ClearAudit and rising by one, as the
		/// trailing comments record; values up to 205 fit the short base type. Inserting, deleting
		/// or reordering a member shifts every later value sent to native code. For that reason
		/// Removed4, Removed3, Removed2 and Removed1 stay at 88, 92, 101 and 106.
		/// </summary>
		public enum ESecurityPermissions : short
		{
			ClearAudit,
			ApptsOpen, //1
			LedgerOpen, //2
			PasswordSetup, //3
			MonthEndUpdate, //4
			PracticeAnalysis, //5
			PaymentPlanAdd, //6
			DaySheetReport, //7
			BillingStatements, //8
			AgingReport, //9
			PaymentPlanReport, //10
			InsAgingReport, //11
			ProcessPaymentPlan, //12
			UtilizationReport, //13
			MultiCodeSetup, //14
			ContinuingCareSetup, //15
			DunningMessages, //16
			PracticeSetupDefinitions, //17
			ProcedureCodeSetup, //18
			PracticeResourceSetup, //19
			CoverageTables, //20
			PurgeUsedInsBenefits, //21
			EditUpdatedInsPmtTable, //22
			ReferralMaintenance, //23
			Preferences, //24
			AutoFeeScheduleChanges, //25
			DeleteReportsFromBatch, //26
			ElectronicClaimsSubmission, //27
			SendAuditToBatch, //28
			ReferralAnalysis, //29
			DaySheet_MTD_YTD, //30
			DeleteAppointment, //31
			PurgeAppointment, //32
			BreakAppointment, //33
			ApptViewsEdit, //34
			ApptScheduleSetup, //35
			ApptBookApptListsMenu, //36
			ScheduleAppointments, //37
			InsClaimsCreate, //38
			ContinuingCareModule, //39
			LetterMergeQuickLetters, //40
			PresenterModule, //41
			PerioModule, //42
			ChartModule, //43
			EditFamilyRelations, //44
			EditPatientInformation, //45
			LedgerSetupOptions, //46
			ChartSetupOptions, //47
			AddNewPatients, //48
			ClinicalNotes, //49
			TreatmentPlanManagement, //50
			PrintDisplayReports, //51
			CompletedProcsDelete, //52
			CompletedProcsEdit, //53
			CompletedProcsAdd, //54
			EditGuarantorNotes, //55
			AccessPracticeDataViaODBC, //56
			InsurancePlanAddEdit, //57
			ClinicalRecord, //58
			AnalysisSummaryReport, //59
			Prescriptions, //60
			MonthEndWizard, //61
			OfficeJournal, //62
			ApptDayNotes, //63
			ApptViewsAdd, //64
			ApptViewsDelete, //65
			EditAppointments, //66
			ApptsSetComplete, //67
			ApptPracticeSetup, //68
			ApptProviderSetup, //69
			AutoDial_JournalEntryAdd, //70
			CollectionsMgr, //71
			ConditionsAdd, //72
			ConditionsDelete, //73
			ConditionsEdit, //74
			CCClearPatient, //75
			CCEditPatient, //76
			CustomizeToolbars, //77
			DocCenterSetup, //78
			DocCenterViewerOpen, //79
			DocCenterAcquire, //80
			DocCenterDelete, //81
			DocCenterEditInfo, //82
			DocCenterExport, //83
			DocCenterAttachmentsEdit, //84
			DocCenter, //85
			DxPortModify, //86
			BridaToClaimTrackOverride, //87
			/// <summary>
			/// Placeholder slot 88; deleting it would renumber BridaToClaimTrackUpload and
			/// everything after it.
			/// </summary>
			Removed4, //88
			BridaToClaimTrackUpload, //89
			BridaToContEducation, //90
			BridaToCorrespCtr, //91
			Removed3, //92
			BridaToCorrespUpload, //93
			BridaToImport, //94
			BridaToInsCenter, //95
			BridaToLeasing, //96
			BridaToMyWebSite, //97
			BridaToPatientFinancing, //98
			BridaToPatientSetup, //99
			BridaToPatientUpload, //100
			Removed2, //101
			BridaToWebSyncWizard, //102
			BridaToReferralCenter, //103
			BridaToReferralSetup, //104
			BridaToReferralUpload, //105
			Removed1, //106
			BridaToSupplies, //107
			EmployersModify, //108
			ExistingProcsAdd, //109
			ExistingProcsDelete, //110
			ExistingProcsEdit, //111
			FamFileOpen, //112
			FastCheckOut, //113
			Finance_LateChargeAdd, //114
			Finance_LateChargesDelete, //115
			Finance_LateChargesEdit, //116
			ImageOpen, //117
			InsClaimsDelete, //118
			InsClaimsEdit, //119
			InsClaimsOpen, //120
			LabCaseMgrOpen, //121
			LabCaseSetup, //122
			LabCaseAdd, //123
			LabCaseDelete, //124
			LabCaseEdit, //125
			LedgerPlusHistory, //126
			AdjustmentsAdd, //127
			AdjustmentsDelete, //128
			AdjustmentsEdit, //129
			TreatmentPlansOpen, //130
			LettersAdd, //131
			LettersBirthday, //132
			LettersCollection, //133
			LettersCC, //134
			LettersDelete, //135
			LettersEdit, //136
			LettersInactivePatient, //137
			LettersMisc, //138
			LettersReferral, //139
			LettersWelcome, //140
			MedicalAlertsModify, //141
			MedicalAlertsView, //142
			MoreInfo_FamApptList, //143
			OfficeJournalAdd, //144
			OfficeJournalDelete, //145
			OfficeJournalEdit, //146
			OfficeMgrOpen, //147
			PatientAlertsModify, //148
			PatientNotesModify, //149
			PatientNotesView, //150
			PatientRxDelete, //151
			PatientRxAdd, //152
			PatQuestionnaireSetup, //153
			PatQuestionnareEdit, //154
			PatQuestionnaireOpen, //155
			PatReferralsAdd, //156
			PatReferralsDelete, //157
			PatientReferralsOpen, //158
			PatientArchive, //159
			PatientDelete, //160
			PmtAgreementTypesSetup, //161
			GuarPmtsAdd, //162
			InsPaymentsAdd, //163
			GuarPmtsDelete, //164
			InsPaymentsDelete, //165
			GuarPmtsEdit, //166
			InsPaymentsEdit, //167
			PracAnalCopySavePrint, //168
			PracAsstOpen, //169
			RxSetup, //170
			ProcLogReport, //171
			PrintApptViews, //172
			PrintCharts_ProgressNotes, //173
			PrintCCLists, //174
			PrintPmtAgreements, //175
			DocCenterPrint, //176
			PrintInsClaims, //177
			PrintLabCaseRx, //178
			OfficeJournalPrint, //179
			PrintPatientNotes, //180
			PatientRxPrint, //181
			PatQuestionnairePrint, //182
			PrintPerioLetters_Charts, //183
			PrintPAReports, //184
			PrintProvARTotals, //185
			PrintRefSlip_Recap, //186
			PrintRouteSlips, //187
			PrintTreatmentPlans, //188
			SendDocument, //189
			SendEBilling, //190
			SendReferrals, //191
			TreatmentPlansAdd, //192
			TreatmentPlansDelete, //193
			TreatmentPlansEdit, //194
			AdminUtilities, //195
			PostDatedChecks, //196
			ProviderIdSetup, //197
			ChartNotationsAddEdit, //198
			ChartNotationsView, //199
			ChartNotationsAddSig, //200
			TimeClockInOut, //201
			TimeClockSetup, //202
			TimeClockEditPunchesNotes, //203
			TimeClockPrintPunchRpt, //204
			TimeClockPrintPayrollRpt, //205
		}

		/// <summary>
		/// Returns the native password usage mode; Enabled treats only 0 as enabled.
		/// </summary>
		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_GetPswdUsageMode(IntPtr hWnd);

		/// <summary>
		/// Takes a window handle, a permission value and a startup flag; CheckRights treats only a
		/// return of 1 as granted.
		/// </summary>
		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_PasswordCheck(IntPtr hWnd, short SecurityOption, short StartUp);
		

		/// <summary>
		/// The native ANSI string result is converted to a managed string; a null native pointer
		/// becomes a null string.
		/// </summary>
		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private string RALLATO_GetLoggedInUserID(IntPtr hWnd);


		/// <summary>
		/// Checks a permission for an explicit user id instead of prompting; DoesUserHaveRight
		/// treats only 1 as granted.
		/// </summary>
		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int RALLATO_CheckUserRights([In] string UserId, short SecurityOption);
		

		/// <summary>
		/// This getter and the four below take no arguments and return an int ID; GetClinicId is
		/// the only caller shown.
		/// </summary>
		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int GetClinicInternalID();

		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int GetClinicInternalDBID();

		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int GetUserInternalDBID();

		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int GetUserInternalID();

		[DllImport(k_PasswordDLLName, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
		static extern private int GetUserDefaultDBID();

		/// <summary>
		/// Check to see if the Password function is Enabled
		/// </summary>
		public static bool Enabled()
		{
			//call an stdcall int function here to determine if we should prompt and use the Security subsystem
			MiscUtils.InitRallato32();
			// Any mode other than 0, including negative values, makes Enabled return false.
			if (RALLATO_GetPswdUsageMode((IntPtr)0)==0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Prompts for the given security right.
		/// </summary>
		/// <param name="eRight">eRight to check</param>
		/// <param name="startup">Optional</param>
		public static bool CheckRights(ESecurityPermissions eRight, short startup)
		{
			bool bRetVal = false;
			// Native initialisation must run before the password call. InitRallato32 retries on
			// each call until it succeeds once, and its result is not checked here.
			MiscUtils.InitRallato32();

			// Turn happy path so we don't drill a bunch of crazy (complexity) levels in below
			if (RALLATO_PasswordCheck((IntPtr)0, (short)eRight, startup) == 1)
			{
				// For example, CheckRights(ESecurityPermissions.LedgerOpen, 0) sends option 2 and
				// gets true only if the native check returns 1.
				bRetVal = true;
			}
			return (bRetVal);
		}

		/// <summary>
		/// Get the logged in User Id before calling login, that way you know what Security rights to pop. ;)
		/// </summary>
		/// <returns>string containing provider id, and an empty string if there is a loggin error</returns>
		public static string GetLoggedUserId()
		{
			string loggedUser="";
			MiscUtils.InitRallato32();
			// If the native call returns a null pointer, this replaces the initial empty string
			// with null, so callers may see either value.
			loggedUser = RALLATO_GetLoggedInUserID((IntPtr)0);
			return loggedUser;
		}

		/// <summary>
		/// See if a user has a right based on a user Id
		/// </summary>
		/// <returns> boolean indicating whether user has the right specified</returns>
		public static bool DoesUserHaveRight(string a_UserId, ESecurityPermissions eRight)
		{
			bool bRetVal = false;
			MiscUtils.InitRallato32();
			// Any non-1 result, including an error code, is reported as false. For example,
			// TimeClockInOut is sent as 201.
			if (RALLATO_CheckUserRights(a_UserId, (short)eRight) == 1)
			{
				bRetVal = true;
			}
			return (bRetVal);
		}

		public static long GetClinicId(EClinicIdRequest a_eType)
		{
			// -1 marks "no ID": it is returned for Undefined, for any value outside the listed
			// cases and for any exception from the native call.
			long ClinicId = -1;

			// The empty catch swallows every exception, such as a missing library or entry point,
			// leaving ClinicId at -1.
			try
			{
				// Each native int result widens to long without loss, so a native -1 is
				// indistinguishable from the fallback.
				switch (a_eType)
				{
					case EClinicIdRequest.ClinicInternalId: 
					{
						ClinicId = GetClinicInternalID();
					}
						break;
					
					case EClinicIdRequest.ClinicInternalDbId: 
					{
						ClinicId = GetClinicInternalDBID();
					}
						break;
					
					case EClinicIdRequest.UserInternalDbId: 
					{
						ClinicId = GetUserInternalDBID();
					}
						break;
					
					case EClinicIdRequest.UserInternalId: 
					{
						ClinicId = GetUserInternalID();
					}
						break;
					
					case EClinicIdRequest.UserDefaultDbId: 
					{
						ClinicId = GetUserDefaultDBID();
					}
						break;
					
					// Undefined and any integer cast to EClinicIdRequest outside 1 to 5 land here
					// and leave the -1 sentinel.
					default:
					{
					}
						break;
				}
			}
			catch {}

			// The value is either the native result or -1, never an exception.
			return (ClinicId);
		}

		/// <summary>
		/// Name of the password component DLL
		/// </summary>
		private const string k_PasswordDLLName = "Rallato32.DLL";
	}
}
