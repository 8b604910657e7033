/*
 * Holds one image entry of a presentation: its position, image ID, file URL and description.
 * Attributes tie each of these to a node of a PrItem document, and the type always reads Image.
 * The parameterless constructor fills placeholder values, while the other takes all three values
 * except position from the caller.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Rallato.XMLEngine;

namespace Rallato.POAssist.Progress.TxCases
{
    [XMLDocument("PrItem")]
    public class ImageViewInInPresentationItem : TxPresentationItemBase
    {
        private string m_imageFileUrl;
        private string m_description;
        private int m_imageId;
        private int m_position;
        
        public ImageViewInInPresentationItem()
        {
            // "none", "none" and 0 are what an item reads back before its properties are assigned;
            // m_position keeps its default of 0 in both constructors.
            m_imageFileUrl = "none";
            m_description = "none";
            m_imageId = 0;
        }

        public ImageViewInInPresentationItem(string imageFileURL, string description, int ID)
        {
            // Assigns through the properties, whose setters store straight into the same fields
            // the parameterless constructor fills.
            ImageFileUrl = imageFileURL;
            Description = description;
            m_imageId = ID;
        }

        [XMLSingleNode("Position")]
        public int ItemPosition
        {
            get { return m_position; }
            set { m_position = value; }
        }

        [XMLSingleNode("Type")]
        public ETxPresentationItemType ItemType
        {
            get { return ETxPresentationItemType.Image; }
            // Assigned values are ignored; the type stays Image.
            set { ; }
        }

        [XMLSingleNode("Desc")]
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        [XMLSingleNode("ImageID")]
        public int ImageId
        {
            get
            {
                return m_imageId;
            }
            set
            {
                m_imageId = value;
            }
        }

        [XMLSingleNode("ImageFileUrl")]
        public string ImageFileUrl
        {
            get
            {
                return m_imageFileUrl;
            }
            set
            {
                m_imageFileUrl = value;
            }
        }
    }
}
