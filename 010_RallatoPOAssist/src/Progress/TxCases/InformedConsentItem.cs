/*
 * Describes the Informed Consent entry of a presentation. Only its position varies; its type and
 * description are constants. The attributes name the PrItem document and its Position, Type and
 * Desc nodes.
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
    public class InformedConsentItem : TxPresentationItemBase
    {
        private int m_position;

        [XMLSingleNode("Position")]
        public int ItemPosition
        {
            get { return m_position; }
            set { m_position = value; }
        }

        [XMLSingleNode("Type")]
        public ETxPresentationItemType ItemType
        {
            get { return ETxPresentationItemType.InformedConsent; }
            // Assigned values are dropped, so ItemType reads InformedConsent after any set.
            set { ; }
        }

        [XMLSingleNode("Desc")]
        public string Description
        {
            get { return "Informed Consent"; }
            set { }
        }
    }
}
