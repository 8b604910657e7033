/*
 * Caches every provider record as a Provider object in a static list that all instances share, and
 * answers lookups and filtered lists from that list rather than from the database. Populate fills
 * the list at construction and on Refresh. Lookups cover a plain id, an id packed into an int for
 * scripts, a flag mask, and a name range with '%' wildcards. The "<ALL>" placeholder provider
 * stands for "every provider" in lookups and can be prepended to filtered lists. Clearing is
 * refused, so the cache only changes through Refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Rallato.Persist;

using Rallato.PORep.Practice;
using Rallato.PORep;
using Pelnero.Tracing;

namespace Rallato.POAssist {
	public sealed class Users : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging
	{
		public const string ALL_PLACE_HOLDER = "<ALL>";

		/// <summary>
		/// Static, so constructing another Users instance repopulates and replaces the list and
		/// placeholder for every holder.
		/// </summary>
		private static ArrayList m_providers;
		private static Provider m_fakeAllGuy;

		internal Users() 
		{ 
			Populate();
			m_fakeAllGuy = new Provider();
			m_fakeAllGuy.ProviderId = ALL_PLACE_HOLDER;
		}

		public Provider FakeAllGuy { get { return m_fakeAllGuy; }}

		public Provider[] AllActive { get { return LoadByFilter(EUserFilter.AllActive); }}
		/// <summary>
		/// Returns every cached provider whatever its type or active state, but never the
		/// placeholder.
		/// </summary>
		public Provider[] All { get { return (Provider[])m_providers.ToArray(typeof(Provider));} }
		public Provider[] Primary { get { return LoadByFilter(EUserFilter.Primary); }}
		public Provider[] Secondary { get { return LoadByFilter(EUserFilter.Secondary); }}
		public Provider[] Staff { get { return LoadByFilter(EUserFilter.Staff); }}

		public Provider[] AllPrimary { get { return LoadByFilter(EUserFilter.AllPrimary); }}
		public Provider[] AllSecondary { get { return LoadByFilter(EUserFilter.AllSecondary); }}
		public Provider[] AllStaff { get { return LoadByFilter(EUserFilter.AllStaff); }}

		/// <summary>
		/// This method is referenced in rules as a getter by Provider ID as 
		/// seen in C#. JS scripts see it again with respect to legacy parameters
		/// EPrvIDLow and EPrvIDHigh - both base36 4 byte ints
		/// </summary>
		/// <param name="searchId"></param>
		/// <returns></returns>
		public Provider FindById(int searchId)
		{
			// The int is unpacked low byte first, one character per byte, stopping at the first
			// zero byte or after four bytes. For example, 0x00004241 gives 'A' (0x41) then 'B'
			// (0x42), so the lookup runs on "AB".
			string encodedId = "";

			//Decode 
			int i = 4;
			while(i-- != 0)
			{
				char thisByte = (char)(searchId & 0xff);
				searchId >>= 8;
				if (thisByte == 0) break;
				encodedId += thisByte;
			}
			return FindById(encodedId);
        }
               
		public Provider FindById(string searchId)
		{
			Provider found = null;
			
			// The placeholder is matched before the list is scanned, so "<ALL>" never has to be a
			// real provider id.
			if (searchId == Users.ALL_PLACE_HOLDER)
				return m_fakeAllGuy;

			// A linear scan with case-sensitive equality; the first match wins, and null is
			// returned when nothing matches.
			foreach(Provider p in m_providers)
			{
				if ( p.ProviderId == searchId) 
				{
					found = p; break;
				}
			}
			return found;
		}
		
		/// <summary>
		/// Returns an array of provider objects from the cache that meet the specified loading criteria
		/// </summary>
		/// <param name="eFilterArgs">The filter criteria</param>
		/// <returns></returns>
		public Provider[] LoadByFilter(EUserFilter eFilterArgs)
		{
			return LoadByFilter(eFilterArgs, false);
		}

		/// <summary>
		/// Returns an array of provider objects from the cache that meet the specified loading criteria
		/// </summary>
		/// <param name="eFilterArgs">The filter criteria</param>
		/// <param name="includeOnly10PhoneUsers">true if only users having 10 in the phone # field are returned</param>
		/// <returns>Provider[]</returns>
		public Provider[] LoadByFilter(EUserFilter eFilterArgs, bool includeOnly10PhoneUsers)
		{
			System.Collections.ArrayList users = new System.Collections.ArrayList();

			// The placeholder goes first in the result when the IncludeFakeAllGuy flag is set.
			if (MaskIsSet(eFilterArgs, EUserFilter.IncludeFakeAllGuy)) users.Add(m_fakeAllGuy);

			foreach(Provider p in m_providers)
			{
				// Each check only excludes providers: a phone shorter than 10 characters when that
				// option is on, inactive providers without the Inactive flag, and Primary,
				// Secondary or Staff providers whose flag is missing. A provider of any other type
				// passes the type checks.
				if (!includeOnly10PhoneUsers || p.Phone.Length >= 10)
				{
					if (!p.Inactive || MaskIsSet(eFilterArgs, EUserFilter.Inactive))
					{
						if (p.Type != EProviderType.Primary || MaskIsSet(eFilterArgs, EUserFilter.Primary))
						{
							if (p.Type != EProviderType.Secondary || MaskIsSet(eFilterArgs, EUserFilter.Secondary))
							{
								if (p.Type != EProviderType.Staff || MaskIsSet(eFilterArgs, EUserFilter.Staff))
								{
									users.Add(p);
								}
							}
						}
					}
				}
			}
			
			return (Provider[])users.ToArray(typeof(Provider));
		}

		private bool MaskIsSet(EUserFilter mask, EUserFilter test)
		{
			// Requires every bit of test to be present, so a combined flag only matches when all
			// of its parts are set.
			return ((mask & test) == test);
		}
		#region Private methods

		private void Populate()
		{
			EntityCollection providers = ProviderRecord.LoadAll();
			// A new list replaces the old one instead of being cleared, so arrays handed out
			// earlier keep their contents.
			m_providers = new ArrayList();

			foreach(ProviderRecord provRecord in providers)
			{
				m_providers.Add(new Provider(provRecord));
			}
		}

        

		/// <summary>
		/// Return a list of Provider objects within a range based on combinations of 
		/// rangeStart and rangeEnd, as used by the legacy schemes (*.js).
		/// </summary>
		public List<Provider> GetUsersByNameRange(string rangeStart, string rangeEnd)
		{
			List<Provider> foundProviders = new List<Provider>();

			// When both bounds are null, or both are "<ALL>", every provider is returned without
			// any comparison.
			if ((rangeStart == ALL_PLACE_HOLDER || rangeStart == null) && rangeEnd == rangeStart)
			{
				foreach (Provider p in m_providers)
				{
					foundProviders.Add(p);
				}
				return foundProviders;
			}

			foreach (Provider p in m_providers)
			{
				// The bounds depend only on the arguments. A '%' cuts the bound to the text before
				// its last '%'; otherwise the bound is cut to at most four characters. A null end,
				// an empty end or "<ALL>" keeps the default "zzzz".
				string tempStart = "";
				string tempEnd = "zzzz";
				if (rangeStart != null)
				{
					int percePos = rangeStart.LastIndexOf('%');
					if (percePos != -1)
						tempStart = rangeStart.Remove(rangeStart.LastIndexOf('%'));
					else if (rangeStart.Length > 4)
						tempStart = rangeStart.Substring(0, 4);
					else
						tempStart = rangeStart;
				}
				if (rangeEnd != null)
				{
					int percePos = rangeEnd.LastIndexOf('%');
					if (percePos != -1)
						tempEnd = rangeEnd.Remove(rangeEnd.LastIndexOf('%'));
					else if (rangeEnd.Length > 4)
						tempEnd = rangeEnd.Substring(0, 4);
					else
						if (rangeEnd != ALL_PLACE_HOLDER && rangeEnd.Length > 0) tempEnd = rangeEnd;
				}

				// Matches ids from the start bound up to the end bound. With a '%' end, an id just
				// above the bound also matches when it begins with the prefix; for example, "AB%"
				// to "CD%" accepts "CDXY", which sorts after "CD".
				if (p.ProviderId.CompareTo(tempStart) >= 0 && (p.ProviderId.CompareTo(tempEnd) <= 0 ||
					(rangeEnd != null && rangeEnd.LastIndexOf('%') != -1 && p.ProviderId.StartsWith(tempEnd, StringComparison.Ordinal))))
				{
					foundProviders.Add(p);
				}
			}

			return foundProviders;
		}
				
		#endregion

		#region Event and Event Handlers

		private InfoChanged m_InfoChangedEvent;
		
		public event InfoChanged InfoChangedEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_InfoChangedEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_InfoChangedEvent -= value;
			}
		}

		public void OnInfoChanged(POAEventArgs e)
		{
			if (m_InfoChangedEvent!= null)
			{
				m_InfoChangedEvent(null, e);
			}
		}

		public void Refresh()
		{
			// The list is rebuilt without raising InfoChangingEvent, and only afterwards do
			// listeners get ObjectRefreshed.
			Populate();
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
		}

		private CancelablePOAssistEventHandler m_InfoChangingEvent;
		
		public event CancelablePOAssistEventHandler InfoChangingEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_InfoChangingEvent += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_InfoChangingEvent -= value;
			}
		}

		public void OnInfoChanging(POAssistCancelEventArgs e)
		{
			// Cancel is forced back to false before the handlers run, so only a handler in this
			// call can cancel the change.
			e.Cancel = false;

			if (m_InfoChangingEvent!= null)
			{
				m_InfoChangingEvent(this, e);
			}
		}

		public void Clear(bool FireClearEvent)
		{
			// The shared provider list is never set to null, which keeps FindById and LoadByFilter
			// usable at all times.
			throw new System.NotSupportedException("Users Cache cannot be cleared");
		}
		#endregion

	}
}
