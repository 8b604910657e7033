using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// Reminds the practice of the correspondence services that are still off and lets it turn
	/// them on; the services already on are hidden by the caller.
	/// </summary>
	public class CommServicesReminder : DialogForm
	{
		/// <summary>Time zones offered for text messages, as hours from UTC.</summary>
		private static readonly string[] TimeZones = { "Eastern", "Central", "Mountain", "Pacific", "Alaska", "Hawaii" };
		private static readonly int[] Offsets = { -5, -6, -7, -8, -9, -10 };

		private CheckBox m_email, m_textMsg, m_postcards, m_voice, m_turnOn;
		private ComboBox m_timeZone;
		private bool m_okClicked;

		public CommServicesReminder()
			: base("eCentral Correspondence Services", 420, 250)
		{
			Label intro = new Label();
			intro.Location = new Point(12, 12);
			intro.Size = new Size(396, 40);
			intro.Text = "These eCentral correspondence services are not turned on for your practice. Tick the ones you want.";
			Controls.Add(intro);
			m_email = AddBox("E-mail", 60);
			m_textMsg = AddBox("Text messaging", 85);
			m_timeZone = new ComboBox();
			m_timeZone.DropDownStyle = ComboBoxStyle.DropDownList;
			m_timeZone.Items.AddRange(TimeZones);
			m_timeZone.SelectedIndex = 0;
			m_timeZone.Location = new Point(200, 85);
			Controls.Add(m_timeZone);
			m_postcards = AddBox("Postcards", 110);
			m_voice = AddBox("Voice messaging", 135);
			m_turnOn = AddBox("Turn on the ticked services now", 170);
			m_turnOn.Width = 300;
			AcceptButton = AddButton("OK", 250, 215, delegate { m_okClicked = true; DialogResult = DialogResult.OK; });
			CancelButton = AddButton("Cancel", 333, 215, delegate { DialogResult = DialogResult.Cancel; });
		}

		private CheckBox AddBox(string a_text, int a_top)
		{
			CheckBox box = new CheckBox();
			box.Text = a_text;
			box.Location = new Point(24, a_top);
			box.Width = 170;
			Controls.Add(box);
			return box;
		}

		public void emailInvisible() { m_email.Visible = false; }
		public void textMsgInvisible() { m_textMsg.Visible = false; m_timeZone.Visible = false; }
		public void postcardsInvisible() { m_postcards.Visible = false; }
		public void voiceInvisible() { m_voice.Visible = false; }

		public bool OKClicked { get { return m_okClicked; } }
		/// <summary>True when the ticked services are to be turned on.</summary>
		public bool boxChecked { get { return m_turnOn.Checked; } }
		public bool emailChecked { get { return m_email.Checked; } }
		public bool textMsgChecked { get { return m_textMsg.Checked; } }
		public bool postcardsChecked { get { return m_postcards.Checked; } }
		public bool voiceMailChecked { get { return m_voice.Checked; } }

		/// <summary>The chosen time zone's offset from UTC in hours.</summary>
		public int timeZoneOffset()
		{
			return Offsets[Math.Max(0, m_timeZone.SelectedIndex)];
		}
	}
}
