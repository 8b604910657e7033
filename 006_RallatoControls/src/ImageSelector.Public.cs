/*
 * Gives the index of the last clicked image, or -1 before any click.
 */
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using System.Windows.Forms;

namespace Rallato.Controls
{
	public partial class ImageSelector
	{
		public int SelectedIndex
		{
			get
			{
				return m_ImageSelectedIndex;
			}
		}
	}
}
