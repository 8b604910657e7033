/*
 * Picks patients, providers, insurance carriers, employers and referral contacts through one
 * shared list dialog. Each picker loads rows, builds one display string per row in the same order,
 * shows EntityListForm, and maps the picked index back into the row list to build the domain
 * object; a negative index means cancelled. Results come back through ref or out parameters, which
 * stay unchanged on cancel except where Launch sets them first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.POAssist.Insurance;
using Rallato.PORep;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Referral;

namespace Rallato.Shared.Forms
{
	/// <summary>A list of names to pick one from, with OK and Cancel; returns the picked index, or -1.</summary>
	internal class EntityListForm : Form
	{
		private readonly ListBox m_list = new ListBox();

		private EntityListForm(string title, IList names)
		{
			Text = title;
			Size = new Size(360, 420);
			StartPosition = FormStartPosition.CenterParent;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
			m_list.Dock = DockStyle.Fill;
			foreach (object name in names)
				m_list.Items.Add(name);
			// Double-clicking an item closes the dialog as OK; a double-click with nothing
			// selected is ignored.
			m_list.DoubleClick += delegate { if (m_list.SelectedIndex >= 0) DialogResult = DialogResult.OK; };
			Controls.AddRange(new Control[] { m_list, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// OK with nothing selected gives SelectedIndex -1, the same as Cancel, so callers treat
		/// both as cancelled.
		/// </summary>
		internal static int Pick(string title, IList names)
		{
			using (EntityListForm form = new EntityListForm(title, names))
				return form.ShowDialog() == DialogResult.OK ? form.m_list.SelectedIndex : -1;
		}

		/// <summary>
		/// Each call opens a connection from a new Manager and returns the rows of the record type
		/// that match the clause text and its bound values.
		/// </summary>
		internal static EntityCollection Rows(Type recordType, string clauses, params object[] values)
		{
			return new Manager().CreateConnection().GetEntities(recordType, clauses, values);
		}
	}

	/// <summary>Picks a patient of the database.</summary>
	public static class SelectPatientForm
	{
		public enum ReturnValueEnum
		{
			A_PATIENT,
			CANCELED,
			/// <summary>
			/// OK is an alias of A_PATIENT, so the two names compare equal.
			/// </summary>
			OK = A_PATIENT
		}

		/// <summary>Picks a patient for a module; showMessage tells whether the caller may warn about the pick.</summary>
		public static ReturnValueEnum Launch(out Patient patient, out bool showMessage, string userId, EPelneroModule module)
		{
			// This overload offers every patient whatever userId and module are, and always
			// reports showMessage as true.
			bool apptPatientsOnly = false;
			patient = null;
			showMessage = true;
			return Launch(ref patient, ref apptPatientsOnly, "");
		}

		public static ReturnValueEnum Launch(ref Patient patient, ref bool apptPatientsOnly, string title)
		{
			// Rows come sorted by last name, then first name; the names are built in that same
			// order, so the picked index addresses the matching row.
			EntityCollection rows = EntityListForm.Rows(typeof(PatientRecord), "ORDER BY LastName, FirstName");
			ArrayList names = new ArrayList();
			foreach (PatientRecord row in rows)
				names.Add(row.LastName + ", " + row.FirstName + " (" + row.PatientId + ")");
			// The title is appended directly to the caption, so any separator must be part of
			// title.
			int picked = EntityListForm.Pick("Select Patient" + title, names);
			if (picked < 0)
				return ReturnValueEnum.CANCELED;
			patient = new Patient(((PatientRecord)rows[picked]).PatientId);
			return ReturnValueEnum.A_PATIENT;
		}
	}

	/// <summary>Picks one of the providers and staff that a filter lets through.</summary>
	public static class SelectProviderForm
	{
		public enum EProvSelectResult
		{
			Existing,
			New,
			Canceled,
			/// <summary>
			/// ProviderLoaded is an alias of Existing; Launch here returns only Existing or
			/// Canceled.
			/// </summary>
			ProviderLoaded = Existing
		}

		/// <summary>Picks one of all the providers and staff.</summary>
		public static EProvSelectResult Launch(ref Provider provider)
		{
			// Uses a fresh UsersFilter and a selectedId of 0; the list opens with nothing selected
			// whatever selectedId is.
			return Launch(ref provider, new UsersFilter(), 0);
		}

		public static EProvSelectResult Launch(ref Provider provider, UsersFilter filter, int selectedId)
		{
			Provider[] providers = filter.FilteredData;
			ArrayList names = new ArrayList();
			foreach (Provider each in providers)
				names.Add(each.Name_LFM);
			int picked = EntityListForm.Pick("Select Provider", names);
			if (picked < 0)
				return EProvSelectResult.Canceled;
			provider = providers[picked];
			return EProvSelectResult.Existing;
		}
	}

	/// <summary>Picks a carrier of the kind (dental or medical) of the one handed in.</summary>
	public static class SelectInsuranceCarrier
	{
		public static DialogResult Launch(ref InsuranceCarrier carrier)
		{
			// The kind follows the runtime type of the carrier passed in. A DentalCarrier queries
			// InsuranceType 0; anything else, null included, queries 1 and yields a
			// MedicalCarrier.
			bool dental = carrier is DentalCarrier;
			EntityCollection rows = EntityListForm.Rows(typeof(InsCarrierRecord), "WHERE InsuranceType = ? ORDER BY InsCoName", dental ? 0 : 1);
			ArrayList names = new ArrayList();
			foreach (InsCarrierRecord row in rows)
				names.Add(row.CompanyName + " " + row.GroupName);
			int picked = EntityListForm.Pick(dental ? "Select Dental Plan" : "Select Medical Plan", names);
			if (picked < 0)
				return DialogResult.Cancel;
			InsCarrierRecord record = (InsCarrierRecord)rows[picked];
			carrier = dental ? (InsuranceCarrier)new DentalCarrier(record) : new MedicalCarrier(record);
			return DialogResult.OK;
		}
	}

	/// <summary>Picks an employer of the database.</summary>
	public static class SelectEmployer
	{
		public static DialogResult Launch(ref Employer employer)
		{
			EntityCollection rows = EntityListForm.Rows(typeof(EmployerRecord), "ORDER BY Name");
			ArrayList names = new ArrayList();
			foreach (EmployerRecord row in rows)
				names.Add(row.Name);
			int picked = EntityListForm.Pick("Select Employer", names);
			if (picked < 0)
				return DialogResult.Cancel;
			employer = new Employer(((EmployerRecord)rows[picked]).EmployerId);
			return DialogResult.OK;
		}
	}

	/// <summary>Picks a referred-to or a referred-by contact, as the entity handed in is.</summary>
	public static class SelectReferralEntity
	{
		public static DialogResult Launch(ref ReferredEntityBase entity)
		{
			// The placeholder is passed as both ends of the name range. The last argument selects
			// referred-to records when the given entity is a ReferredToEntity, so a null entity is
			// treated as referred-by.
			EntityCollection rows = ReferralRecord.LoadByLFMNameRangeAndType(ReferredEntityBase.ALL_PLACE_HOLDER, ReferredEntityBase.ALL_PLACE_HOLDER, entity is ReferredToEntity);
			ArrayList names = new ArrayList();
			foreach (ReferralRecord row in rows)
				names.Add(row.LastName + ", " + row.FirstName);
			int picked = EntityListForm.Pick("Select Referral", names);
			if (picked < 0)
				return DialogResult.Cancel;
			ReferralRecord record = (ReferralRecord)rows[picked];
			entity = entity is ReferredToEntity ? (ReferredEntityBase)new ReferredToEntity(record) : new ReferredByEntity(record);
			return DialogResult.OK;
		}
	}
}
