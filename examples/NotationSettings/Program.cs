using System;
using System.Windows.Forms;
using Rallato.Controls.Notation;

namespace Rallato.Examples
{
	/// <summary>
	/// Opens the notation settings dialog for the pen ("pen") or the highlighter (anything else)
	/// and saves the presets when the dialog is closed with OK.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			bool pen = args.Length == 0 || args[0] == "pen";
			NotationSettings settings = new NotationSettings(pen ? "Pen Settings" : "Highlighter Settings");
			Application.Run(settings);
		}
	}
}
