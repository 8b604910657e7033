/*
 * Exposes the ImageSelected event, with its handlers stored in the onImageSelected field, and
 * raises it once a toolbar click has updated the selection.
 */
using System;
using System.ComponentModel;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;

namespace Rallato.Controls
{
	public partial class ImageSelector : UserControl
	{
		[Description("Raised when image is selected")]
		public event EventHandler ImageSelected
		{
			add
			{
				onImageSelected += value;
			}

			remove
			{
				onImageSelected -= value;
			}
		}

		protected virtual void OnImageSelected(EventArgs e)
		{
			// The delegate is null when nothing has subscribed, so the call is skipped.
			if (onImageSelected != null)
				onImageSelected(this, e);
		}
	}

}
