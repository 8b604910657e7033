/*
 * Keeps one patient's referral list for one provider referral type. The list is loaded lazily
 * through ReferredEntityBase.AllPatientReferralsByType on the first read or add. Add and AddRange
 * append to the cached list and raise InfoChanged with the new items; nothing here saves them.
 * Clear, Refresh and Select drop the cache, so the next access reloads it. Only Clear with its
 * flag set can be vetoed through InfoChanging.
 */
using System.Collections.Generic;
using Rallato.Common.Referral;
using Rallato.PORep.Referral;

namespace Rallato.POAssist.Referral
{
    public class PatientReferrals : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging
    {
        /// <summary>
        /// Null means not loaded yet; Clear sets it back to null to force a reload on the next
        /// access.
        /// </summary>
        private List<ReferredEntityBase> m_list = null;
        private EProviderReferralType m_referralType = EProviderReferralType.ReferredByPatient;
        private Patient m_patient = null;

        internal PatientReferrals(Patient patient, EProviderReferralType referralType)
        {
            m_patient = patient;
            m_referralType = referralType;
        }

        public EProviderReferralType ReferralType
        {
            get { return m_referralType; }
        }

        public ReferredEntityBase[] Referrals
        {
            get
            {
                // ToArray returns a new array, so changing the returned array leaves the cached
                // list as it was.
                EnsureLoaded();
                return m_list.ToArray();
            }
        }

        private void EnsureLoaded()
        {
            if (m_list == null)
            {
                // Runs once per cache lifetime. An invalid patient yields an empty list, which
                // still counts as loaded.
                m_list = ReferredEntityBase.AllPatientReferralsByType(m_patient, m_referralType);
            }
        }

        public void Add(ReferredEntityBase referral)
        {
            EnsureLoaded();
            m_list.Add(referral);
            POAEventArgs args = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.NewItemsAdded);
            args.ModifiedObjects = new object[] { referral };
            OnInfoChanged(args);
        }

        public void AddRange(ReferredEntityBase[] referrals)
        {
            EnsureLoaded();
            m_list.AddRange(referrals);
            POAEventArgs args = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.NewItemsAdded);
            args.ModifiedObjects = referrals;
            OnInfoChanged(args);
        }

        public void Clear(bool FireClearEvent)
        {
            // With no list loaded no veto is asked; with FireClearEvent false the list is dropped
            // silently and no event fires.
            if (FireClearEvent && m_list != null)
            {
                POAssistCancelEventArgs poaArg = new POAssistCancelEventArgs();
                OnInfoChanging(poaArg);
                if (true == poaArg.Cancel)
                {
                    return;
                }
            }
            m_list = null;
            if (FireClearEvent)
            {
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
            }
        }

        public void Refresh()
        {
            // Clears without events, then reports a refresh; the actual reload happens on the next
            // access, not here.
            Clear(false);
            OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
        }

        internal void Select()
        {
            // Same as Refresh except for the reason reported to listeners.
            Clear(false);
            OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));
        }

        #region IPOAssistInfoChanged Members

        public event InfoChanged InfoChangedEvent;

        public void OnInfoChanged(POAEventArgs e)
        {
            if (null != InfoChangedEvent)
            {
                InfoChangedEvent(this, e);
            }
        }

        #endregion

        #region IPOAssistInfoChanging Members

        public event CancelablePOAssistEventHandler InfoChangingEvent;

        public void OnInfoChanging(POAssistCancelEventArgs e)
        {
            if (null != InfoChangingEvent)
            {
                InfoChangingEvent(this, e);
            }
        }

        #endregion
    }
}
