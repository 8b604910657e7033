/*
 * Maps the Document Center's permission names onto the legacy security permissions, and passes
 * rights checks and the logged-in user lookup straight to Rallato.BizRules.Password.
 */
namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// The security rights the Document Center asks for, checked through the legacy password rules
	/// (Rallato.BizRules.Password), which prompt for a user who holds the right when needed.
	/// </summary>
	public static class Password
	{
		/// <summary>
		/// Each member takes the number of a legacy permission, so a member can be cast back to
		/// that permission without a lookup table; several names differ from the legacy names they
		/// map to.
		/// </summary>
		public enum EPermission : short
		{
			DOCUMENT_CENTER_DELETEDOCUMENT = Rallato.BizRules.Password.ESecurityPermissions.DocCenterDelete,
			ScanAttachmentSign = Rallato.BizRules.Password.ESecurityPermissions.DocCenterAttachmentsEdit,
			ManageInsurance = Rallato.BizRules.Password.ESecurityPermissions.InsurancePlanAddEdit,
			EditPracticeSetup = Rallato.BizRules.Password.ESecurityPermissions.PracticeSetupDefinitions,
			ChangeDefaultPrinter = Rallato.BizRules.Password.ESecurityPermissions.DocCenterPrint,
			IMAGE_EDIT = Rallato.BizRules.Password.ESecurityPermissions.ImageOpen,
			keDocumentsExportData = Rallato.BizRules.Password.ESecurityPermissions.DocCenterExport,
			DocCenter_EditMode = Rallato.BizRules.Password.ESecurityPermissions.DocCenterEditInfo,
			QReportQ = Rallato.BizRules.Password.ESecurityPermissions.PatQuestionnairePrint,
			Perio = Rallato.BizRules.Password.ESecurityPermissions.PerioModule,
			MoreInfo = Rallato.BizRules.Password.ESecurityPermissions.EditPatientInformation
		}

		public static bool CheckRights(EPermission permission)
		{
			// The cast works because each member holds the legacy permission's own number.
			return Rallato.BizRules.Password.CheckRights((Rallato.BizRules.Password.ESecurityPermissions)permission, 0);
		}

		public static string GetLoggedUserId()
		{
			return Rallato.BizRules.Password.GetLoggedUserId();
		}
	}
}
