using System;
using System.Data;
using Rallato.BizRules;
using Rallato.DBThunk;

namespace Rallato.Examples
{
	/// <summary>
	/// Loads a provider's punches for a date range and prints each day with its total:
	/// TimeClockExample PROVIDER FROM TO (dates as yyyy-MM-dd).
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length != 3)
			{
				Console.WriteLine("usage: TimeClockExample PROVIDER FROM TO");
				return 1;
			}
			DataTable punches = TCAttachTableUtils.LoadTCAttachmentDataSet(args[0],
				DateTime.Parse(args[1]), DateTime.Parse(args[2]), true, 0);
			TimeSpan total = TCAttachTableUtils.CalculateTotalColumns(punches);

			foreach (DataRow row in punches.Select("", TCAttachCol.Date))
			{
				Console.Write("{0:ddd yyyy-MM-dd}", row[TCAttachCol.Date]);
				for (int i = 1; i <= TCAttachTableUtils.GetNumberOfPunches(row); i++)
					Console.Write("  {0,8}", TCAttachTableUtils.GenerateTimeSpanString(TCAttachTableUtils.GetPunchTimeByNumber(row, i)));
				ETCNoteType noteType;
				string note;
				if (TCAttachTableUtils.GetNoteTypeAndText(row, out noteType, out note))
					Console.Write("  [{0}: {1}]", noteType, note);
				Console.WriteLine("  = {0}", row[TCAttachCol.Total]);
			}
			Console.WriteLine("Total {0}", TCAttachTableUtils.FormatTimeSpanForTotalColumn(total));
			return 0;
		}
	}
}
