/*
 * Loads attachment rows that point at referral contacts whose Last First Middle name lies in a
 * range, with the caller choosing the attached-to type.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Documents;

namespace Rallato.PORep.Documents
{
	/// <summary>
	/// An attachment of one of the referral contacts whose name lies in a range.
	/// </summary>
	[TableMapping("DocAttachment_dat")]
	public class ReferralAttachmentOJRecord : DocAttachmentRecord, IGetAttachmentSubRecord
	{

		public ReferralAttachmentOJRecord()
		{
		}

		public DocAttachmentRecord GetAttachmentSubRecord()
		{
			return this;
		}

		public static EntityCollection LoadByRange(string rangeStart, string rangeEnd, EAttachmentEntityType referralType)
		{
			object[] range = NameRange.Values(rangeStart, rangeEnd);
			// referralType must come first because its ? precedes the three placeholders of the
			// range clause; reordering the arguments would bind them to the wrong columns.
			return new Manager().CreateConnection().GetEntities(typeof(ReferralAttachmentOJRecord),
				"WHERE `AttachedToType` = ? AND `AttachToId` IN (SELECT `ReferralId` FROM `Referral_dat` " +
				NameRange.Clause("CONCAT_WS(' ', `LastName`, `FirstName`, `MiddleName`)") + ") ORDER BY `AutoIncKey`",
				referralType, range[0], range[1], range[2]);
		}
	}
}
