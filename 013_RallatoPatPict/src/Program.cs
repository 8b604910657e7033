using System;
using System.Text;
using System.Windows.Forms;
using Rallato.PatPicture;

namespace Rallato.PatPict
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			if (ArgsAreValid(args) == true)
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);
                SingleInstanceApplication.Application.Run(typeof(PatPictForm), args);
			}
			else
			{
				string message = StringManager.GetString("CannotRun");
				message += " " + StringManager.GetString("PelneroPatientPicture");
				message += " " + StringManager.GetString("OutsideOfPelnero");
				MessageBox.Show(message, StringManager.GetString("PelneroPatientPicture"),
					MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Parse the args and see if good
		/// </summary>
		private static bool ArgsAreValid(String[] args)
		{
			bool ok = false;

			if (args != null && args.Length > 0 && args[0] != null)
			{
				// An explicit ID of 0 is treated like a missing ID.
				if (GetPatientIDFromArgs(args[0]) != 0)
				{
					// we have at least a patient ID... good enough
					ok = true;
				}
				// The close command needs some first argument, and the comparison is
				// case-sensitive, so "close" is rejected.
				if(args.Length > 1 && string.Compare(args[1], "Close") == 0)
				{
					ok = true;
				}
			}
			return ok;
		}

		/// <summary>
		/// Parse the patient ID out of the args passed in
		/// </summary>
		/// <param name="args">Args to parse</param>
		/// <returns>The patient ID passed in from Pelnero or 0 if not found</returns>
		public static int GetPatientIDFromArgs(String args)
		{
			int id = 0;
			if (args != null && args.Length > 3)
			{
				// Only these three casings are accepted; "/iD" falls through and yields 0, the
				// same result as no ID.
				if (args.StartsWith("/ID") || args.StartsWith("/id") || args.StartsWith("/Id"))
				{
					// Everything after the three-character prefix must parse as an int, so "/ID42"
					// gives 42; a non-numeric tail throws FormatException, which is not caught
					// here or in Main.
					id = int.Parse(args.Substring(3));
				}
			}
			return id;
		}
	}
}
