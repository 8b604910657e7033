/*
 * Shows one patient's stored picture in a zooming box, with a "No picture" label over it when
 * there is none, and lets the user replace the picture from a file or clear it. Each change goes
 * to the patient object and the box is then reloaded from it, so the screen shows what was stored.
 * Arguments from this start and from later starts, relayed by the single-instance enforcer, go
 * through the same ApplyArguments.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Pelnero.SingleInstance.InstanceEnforcer;
using Rallato.POAssist;

namespace Rallato.PatPicture
{
	/// <summary>
	/// Shows the picture of the patient that /ID&lt;n&gt; names, with the patient's name in the
	/// title, and lets the user set it from a file or remove it. A later start of the program
	/// switches the window to its patient, or closes it when its second argument is "Close".
	/// </summary>
	public class PatPictForm : Form
	{
		private PictureBox pictureBox;
		private Button selectButton;
		private Button removeButton;
		private Button closeButton;
		private Label noPictureLabel;
		private Patient m_patient;

		public PatPictForm(string[] args)
		{
			InitializeComponent();
			Enforcer.NextInstanceStarted += new NextInstanceStartedEventHandler(Enforcer_NextInstanceStarted);
			ApplyArguments(args);
		}

		private void InitializeComponent()
		{
			this.pictureBox = new PictureBox();
			this.selectButton = new Button();
			this.removeButton = new Button();
			this.closeButton = new Button();
			this.noPictureLabel = new Label();
			this.SuspendLayout();
			// pictureBox
			this.pictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.pictureBox.BorderStyle = BorderStyle.FixedSingle;
			this.pictureBox.Location = new Point(12, 12);
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.Size = new Size(240, 300);
			this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			// noPictureLabel
			this.noPictureLabel.BackColor = Color.Transparent;
			this.noPictureLabel.Dock = DockStyle.Fill;
			this.noPictureLabel.Name = "noPictureLabel";
			this.noPictureLabel.Text = "No picture";
			this.noPictureLabel.TextAlign = ContentAlignment.MiddleCenter;
			// selectButton
			this.selectButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.selectButton.Location = new Point(264, 12);
			this.selectButton.Name = "selectButton";
			this.selectButton.Size = new Size(110, 25);
			this.selectButton.Text = "Select Picture...";
			this.selectButton.Click += new EventHandler(this.selectButton_Click);
			// removeButton
			this.removeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.removeButton.Location = new Point(264, 43);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new Size(110, 25);
			this.removeButton.Text = "Remove Picture";
			this.removeButton.Click += new EventHandler(this.removeButton_Click);
			// closeButton
			this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.closeButton.DialogResult = DialogResult.Cancel;
			this.closeButton.Location = new Point(264, 287);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(110, 25);
			this.closeButton.Text = "Close";
			this.closeButton.Click += new EventHandler(this.closeButton_Click);
			// PatPictForm
			this.CancelButton = this.closeButton;
			this.ClientSize = new Size(386, 324);
			this.pictureBox.Controls.Add(this.noPictureLabel);
			this.Controls.Add(this.pictureBox);
			this.Controls.Add(this.selectButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.closeButton);
			this.Name = "PatPictForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);
		}

		/// <summary>The patient shown.</summary>
		public Patient Patient
		{
			get { return m_patient; }
		}

		/// <summary>The picture shown, or null.</summary>
		public Image Picture
		{
			get { return pictureBox.Image; }
		}

		/// <summary>
		/// Closes on "Close" as the second argument; otherwise shows the patient /ID&lt;n&gt; names,
		/// when it names one.
		/// </summary>
		public void ApplyArguments(string[] args)
		{
			if (args.Length > 1 && args[1] == "Close")
			{
				Close();
				return;
			}
			// A patient id of 0, including when no argument is given, leaves the current patient
			// and title unchanged.
			int patientId = args.Length > 0 ? Rallato.PatPict.Program.GetPatientIDFromArgs(args[0]) : 0;
			if (patientId != 0)
			{
				m_patient = new Patient(patientId);
				Text = StringManager.GetString("PelneroPatientPicture") + " - " + m_patient.Name_LFMP;
				ShowPicture();
			}
		}

		private void ShowPicture()
		{
			// The new image is put in place before the old one is disposed, so the box never shows
			// a disposed image.
			Image old = pictureBox.Image;
			pictureBox.Image = m_patient.GetPatientPicture();
			if (old != null)
				old.Dispose();
			noPictureLabel.Visible = pictureBox.Image == null;
			removeButton.Enabled = pictureBox.Image != null;
		}

		/// <summary>Stores the picture in the file as the patient's picture and shows it.</summary>
		public void SetPictureFromFile(string fileName)
		{
			// Reading the bytes first means the file is closed before the bitmap is made; the
			// bitmap is disposed once saved, and the box is refilled from the stored picture.
			using (Image picture = new Bitmap(new MemoryStream(File.ReadAllBytes(fileName))))
				m_patient.SaveSelectedPatientPicture(m_patient.PatientId, picture);
			ShowPicture();
		}

		/// <summary>Removes the patient's picture.</summary>
		public void RemovePicture()
		{
			Image old = pictureBox.Image;
			pictureBox.Image = null;
			if (old != null)
				old.Dispose();
			m_patient.SaveSelectedPatientPicture(m_patient.PatientId, null);
			ShowPicture();
		}

		private void Enforcer_NextInstanceStarted(NextInstanceStartedEventArgs e)
		{
			ApplyArguments(e.args);
			Activate();
		}

		private void selectButton_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Filter = "Pictures (*.jpg;*.jpeg;*.png;*.bmp;*.gif)|*.jpg;*.jpeg;*.png;*.bmp;*.gif|All files (*.*)|*.*";
				if (dialog.ShowDialog(this) == DialogResult.OK)
					SetPictureFromFile(dialog.FileName);
			}
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			RemovePicture();
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Removing with a new delegate works because delegates compare equal by target and
			// method; without it, later starts would still call this closed form.
			Enforcer.NextInstanceStarted -= new NextInstanceStartedEventHandler(Enforcer_NextInstanceStarted);
			base.OnFormClosed(e);
		}
	}
}
