/*
 * Holds one row of DCDocument_dat through Persistent, with DocId as the AutoNumber key and no
 * constructor that loads; call Load with a DocId to fetch one. Setters raise Dirty only when a
 * value really changes, and a new DocId also raises KeyValueChanged. Update writes every non-key
 * column, the three dates included, from the record's current values.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Documents;

namespace Rallato.PORep.Documents
{
	/// <summary>
	/// A Document Center document; its pages are kept in its ZED file.
	/// </summary>
	[TableMapping("DCDocument_dat")]
	public class DCDocumentRecord : Persistent
	{
		private int m_docId;
		private int m_categoryId;
		private int m_pages;
		private int m_annotationId;
		private string m_description = "";
		private string m_note = "";
		private EDocumentFormat m_documentFormat;
		/// <summary>
		/// Until loaded or set, the three dates hold DateTime.MinValue, and Save inserts that value
		/// as it stands.
		/// </summary>
		private DateTime m_createDate;
		private DateTime m_modifiedDate;
		private DateTime m_lockedDate;

		public DCDocumentRecord()
		{
		}

		/// <summary>
		/// Leaving DocId at 0 lets Save have the database number the document and then copy that
		/// number back here.
		/// </summary>
		[ColumnMapping("DocId")]
		[AutoNumber]
		public int DocId
		{
			get { return m_docId; }
			set
			{
				if (m_docId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_docId = value;
				}
			}
		}

		[ColumnMapping("CategoryId")]
		public int CategoryId
		{
			get { return m_categoryId; }
			set
			{
				if (m_categoryId != value)
				{
					Dirty = true;
					m_categoryId = value;
				}
			}
		}

		[ColumnMapping("Pages")]
		public int Pages
		{
			get { return m_pages; }
			set
			{
				if (m_pages != value)
				{
					Dirty = true;
					m_pages = value;
				}
			}
		}

		[ColumnMapping("AnnotationId")]
		public int AnnotationId
		{
			get { return m_annotationId; }
			set
			{
				if (m_annotationId != value)
				{
					Dirty = true;
					m_annotationId = value;
				}
			}
		}

		[ColumnMapping("Description")]
		public string Description
		{
			get { return m_description; }
			set
			{
				if (m_description != value)
				{
					Dirty = true;
					m_description = value;
				}
			}
		}

		[ColumnMapping("Note")]
		public string Note
		{
			get { return m_note; }
			set
			{
				if (m_note != value)
				{
					Dirty = true;
					m_note = value;
				}
			}
		}

		[ColumnMapping("DocumentFormat")]
		public EDocumentFormat DocumentFormat
		{
			get { return m_documentFormat; }
			set
			{
				if (m_documentFormat != value)
				{
					Dirty = true;
					m_documentFormat = value;
				}
			}
		}

		[ColumnMapping("CreateDate")]
		public DateTime CreateDate
		{
			get { return m_createDate; }
			set
			{
				// DateTime inequality compares ticks only, so a change of Kind alone does not mark
				// the record Dirty.
				if (m_createDate != value)
				{
					Dirty = true;
					m_createDate = value;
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

		[ColumnMapping("LockedDate")]
		public DateTime LockedDate
		{
			get { return m_lockedDate; }
			set
			{
				if (m_lockedDate != value)
				{
					Dirty = true;
					m_lockedDate = value;
				}
			}
		}

		/// <summary>
		/// categoryId is bound to the ? marker instead of being put into the SQL text; documents
		/// come back in ascending DocId order.
		/// </summary>
		public static EntityCollection LoadAllForCategory(int categoryId)
		{
			return new Manager().CreateConnection().GetEntities(typeof(DCDocumentRecord), "WHERE `CategoryId` = ? ORDER BY `DocId`", categoryId);
		}
	}
}
