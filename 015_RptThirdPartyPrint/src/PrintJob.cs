/*
 * Watches a printer's spooler queue for one document's print job, using Win32 spooler calls. The
 * constructor opens the printer handle, JobStatus2 polls FindJob until the job has come and gone,
 * and ClosePrinter releases the handle, which must happen after polling is done.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Threading;

namespace RptThirdPartyPrint
{
	/// <summary>
	/// Watches the spooler of a printer ("" is the default printer) for the job of a document, so a viewer
	/// that printed it is closed only once the job has left the queue.
	/// </summary>
	internal class PrintJob
	{
		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern bool OpenPrinter(string printerName, out IntPtr printer, IntPtr defaults);
		[DllImport("winspool.drv", EntryPoint = "ClosePrinter", SetLastError = true)]
		private static extern bool ClosePrinterHandle(IntPtr printer);
		[DllImport("winspool.drv", CharSet = CharSet.Ansi, SetLastError = true)]
		private static extern bool EnumJobs(IntPtr printer, uint firstJob, uint noJobs, uint level, IntPtr jobs, uint bufferSize, out uint needed, out uint returned);

		/// <summary>
		/// Polling every 250 ms for up to 60 s gives at most 240 polls.
		/// </summary>
		private const int TimeoutMilliseconds = 60000, PollMilliseconds = 250;
		private IntPtr m_printer;
		private readonly string m_documentName;

		public PrintJob(string printerName, string documentName)
		{
			m_documentName = documentName;
			// An empty printer name is replaced with the default printer's name. The handle stays
			// in m_printer until ClosePrinter releases it.
			OpenPrinter(printerName.Length == 0 ? new PrinterSettings().PrinterName : printerName, out m_printer, IntPtr.Zero);
		}

		/// <summary>Waits until the document's job has been spooled and has left the queue, or an error stops it.</summary>
		public PrintJobStatuses JobStatus2()
		{
			PrintJobStatuses status = PrintJobStatuses.JOB_STATUS_NOT_FOUND;
			bool found = false;
			// Not-found only counts as printed after the job has been seen at least once. Before
			// that, it means the job has not reached the queue yet.
			for (int waited = 0; waited < TimeoutMilliseconds; waited += PollMilliseconds)
			{
				status = FindJob();
				if (status != PrintJobStatuses.JOB_STATUS_NOT_FOUND)
					found = true;
				else if (found)
					return PrintJobStatuses.JOB_STATUS_PRINTED;
				// Any error, deleted or printed flag in the job's status ends the wait and returns
				// that status.
				if ((status & (PrintJobStatuses.JOB_STATUS_ERROR | PrintJobStatuses.JOB_STATUS_DELETED | PrintJobStatuses.JOB_STATUS_PRINTED)) != 0 && status != PrintJobStatuses.JOB_STATUS_NOT_FOUND)
					return status;
				Thread.Sleep(PollMilliseconds);
			}
			return status;
		}

		public void ClosePrinter()
		{
			if (m_printer != IntPtr.Zero)
				ClosePrinterHandle(m_printer);
			// The handle is reset to zero, so a second call does not close it again.
			m_printer = IntPtr.Zero;
		}

		private PrintJobStatuses FindJob()
		{
			uint needed, returned;
			// The first call, made with no buffer, only asks for the size needed. A size of 0
			// means the queue is empty.
			EnumJobs(m_printer, 0, 255, (uint)JobInfoLevels.JobInfoLevel1, IntPtr.Zero, 0, out needed, out returned);
			if (needed == 0)
				return PrintJobStatuses.JOB_STATUS_NOT_FOUND;
			IntPtr buffer = Marshal.AllocHGlobal((int)needed);
			try
			{
				// Reads up to 255 jobs, starting at the first one.
				if (!EnumJobs(m_printer, 0, 255, (uint)JobInfoLevels.JobInfoLevel1, buffer, needed, out needed, out returned))
					return PrintJobStatuses.JOB_STATUS_NOT_FOUND;
				int size = Marshal.SizeOf(typeof(JOB_INFO_1));
				for (int i = 0; i < returned; i++)
				{
					JOB_INFO_1 job = (JOB_INFO_1)Marshal.PtrToStructure(new IntPtr(buffer.ToInt64() + i * size), typeof(JOB_INFO_1));
					// The first job whose document name contains m_documentName, ignoring letter
					// case, is taken as the one being watched.
					if (job.pDocument != null && job.pDocument.IndexOf(m_documentName, StringComparison.OrdinalIgnoreCase) >= 0)
						return (PrintJobStatuses)job.Status;
				}
				return PrintJobStatuses.JOB_STATUS_NOT_FOUND;
			}
			finally
			{
				// The buffer is freed on every return path, including the early not-found return.
				Marshal.FreeHGlobal(buffer);
			}
		}
	}
}
