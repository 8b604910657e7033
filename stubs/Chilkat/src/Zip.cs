// Stand-in for Chilkat.Zip (Chilkat .NET zip component): an encrypted zip held in memory, read and written through DotNetZip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Ionic.Zip;

namespace Chilkat
{
	public class UnzipPercentDoneEventArgs : EventArgs
	{
		private readonly int m_percentDone;

		public UnzipPercentDoneEventArgs(int percentDone)
		{
			m_percentDone = percentDone;
		}

		public int PercentDone
		{
			get { return m_percentDone; }
		}
	}

	public class WriteZipPercentDoneEventArgs : EventArgs
	{
		private readonly int m_percentDone;

		public WriteZipPercentDoneEventArgs(int percentDone)
		{
			m_percentDone = percentDone;
		}

		public int PercentDone
		{
			get { return m_percentDone; }
		}
	}

	/// <summary>
	/// A zip archive: the entries of the file it opened or of a new one, then the ones appended.
	/// Encryption 4 is AES-256; with a password set, entries are read and written with it.
	/// </summary>
	public class Zip
	{
		public delegate void UnzipPercentDoneEventHandler(object sender, UnzipPercentDoneEventArgs args);
		public delegate void WriteZipPercentDoneEventHandler(object sender, WriteZipPercentDoneEventArgs args);

		public event UnzipPercentDoneEventHandler OnUnzipPercentDone;
		public event WriteZipPercentDoneEventHandler OnWriteZipPercentDone;

		/// <summary>The text encoding of AppendAnsi and of InflateToString.</summary>
		internal static readonly Encoding Ansi = Encoding.GetEncoding(28591);

		private readonly List<ZipEntry> m_entries = new List<ZipEntry>();
		private string m_path;
		private string m_password;

		public int Encryption { get; set; }
		public bool PasswordProtect { get; set; }
		public bool EnableEvents { get; set; }

		/// <summary>The component is not licensed here, so any code unlocks it.</summary>
		public bool UnlockComponent(string unlockCode)
		{
			return true;
		}

		public bool NewZip(string path)
		{
			m_path = path;
			m_entries.Clear();
			return true;
		}

		public bool OpenZip(string path)
		{
			if (!File.Exists(path))
				return false;
			m_path = path;
			m_entries.Clear();
			byte[] archive = File.ReadAllBytes(path);
			using (ZipFile zip = ZipFile.Read(new MemoryStream(archive)))
			{
				foreach (Ionic.Zip.ZipEntry entry in zip)
					m_entries.Add(new ZipEntry(this, entry.FileName, archive, true));
			}
			return true;
		}

		public bool SetPassword(string password)
		{
			m_password = password;
			return true;
		}

		internal string Password
		{
			get { return m_password; }
		}

		public int NumEntries
		{
			get { return m_entries.Count; }
		}

		public ZipEntry GetEntryByName(string name)
		{
			return m_entries.Find(e => string.Equals(e.FileName, name, StringComparison.OrdinalIgnoreCase));
		}

		public ZipEntry GetEntryByIndex(int index)
		{
			return index >= 0 && index < m_entries.Count ? m_entries[index] : null;
		}

		public void AppendAnsi(string entryName, string content)
		{
			m_entries.Add(new ZipEntry(this, entryName, Ansi.GetBytes(content ?? "")));
		}

		/// <summary>Appends a file (or the files a wildcard names) as entries named after the file.</summary>
		public bool AppendFiles(string path, bool recurse)
		{
			string directory = Path.GetDirectoryName(path);
			string pattern = Path.GetFileName(path);
			if (string.IsNullOrEmpty(directory))
				directory = ".";
			if (!Directory.Exists(directory))
				return false;
			string[] files = Directory.GetFiles(directory, pattern, recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
			foreach (string file in files)
				m_entries.Add(new ZipEntry(this, Path.GetFileName(file), File.ReadAllBytes(file)));
			return files.Length > 0;
		}

		public void FireUnzipPercentDone(Zip sender, UnzipPercentDoneEventArgs args)
		{
			if (EnableEvents && OnUnzipPercentDone != null)
				OnUnzipPercentDone(sender, args);
		}

		/// <summary>Writes every entry to the file NewZip or OpenZip named.</summary>
		public bool WriteZipAndClose()
		{
			try
			{
				using (ZipFile zip = new ZipFile())
				{
					if (m_password != null && (PasswordProtect || Encryption != 0))
					{
						zip.Password = m_password;
						zip.Encryption = Encryption == 4 ? EncryptionAlgorithm.WinZipAes256 : EncryptionAlgorithm.PkzipWeak;
					}
					for (int i = 0; i < m_entries.Count; i++)
					{
						zip.AddEntry(m_entries[i].FileName, m_entries[i].Inflate());
						if (EnableEvents && OnWriteZipPercentDone != null)
							OnWriteZipPercentDone(this, new WriteZipPercentDoneEventArgs((i + 1) * 100 / m_entries.Count));
					}
					MemoryStream archive = new MemoryStream();
					zip.Save(archive);
					File.WriteAllBytes(m_path, archive.ToArray());
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}

	/// <summary>An entry of a Zip: its name and data, read from the archive when first inflated.</summary>
	public class ZipEntry
	{
		private readonly Zip m_owner;
		private readonly string m_archiveName;
		private readonly byte[] m_archive;
		private byte[] m_data;

		public string FileName { get; set; }

		internal ZipEntry(Zip owner, string name, byte[] data)
		{
			m_owner = owner;
			FileName = name;
			m_data = data;
		}

		internal ZipEntry(Zip owner, string name, byte[] archive, bool fromArchive)
		{
			m_owner = owner;
			FileName = m_archiveName = name;
			m_archive = archive;
		}

		public byte[] Inflate()
		{
			if (m_data == null)
			{
				using (ZipFile zip = ZipFile.Read(new MemoryStream(m_archive)))
				{
					MemoryStream data = new MemoryStream();
					Ionic.Zip.ZipEntry entry = zip[m_archiveName];
					if (entry.UsesEncryption)
						entry.ExtractWithPassword(data, m_owner.Password);
					else
						entry.Extract(data);
					m_data = data.ToArray();
				}
			}
			return m_data;
		}

		public string InflateToString(bool handleCrLf)
		{
			return Zip.Ansi.GetString(Inflate());
		}

		public string InflateToString3(string charset)
		{
			return Encoding.GetEncoding(charset).GetString(Inflate());
		}
	}
}
