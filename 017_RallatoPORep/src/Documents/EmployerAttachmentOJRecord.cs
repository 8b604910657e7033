/*
 * Reads DocAttachment_dat rows with the columns and key it inherits from DocAttachmentRecord,
 * adding only a range query and the interface method.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Documents;

namespace Rallato.PORep.Documents
{
	/// <summary>
	/// An attachment of one of the employers whose name lies in a range.
	/// </summary>
	[TableMapping("DocAttachment_dat")]
	public class EmployerAttachmentOJRecord : DocAttachmentRecord, IGetAttachmentSubRecord
	{

		public EmployerAttachmentOJRecord()
		{
		}

		public DocAttachmentRecord GetAttachmentSubRecord()
		{
			// The record is itself the attachment row, so it returns itself.
			return this;
		}

		public static EntityCollection LoadByRange(string rangeStart, string rangeEnd)
		{
			// Keeps rows with AttachedToType 3 whose AttachToId is an EmpId in Emp_dat under
			// NameRange's clause on Name, the range values bound as parameters.
			return new Manager().CreateConnection().GetEntities(typeof(EmployerAttachmentOJRecord), "WHERE `AttachedToType` = 3 AND `AttachToId` IN (SELECT `EmpId` FROM `Emp_dat` " + NameRange.Clause("`Name`") + ") ORDER BY `AutoIncKey`", NameRange.Values(rangeStart, rangeEnd));
		}
	}
}
