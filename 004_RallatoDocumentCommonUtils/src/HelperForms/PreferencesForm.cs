/*
 * A modal settings dialog that reads four values from DCSettingsManager into a text box and three
 * read-only drop-downs, and writes them back only when the user presses OK. Launch is the only way
 * to show it: it creates, shows and disposes the form and copies the controls' values into the
 * settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.Settings;

namespace Rallato.Document.CommonUtils.HelperForms
{
	/// <summary>
	/// The Document Center settings that the display and printer setups leave out: the documents folder,
	/// the image compression, the export image format and what is done with large imported images.
	/// </summary>
	public class PreferencesForm : Form
	{
		private readonly TextBox m_documentsPath = new TextBox();
		private readonly ComboBox m_compression = new ComboBox();
		private readonly ComboBox m_exportFormat = new ComboBox();
		private readonly ComboBox m_downgrade = new ComboBox();

		private PreferencesForm()
		{
			Text = "Document Center Preferences";
			ClientSize = new Size(420, 170);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			AddRow("Documents folder:", m_documentsPath, 12);
			AddRow("Image compression:", m_compression, 42);
			AddRow("Export images as:", m_exportFormat, 72);
			AddRow("Large images:", m_downgrade, 102);
			// Each list holds the enum values themselves, so Launch can cast the selection
			// straight back to the enum type.
			Fill(m_compression, new object[] { EImageCompression.PrefectQuality, EImageCompression.NearPerfectQuality, EImageCompression.HighCompression, EImageCompression.MaximumCompression }, DCSettingsManager.ImageCompression);
			Fill(m_exportFormat, new object[] { EImageExportFormat.Png, EImageExportFormat.JPeg, EImageExportFormat.Bmp, EImageExportFormat.Tiff }, DCSettingsManager.ExportImageFormat);
			Fill(m_downgrade, new object[] { EDowngrageImageResolution.Ask, EDowngrageImageResolution.DowngradeImage, EDowngrageImageResolution.DoNotDowngrade }, DCSettingsManager.DowngrageImageResolution);
			m_documentsPath.Text = DCSettingsManager.DocumentsRootPath;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ok.SetBounds(252, 134, 75, 26);
			cancel.SetBounds(333, 134, 75, 26);
			Controls.AddRange(new Control[] { ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		private void AddRow(string caption, Control control, int top)
		{
			Controls.Add(new Label { Text = caption, Left = 12, Top = top + 3, Width = 120 });
			// Rows are 30 pixels apart with 120-pixel labels, so every control starts at x = 136.
			control.SetBounds(136, top, 272, 22);
			Controls.Add(control);
		}

		private static void Fill(ComboBox box, object[] values, object current)
		{
			box.DropDownStyle = ComboBoxStyle.DropDownList;
			box.Items.AddRange(values);
			// A current value that is not among the items leaves the box with no selection, and
			// Launch then keeps that setting unchanged.
			box.SelectedItem = current;
		}

		public static void Launch()
		{
			using (PreferencesForm form = new PreferencesForm())
			{
				// Cancel or closing the window leaves every setting as it was.
				if (form.ShowDialog() != DialogResult.OK)
					return;
				// The folder is stored even when blank or unchanged, while each enum setting is
				// written only when its list has a selection.
				DCSettingsManager.DocumentsRootPath = form.m_documentsPath.Text.Trim();
				if (form.m_compression.SelectedItem != null)
					DCSettingsManager.ImageCompression = (EImageCompression)form.m_compression.SelectedItem;
				if (form.m_exportFormat.SelectedItem != null)
					DCSettingsManager.ExportImageFormat = (EImageExportFormat)form.m_exportFormat.SelectedItem;
				if (form.m_downgrade.SelectedItem != null)
					DCSettingsManager.DowngrageImageResolution = (EDowngrageImageResolution)form.m_downgrade.SelectedItem;
			}
		}
	}
}
