// Stand-in for the e-mail program (a host program): a new message handed to it is recorded as a text file in the Outbox folder of PELNERO_HOME, with its subject and the paths of its attachments.
using System;
using System.Collections.Generic;
using System.IO;

namespace Pelnero.Stubs.Mail
{
	public static class MailProgram
	{
		public static string Outbox
		{
			get
			{
				string home = Environment.GetEnvironmentVariable("PELNERO_HOME");
				string folder = Path.Combine(string.IsNullOrEmpty(home) ? AppDomain.CurrentDomain.BaseDirectory : home, "Outbox");
				Directory.CreateDirectory(folder);
				return folder;
			}
		}

		/// <summary>Records a new message; returns the file it was recorded in.</summary>
		public static string NewMessage(string subject, IList<string> attachments)
		{
			string path = Path.Combine(Outbox, DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + Guid.NewGuid().ToString("N") + ".txt");
			List<string> lines = new List<string> { "Subject: " + subject };
			foreach (string attachment in attachments)
				lines.Add("Attachment: " + attachment);
			File.WriteAllLines(path, lines.ToArray());
			return path;
		}
	}
}
