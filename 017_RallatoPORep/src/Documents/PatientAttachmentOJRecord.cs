/*
 * Loads attachment rows of type 1 whose attached id is a patient with a Last First Middle name in
 * the given range, ordered by AutoIncKey.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Documents;

namespace Rallato.PORep.Documents
{
	/// <summary>
	/// An attachment of one of the patients whose name lies in a range.
	/// </summary>
	[TableMapping("DocAttachment_dat")]
	public class PatientAttachmentOJRecord : DocAttachmentRecord, IGetAttachmentSubRecord
	{

		public PatientAttachmentOJRecord()
		{
		}

		public DocAttachmentRecord GetAttachmentSubRecord()
		{
			return this;
		}

		public static EntityCollection LoadByRange(string rangeStart, string rangeEnd)
		{
			// The attached-to type is fixed at 1 in the SQL, so the range values array alone fills
			// the ? marks.
			return new Manager().CreateConnection().GetEntities(typeof(PatientAttachmentOJRecord), "WHERE `AttachedToType` = 1 AND `AttachToId` IN (SELECT `PatId` FROM `Pat_dat` " + NameRange.Clause("CONCAT_WS(' ', `LastName`, `FirstName`, `MiddleName`)") + ") ORDER BY `AutoIncKey`", NameRange.Values(rangeStart, rangeEnd));
		}
	}
}
