/*
 * Builds one borderless page of the setup wizard: a prompt chosen by step, sign-in fields on the
 * WebSync step or a notes box on the referral upload step, and Back, Next and Cancel buttons that
 * hand the step back to the owning wizard. The fields start from the shared WizardSettings object
 * and are written back into it when the pane loses activation, unless Cancel was pressed first;
 * saving that object to storage is left to its owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	/// <summary>
	/// The pane of a wizard step that has no setup of its own (patient and questionnaire uploads),
	/// of the WebSync step, which takes the web sign-in, and of the referral uploads step, which
	/// takes the referral notes; they are kept when the pane is deactivated like the other panes' values.
	/// </summary>
	public class StepPane : Rallato.Controls.RallatoForm
	{
		private SetupWizardMain m_parent;
		/// <summary>
		/// The wizard's own settings object, not a copy, since WizardSettings is a class; the
		/// deactivate handler writes into it.
		/// </summary>
		private WizardSettings m_wSettings;
		private Child m_step;
		/// <summary>
		/// Set by Cancel before the wizard's cancel handler runs, so a deactivation that follows
		/// leaves the settings as they were.
		/// </summary>
		private bool m_cancelled;
		/// <summary>
		/// Null except on the WebSync step; the deactivate handler tests it to know whether the
		/// sign-in fields exist.
		/// </summary>
		private TextBox tbUserId;
		private TextBox tbPassword;
		private TextBox tbRefNotes;

		public StepPane(SetupWizardMain myParent, ref WizardSettings settings, Child a_step, string a_title)
		{
			m_parent = myParent;
			m_wSettings = settings;
			m_step = a_step;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			ClientSize = new Size(620, 487);
			m_parent.TitleModifier("WebSync Wizard - " + a_title + " Setup");

			Label title = new Label();
			title.AutoSize = true;
			title.BackColor = Color.Transparent;
			title.Location = new Point(12, 58);
			// The step picks one of three prompts; any step other than WebSync and RefUp gets the
			// generic one built from its title.
			title.Text = a_step == Child.WebSync
				? "Enter the user ID and password of your eCentral account."
				: a_step == Child.RefUp
				? "Notes for the web server to display on the referral upload page, one note a line."
				: a_title + " run with each WebSync once the account is set up.";
			Controls.Add(title);
			if (a_step == Child.WebSync)
			{
				tbUserId = AddField("User ID:", m_wSettings.WebSyncSettings.userID, 90);
				tbPassword = AddField("Password:", m_wSettings.WebSyncSettings.password, 120);
				tbPassword.UseSystemPasswordChar = true;
			}
			if (a_step == Child.RefUp)
			{
				tbRefNotes = new TextBox();
				tbRefNotes.Multiline = true;
				tbRefNotes.ScrollBars = ScrollBars.Vertical;
				tbRefNotes.Location = new Point(12, 90);
				tbRefNotes.Size = new Size(590, 340);
				tbRefNotes.Lines = m_wSettings.RefUploadNotes.ToArray();
				Controls.Add(tbRefNotes);
			}
			AddButton("Back", 314, delegate { m_parent.BackHandler(m_step); });
			AddButton("Next", 414, delegate { m_parent.NextHandler(m_step); });
			AddButton("Cancel", 514, delegate { m_cancelled = true; m_parent.CancelHandler(); });
			// Edits reach the settings whenever the pane is deactivated, not through the buttons
			// themselves.
			Deactivate += new EventHandler(StepPane_Deactivate);
		}

		/// <summary>
		/// Adds a label at x 12 and a 200-wide text box at x 120 on the same row, returning the box
		/// so the caller can read it back later.
		/// </summary>
		private TextBox AddField(string a_label, string a_value, int a_top)
		{
			Label label = new Label();
			label.BackColor = Color.Transparent;
			label.Location = new Point(12, a_top + 3);
			label.Text = a_label;
			TextBox box = new TextBox();
			box.Location = new Point(120, a_top);
			box.Width = 200;
			box.Text = a_value;
			Controls.Add(label);
			Controls.Add(box);
			return box;
		}

		private void AddButton(string a_text, int a_left, EventHandler a_click)
		{
			Rallato.CustomControl.PinkieControls.ButtonXP button = new Rallato.CustomControl.PinkieControls.ButtonXP();
			button.Name = "bttn" + a_text;
			button.Text = a_text;
			button.Location = new Point(a_left, 454);
			button.Size = new Size(76, 23);
			button.Click += a_click;
			Controls.Add(button);
		}

		private void StepPane_Deactivate(object sender, EventArgs e)
		{
			if (!m_cancelled && tbUserId != null)
			{
				m_wSettings.WebSyncSettings.userID = tbUserId.Text;
				m_wSettings.WebSyncSettings.password = tbPassword.Text;
			}
			// Blank and whitespace-only lines are dropped before the notes are stored; kept lines
			// keep their spaces, so lines "a", "  ", " b" become "a" and " b".
			if (!m_cancelled && tbRefNotes != null)
				m_wSettings.RefUploadNotes = new List<string>(Array.FindAll(tbRefNotes.Lines, l => l.Trim() != ""));
		}
	}
}
