/*
 * Loads the attachment rows whose owner is an insurance carrier with a company name in a range.
 * The caller's entity type sets both the attached-to type and the InsuranceType the carrier must
 * have.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Documents;

namespace Rallato.PORep.Documents
{
	/// <summary>
	/// An attachment of one of the dental or medical carriers whose company name lies in a range.
	/// </summary>
	[TableMapping("DocAttachment_dat")]
	public class InsuranceAttachmentOJRecord : DocAttachmentRecord, IGetAttachmentSubRecord
	{

		public InsuranceAttachmentOJRecord()
		{
		}

		public DocAttachmentRecord GetAttachmentSubRecord()
		{
			// Returns the same object typed as its base, so callers of the interface get this row
			// itself.
			return this;
		}

		public static EntityCollection LoadByRange(string rangeStart, string rangeEnd, EAttachmentEntityType carrierType)
		{
			object[] range = NameRange.Values(rangeStart, rangeEnd);
			// Arguments fill the ? marks in order: the entity type, the three range values, then
			// InsuranceType, which is 0 for DentalCarrier and 1 for any other type.
			return new Manager().CreateConnection().GetEntities(typeof(InsuranceAttachmentOJRecord),
				"WHERE `AttachedToType` = ? AND `AttachToId` IN (SELECT `InsId` FROM `Ins_dat` " + NameRange.Clause("`InsCoName`") +
				" AND `InsuranceType` = ?) ORDER BY `AutoIncKey`",
				carrierType, range[0], range[1], range[2], carrierType == EAttachmentEntityType.DentalCarrier ? 0 : 1);
		}
	}
}
