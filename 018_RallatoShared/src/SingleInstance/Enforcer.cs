using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Pelnero.SingleInstance.InstanceEnforcer
{
	public class NextInstanceStartedEventArgs : EventArgs
	{
		/// <summary>The arguments the later instance was started with.</summary>
		public readonly string[] args;

		public NextInstanceStartedEventArgs(string[] arguments)
		{
			args = arguments;
		}
	}

	public delegate void NextInstanceStartedEventHandler(NextInstanceStartedEventArgs e);

	/// <summary>
	/// Keeps one instance of a program per user. The first instance holds a lock file and listens
	/// on a named pipe; a later instance hands its arguments over the pipe and ends. The first
	/// instance raises NextInstanceStarted with them on the thread that called Start.
	/// </summary>
	public static class Enforcer
	{
		private static FileStream m_lock;
		private static SynchronizationContext m_context;
		private static string m_pipeName;

		public static event NextInstanceStartedEventHandler NextInstanceStarted;

		private static string Name(string a_appName)
		{
			return "Pelnero-" + a_appName + "-" + Environment.UserName;
		}

		/// <summary>
		/// True when this is the first instance, which then listens for later ones; false when the
		/// arguments were handed to the running instance.
		/// </summary>
		public static bool Start(string a_appName, string[] a_args)
		{
			string name = Name(a_appName);
			FileStream lockFile = new FileStream(Path.Combine(Path.GetTempPath(), name + ".lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			try
			{
				lockFile.Lock(0, 1);
			}
			catch (IOException)
			{
				lockFile.Dispose();
				HandOver(name, a_args);
				return false;
			}
			m_lock = lockFile;
			m_pipeName = name;
			m_context = SynchronizationContext.Current ?? new WindowsFormsSynchronizationContext();
			Thread listener = new Thread(Listen);
			listener.IsBackground = true;
			listener.Start();
			return true;
		}

		private static void HandOver(string a_pipeName, string[] a_args)
		{
			// The first instance may still be opening its pipe.
			for (int attempt = 0; attempt < 50; attempt++)
			{
				try
				{
					using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", a_pipeName, PipeDirection.Out))
					{
						pipe.Connect(200);
						byte[] message = Encoding.UTF8.GetBytes(string.Join("\n", a_args) + "\n\n");
						pipe.Write(message, 0, message.Length);
						pipe.Flush();
						return;
					}
				}
				catch (Exception)
				{
					Thread.Sleep(100);
				}
			}
		}

		private static void Listen()
		{
			while (true)
			{
				List<string> args = new List<string>();
				using (NamedPipeServerStream pipe = new NamedPipeServerStream(m_pipeName, PipeDirection.In, 1))
				{
					pipe.WaitForConnection();
					StreamReader reader = new StreamReader(pipe, Encoding.UTF8);
					string line;
					while ((line = reader.ReadLine()) != null && line.Length > 0)
						args.Add(line);
				}
				string[] received = args.ToArray();
				m_context.Post(delegate
				{
					if (NextInstanceStarted != null)
						NextInstanceStarted(new NextInstanceStartedEventArgs(received));
				}, null);
			}
		}
	}
}

namespace Pelnero.SingleInstance
{
	using Pelnero.SingleInstance.InstanceEnforcer;

	/// <summary>
	/// Runs a program's main window once per user: a later start hands its arguments to the
	/// running window (through Enforcer.NextInstanceStarted) and ends.
	/// </summary>
	public class SingleInstanceApplication
	{
		/// <summary>
		/// Creates the form (with the arguments when it takes them) and runs it, unless another
		/// instance runs already or the form closed as it was created (a first start with Close).
		/// </summary>
		public void Run(Type formType, string[] args)
		{
			if (!Enforcer.Start(formType.Name, args))
				return;
			Form form = formType.GetConstructor(new Type[] { typeof(string[]) }) != null
				? (Form)Activator.CreateInstance(formType, new object[] { args })
				: (Form)Activator.CreateInstance(formType);
			if (!form.IsDisposed)
				System.Windows.Forms.Application.Run(form);
		}
	}
}
