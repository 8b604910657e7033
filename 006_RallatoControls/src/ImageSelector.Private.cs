/*
 * Rebuilds the toolbar's buttons from the image list, one button per image, on the first toolbar.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;

namespace Rallato.Controls
{
	public partial class ImageSelector
	{
		private void LoadImages()
		{
			ImagesToolbarsManager.Tools.Clear();
			for (int i = 0; i < m_ImageList.Count; i++)
			{
				// The key is the image's decimal index; ToolClick parses it back, so image 3 gets
				// key "3" and selects index 3.
				ButtonTool btn = new ButtonTool(i.ToString());
				btn.SharedProps.AppearancesSmall.Appearance.Image = m_ImageList[i];
				ImagesToolbarsManager.Tools.Add(btn);
				ImagesToolbarsManager.Toolbars[0].Tools.AddTool(i.ToString());
			}
			// Resizes the control to fit the button row.
			this.Height = ImagesToolbarsManager.Toolbars[0].Height + 4;
		}
	}

}
