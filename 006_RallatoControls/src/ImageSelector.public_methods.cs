/*
 * Keeps the buttons in step with later changes to the image list, either swapping one image or
 * adding a button for a new one.
 */
using System;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;
using System.Windows.Forms;
using System.Drawing;

namespace Rallato.Controls
{
	public partial class ImageSelector
	{
		public void ChangeImage(int ImageIndex, Bitmap NewImage)
		{
			m_ImageList[ImageIndex] = NewImage;
			// A button keyed by ImageIndex must already exist.
			ImagesToolbarsManager.Tools[ImageIndex.ToString()].SharedProps.AppearancesSmall.Appearance.Image = NewImage;
		}

		public void ImageAdded(int ImageIndex)
		{
			// Indexes past the end of the list are ignored. Indexes that already have a button are
			// ignored too, so repeated calls add nothing.
			if (ImageIndex >= m_ImageList.Count)
				return;

			string strIndex = ImageIndex.ToString();
			if (ImagesToolbarsManager.Tools.Exists(strIndex))
				return;

			ButtonTool btn = new ButtonTool(strIndex);
			btn.SharedProps.AppearancesSmall.Appearance.Image = m_ImageList[ImageIndex];
			ImagesToolbarsManager.Tools.Add(btn);
			ImagesToolbarsManager.Toolbars[0].Tools.AddTool(strIndex);
			this.Height = ImagesToolbarsManager.Toolbars[0].Height + 4;
		}
	}
}
