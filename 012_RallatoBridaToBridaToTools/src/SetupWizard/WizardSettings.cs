/*
 * Holds the values the setup wizard edits and moves them between three stores: an XML file in the
 * data folder for the correspondence filters and the eligibility and claim tracking choices, one
 * web resource row keyed "1" for the sign-in and payment types, and the type-0 referral upload
 * note rows. LoadSettings fills the defaults from whichever stores have data, and SaveSettings
 * writes all three back, so a caller that changes one part should load first or the other parts
 * are overwritten with defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Rallato.BizRules;
using Rallato.Persist;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	/// <summary>One correspondence (reminder) filter of the wizard's correspondence step.</summary>
	public class CorrespondenceFilters
	{
		public int typeID;
		public int filterID;
		public string corrName = "";
		public bool apptRange;
		public int daysBefore;
		public string ccAttached = "";
		public bool ccRange;
		public string ccDueWhen = "";
		public int corrTemplate;
		public bool byAge;
		public bool under;
		public int age;
		public string billingTypes = "";
		public string ccTypes = "";
		public string primaryProv = "";
		public string apptProv = "";
	}

	/// <summary>The appointment status given to appointments confirmed on the web (a 1-based list position).</summary>
	public class CorrespondenceSettings
	{
		public int confirmStatus;
	}

	/// <summary>The web sign-in.</summary>
	public class WebSyncAccount
	{
		public string userID = "";
		public string password = "";
	}

	/// <summary>
	/// Defaults span from 0 day(s) to 1 week(s) for every carrier.
	/// </summary>
	public class InsEligibilitySettings
	{
		public int eligFromValue;
		public int eligToValue = 1;
		public string eligFromUnits = "Day(s)";
		public string eligToUnits = "Week(s)";
		public string insCarrierFrom = "<ALL>";
		public string insCarrierTo = "<ALL>";
	}

	public class InsTrackingSettings
	{
		public string insCarrierFrom = "<ALL>";
		public string insCarrierTo = "<ALL>";
		public string provFrom = "<ALL>";
		public string provTo = "<ALL>";
		public bool overZero = true;
		public bool over30;
		public bool over60;
		public bool over90;
		public bool incPretreatEst;
	}

	/// <summary>The merchant number and the payment/adjustment types (1-based list positions).</summary>
	public class PatientFinanceSettings
	{
		public string merchantNo = "";
		public int cardPmt;
		public int checkPmt;
		public int cardCredit;
		public int checkCredit;
	}

	/// <summary>
	/// The WebSync settings the setup wizard edits. The web sign-in and patient financing are the
	/// web resource row (WebRsc_dat), the referral notes NotesRefUpload_dat; the rest is
	/// CorrespondenceTypes.xml in the data folder ([General] DBPath), which the patient sync reads.
	/// </summary>
	public class WizardSettings
	{
		public const string FileName = "CorrespondenceTypes.xml";
		/// <summary>
		/// Id of the single web resource row read and written; a record whose Id comes back as this
		/// value is treated as existing.
		/// </summary>
		private const string RscId = "1";

		[XmlIgnore] public string webServer = RegFuncs.GetPrivateProfileEntry("IDENT", "IDENTPATH", "portal.example");
		public int lastFilterIDUsed;
		public bool completedOnce;
		public List<CorrespondenceFilters> CorrTypesList = new List<CorrespondenceFilters>();
		public CorrespondenceSettings CorrSettings = new CorrespondenceSettings();
		public InsEligibilitySettings InsEligSettings = new InsEligibilitySettings();
		public InsTrackingSettings InsTrackSettings = new InsTrackingSettings();
		/// <summary>
		/// XmlIgnore keeps the sign-in, payment types and notes out of the XML file; SaveSettings
		/// puts them in the database rows instead.
		/// </summary>
		[XmlIgnore] public WebSyncAccount WebSyncSettings = new WebSyncAccount();
		[XmlIgnore] public PatientFinanceSettings PatFinanceSettings = new PatientFinanceSettings();
		/// <summary>The referral notes (NotesRefUpload_dat rows of Type 0, by NoteID).</summary>
		[XmlIgnore] public List<string> RefUploadNotes = new List<string>();

		/// <summary>
		/// Built anew on each use from the General section's DBPath entry, or the current folder
		/// when it has none.
		/// </summary>
		public static string FilePath
		{
			get { return Path.Combine(RegFuncs.GetPrivateProfileEntry("General", "DBPath", "."), FileName); }
		}

		public void LoadSettings()
		{
			// With no file yet, the XML-backed fields keep their field defaults.
			if (File.Exists(FilePath))
			{
				WizardSettings saved;
				using (FileStream stream = File.OpenRead(FilePath))
					saved = (WizardSettings)new XmlSerializer(typeof(WizardSettings)).Deserialize(stream);
				// The deserialized object's fields are copied into this one rather than replacing
				// it, so callers holding this instance see the loaded values.
				lastFilterIDUsed = saved.lastFilterIDUsed;
				completedOnce = saved.completedOnce;
				CorrTypesList = saved.CorrTypesList;
				CorrSettings = saved.CorrSettings;
				InsEligSettings = saved.InsEligSettings;
				InsTrackSettings = saved.InsTrackSettings;
			}
			WebRscRecord rsc = new WebRscRecord(RscId);
			// An Id other than "1" means no row was found, and the sign-in and payment fields keep
			// their defaults.
			if (rsc.Id == RscId)
			{
				WebSyncSettings.userID = rsc.UserId;
				WebSyncSettings.password = rsc.Password;
				PatFinanceSettings.merchantNo = rsc.MerchantId;
				PatFinanceSettings.cardPmt = rsc.CCPayType;
				PatFinanceSettings.checkPmt = rsc.CheckPayType;
				PatFinanceSettings.cardCredit = rsc.CCCreditType;
				PatFinanceSettings.checkCredit = rsc.CheckCreditType;
			}
			// Notes are appended in NoteId order to whatever the list already holds.
			foreach (ReferralUploadNoteRecord note in RefUploadNoteRows())
				RefUploadNotes.Add(note.Text);
		}

		/// <summary>
		/// Returns the note rows of Type 0 only, sorted by NoteId ascending; SaveSettings deletes
		/// just these rows, so other types stay.
		/// </summary>
		private static IEnumerable<ReferralUploadNoteRecord> RefUploadNoteRows()
		{
			List<ReferralUploadNoteRecord> notes = new List<ReferralUploadNoteRecord>();
			foreach (ReferralUploadNoteRecord note in ReferralUploadNoteRecord.LoadAll())
				if (note.Type == 0)
					notes.Add(note);
			notes.Sort((a, b) => a.NoteId.CompareTo(b.NoteId));
			return notes;
		}

		public void SaveSettings()
		{
			// File.Create replaces any earlier file completely.
			using (FileStream stream = File.Create(FilePath))
				new XmlSerializer(typeof(WizardSettings)).Serialize(stream, this);
			WebRscRecord rsc = new WebRscRecord(RscId);
			// Decided before Id is assigned below, because after that assignment every record
			// would look existing; an existing row is updated, a missing one inserted.
			bool exists = rsc.Id == RscId;
			rsc.Id = RscId;
			rsc.UserId = WebSyncSettings.userID;
			rsc.Password = WebSyncSettings.password;
			rsc.MerchantId = PatFinanceSettings.merchantNo;
			rsc.CCPayType = PatFinanceSettings.cardPmt;
			rsc.CheckPayType = PatFinanceSettings.checkPmt;
			rsc.CCCreditType = PatFinanceSettings.cardCredit;
			rsc.CheckCreditType = PatFinanceSettings.checkCredit;
			if (exists)
				rsc.Update();
			else
				rsc.Save();
			// Notes are replaced wholesale: every type-0 row is deleted, then the list is saved
			// with NoteIds 1 to n in list order, so ["x", "y"] becomes NoteId 1 "x" and NoteId 2
			// "y".
			foreach (ReferralUploadNoteRecord note in RefUploadNoteRows())
				note.Delete();
			for (int i = 0; i < RefUploadNotes.Count; i++)
			{
				ReferralUploadNoteRecord note = new ReferralUploadNoteRecord();
				note.NoteId = i + 1;
				note.Text = RefUploadNotes[i];
				note.Save();
			}
		}
	}
}
