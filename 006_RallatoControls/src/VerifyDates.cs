/*
 * Checks that two SelectDateAll controls form a valid range, and can tell the user and focus the
 * start control when they do not.
 */
using System.Windows.Forms;

namespace Rallato.Controls
{
	public class VerifyDates
	{
		public VerifyDates()
		{
		}
		public static bool IsRangeValid (SelectDateAll dateFrom, SelectDateAll dateTo)
		{
			return IsRangeValid(dateFrom, dateTo, false);
		}
		public static bool IsRangeValid (SelectDateAll dateFrom, SelectDateAll dateTo, bool handleErrorMessage)
		{
			bool retVal = false;

			// Either side in All Dates mode passes without any date comparison; equal dates also
			// pass.
			if ((dateFrom.AllDates) || (dateTo.AllDates))
			{
				retVal = true;
			}
			else if (dateFrom.Date <= dateTo.Date)
			{
				retVal = true;
			}
			else
			{
				// Only the three-argument call with true shows the message; the two-argument
				// overload stays silent.
				if (handleErrorMessage)
				{
					string msg = Rallato.Strings.StringMgr.RallatoGetString(Strings.StringMgr.Module.Common, "InvalidDateRange");
					string title = Rallato.Strings.StringMgr.RallatoGetString(Strings.StringMgr.Module.Common, "ErrorMessageBoxTitle");
					MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
					dateFrom.Focus();
				}
				retVal= false;
			}
	
			return retVal;
		}

	}
}
