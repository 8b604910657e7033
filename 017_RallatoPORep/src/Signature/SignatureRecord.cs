/*
 * Maps a Signature_dat row holding a signature's raw bytes, its width, height and data type, the
 * signer's name and the signing date. Each setter marks the record Dirty only when the value
 * changes, and a key change also sets KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common;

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
		/// <summary>
		/// Starts null, unlike the string fields, until a load or the setter fills it.
		/// </summary>
		private byte[] m_data;
		private int m_width;
		private int m_height;
		private ESignatureDataType m_dataType;
		private string m_signerName = "";

		public SignatureRecord()
		{
		}

		/// <summary>
		/// Passes signatureId to Persistent.Load to fill the record from the stored row.
		/// </summary>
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

		[ColumnMapping("Data")]
		public byte[] Data
		{
			get { return m_data; }
			set
			{
				// Arrays are compared by reference here. Assigning a new array with the same bytes
				// marks the record Dirty, while changing bytes inside the current array does not.
				if (m_data != value)
				{
					Dirty = true;
					m_data = value;
				}
			}
		}

		[ColumnMapping("Width")]
		public int Width
		{
			get { return m_width; }
			set
			{
				if (m_width != value)
				{
					Dirty = true;
					m_width = value;
				}
			}
		}

		[ColumnMapping("Height")]
		public int Height
		{
			get { return m_height; }
			set
			{
				if (m_height != value)
				{
					Dirty = true;
					m_height = value;
				}
			}
		}

		[ColumnMapping("DataType")]
		public ESignatureDataType DataType
		{
			get { return m_dataType; }
			set
			{
				if (m_dataType != value)
				{
					Dirty = true;
					m_dataType = value;
				}
			}
		}

		[ColumnMapping("SignerName")]
		public string SignerName
		{
			get { return m_signerName; }
			set
			{
				if (m_signerName != value)
				{
					Dirty = true;
					m_signerName = value;
				}
			}
		}
	}
}
