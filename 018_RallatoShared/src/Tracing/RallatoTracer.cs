using System.Collections.Generic;
using System.Diagnostics;

namespace Pelnero.Tracing
{
	/// <summary>Times named sections of work and writes each elapsed time to the trace listeners.</summary>
	public static class RallatoTracer
	{
		private static readonly Dictionary<string, Stopwatch> m_timers = new Dictionary<string, Stopwatch>();

		private static TextWriterTraceListener m_log;

		/// <summary>Writes the trace to the log file as well, from now on.</summary>
		public static void InitializeTracing(string a_logFile)
		{
			Close();
			m_log = new TextWriterTraceListener(a_logFile);
			Trace.Listeners.Add(m_log);
			Trace.AutoFlush = true;
		}

		/// <summary>Stops writing to the log file.</summary>
		public static void Close()
		{
			if (m_log == null)
				return;
			Trace.Listeners.Remove(m_log);
			m_log.Close();
			m_log = null;
		}

		public static void StartTimer(string a_name)
		{
			lock (m_timers)
			{
				m_timers[a_name] = Stopwatch.StartNew();
			}
		}

		public static void StopTimer(string a_name)
		{
			Stopwatch timer;
			lock (m_timers)
			{
				if (!m_timers.TryGetValue(a_name, out timer))
					return;
				m_timers.Remove(a_name);
			}
			Trace.WriteLine(a_name + ": " + timer.ElapsedMilliseconds + " ms");
		}
	}
}
