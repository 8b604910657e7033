/*
 * Entry point: starts the main window on a single-threaded apartment, as Windows Forms requires.
 */
using System;

namespace Rallato.Perio.Main
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			MainDialog.LaunchMainWindow(args);
		}
	}
}
