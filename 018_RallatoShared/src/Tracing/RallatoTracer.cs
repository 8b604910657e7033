using System.Collections.Generic;
using System.Diagnostics;

namespace Pelnero.Tracing
{
	/// <summary>Times named sections of work and writes each elapsed time to the trace listeners.</summary>
	public static class RallatoTracer
	{
		private static readonly Dictionary<string, Stopwatch> m_timers = new Dictionary<string, Stopwatch>();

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
