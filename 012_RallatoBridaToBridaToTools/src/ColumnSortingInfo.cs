/*
 * Holds one list view column's sort settings: which sub-item column to read, the sort direction
 * and how its text is compared. ListViewItemComparer checks these in the order they were added.
 */
using System.Windows.Forms;

namespace Rallato.BridaTo.BridaToTools
{
   internal class ColumnSortingInfo
   {
      public enum CompareSense
      {
         CaseSensitiveString,
         CaseInsensitiveString,
         DateTimeString,
         /// <summary>
         /// Precent columns have their last character dropped before the text is parsed as a
         /// decimal.
         /// </summary>
         Precent
      }

      private int m_ColumnNumber;
      private SortOrder m_OrderOfSort;
      private CompareSense m_Sense = CompareSense.CaseInsensitiveString;

      public ColumnSortingInfo(int a_ColumnNumber, SortOrder a_SortOrder, CompareSense a_Sense)
      {
         m_ColumnNumber = a_ColumnNumber;
         m_OrderOfSort = a_SortOrder;
         m_Sense = a_Sense;
      }


      public CompareSense CompareSensitivity
      {
         get { return m_Sense; }
         set { m_Sense = value; }
      }


      public int ColumnNumber
      {
         get { return m_ColumnNumber; }
         set { m_ColumnNumber = value; }
      }

      public SortOrder SortingOrder
      {
         get { return m_OrderOfSort; }
         set { m_OrderOfSort = value; }
      }
   }
}
