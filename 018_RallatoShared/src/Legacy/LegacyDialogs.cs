using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rallato.Common;

namespace Rallato.Shared.Legacy
{
	/// <summary>Where a patient's alert messages are shown.</summary>
	public enum EPatientAlertDisplayAreas
	{
		Documents,
		Notes,
		OneLineUserMessage,
		Prescriptions,
		PORECALL
	}

	/// <summary>A patient's alert flag.</summary>
	public enum EPatientAlert : short
	{
		NoAlert = 0
	}

	/// <summary>The legacy programs' dialogs (Rallato32.dll) that the modules open for a patient.</summary>
	public static partial class LegacyFuncs
	{
		[DllImport("Rallato32.dll")]
		private static extern void RALLATO_PopupPatientAlert(IntPtr hwnd, int patientId, int area);
		[DllImport("Rallato32.dll")]
		private static extern int RALLATO_DisplayMedAlerts(IntPtr hwnd, int patientId);
		[DllImport("Rallato32.dll")]
		private static extern int RALLATO_SetupPatientAlert(IntPtr hwnd, int patientId);
		[DllImport("Rallato32.dll")]
		private static extern void RALLATO_PrintQuickLabel(IntPtr hwnd, int patientId, int module);
		[DllImport("Rallato32.dll")]
		private static extern void RALLATO_CreateRecallDisplay(IntPtr hwnd, int guarantorId);

		/// <summary>Shows the patient's alert for the area, if it has one.</summary>
		public static void PopupPatientAlert(IntPtr a_hwnd, int a_patientId, EPatientAlertDisplayAreas a_area)
		{
			RALLATO_PopupPatientAlert(a_hwnd, a_patientId, (int)a_area);
		}

		/// <summary>Shows the patient's medical alerts; true when they were changed.</summary>
		public static bool DisplayMedAlerts(IntPtr a_hwnd, int a_patientId)
		{
			return RALLATO_DisplayMedAlerts(a_hwnd, a_patientId) != 0;
		}

		/// <summary>Sets up the patient's alerts; true when they were changed.</summary>
		public static bool SetupPatientAlert(IntPtr a_hwnd, int a_patientId)
		{
			return RALLATO_SetupPatientAlert(a_hwnd, a_patientId) != 0;
		}

		public static void PrintQuickLabel(IntPtr a_hwnd, int a_patientId, EPelneroModule a_module)
		{
			RALLATO_PrintQuickLabel(a_hwnd, a_patientId, (int)a_module);
		}

		/// <summary>Opens the continuing-care display for the guarantor's family, or for everyone with 0.</summary>
		public static void CreateRecallDisplay(IntPtr a_hwnd, int a_guarantorId)
		{
			RALLATO_CreateRecallDisplay(a_hwnd, a_guarantorId);
		}
	}

	public static partial class ReferralFuncs
	{
		[DllImport("Rallato32.dll")]
		private static extern void RALLATO_PatientNameReferralDlg(int patientId);

		/// <summary>Opens the patient's referral dialog.</summary>
		public static void LaunchPatientNameReferralDlg(int a_patientId)
		{
			RALLATO_PatientNameReferralDlg(a_patientId);
		}
	}

	/// <summary>The office's messages between users.</summary>
	public static class EmailFuncs
	{
		[DllImport("Rallato32.dll")]
		private static extern void RALLATO_SendPatientEMail(IntPtr hwnd, int patientId, string providerId, int module, int area);

		/// <summary>Opens a new office message about the patient (0 for none) for the provider.</summary>
		public static void SendPatientEMail(IntPtr a_hwnd, int a_patientId, string a_providerId, EPelneroModule a_module, EPatientAlertDisplayAreas a_area)
		{
			RALLATO_SendPatientEMail(a_hwnd, a_patientId, a_providerId, (int)a_module, (int)a_area);
		}
	}

	/// <summary>Starts the other Pelnero programs, from the program folder.</summary>
	public static class RallatoLauncherFuncs
	{
		public static bool LaunchPelneroApp(string a_exe, string a_args)
		{
			return Rallato.BizRules.MiscUtils.LaunchPelneroApp(a_exe, a_args);
		}

		public static void LaunchPelneroLink()
		{
			LaunchPelneroApp("PelneroLink.exe", "");
		}
	}

	/// <summary>Asks before a module is closed.</summary>
	public static class VerifyClose
	{
		public static DialogResult Show(EPelneroModule a_module)
		{
			return MessageBox.Show("Close the " + a_module + "?", "Pelnero", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}
}
