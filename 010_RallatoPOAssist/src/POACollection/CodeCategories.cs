/*
 * Keeps the procedure and diagnostic category lists in memory and turns a category id into its
 * description. Both lists are loaded together on first use, or after Clear or Refresh drops them.
 * Each lookup runs the nested ListBinarySearcher over the chosen list, with FindByCategoryId as
 * the comparison, and returns an empty string on a miss. Change notices go out through
 * InfoChangedEvent unless m_dontFireTheEvent is set, which Refresh does while it clears. Compare
 * orders records of either kind by description.
 */
using System;

namespace Rallato.POAssist.POACollection
{
	using Rallato.PORep.Misc;
	using Rallato.Persist;
	using Rallato.PORep;

	/// <summary>
	/// Code Categories are different than the database editted ADA Codes
	/// These are actually PO Assist and shipped with the program easier 
	/// to modify as such...
	/// </summary>
    public class CodeCategories : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging, System.Collections.IComparer
    {
        public const int ADACODE_LENGTH = 5;

        /// <summary>
        /// Both lists are null until LoadAll runs and null again after Clear, so the next property
        /// read or lookup reloads both.
        /// </summary>
        private Rallato.Persist.EntityCollection m_ProcCategories;
        private Rallato.Persist.EntityCollection m_DiagCategories;
        /// <summary>
        /// Set only inside Refresh, so the clear it performs raises no change notice ahead of the
        /// single ObjectRefreshed one.
        /// </summary>
        private bool m_dontFireTheEvent;

        public CodeCategories()
        {
        }

        /// <summary>
        /// Loads both lists together, so reading either property, or a lookup that finds one list
        /// missing, replaces both.
        /// </summary>
        private void LoadAll()
        {
            // Load our categories into memory
            m_ProcCategories = ProcCodeCatRecord.Load();
            m_ProcCategories.Sort(new DefaultProcCategoryRecSorter());

            m_DiagCategories = DiagonsisCategoryRecord.Load();
            m_DiagCategories.Sort(new DefaultDiagCategoryRecSorter());
        }

        public EntityCollection AllProcedureCategories
        {
            get
            {
                if (m_ProcCategories == null)
                {
                    LoadAll();
                }
                return m_ProcCategories;
            }
        }

        public EntityCollection AllDiagnosticCategories
        {
            get
            {
                if (m_DiagCategories == null)
                {
                    LoadAll();
                }
                return m_DiagCategories;
            }
        }

        /// <summary>
        /// A record whose DiagnosisCode is 0 is looked up among procedure categories, and any other
        /// value among diagnostic ones; both lookups use its Category as the id.
        /// </summary>
        public string LookUpById(ProcedureCodeRecord pc)
        {
            if (pc.DiagnosisCode == 0)
            {
                return LookUpById(ECategoryType.Procedure, pc.Category);
            }
            else
            {
                return LookUpById(ECategoryType.Diagnostic, pc.Category);
            }
        }

        public string LookUpById(ECategoryType eType, int categoryId)
        {
            // Make sure we have these things loaded..
            if (m_ProcCategories == null || m_DiagCategories == null)
            {
                LoadAll();
            }

            // Which category do we want to search?
            EntityCollection toFind;
            if (eType == ECategoryType.Procedure)
            {
                toFind = m_ProcCategories;
            }
            else
            {
                toFind = m_DiagCategories;
            }

            int cnt = toFind.Count;
            // An empty list returns an empty string before the search starts, since the search
            // would otherwise index into an empty list.
            if (cnt == 0)
            {
                return "";
            }

            // The starting index is the id itself when it is below the count, otherwise the
            // middle. With 5 records, id 2 starts the search at index 2 and id 7 starts it at 5 /
            // 2 = 2.
            if(categoryId < cnt)
            {
                cnt = categoryId;
            }
            else
            {
                cnt = cnt / 2;
            }

            object found = ListBinarySearcher.FastFind(
                toFind, 
                new ListBinarySearcher.Comparer(this.FindByCategoryId), 
                categoryId, 
                cnt );

            if (found == null)
            {
                return "";
            }

            // Depending on the type the caller requested, we should fill in the values....
            if(eType == ECategoryType.Procedure)
            {
                // A miss returns null from the search and has already given an empty description above.
                return ((ProcCodeCatRecord)found).Description;
            }
            else
            {
                return ((DiagonsisCategoryRecord)found).Description;
            }
        }
        /// <summary>
        /// Compares a record's DefId with the key, both as short: 0 when equal, 1 when the record's
        /// id is greater, -1 when it is smaller. Any object that is not a ProcCodeCatRecord is cast
        /// to DiagonsisCategoryRecord. Convert.ToInt16 throws OverflowException for a key outside
        /// the short range.
        /// </summary>
        private int FindByCategoryId(object o, object key)
        {
            short testId;
            short keyId = Convert.ToInt16(key);
            if (o is ProcCodeCatRecord)
            {
                testId = ((ProcCodeCatRecord)o).DefId;
            }
            else
            {
                testId = ((DiagonsisCategoryRecord)o).DefId;
            }

            if(testId == keyId)
            {
                return 0;
            }

            if(testId > keyId)
            {
                return 1;
            }

            return -1;
        }

        #region IPOAssistInfoChanged Members
        public event InfoChanged InfoChangedEvent;

        public void OnInfoChanged(POAEventArgs e)
        {
            if (m_dontFireTheEvent == false && InfoChangedEvent != null)
            {
                InfoChangedEvent(this, e);
            }
        }
        #endregion

        #region IPOAssist Members
        public void Clear(bool FireClearEvent)
        {
            // nil out our local copies
            m_ProcCategories = null;
            m_DiagCategories = null;

            // Should we fire a change event?
            if (FireClearEvent)
            {
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
            }
        }

        /// <summary>
        /// Clear(false) raises no event by itself, and the flag also holds back any notice during
        /// the clear, so listeners get only the single ObjectRefreshed notice. The data itself
        /// reloads on next access.
        /// </summary>
        public void Refresh()
        {
            // Clear all the child members now...
            m_dontFireTheEvent = true;
            this.Clear(false);
            m_dontFireTheEvent = false;

            OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));
        }
        #endregion

        #region IPOAssistInfoChanging Members
        public event CancelablePOAssistEventHandler InfoChangingEvent;

        public void OnInfoChanging(POAssistCancelEventArgs e)
        {
            if (InfoChangingEvent != null)
            {
                InfoChangingEvent(this, e);
            }
        }
        #endregion

        #region IComparer Members

        /// <summary>
        /// The type of x decides how both arguments are cast, so x and y must be records of the
        /// same kind. Descriptions are compared with string.CompareTo, which is culture-sensitive.
        /// </summary>
        public int Compare(object x, object y)
        {
            string szX;
            string szY;

            if(x is ProcCodeCatRecord)
            {
                szX = (x as ProcCodeCatRecord).Description;
                szY = (y as ProcCodeCatRecord).Description;
            } 
            else
            {
                szX = (x as DiagonsisCategoryRecord).Description;
                szY = (y as DiagonsisCategoryRecord).Description;
            }

            return szX.CompareTo(szY);
        }

        #endregion
        #region ListBinarySearcher class
        /// <summary>
        /// Searches a list it treats as ascending by the comparer's key, starting from a
        /// caller-chosen index rather than always from the middle. All search state lives in static
        /// fields that each FastFind call resets, so two searches must not run at the same time.
        /// </summary>
        private class ListBinarySearcher
        {
            /// <summary>
            /// Returns a negative value when the test value lies before the key, a positive value
            /// when it lies after, and 0 on a match.
            /// </summary>
            public delegate int Comparer(object testValue, object testKey);

            private static System.Collections.IList m_sortedCollection;
            private static int m_currentPosition;
            private static int m_backwardPosition;
            private static int m_forwardPosition;
            /// <summary>
            /// These hold the last positions reached by stepping forward and backward. Landing on
            /// the same one again ends the search with null, which stops a miss from cycling
            /// between two neighbours.
            /// </summary>
            private static int m_previousTooLowPosition;
            private static int m_previousTooHighPosition;
            private static object m_key;

            public static object FastFind(System.Collections.IList sortedCollection, Comparer cmpfunc, object testKey)
            {
                if (sortedCollection.Count == 0)
                {
                    return null;
                }

                return FastFind(sortedCollection, cmpfunc, testKey, sortedCollection.Count / 2);
            }

            public static object FastFind(System.Collections.IList sortedCollection, Comparer cmpfunc, object testKey, int startingPostion)
            {
                m_currentPosition = startingPostion;
                m_backwardPosition = 0;
                m_forwardPosition = sortedCollection.Count - 1;
                m_key = testKey;
                m_sortedCollection = sortedCollection;
                m_previousTooLowPosition = int.MinValue;
                m_previousTooHighPosition = int.MaxValue;

                return FindIt(cmpfunc);
            }

            /// <summary>
            /// Each step halves the window between m_backwardPosition and m_forwardPosition and
            /// recurses until a match or a dead end. For DefIds 1,3,5,7,9 and key 7 starting at 2:
            /// 5 is low, so the position moves to (4 - 2 + 1) / 2 + 2 = 3, where 7 matches. For key
            /// 6 it goes 2, 3 (too high), back to 2, then forward to 3 again, which equals the
            /// previous too-low position, so it returns null.
            /// </summary>
            private static object FindIt(Comparer cmpfunc)
            {
                int c = cmpfunc(m_sortedCollection[m_currentPosition], m_key);
                if (c == 0)
                {
                    return m_sortedCollection[m_currentPosition];
                }

                if (c < 0)
                {
                    // try to bump forward
                    if (m_forwardPosition == m_currentPosition)
                    {
                        return null;
                    }

                    m_backwardPosition = m_currentPosition;
                    // The +1 rounds the half step up, so the position moves forward by at least
                    // one whenever m_forwardPosition lies beyond it.
                    m_currentPosition = ((m_forwardPosition - m_currentPosition + 1) / 2) + m_currentPosition;
                    if (m_previousTooLowPosition == m_currentPosition)
                    {

                        return null;
                    }

                    m_previousTooLowPosition = m_currentPosition;

                    return FindIt(cmpfunc);
                }
                else
                {
                    // try to step back
                    if (m_currentPosition == m_backwardPosition)
                    {

                        return null;
                    }

                    m_forwardPosition = m_currentPosition;
                    // Rounding up here too guarantees a step of at least one toward
                    // m_backwardPosition.
                    m_currentPosition = m_currentPosition - ((m_currentPosition - m_backwardPosition + 1) / 2);
                    if (m_previousTooHighPosition == m_currentPosition)
                    {

                        return null;
                    }
                    m_previousTooHighPosition = m_currentPosition;

                    return FindIt(cmpfunc);
                }

            }
        }
        #endregion

    }

}
