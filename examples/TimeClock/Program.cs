using System;
using System.Data;
using Rallato.BizRules;
using Rallato.DBThunk;

namespace Rallato.Examples
{
	/// <summary>
	/// Loads a provider's punches for a date range and prints each day with its total:
	/// TimeClockExample [PROVIDER] FROM TO (dates as yyyy-MM-dd). Without a provider it asks who is
	/// clocking in: the biometric reader when the practice has it on, else the provider dialog.
	/// What it prints is also written to the audit.
	/// </summary>
	static class Program
	{
		static int Main(string[] args)
		{
			DateTime from, to;
			if (args.Length < 2 || args.Length > 3 || !DateTime.TryParse(args[args.Length - 2], out from)
				|| !DateTime.TryParse(args[args.Length - 1], out to))
			{
				Console.WriteLine("usage: TimeClockExample [PROVIDER] FROM TO");
				return 1;
			}
			string provider = args.Length == 3 ? args[0] : BioMetric.IsEnabled() ? BioMetric.RallatoGetUser()
				: LegacyDialog.SelectProvider(LegacyDialog.EProviderTypes.PrimarySecondaryAndStaff, false, 0);
			if (string.IsNullOrEmpty(provider))
			{
				Console.WriteLine("No provider is clocking in.");
				return 1;
			}
			DataTable punches = TCAttachTableUtils.LoadTCAttachmentDataSet(provider, from, to, true, 0);
			TimeSpan total = TCAttachTableUtils.CalculateTotalColumns(punches);

			Show(string.Format("Provider {0}", provider));
			foreach (DataRow row in punches.Select("", TCAttachCol.Date))
			{
				string line = string.Format("{0:ddd yyyy-MM-dd}", row[TCAttachCol.Date]);
				for (int i = 1; i <= TCAttachTableUtils.GetNumberOfPunches(row); i++)
					line += string.Format("  {0,8}", TCAttachTableUtils.GenerateTimeSpanString(TCAttachTableUtils.GetPunchTimeByNumber(row, i)));
				ETCNoteType noteType;
				string note;
				if (TCAttachTableUtils.GetNoteTypeAndText(row, out noteType, out note))
					line += string.Format("  [{0}: {1}]", noteType, note);
				Show(line + string.Format("  = {0}", row[TCAttachCol.Total]));
			}
			Show(string.Format("Total {0}", TCAttachTableUtils.FormatTimeSpanForTotalColumn(total)));
			return 0;
		}

		static void Show(string line)
		{
			Console.WriteLine(line);
			Audit.Write(Audit.EAuditType.Unused, line);
		}
	}
}
