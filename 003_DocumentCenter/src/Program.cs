using System;
using System.Windows.Forms;
using Pelnero.SingleInstance;

namespace DocumentCenter
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application. A later start hands its arguments to the
		/// running Document Center, which switches to the patient or provider they name.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			new SingleInstanceApplication().Run(typeof(DocCtrForm), args);
		}
	}
}
