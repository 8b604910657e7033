/*
 * A read-only drop-down of zoom choices whose items are the text forms of ZoomPreviewFactor
 * values. Fill rebuilds the list whenever IncludeNone changes, and SelectedPreviewZoom converts
 * between the selected text and a factor, adding any factor the list lacks.
 */
using System.Windows.Forms;
using Rallato.Document.CommonUtils.Settings;

namespace Rallato.Document.CommonUtils.Controls
{
	/// <summary>A drop-down list of preview zooms: the fitted ones, some percents, and "&lt;None&gt;" when IncludeNone is set.</summary>
	public class PreviewZoomCombo : ComboBox
	{
		private static readonly int[] Percents = { 25, 50, 75, 100, 150, 200 };
		private bool m_includeNone;

		public PreviewZoomCombo()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			Fill();
		}

		public bool IncludeNone
		{
			get { return m_includeNone; }
			set
			{
				m_includeNone = value;
				Fill();
			}
		}

		public ZoomPreviewFactor SelectedPreviewZoom
		{
			// With nothing selected this reports a None factor rather than null; otherwise the
			// item text is parsed back, so every item must be text that Parse accepts.
			get { return SelectedItem == null ? new ZoomPreviewFactor(EZoomPreviewType.None) : ZoomPreviewFactor.Parse((string)SelectedItem); }
			set
			{
				string text = value.ToString();
				// A factor that is not listed, such as 120%, is appended so it can be selected;
				// the next Fill drops it again.
				if (!Items.Contains(text))
					Items.Add(text);
				SelectedItem = text;
			}
		}

		private void Fill()
		{
			// Clearing also drops the selection, so changing IncludeNone after a zoom was chosen
			// leaves nothing selected.
			Items.Clear();
			if (m_includeNone)
				Items.Add(new ZoomPreviewFactor(EZoomPreviewType.None).ToString());
			Items.Add(new ZoomPreviewFactor(EZoomPreviewType.WholeDocument).ToString());
			Items.Add(new ZoomPreviewFactor(EZoomPreviewType.DocumentWidth).ToString());
			Items.Add(new ZoomPreviewFactor(EZoomPreviewType.DocumentHeight).ToString());
			foreach (int percent in Percents)
				Items.Add(new ZoomPreviewFactor(percent).ToString());
		}
	}
}
