using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	/// <summary>
	/// The WebSync setup wizard's window: a navigation list of the steps (Child, in declaration
	/// order) beside the current step's pane. The panes save their values when deactivated; they
	/// are borderless forms laid into this window (a top-level form owned by a modal dialog takes
	/// no input under Mono), so leaving a pane deactivates it here. Steps can be chosen in the list
	/// only once the wizard has been completed.
	/// </summary>
	public class SetupWizardMain : Form
	{
		private static readonly string[] StepNames = { "Start", "WebSync", "Correspondence", "Patient Uploads",
			"Patient Questionnaire", "Patient Financing", "Referral Uploads", "Insurance Eligibility",
			"Insurance Claim Tracking", "Finish" };
		private const int NavWidth = 180;
		private static readonly MethodInfo OnDeactivate = typeof(Form).GetMethod("OnDeactivate", BindingFlags.NonPublic | BindingFlags.Instance);

		private WizardSettings m_settings = new WizardSettings();
		private Form m_pane;
		private Child m_step;
		private ListBox m_navigation;

		/// <summary>False while the current pane holds values that must be mended first.</summary>
		public bool noErrorFlag = true;

		public SetupWizardMain()
		{
			m_settings.LoadSettings();
			m_navigation = new ListBox();
			m_navigation.Dock = DockStyle.Left;
			m_navigation.Width = NavWidth;
			m_navigation.Items.AddRange(StepNames);
			m_navigation.Click += new EventHandler(Navigation_Click);
			Controls.Add(m_navigation);
			ClientSize = new Size(NavWidth + 620, 487);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "WebSync Wizard";
		}

		/// <summary>The first pane comes once the window shows: showing it modally disables the forms open before.</summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			ShowPane(Child.Start);
		}

		/// <summary>The step whose pane is showing.</summary>
		public Child Step
		{
			get { return m_step; }
		}

		public Form Pane
		{
			get { return m_pane; }
		}

		public void TitleModifier(string a_title)
		{
			Text = a_title;
		}

		public void NextHandler(Child a_from)
		{
			if (a_from < Child.Finish)
				Leave(a_from + 1);
		}

		public void BackHandler(Child a_from)
		{
			if (a_from > Child.Start)
				Leave(a_from - 1);
		}

		/// <summary>Leaves the wizard; nothing is saved.</summary>
		public void CancelHandler()
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void Navigation_Click(object sender, EventArgs e)
		{
			if (m_navigation.SelectedIndex >= 0 && m_settings.completedOnce)
				Leave((Child)m_navigation.SelectedIndex);
			m_navigation.SelectedIndex = (int)m_step;
		}

		/// <summary>The current pane saves as it is deactivated; its step is left unless that found an error.</summary>
		private void Leave(Child a_to)
		{
			OnDeactivate.Invoke(m_pane, new object[] { EventArgs.Empty });
			if (noErrorFlag)
				ShowPane(a_to);
		}

		private void ShowPane(Child a_step)
		{
			Form old = m_pane;
			m_step = a_step;
			m_pane = CreatePane(a_step);
			m_pane.TopLevel = false;
			m_pane.Location = new Point(NavWidth, 0);
			Controls.Add(m_pane);
			m_pane.Show();
			m_pane.BringToFront();
			// A pane scaled to the screen's font sets the window's size.
			ClientSize = new Size(NavWidth + m_pane.Width, m_pane.Height);
			m_navigation.SelectedIndex = (int)a_step;
			if (old != null)
			{
				// Left from one of its own buttons, so it goes once that click is over.
				Controls.Remove(old);
				BeginInvoke((MethodInvoker)delegate { old.Dispose(); });
			}
		}

		private Form CreatePane(Child a_step)
		{
			switch (a_step)
			{
				case Child.Start: return new StartPane(this, ref m_settings);
				case Child.Corr: return new CorrespondencePane(this, ref m_settings);
				case Child.PatFin: return new PatientFinancePane(this, ref m_settings);
				case Child.InsElig: return new InsEligibilityPane(this, ref m_settings);
				case Child.InsTrack: return new InsClaimTrackingPane(this, ref m_settings);
				case Child.Finish: return new FinishPane(this, ref m_settings);
				default: return new StepPane(this, ref m_settings, a_step, StepNames[(int)a_step]);
			}
		}
	}
}
