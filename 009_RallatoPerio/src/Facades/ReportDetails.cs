/*
 * Holds the title, bitmap and view flavor of one report entry, fixed at construction and exposed
 * through read-only getters. Report.ContainsDetail matches against Title, and the bitmap is kept
 * by reference.
 */
using System.Drawing;
using Rallato.Perio.Common;

namespace Rallato.Perio.Facades
{
	/// <summary>
	/// Summary description for ReportDetails.
	/// </summary>
	public class ReportDetails: IReportDetails
	{
		private string m_title;
		private System.Drawing.Bitmap m_Graphic;
		EPerioViewFlavor m_ViewFlavor;
		public ReportDetails(string title, System.Drawing.Bitmap graphic, EPerioViewFlavor viewFlavor)
		{
			m_title = title;
			m_Graphic = graphic;
			m_ViewFlavor = viewFlavor;
		}

		public string Title
		{
			get{return m_title;}
		}
		public System.Drawing.Bitmap Graphic
		{
			get{return m_Graphic;}
		}

		public EPerioViewFlavor ViewFlavor
		{
			get{return m_ViewFlavor;}
		}
	}
}
