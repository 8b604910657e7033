/*
 * Holds one row of DocAttachment_dat through Persistent, with AutoIncKey as the AutoNumber key; a
 * document is tied to an entity by AttachedToType and AttachToId. DocumentAttachmentKey packs that
 * pair, and LoadForEntity takes the same pair back to query by it. Setters raise Dirty only on a
 * real change; a new AutoIncKey also raises KeyValueChanged.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Documents;

namespace Rallato.PORep.Documents
{
	/// <summary>
	/// The attachment of a document to an entity (a patient, provider, employer, carrier or referral).
	/// </summary>
	[TableMapping("DocAttachment_dat")]
	public class DocAttachmentRecord : Persistent
	{
		private int m_autoIncKey;
		private int m_documentId;
		private int m_attachToId;
		private int m_signatureId;
		private EAttachmentEntityType m_attachedToType;
		private DateTime m_modifiedDate;

		public DocAttachmentRecord()
		{
		}

		/// <summary>
		/// Load's result is dropped; if no row matches, AutoIncKey stays 0 and the other fields
		/// keep their defaults.
		/// </summary>
		public DocAttachmentRecord(int autoIncKey)
		{
			Load(autoIncKey);
		}

		[ColumnMapping("AutoIncKey")]
		[AutoNumber]
		public int AutoIncKey
		{
			get { return m_autoIncKey; }
			set
			{
				if (m_autoIncKey != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_autoIncKey = value;
				}
			}
		}

		[ColumnMapping("DocumentId")]
		public int DocumentId
		{
			get { return m_documentId; }
			set
			{
				if (m_documentId != value)
				{
					Dirty = true;
					m_documentId = value;
				}
			}
		}

		[ColumnMapping("AttachToId")]
		public int AttachToId
		{
			get { return m_attachToId; }
			set
			{
				if (m_attachToId != value)
				{
					Dirty = true;
					m_attachToId = value;
				}
			}
		}

		[ColumnMapping("SignatureId")]
		public int SignatureId
		{
			get { return m_signatureId; }
			set
			{
				if (m_signatureId != value)
				{
					Dirty = true;
					m_signatureId = value;
				}
			}
		}

		[ColumnMapping("AttachedToType")]
		public EAttachmentEntityType AttachedToType
		{
			get { return m_attachedToType; }
			set
			{
				if (m_attachedToType != value)
				{
					Dirty = true;
					m_attachedToType = value;
				}
			}
		}

		[ColumnMapping("ModifiedDate")]
		public DateTime ModifiedDate
		{
			get { return m_modifiedDate; }
			set
			{
				if (m_modifiedDate != value)
				{
					Dirty = true;
					m_modifiedDate = value;
				}
			}
		}

		/// <summary>
		/// A fresh key is built on each read, so changing its fields changes nothing in this
		/// record.
		/// </summary>
		public DocumentAttachmentKey DocumentAttachmentKey
		{
			get
			{
				DocumentAttachmentKey key = new DocumentAttachmentKey();
				key.Type = AttachedToType;
				key.ForiegnKey = AttachToId;
				return key;
			}
		}

		/// <summary>The attachments of the entity; null when it has none.</summary>
		public static EntityCollection LoadForEntity(DocumentAttachmentKey key)
		{
			// The type and id are bound to the two markers in order, and the rows come back in
			// AutoIncKey order.
			EntityCollection attachments = new Manager().CreateConnection().GetEntities(typeof(DocAttachmentRecord),
				"WHERE `AttachedToType` = ? AND `AttachToId` = ? ORDER BY `AutoIncKey`", key.Type, key.ForiegnKey);
			// An empty result becomes null, so callers must test for null rather than for a count
			// of 0.
			return attachments.Count == 0 ? null : attachments;
		}

		/// <summary>
		/// Unlike LoadForEntity, this returns the collection even when it is empty.
		/// </summary>
		public static EntityCollection LoadForDocument(int documentId)
		{
			return new Manager().CreateConnection().GetEntities(typeof(DocAttachmentRecord), "WHERE `DocumentId` = ? ORDER BY `AutoIncKey`", documentId);
		}
	}

	/// <summary>A row that carries a document attachment.</summary>
	public interface IGetAttachmentSubRecord
	{
		/// <summary>
		/// Gives back the attachment row that an implementing record carries.
		/// </summary>
		DocAttachmentRecord GetAttachmentSubRecord();
	}
}
