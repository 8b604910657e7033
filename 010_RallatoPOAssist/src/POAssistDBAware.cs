/*
 * Contracts for objects that add, update, delete, validate and reload their own database data,
 * with a variant that takes the owning patient, plus the result and extra-information codes
 * carried back in DBOpResult.
 */
using Rallato.PORep;
using Rallato.PORep.FamilyFile;

namespace Rallato.POAssist
{
	public interface IDBAware
	{
		DBOpResult DbAdd();
		DBOpResult DbUpdate();
		DBOpResult DbDelete();
		/// <summary>
		/// Subscriber calls Validate at the start of DbAdd, DbUpdate and Reload, and writes only
		/// when the result is Success or SuccessWithInfo.
		/// </summary>
		DBOpResult Validate( EValidationOperation eOperation);
		DBOpResult Reload();
	}


	public interface IPatientRelatedDBAware
	{
		DBOpResult DbAdd(Patient patient);
		DBOpResult DbUpdate(Patient patient);
		DBOpResult DbDelete(Patient patient);
		DBOpResult Validate(EValidationOperation eOperation, Patient patient);
		DBOpResult Reload(Patient patient);
	}

	public enum EDBResult
	{
		/// <summary>
		/// Undefined is 0, so it is the value of a result that was never set.
		/// </summary>
		Undefined,
		Success, 
		SuccessWithInfo,
		ValidationFailed,
		ValidationFailedWithInfo,
		GenericOperationFailure,
		InvalidPatient,
		OperationNotValidForArchivedRecord,
		NotInValidStateForDeletion,
		NoAdditionalRecordsMayBeAdded,
		NotInValidStateForAddition,
		DataLenghtExceededAllowed,
		UpdateFailedBecauseRecordWasDeleted,
		RecordWasInUse,
		CanceledWarning,
		Resurrected,
		SuccessRequiresNetworkRefresh,
		keResultNoActionRequired,
		/// <summary>
		/// These names alias Success, so a check against Success also matches them.
		/// </summary>
		Created = Success,
		keResultSucceed = Success
	};

	public enum EDBAdditionalInformation
	{
		Undefined,
		NoAdditionaInfo,
		ShouldQueryReferralRecapReport,
		NotDirty,
		PartialDataUpdate,
		InvalidPatient,
		RecordModifiedFromEditedCopy,
		AutopaymentProviderDiffers,
		RecordLimitExeceded,
		DatabaseConstraintFailed,
		InvalidFileFormat,
		keADOwnershipUpdateFailed

	};
}
