using System;
using Rallato.Persist;
using Rallato.PORep;
using System.Runtime.CompilerServices;
namespace Rallato.POAssist
{
    /// <summary>
    /// Holds a provider filter mask and raises FilterModifiedEvent when the mask, the phone option,
    /// or the shared Users cache changes.
    /// </summary>
    public class UsersFilter
    {

        public UsersFilter()
        {
            // The shared cache keeps a reference to this handler, so this object stays reachable
            // as long as the cache does.
            RallatoSysCache.Users.InfoChangedEvent += new InfoChanged(Users_InfoChangedEvent);
        }

        public void UserFilter(EUserFilter userFilter)
        {
            m_eFilter = userFilter;            
            // Re-adds the handler only once, so each cache change raises
            // FilterModifiedEvent a single time.
            RallatoSysCache.Users.InfoChangedEvent -= new InfoChanged(Users_InfoChangedEvent);
            RallatoSysCache.Users.InfoChangedEvent += new InfoChanged(Users_InfoChangedEvent);
            
        }
        private EUserFilter m_eFilter = EUserFilter.PrimaryAndSecondary;
        /// <summary>
		/// Gets or sets the complete Provider filter
		/// </summary>
        public EUserFilter Filter
        {
            get 
            { 
                return m_eFilter;
            }
            set
            {
                // Assigning the same value raises no event.
                if (m_eFilter != value)
                {
                    m_eFilter = value;
                    OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
                }
            }
        }
		
		/// <summary>
		/// Gets or sets if we want to include the providers set to "Primary"
		/// </summary>
        public bool PrimaryProviders
        {
			get
			{
				return MaskIsSet(EUserFilter.Primary);
			}
			set 
			{
				SetMask(EUserFilter.Primary, value);
			}
		}
		

		/// <summary>
		/// Gets or sets if we want to include the providers set to "Secondary"
		/// </summary>
		public bool SecondaryProviders
		{
			get 
			{ 
				return MaskIsSet(EUserFilter.Secondary);
			}
			set 
			{
				SetMask(EUserFilter.Secondary, value);
			}
		}

		/// <summary>
		/// Gets or sets if we want to include the providers set to "Staff"
		/// </summary>
		public bool StaffMember
		{
			get 
			{ 
				return MaskIsSet(EUserFilter.Staff);
			}
			set 
			{
				SetMask(EUserFilter.Staff, value);
			}
		}
		
		/// <summary>
		/// Gets or sets if we want to include inactive providers
		/// </summary>
		public bool IncludeInactived
		{
			get 
			{
				return MaskIsSet(EUserFilter.Inactive);
			}
			set 
			{
				SetMask(EUserFilter.Inactive, value);
			}
		}

        /// <summary>
        /// Returns true if we are excluding users without a phone number
        /// </summary>
        /// <returns></returns>
        private bool m_exludeProvidersWithoutPhone;
        public bool ExcludeUsersWithoutPhone
        {            
                get
                {
                    return m_exludeProvidersWithoutPhone;
                }
                set
                {
                    if (value != m_exludeProvidersWithoutPhone)
                    {
                        m_exludeProvidersWithoutPhone = value;
                        OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
                    }
                }
        }

        #region Filter Methods       
        /// <summary>
        /// Returns true if the "test" flag is set in the current filter
        /// </summary>
        /// <param name="test">Flavor of EUserFilter to test to to see if it is in the filter</param>
        /// <returns></returns>
        private bool MaskIsSet(EUserFilter test)
        {
            return ((m_eFilter & test) == test);
        }

        private void SetMask(EUserFilter emask, bool setOrUnset)
        {
            // Only a real change to the bit flips it and notifies listeners, so repeated sets stay
            // quiet.
            if (MaskIsSet(emask) != setOrUnset)
            {
                if (setOrUnset)
                {
                    m_eFilter = m_eFilter | emask;
                }
                else
                {
                    m_eFilter = m_eFilter & ~emask;
                }
                OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
            }
        }

        #endregion

        public Provider[] FilteredData
        {
            get
            {
                //Special Note: This is updated in two places so if any work is
                //done here, please update in the encapsulated provider class as well 
                Provider[] providers = RallatoSysCache.Users.LoadByFilter(m_eFilter,m_exludeProvidersWithoutPhone);
                return providers;
            }
        }
        private void Users_InfoChangedEvent(object changedObject, POAEventArgs e)
        {
            // Any cache change is reported as a filter change so bound views re-read FilteredData.
            OnFilterModified(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
        }

        #region Event Declarations

        /// <summary>
		/// Delegate for filter changes
		/// </summary>
		public delegate void UserFilterModifed(UsersFilter filter, POAEventArgs e);


        /// <summary>
		/// Raised when the filter changes
		/// </summary>
        public event UserFilterModifed FilterModifiedEvent;

        #endregion

        #region Event Accessor Methods
        private void OnFilterModified(POAEventArgs e)
        {
            if (FilterModifiedEvent != null)
            {
                FilterModifiedEvent(this, e);
            }
        }
            
        #endregion
    }
}
