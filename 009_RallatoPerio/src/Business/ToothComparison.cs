/*
 * Pairs an old and a new version of one tooth. It builds a SiteComparison for each of six sites,
 * indexed by SiteLocationDentistPOV, and reports the change in mobility. Both teeth must be
 * non-null, because the constructor reads their sites straight away.
 */
namespace Rallato.Perio.Business
{
    using Rallato.Common.POAssist;
    using Rallato.Perio.Common;

    /// <summary>
    /// 
    /// </summary>
    public class ToothComparison
    {
        private SiteComparison[] _siteComparisons;//length of 6

        private Rallato.Perio.Common.IPerioTooth _old;
        private Rallato.Perio.Common.IPerioTooth _new;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="oldTooth"></param>
        /// <param name="newTooth"></param>
        public ToothComparison(IPerioTooth oldTooth, IPerioTooth newTooth)
        {
            _siteComparisons = new SiteComparison[6];
            _old = oldTooth;
            _new = newTooth;

            // The loop casts 0 to 5 to SiteLocationDentistPOV, so each site is stored at the array
            // slot equal to its enum value.
            for (int j = 0; j < 6; j++)
            {
                _siteComparisons[j] = new SiteComparison(oldTooth.GetSite((SiteLocationDentistPOV)j),
                    newTooth.GetSite((SiteLocationDentistPOV)j));
            }
        }
        

        public int MobilityChange
        {
            // The result is positive when mobility dropped: an old value of 3 and a new value of 1
            // give 2.
            get { return (_old.Mobility - _new.Mobility); }
        }

        public SiteComparison this[SiteLocationDentistPOV location]
        {
            get
            {
                // The enum is used directly as the array index, so any value outside 0 to 5 throws
                // IndexOutOfRangeException.
                return (_siteComparisons[(int)location]);
            }

            set
            {
                _siteComparisons[(int)location] = value;
            }
        }
    }
}
