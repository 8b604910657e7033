/*
 * Checks user input for phone numbers and digit-only strings. Phone strips spaces, parentheses and
 * hyphens, then requires exactly 7 or 10 remaining characters, all of them digits.
 */
using System;
using System.Windows.Forms;

namespace Rallato.BridaTo.BridaToTools
{
   public sealed class ValidateFuncs
   {
      private ValidateFuncs() {}

      public static bool Phone(Control a_control)
      {
         return (  Phone ( a_control.Text ) );
      }

      /// <summary>
      /// Checks characters from the last to the first and stops at the first non-digit. An empty
      /// string passes.
      /// </summary>
      public static bool Number(string a_number)
      {
         int _count = a_number.Length;
         bool _isGood = true;

         while ( _count-- > 0 ) {
            if ( Number ( a_number[ _count ] ) == false ) {
               _isGood = false;
               break;
            }
         }

         return ( _isGood );
      }

      public static bool Number(char a_number)
      {
         // Char.IsDigit also accepts Unicode decimal digits outside 0 to 9.
         return ( Char.IsDigit ( a_number ) );
      }

      public static bool Phone(string a_phoneString)
      {
         string _workingString = "";
         int _count;
         bool _return = true;

         _workingString = a_phoneString.Trim();
         _count = _workingString.Length;

         // Empty or whitespace-only input returns true. For example, "(123) 456-7890" strips to
         // "1234567890", which has 10 digits and passes, while "123.4567" keeps its dot, has 8
         // characters and fails.
         if ( _count != 0 ) {

            string _phoneString = StripPhone ( _workingString );
            
            if ( (_phoneString.Length != 7) && (_phoneString.Length != 10) ) {
               _return = false;
            } else {
               if ( Number ( _phoneString ) == false ) {
                  _return = false;
               }
            }
         }

         return ( _return );
      }

      internal static string StripPhone(string a_phone)
      {
         string _newString = "";
         _newString = a_phone.Trim();
         _newString = _newString.Replace( " ", "" );

         if ( _newString.Length != 0 ) {
            _newString = _newString.Replace ( "(", "" );
            _newString = _newString.Replace ( ")", "" );
            _newString = _newString.Replace ( "-", "" );
         }

         return ( _newString );
      }
   }
}
