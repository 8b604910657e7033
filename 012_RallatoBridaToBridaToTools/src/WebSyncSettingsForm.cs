/*
 * Edits only the web sign-in but loads and saves the whole WizardSettings, so OK also rewrites the
 * XML file, the resource row and the note rows with the values just loaded.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.BridaTo.BridaToTools.IdentServices;
using Rallato.BridaTo.BridaToTools.SetupWizard;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// The WebSync's eCentral sign-in: Verify asks the web service whether it is valid, OK saves
	/// it with the WebSync settings.
	/// </summary>
	public class WebSyncSettingsForm : DialogForm
	{
		private WizardSettings m_settings = new WizardSettings();
		private TextBox m_userId = new TextBox();
		private TextBox m_password = new TextBox();
		private Label m_status = new Label();

		public WebSyncSettingsForm()
			: base("WebSync Settings", 340, 150)
		{
			// Loaded up front so Save writes back every other setting unchanged.
			m_settings.LoadSettings();
			AddField("User ID:", m_userId, 12, m_settings.WebSyncSettings.userID);
			AddField("Password:", m_password, 42, m_settings.WebSyncSettings.password);
			m_password.UseSystemPasswordChar = true;
			m_status.Location = new Point(12, 76);
			m_status.Size = new Size(316, 30);
			Controls.Add(m_status);
			AddButton("Verify", 12, 115, delegate { Verify(); });
			// OK saves whether or not Verify was run or succeeded.
			AddButton("OK", 172, 115, delegate { Save(); DialogResult = DialogResult.OK; });
			CancelButton = AddButton("Cancel", 253, 115, delegate { DialogResult = DialogResult.Cancel; });
		}

		/// <summary>What the last check of the sign-in found.</summary>
		public EVerifyAccountStatus Verify()
		{
			string message;
			// Checks the text as typed, not what is saved; the service's message goes to the
			// status label and the status is returned for callers, while the Verify button ignores
			// it.
			EVerifyAccountStatus status = new IdentServices.IdentServices().verifyAccount(m_userId.Text, m_password.Text, out message);
			m_status.Text = message;
			return status;
		}

		private void Save()
		{
			m_settings.WebSyncSettings.userID = m_userId.Text;
			m_settings.WebSyncSettings.password = m_password.Text;
			m_settings.SaveSettings();
		}

		private void AddField(string a_label, TextBox a_box, int a_top, string a_value)
		{
			Label label = new Label();
			label.Text = a_label;
			label.Location = new Point(12, a_top + 3);
			a_box.Location = new Point(100, a_top);
			a_box.Width = 228;
			a_box.Text = a_value;
			Controls.Add(label);
			Controls.Add(a_box);
		}
	}
}
