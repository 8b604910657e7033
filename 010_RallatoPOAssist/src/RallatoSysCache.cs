/*
 * Holds one process-wide instance of each cached collection, each created on the first read of its
 * static property. It also offers a static InfoChangedEvent for changes to the cache as a whole.
 * Refresh passes the refresh on only to collections that already exist, then raises one
 * ObjectRefreshed notice with a null sender.
 */
namespace Rallato.POAssist
{
	using Rallato.PORep;
	using Rallato.POAssist.POACollection;
	using Rallato.POAssist.CNSupport;

	/// <summary>
	/// This is the caching class container for the program.  
	/// It's members should be the cache of information known to the system.
	/// These members are updated by enabling the proper events, but, any sub screens
	/// can still use the Clear and Refresh events to update individual Members...
	/// </summary>
	public sealed class RallatoSysCache
	{
		/// <summary>
		/// Private, so the class is used only through its static members.
		/// </summary>
		private RallatoSysCache()
		{
		}

		/// <summary>
		/// Each field stays null until its property is first read; Refresh skips null fields rather
		/// than creating them.
		/// </summary>
		private static Practice			    m_practice;
		private static ProcedureCodes	    m_procedureCodes;
		private static CodeCategories	    m_CodeCategories;
		private static ClinicalNoteTemplates m_cnTemplates;

        private static Users                    m_users;

		public static Practice Practice
		{
			get
			{
				if (m_practice == null)
				{
					m_practice = new Practice();
				}
				return m_practice; 
			}
		}

        public static Users Users
        {
            get
            {
                if (m_users == null)
                {
                    m_users = new Users();
                }
                return m_users;
            }
        }

		public static ProcedureCodes ProcedureCodes
		{
			get
			{
				if (m_procedureCodes == null)
				{
					m_procedureCodes = new ProcedureCodes();
				}
				return m_procedureCodes; 
			}
		}

		public static CodeCategories CodeCategories
		{
			get
			{
				if (m_CodeCategories == null)
				{
					m_CodeCategories = new CodeCategories();
				}
				return m_CodeCategories; 
			}
		}

		public static ClinicalNoteTemplates ClinicalNoteTemplates
		{
			get
			{
				if (m_cnTemplates == null)
				{
					m_cnTemplates = new ClinicalNoteTemplates();
				}
				return m_cnTemplates; 
			}
		}

        public static event InfoChanged InfoChangedEvent;

        /// <summary>
        /// The sender is null because there is no instance, so handlers must not rely on it.
        /// </summary>
        public static void OnInfoChanged(POAEventArgs e)
        {
            if (InfoChangedEvent != null)
            {
                InfoChangedEvent(null, e);
            }
        }

        /// <summary>
        /// The cache-wide notice is raised only after every existing member's Refresh call has
        /// returned, so its handlers see all members already refreshed.
        /// </summary>
        public static void Refresh()
        {
            if(m_practice != null)
            {
                m_practice.Refresh();
            }

            if(m_procedureCodes != null)
            {
                m_procedureCodes.Refresh();
            }

            if (m_CodeCategories != null)
            {
                m_CodeCategories.Refresh();
            }

            if (m_cnTemplates != null)
            {
                m_cnTemplates.Refresh();
            }

            if (m_users != null)
            {
                m_users.Refresh();
            }

            OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
        }
	}
}
