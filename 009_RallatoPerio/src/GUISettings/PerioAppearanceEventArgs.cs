/*
 * Carries the set of changed appearance-setting flags to event handlers, fixed when the arguments
 * are built.
 */
using System;
using System.Windows.Forms;



using Rallato.Perio.Common;
using Infragistics.Win.Misc;
using Infragistics.Win;

namespace Rallato.Perio.GUISettings
{
	public class PerioAppearanceEventArgs : System.EventArgs
	{
		public EChangedSettingsFlag flags;
		public PerioAppearanceEventArgs(EChangedSettingsFlag newFlags)
		{
			flags = newFlags;
		}
	}
} // end of namespace
