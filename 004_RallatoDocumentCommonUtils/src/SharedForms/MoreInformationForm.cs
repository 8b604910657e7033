/*
 * Shows a patient, loaded by id, as caption and value label pairs in a fixed-size dialog with a
 * Close button. Launch shows it either modally, then disposes it, or modelessly beside the owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
	/// <summary>A patient's name, address, phones, e-mail, birth date and primary provider.</summary>
	public class MoreInformationForm : Form
	{
		private MoreInformationForm(Patient patient)
		{
			Text = "More Information - " + patient.Name_LFMP;
			ClientSize = new Size(360, 190);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			Address address = patient.Address;
			// A missing address or provider, or a MinValue birth date, shows as empty text. Street
			// "1 Main" with an empty Street2 trims to "1 Main".
			string[,] rows = {
				{ "Name:", patient.Name_LFMP },
				{ "Address:", address == null ? "" : (address.Street + " " + address.Street2).Trim() + ", " + address.City + " " + address.State + " " + address.Zip },
				{ "Home phone:", patient.HomePhone },
				{ "Work phone:", patient.WorkPhone },
				{ "E-mail:", patient.Email_Address },
				{ "Birth date:", patient.BirthDate == DateTime.MinValue ? "" : patient.BirthDate.ToShortDateString() },
				{ "Provider:", patient.PrimaryProvider == null ? "" : patient.PrimaryProvider.Name_LFM } };
			// Rows sit 20 pixels apart from the top margin of 12, so the seventh row (Provider)
			// sits at 132, above the button at 156.
			for (int row = 0; row < rows.GetLength(0); row++)
			{
				Controls.Add(new Label { Text = rows[row, 0], Left = 12, Top = 12 + row * 20, Width = 90 });
				Controls.Add(new Label { Text = rows[row, 1], Left = 104, Top = 12 + row * 20, Width = 244 });
			}
			Button close = new Button { Text = "Close", DialogResult = DialogResult.OK };
			close.Click += delegate { Close(); };
			close.SetBounds(273, 156, 75, 26);
			Controls.Add(close);
			// Enter and Esc both press Close.
			AcceptButton = CancelButton = close;
		}

		/// <summary>Shows the patient's information, as a dialog when modal, else beside the owner.</summary>
		public static void Launch(Form owner, int patientId, bool modal)
		{
			MoreInformationForm form = new MoreInformationForm(new Patient(patientId));
			if (modal)
			{
				form.ShowDialog(owner);
				// Only ShowDialog leaves the form undisposed on close; a form shown with Show is
				// disposed by WinForms when it closes.
				form.Dispose();
			}
			else
			{
				form.Show(owner);
			}
		}
	}
}
