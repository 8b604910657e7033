/*
 * Builds the image picker over a toolbar manager and fills it from the given image list. A click
 * stores the index, copies the image onto the owning drop-down button, and raises ImageSelected.
 */
using System;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using System.Windows.Forms;
using System.Drawing;

namespace Rallato.Controls
{
	public partial class ImageSelector
	{
		#region Fields
		private RallatoImageList m_ImageList;
		private EventHandler onImageSelected;
		private int m_ImageSelectedIndex = -1;
		#endregion

		public ImageSelector(UltraDropDownButton ParentButton, RallatoImageList Images)
		{
			InitializeComponent();
			m_ParentButton = ParentButton;
			this.Visible = false;
			m_ImageList = Images;
			// Buttons are drawn at the list's image size, replacing the designer's 22x22.
			ImagesToolbarsManager.ImageSizeSmall = m_ImageList.ImageSize;
			ImagesToolbarsManager.Toolbars.AddToolbar("Main");
			LoadImages();
		}

		#region Event
		private void ImagesToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
		{
			// Keys are the decimal indexes set when buttons were built.
			m_ImageSelectedIndex = Convert.ToInt32(e.Tool.Key, 10);
			m_ParentButton.Appearance.Image = m_ImageList[m_ImageSelectedIndex];
			OnImageSelected(EventArgs.Empty);
		}
		#endregion event
	}
}
