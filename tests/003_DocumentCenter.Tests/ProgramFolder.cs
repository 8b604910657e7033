using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Tests
{
	/// <summary>
	/// A program folder, named as [General] ExePath, of scripts under the exe names given; each started
	/// one adds the line "exe arguments" to started.txt there.
	/// </summary>
	public class ProgramFolder
	{
		private readonly string m_folder = Path.Combine(Path.GetTempPath(), "pelnero-exe-" + Guid.NewGuid()) + "/";

		public ProgramFolder(params string[] exes)
		{
			Directory.CreateDirectory(m_folder);
			foreach (string exe in exes)
			{
				File.WriteAllText(m_folder + exe, "#!/bin/sh\necho \"$(basename \"$0\") $*\" >> \"$(dirname \"$0\")/started.txt\"\n");
				Process.Start("chmod", "+x " + m_folder + exe).WaitForExit();
			}
			Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("General", "ExePath", m_folder);
		}

		/// <summary>The lines of the programs started, in order, once as many as expected are there or 20 s have passed.</summary>
		public string[] Started(int expected)
		{
			string file = m_folder + "started.txt";
			Stopwatch wait = Stopwatch.StartNew();
			while ((!File.Exists(file) || File.ReadAllLines(file).Length < expected) && wait.Elapsed < TimeSpan.FromSeconds(20))
				Application.DoEvents();
			return File.Exists(file) ? File.ReadAllLines(file).OrderBy(l => l).ToArray() : new string[0];
		}
	}
}
