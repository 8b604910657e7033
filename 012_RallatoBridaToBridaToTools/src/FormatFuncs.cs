/*
 * Turns a phone string into display form once ValidateFuncs accepts it, and returns "" when it
 * does not.
 */
#region Using Directives


#endregion

namespace Rallato.BridaTo.BridaToTools
{
    public sealed class FormatFuncs
    {
        private FormatFuncs(){}

        public static string Phone(string a_unFormattedPhone)
        {
            string sFormattedPhone = "";

            if (ValidateFuncs.Phone(a_unFormattedPhone))
            {
                string sStrippedPhone = ValidateFuncs.StripPhone(a_unFormattedPhone);

                // Seven stripped digits, such as "1234567", give "123-4567".
                if (sStrippedPhone.Length == 7)
                {
                    sFormattedPhone = sStrippedPhone.Substring(0, 3) + "-" + sStrippedPhone.Substring(3);
                }
                else
                {
                    // Any other accepted length is split 3/3/rest, such as "1234567890" giving
                    // "(123)456-7890".
                    sFormattedPhone = "(" + sStrippedPhone.Substring(0, 3) + ")" + sStrippedPhone.Substring(3, 3) + "-" + sStrippedPhone.Substring(6);

                }
                
            }

            return sFormattedPhone;
        }
    }
}
