/*
 * Orders ListView items by walking the column sort rules in the order they were added and using
 * the first rule that tells the two items apart. Each rule reads one sub-item's text and compares
 * it as case-sensitive text, case-insensitive text, a date or a percentage, then flips the sign
 * for descending order. Any exception, such as a failed cast, a missing sub-item or unparsable
 * text, is swallowed. Earlier rules must all have returned 0 to reach that point, so the pair is
 * then reported as equal.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Rallato.BridaTo.BridaToTools
{
   internal class ListViewItemComparer : IComparer
   {
      ArrayList m_aSortItems = new ArrayList();

      public int Compare(object a_x, object a_y)
      {
         int result = 0;
         try
         {
            ListViewItem o1 = (ListViewItem)a_x;
            ListViewItem o2 = (ListViewItem)a_y;

            if (m_aSortItems.Count != 0)
            {
               foreach (ColumnSortingInfo _info in m_aSortItems)
               {
                  // Rules set to SortOrder.None are skipped and never affect the order.
                  if (_info.SortingOrder != SortOrder.None)
                  {
                     string _string1 = o1.SubItems[_info.ColumnNumber].Text;
                     string _string2 = o2.SubItems[_info.ColumnNumber].Text;

                     switch (_info.CompareSensitivity)
                     {
                        case ColumnSortingInfo.CompareSense.CaseSensitiveString:
                           result = String.Compare(_string1, _string2, false);
                           break;
                        case ColumnSortingInfo.CompareSense.CaseInsensitiveString:
                        // The default label shares the case-insensitive branch, so any other sense
                        // value is compared without regard to case.
                        default:
                           result = String.Compare(_string1, _string2, true);
                           break;
                        case ColumnSortingInfo.CompareSense.DateTimeString:
                        {
                           DateTime _date1, _date2;
                           _date1 = DateTime.Parse(_string1);
                           _date2 = DateTime.Parse(_string2);
                           result = DateTime.Compare(_date1, _date2);
                        }
                        break;
                        case ColumnSortingInfo.CompareSense.Precent:
                        {
                           decimal _num1, _num2;
                           
                           // Drops the last character, so "12.5%" becomes "12.5" and parses to
                           // 12.5. AllowDecimalPoint alone rejects signs, separators and spaces,
                           // so "-3%" or an empty cell throws.
                           if (_string1.Length > 0)
                           {
                              _string1 = _string1.Substring(0, _string1.Length - 1);
                           }

                           if (_string2.Length > 0)
                           {
                              _string2 = _string2.Substring(0, _string2.Length - 1);
                           }

                           _num1 = Decimal.Parse(_string1, System.Globalization.NumberStyles.AllowDecimalPoint);
                           _num2 = Decimal.Parse(_string2, System.Globalization.NumberStyles.AllowDecimalPoint);
                           result = Decimal.Compare(_num1, _num2);
                        }
                        break;
                     }

                     if (_info.SortingOrder == SortOrder.Descending)
                     {
                        result *= -1;
                     }

                     // A nonzero result ends the loop, so later rules only break ties left by
                     // earlier ones.
                     if (result != 0)
                     {
                        break;
                     }
                  }
               }
            }
         }
         catch {}
         return result;
      }
      /// <summary>
      /// Rules are consulted in the order they are added, so the first one added is the primary
      /// sort key.
      /// </summary>
      public void AddSortColumn(ColumnSortingInfo a_Info)
      {
         m_aSortItems.Add(a_Info);
      }
   }
}
