using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Signature
{
	/// <summary>
	/// A signature and the date it was given.
	/// </summary>
	[TableMapping("Signature_dat")]
	public class SignatureRecord : Persistent
	{
		private int m_signatureId;
		private DateTime m_signedDate;

		public SignatureRecord()
		{
		}

		public SignatureRecord(int signatureId)
		{
			Load(signatureId);
		}

		[ColumnMapping("SignatureId")]
		[AutoNumber]
		public int SignatureId
		{
			get { return m_signatureId; }
			set
			{
				if (m_signatureId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_signatureId = value;
				}
			}
		}

		[ColumnMapping("SignedDate")]
		public DateTime SignedDate
		{
			get { return m_signedDate; }
			set
			{
				if (m_signedDate != value)
				{
					Dirty = true;
					m_signedDate = value;
				}
			}
		}
	}
}
