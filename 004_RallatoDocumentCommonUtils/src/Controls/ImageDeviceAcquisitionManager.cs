using System.Collections.Generic;
using Infragistics.Win.UltraWinToolbars;
using VintaSoft.Twain;

namespace Rallato.Document.CommonUtils.Controls
{
	/// <summary>
	/// Lists the scanner's data sources in an "acquire from device" menu; choosing one opens the quick-scan
	/// dialog for it, and the files of the pages it scans are handed on through ImagesAcquiredEvent.
	/// </summary>
	public class ImageDeviceAcquisitionManager
	{
		private const string SourceKeyPrefix = "Acquire Device ";
		private readonly VSTwain m_twain = new VSTwain();

		public event ImagesAcquiredHandler ImagesAcquiredEvent;

		public void AddAcquireDevicesToMenu(PopupMenuTool menu)
		{
			if (menu == null)
				return;
			UltraToolbarsManager manager = menu.ToolbarsManager;
			m_twain.StartDevice();
			for (int source = 0; source < m_twain.SourcesCount; source++)
			{
				string key = SourceKeyPrefix + source;
				if (!manager.Tools.Exists(key))
				{
					ButtonTool tool = new ButtonTool(key);
					tool.SharedProps.Caption = m_twain.GetSourceProductName(source);
					manager.Tools.Add(tool);
				}
				menu.Tools.AddTool(key);
			}
			manager.ToolClick += new ToolClickEventHandler(Manager_ToolClick);
		}

		private void Manager_ToolClick(object sender, ToolClickEventArgs e)
		{
			if (e.Tool.Key.StartsWith(SourceKeyPrefix))
				QuickScanForm.Launch(m_twain, int.Parse(e.Tool.Key.Substring(SourceKeyPrefix.Length)), true, new ImagesAcquiredHandler(OnImagesAcquired));
		}

		private void OnImagesAcquired(List<string> acquiredImages)
		{
			if (ImagesAcquiredEvent != null && acquiredImages.Count > 0)
				ImagesAcquiredEvent(acquiredImages);
		}
	}
}
