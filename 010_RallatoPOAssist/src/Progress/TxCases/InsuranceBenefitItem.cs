/*
 * Describes the Insurance Benefit entry of a presentation, with a variable position and a constant
 * type and description, each tied by attribute to a PrItem node.
 */
using Rallato.XMLEngine;

namespace Rallato.POAssist.Progress.TxCases
{
    [XMLDocument("PrItem")]
    public class InsuranceBenefitItem : TxPresentationItemBase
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
            get { return ETxPresentationItemType.InsuranceBenefit; }
            // Assigned values are dropped; the type stays InsuranceBenefit.
            set { ; }
        }

        [XMLSingleNode("Desc")]
        public string Description
        {
            get { return "Insurance Benefit"; }
            set {}
        }
    }
}
