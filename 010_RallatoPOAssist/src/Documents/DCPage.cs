/*
 * Describes one document page: its format, orientation, original file name and creation time,
 * which XMLEngine maps to short node names under "P". It also carries the page data and an
 * in-memory cached image, neither of which has an XML attribute.
 */
using System;
using Rallato.Common.Documents;
using Rallato.XMLEngine;

namespace Rallato.POAssist.Documents
{
	[ XMLDocument("P") ]
	public class DCPage : IDocumentImagePage, IDocumentPage
	{
		#region Constructors

		/// <summary>
		/// The file name becomes the page data. The original name, without its directory, is
		/// recorded only if the file exists when the page is constructed. Orientation starts as
		/// Landscape.
		/// </summary>
		public DCPage(string fileName,EDocumentFormat format)
		{
			m_orient = EImageOrientation.Landscape;
			m_type = format;
			m_pageData = fileName;
            if (System.IO.File.Exists(fileName))
            {
                System.IO.FileInfo inf = new System.IO.FileInfo(fileName);
                m_originalName = inf.Name;
            }
		}

		/// <summary>
		/// Defaults to a Landscape image page with no page data.
		/// </summary>
		public DCPage()
		{
			m_orient = EImageOrientation.Landscape;
			m_type = EDocumentFormat.Image;
		}

		#endregion
        #region Class Members

        private EImageOrientation m_orient;
		private EDocumentFormat m_type;
		private object m_pageData;
        private string m_originalName;
        /// <summary>
        /// Stays MinValue until a creation time is set.
        /// </summary>
        private DateTime m_createTime = DateTime.MinValue;
        /// <summary>
        /// Public field behind CachedImage, so the image can be read or set either way.
        /// </summary>
        public System.Drawing.Image m_cachedImage;
		#endregion

		#region IDocumentOriginalData Members
		[XMLSingleNodeAttribute("Or")]
		public EImageOrientation Orientation
		{
			get
			{
				return m_orient;
			}
			set
			{
				m_orient = value;
			}
		}

		[XMLSingleNodeAttribute("Ty")]
		public EDocumentFormat Type
		{
			get
			{
				return m_type;
			}
			set
			{
				m_type = value;
			}
		}

        [XMLSingleNodeAttribute("OFN")]
        public string OriginalFileName
        {
            get
            {
                return m_originalName;
            }
            set
            {
                m_originalName = value;
            }
        }

        [XMLSingleNodeAttribute("CreateDT")]
        public DateTime PageCreateDate
        {
            get
            {
                return m_createTime;
            }
            set
            {
                m_createTime = value;
            }
        }

		#endregion
        #region IDocumentImagePage Members

        public System.Drawing.Image CachedImage
        {
            get
            {
                return m_cachedImage;
            }
            set
            {
                m_cachedImage = value;
            }
        }

        public object PageData
        {
            get
            {
                return m_pageData;
            }
            set
            {
                m_pageData = value;
            }
        }

        #endregion
    }
}
