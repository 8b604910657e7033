/*
 * A modal message with an optional system icon and two radio choices. The caller sets the text
 * properties and MessageBoxIcon, shows the form, and reads ButtonSelected after it closes. OK and
 * Cancel only close the dialog with their result, so the chosen option is read separately from the
 * DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Document.CommonUtils.HelperForms
{
	/// <summary>
	/// A message with an icon and two options to choose from, OK and Cancel; ButtonSelected is the chosen
	/// option, 0 for the first and 1 for the second.
	/// </summary>
	public class RadioMessageBox : Form
	{
		private readonly PictureBox m_icon = new PictureBox();
		private readonly Label m_text = new Label();
		private readonly RadioButton m_radioOne = new RadioButton();
		private readonly RadioButton m_radioTwo = new RadioButton();
		private MessageBoxIcon m_messageBoxIcon = MessageBoxIcon.None;

		public RadioMessageBox()
		{
			Text = "Document Center";
			ClientSize = new Size(460, 170);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			m_icon.SetBounds(12, 12, 32, 32);
			m_text.SetBounds(56, 12, 392, 48);
			m_radioOne.SetBounds(56, 64, 392, 22);
			m_radioTwo.SetBounds(56, 90, 392, 22);
			// The first option starts checked and both buttons share one parent, so exactly one is
			// checked and ButtonSelected is 0 unless the user picks the second.
			m_radioOne.Checked = true;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ok.SetBounds(292, 130, 75, 26);
			cancel.SetBounds(373, 130, 75, 26);
			Controls.AddRange(new Control[] { m_icon, m_text, m_radioOne, m_radioTwo, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public string TextboxString
		{
			get { return m_text.Text; }
			set { m_text.Text = value; }
		}

		public string RadioOneString
		{
			get { return m_radioOne.Text; }
			set { m_radioOne.Text = value; }
		}

		public string RadioTwoString
		{
			get { return m_radioTwo.Text; }
			set { m_radioTwo.Text = value; }
		}

		public MessageBoxIcon MessageBoxIcon
		{
			get { return m_messageBoxIcon; }
			set
			{
				m_messageBoxIcon = value;
				// Only values equal to Question, Warning, Error or Information get a system icon;
				// None and any other value clear the picture.
				Icon icon = value == MessageBoxIcon.Question ? SystemIcons.Question : value == MessageBoxIcon.Warning ? SystemIcons.Warning
					: value == MessageBoxIcon.Error ? SystemIcons.Error : value == MessageBoxIcon.Information ? SystemIcons.Information : null;
				m_icon.Image = icon == null ? null : icon.ToBitmap();
			}
		}

		public int ButtonSelected
		{
			// After Cancel this still reports whichever option is checked, whatever the
			// DialogResult.
			get { return m_radioOne.Checked ? 0 : 1; }
		}
	}
}
