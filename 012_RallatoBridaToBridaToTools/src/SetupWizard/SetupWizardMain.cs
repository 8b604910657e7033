using System;
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	/// <summary>
	/// The WebSync setup wizard's window: a navigation list of the steps (Child, in declaration
	/// order) beside the current step's pane. Each pane is its own borderless top-level form laid
	/// over the window, since it saves its values when it is deactivated. Steps can be chosen in
	/// the list only once the wizard has been completed.
	/// </summary>
	public class SetupWizardMain : Form
	{
		private static readonly string[] StepNames = { "Start", "WebSync", "Correspondence", "Patient Uploads",
			"Patient Questionnaire", "Patient Financing", "Referral Uploads", "Insurance Eligibility",
			"Insurance Claim Tracking", "Finish" };
		private const int NavWidth = 180;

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

		public WizardSettings Settings
		{
			get { return m_settings; }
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
			if (noErrorFlag && a_from < Child.Finish)
				ShowPane(a_from + 1);
		}

		public void BackHandler(Child a_from)
		{
			if (noErrorFlag && a_from > Child.Start)
				ShowPane(a_from - 1);
		}

		/// <summary>Leaves the wizard; nothing is saved.</summary>
		public void CancelHandler()
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			ShowPane(Child.Start);
		}

		protected override void OnMove(EventArgs e)
		{
			base.OnMove(e);
			if (m_pane != null)
				m_pane.Location = PaneLocation;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (m_pane != null)
				m_pane.Close();
			base.OnFormClosed(e);
		}

		private Point PaneLocation
		{
			get { return PointToScreen(new Point(NavWidth, 0)); }
		}

		private void Navigation_Click(object sender, EventArgs e)
		{
			if (m_navigation.SelectedIndex < 0 || !m_settings.completedOnce || !noErrorFlag)
			{
				m_navigation.SelectedIndex = (int)m_step;
				return;
			}
			ShowPane((Child)m_navigation.SelectedIndex);
		}

		/// <summary>Shows the step's pane; the pane it replaces saves as it loses activation, then closes.</summary>
		private void ShowPane(Child a_step)
		{
			Form old = m_pane;
			m_step = a_step;
			m_pane = CreatePane(a_step);
			m_pane.StartPosition = FormStartPosition.Manual;
			m_pane.Location = PaneLocation;
			m_pane.Show(this);
			m_pane.Activate();
			m_navigation.SelectedIndex = (int)a_step;
			if (old != null)
				old.Close();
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
