using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Shared.Legacy;

namespace Rallato.Splash
{
	/// <summary>
	/// The splash window a module shows while its main objects are built: it checks the user's
	/// right to the module, then builds the object of the type given.
	/// </summary>
	public class SplashForm : Form
	{
		public SplashForm(EPelneroModule a_module)
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(320, 80);
			ShowInTaskbar = false;
			Controls.Add(new Label { Text = "Pelnero " + a_module + "\nLoading...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
		}

		/// <summary>
		/// Builds an object of the type with its parameterless constructor while the splash shows;
		/// null when the user has no right to the module. The arguments are those of the program.
		/// </summary>
		public static object LaunchObjectConstruction(EPelneroModule a_module, Password.EPermission a_permission, Type a_type, string[] a_args)
		{
			if (!Password.CheckRights(a_permission))
			{
				MessageBox.Show("You do not have the right to open this module.", "Pelnero", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return null;
			}
			using (SplashForm splash = new SplashForm(a_module))
			{
				splash.Show();
				Application.DoEvents();
				try
				{
					return Activator.CreateInstance(a_type);
				}
				catch (TargetInvocationException e)
				{
					throw e.InnerException;
				}
			}
		}
	}
}
