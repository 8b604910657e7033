using System;
using System.Collections;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

using Rallato.Persist;

using Rallato.PORep;
using Rallato.POAssist.POACollection;
using Pelnero.Tracing;

namespace Rallato.POAssist.POACollection
{
	/// <summary>
	/// Cache of procedure codes held twice: once sorted by CodeId for id lookups and once sorted by
	/// ADA code for code lookups. This class is also the IComparer for both sorts.
	/// </summary>
	public class ProcedureCodes : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging, IComparer 
	{
    public const int MISSING_CODE_ID = -1234321;
    public const int ADACODE_LENGTH = 5;

		private EntityCollection m_procedureCodes;
		private EntityCollection m_adaSortedCloneCollection;

		/// <summary>
		/// Returned by the lookups instead of null, so callers can always read a record; its CodeId
		/// of MISSING_CODE_ID marks it as not found.
		/// </summary>
		private ProcedureCodeRecord m_missingCodePlaceHolder = new ProcedureCodeRecord();
		private ArrayList m_filteredCategories = new ArrayList();
		private int m_searchCat;
		private bool m_dontFireTheEvent;
		private bool m_sortByProcCode = true;

		//our singleton constructor ...
		internal ProcedureCodes() 
		{
			m_missingCodePlaceHolder.ADACode = "Unknown";
			m_missingCodePlaceHolder.CodeId = ProcedureCodes.MISSING_CODE_ID;
			m_missingCodePlaceHolder.Description = "Record Not Found";
			m_missingCodePlaceHolder.DoNotBill = true;
			m_missingCodePlaceHolder.LaymanDescription = "Unknown Code";
		}

		private void LoadAll()
		{
			RallatoTracer.StartTimer("ProcedureCodes-LoadAll");
			//Load in the Entity collection
			m_procedureCodes = ProcedureCodeRecord.Load();

			//Sort the more natural ProcCode sorted collection first
			m_sortByProcCode = true;
			// Compare reads m_sortByProcCode, so the flag must be set before each sort. The first
			// sort must be by CodeId because the clone below is taken from that order.
			m_procedureCodes.Sort(this);

			//This will save us a bit of time converting  back and fourth between the two resulting arrays.
			//It will also save us some milliseconds by allowing us to do only one sort versus always doing
			//two and one clone on each refresh.
			m_adaSortedCloneCollection = (EntityCollection)m_procedureCodes.Clone();
			// This leaves the flag on ADA ordering; any later Sort(this) on the id collection
			// would break the binary search in LookUpById.
			m_sortByProcCode = false;
			m_adaSortedCloneCollection.Sort(this);

			RallatoTracer.StopTimer("Time spent in ProcedureCodes LoadAll");
		}

		public EntityCollection All
		{
		  get
		  {
			if (m_procedureCodes == null)
			{
				LoadAll();
			}

			return m_procedureCodes;
		  }
		}

		public EntityCollection AllSortedByADA
		{
		  get
		  {
			if (m_procedureCodes == null)
			{
				LoadAll();
			}

			return m_adaSortedCloneCollection;
		  }
		}

		public ProcedureCodeRecord LookUpById(int procedureCodeId)
		{
			// A null id collection means "not loaded"; LoadAll fills both collections together, so
			// this one test also covers the ADA-sorted copy.
			if (m_procedureCodes == null)
			{
				LoadAll();
			}

			int start = m_procedureCodes.Count;

			//bail out on empty collection
			if (start == 0)
			{
				return m_missingCodePlaceHolder;
			}

			// pick a starting point halfway through our collection for our binary search
			if ((procedureCodeId >= start) || (procedureCodeId < 0))
			{
				start /= 2;
			}
			else
			{
				start = procedureCodeId;
			}

			ProcedureCodeRecord foundRecord = (ProcedureCodeRecord)ListBinarySearcher.FastFind(m_procedureCodes, new ListBinarySearcher.Comparer(FindByProcedureId), procedureCodeId, start);
				
			if (foundRecord != null)
			{
				return foundRecord;
			}
			
			return m_missingCodePlaceHolder;
		}

		public ProcedureCodeRecord LookUpByADACode(string adaCode)
		{
			if (m_procedureCodes == null)
			{
				LoadAll();
			}
			ProcedureCodeRecord record = (ProcedureCodeRecord)ListBinarySearcher.FastFind(m_adaSortedCloneCollection, new ListBinarySearcher.Comparer(FindByProcedureAda), adaCode);
			// Short codes are retried padded with leading 'D' up to five characters, e.g. "120"
			// becomes "DD120". The retry is five characters long, so it happens at most once.
			if (record == null && adaCode.Length < ADACODE_LENGTH)
			{
				string leadingZeroAdaCode = new string('D', ProcedureCodes.ADACODE_LENGTH - adaCode.Length);
				leadingZeroAdaCode += adaCode;
				record = LookUpByADACode(leadingZeroAdaCode);
			}
			return record;
		}

		

		//A function that sucks less and is more consistent .....
		//I convert the BinarySearch for ints to something
		//that looks like the BinarySearch for Objects 
		private int FindByProcedureId(object o, object key)
		{
			ProcedureCodeRecord l = (ProcedureCodeRecord)o;
			int k = (int)key;

			if (l.CodeId == k) 
			{
				return 0;
			}
			else if (l.CodeId > k) 
			{
				return 1;
			}

			return -1;
		}

		//Same as above. I convert the BinarySearch for strings to something
		//that looks like the BinarySearch for Objects 
		private int FindByProcedureAda(object o, object key)
		{
			// Returns the record's order relative to the key (negative when the record sorts
			// lower), which is the sign FindIt expects.
			return CompareAdaCodeString((o as ProcedureCodeRecord).ADACode, (string)key);
		}
			
    /// <summary>
    /// This function compares two ADA codes. It assumes letters sort less than digits (ala ASCII)
    /// because ADA codes normally are all letters or an appropriate mix of leading zeroes.
    /// </summary>
    /// <param name="codex"></param>
    /// <param name="codey"></param>
    /// <returns></returns>
    public static int CompareAdaCodeString(string codex, string codey)
		{
			//First compare the leading character in the string
			//This ugly bit of code ensures that we sort 'D' strings first 
			//and numeric strings last.
			if (!Char.IsDigit(codex[0]) && Char.IsDigit(codey[0])) 
			{
				return -1;
			}
			else if (Char.IsDigit(codex[0]) && !Char.IsDigit(codey[0])) 
			{
				return 1;
			}
	
			//We know the substrings are of the same base. so ignore the rest
			return  String.Compare(codex, codey, true);
		}

		private bool FilterByCatagory(object checkObject)
		{
			ProcedureCodeRecord p = (ProcedureCodeRecord)checkObject;
			if (p.Category == m_searchCat) return true;
			return false;
		}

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
			if (!m_dontFireTheEvent && m_InfoChangedEvent != null)
			{
				m_InfoChangedEvent(null, e);
			}
		}

		public void Clear(bool FireClearEvent)
		{
			//Clear the data for anybody who has a data copy
			m_procedureCodes = null;
			if (FireClearEvent) OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
		}

		public void Refresh()
		{
			//inhibit eventing
			m_dontFireTheEvent = true;
			// Clear runs with its own event suppressed so that listeners get only the single
			// Refreshed notice below, not Cleared followed by Refreshed.
			this.Clear(false);
			m_dontFireTheEvent = false;
			OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
		}

		public int Compare(Object x, Object y)
		{
			if (m_sortByProcCode)
			{
				if ((x as ProcedureCodeRecord).CodeId == (y as ProcedureCodeRecord).CodeId) return 0;
				if ((x as ProcedureCodeRecord).CodeId < (y as ProcedureCodeRecord).CodeId) return -1;

				return 1;
			}

			return ProcedureCodes.CompareAdaCodeString((x as ProcedureCodeRecord).ADACode, (y as ProcedureCodeRecord).ADACode);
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
			if (m_InfoChangingEvent != null) m_InfoChangingEvent(this, e);
		}
		#endregion

		/// <summary>
		/// Binary Search collection
		/// </summary>
		private class ListBinarySearcher
		{
			/// <summary>
			/// Given this delegate.
			/// testValue needs to be an IList item and
			/// testKey needs to be the variable you want to search for
			/// </summary>
			public delegate int Comparer (Object testValue, Object testKey);

			/// <summary>
			/// Look for it in the specifed collection
			/// </summary>
			private static IList m_sortedCollection;
			/// <summary>
			/// Search state lives in static fields shared by every call, so two FastFind calls that
			/// overlap on different threads would corrupt each other's state.
			/// </summary>
			private static int m_currentPosition;
			private static int m_backwardPosition;
			private static int m_forwardPosition;
			private static int m_previousTooLowPosition;
			private static int m_previousTooHighPosition;
			private static object m_key;

			/// <summary>
			/// Finds selected data in the collection.  Starts
			/// in the middle of the collection
			/// </summary>
			/// <param name="sortedCollection">This collection must be sorted</param>
			/// <param name="cmpfunc">A compare function suitable for the collection</param>
			/// <param name="testKey">The object we are looking for</param>
			/// <returns></returns>
			public static Object FastFind(IList sortedCollection, Comparer cmpfunc, Object testKey)
			{
				if (sortedCollection.Count == 0) return null;
				return FastFind(sortedCollection, cmpfunc, testKey, sortedCollection.Count / 2);
			}

			/// <summary>
			/// Finds selected data in the collection.  
			/// </summary>
			/// <param name="sortedCollection">This collection must be sorted</param>
			/// <param name="cmpfunc">A compare function suitable for the collection</param>
			/// <param name="testKey">The object we are looking for</param>
			/// <param name="startingPostion">The index into the list where the search should begin</param>
			/// <returns></returns>
			public static Object FastFind(IList sortedCollection, Comparer cmpfunc, Object testKey, int startingPostion)
			{
				// Bounds cover the whole list. The previous-position sentinels start at values no
				// index can equal, so the first step never matches them.
				m_currentPosition = startingPostion;
				m_backwardPosition = 0;
				m_forwardPosition = sortedCollection.Count-1;
				m_key = testKey;
				m_sortedCollection = sortedCollection;
				m_previousTooLowPosition = Int32.MinValue;
				m_previousTooHighPosition = Int32.MaxValue;

				return FindIt(cmpfunc);
			}

			/// <summary>
			/// Recursive binary search. Returns the element if it found.
			/// In the case of the provided procedure codes, this is 
			/// pretty performant, but in terms of worn case behavior,
			/// I had to take some precautions to make sure only a few
			/// calls are ever necesary. It is possible to recurse 
			/// forever in this circumstance. 
			/// </summary>
			/// <param name="cmpfunc"></param>
			/// <returns></returns>
			private static Object FindIt(Comparer cmpfunc) 
			{
				//Let magic happen ...
				int set = cmpfunc(m_sortedCollection[m_currentPosition], m_key);

				//We have found the object in the collection
				if (set == 0)
				{
					return m_sortedCollection[m_currentPosition];
				}

				//we didn't find it, so reposition our pointers
				//Look forwards
				else if (set < 0)
				{
					//We've checked every other item, our search
					//has failed, there is no match
					if (m_forwardPosition == m_currentPosition) return null;

					//The item to search forward was too low
					m_backwardPosition = m_currentPosition;
					// Moves halfway toward the upper bound, rounding up. For example, current 2
					// and forward 5 gives 2 + (4/2) = 4.
					int shift = ((m_forwardPosition-m_currentPosition+1)/2)+m_currentPosition;
					m_currentPosition = shift;
						
					//Don't recurse infinitely
					if (m_previousTooLowPosition == m_currentPosition)
					{					
						return null;
					}
					m_previousTooLowPosition = m_currentPosition;
					return FindIt(cmpfunc);
				}
					//Look backwards 
				else
				{										
					//We've checked every other item, our search
					//has failed, there is no match
					if (m_currentPosition == m_backwardPosition) return null;

					//The item to search forward was too high
					m_forwardPosition = m_currentPosition;
					// Moves halfway toward the lower bound, rounding up the step. For example,
					// current 4 and backward 0 gives 4 - (5/2) = 2.
					int shift = m_currentPosition - ((m_currentPosition-m_backwardPosition+1)/2);
					m_currentPosition = shift;
						
					//Don't recurse infinitely
					if (m_previousTooHighPosition == m_currentPosition)
					{					
						return null;
					}
					m_previousTooHighPosition = m_currentPosition;
					return FindIt(cmpfunc);
				}
			}
		}

	}
}
