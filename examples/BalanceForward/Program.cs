using System;
using Rallato.POAssist.Finance;

namespace Rallato.Examples
{
	/// <summary>
	/// Prints a patient's balance forward on a date, the sum of the patient's ledger entries up to
	/// and including that day: BalanceForwardExample PATIENT GUARANTOR DATE (date as yyyy-MM-dd).
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			int patient, guarantor;
			DateTime date;
			if (args.Length != 3 || !int.TryParse(args[0], out patient) || !int.TryParse(args[1], out guarantor)
				|| !DateTime.TryParse(args[2], out date))
			{
				Console.WriteLine("usage: BalanceForwardExample PATIENT GUARANTOR DATE");
				return 1;
			}
			decimal balance = new PatientBalanceForward(patient, guarantor).GetPatBalanceForwardByDate(date);
			Console.WriteLine("Balance forward of patient {0} (guarantor {1}) on {2:yyyy-MM-dd}: {3:0.00}", patient, guarantor, date, balance);
			return 0;
		}
	}
}
