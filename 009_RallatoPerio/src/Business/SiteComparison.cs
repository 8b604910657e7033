/*
 * Compares two ISite readings: each of the four properties reads both objects on every call and
 * returns old minus new, so a pocket depth going from 6 to 4 gives 2, and a rise gives a negative
 * number.
 */
using Rallato.Perio.Common;

namespace Rallato.Perio.Business
{
	/// <summary>
	/// Summary description for SiteComparison.
	/// </summary>
	public class SiteComparison
	{
		private ISite _old;
		private ISite _new;

		public SiteComparison(ISite oldSite, ISite newSite)
		{
			_old = oldSite;
			_new = newSite;
		}

		public int PocketDepthChange
		{
			get
			{
				return _old.PocketDepth - _new.PocketDepth;
				}
		}

		public int ClinicalAttachmentLevelChange
		{
			get
			{
				return _old.ClinicalAttachmentLevel - _new.ClinicalAttachmentLevel;
			}
		}

		public int GingivalMarginChange
		{
			get
			{
				return  _old.GingivalMargin - _new.GingivalMargin;
			}
		}

		public int FurcationGradeChange
		{
			get
			{
				return _old.FurcationGrade - _new.FurcationGrade;
			}
		}


	}
}
