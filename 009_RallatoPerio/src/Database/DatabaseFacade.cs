/*
 * Connects the perio charting layer to the practice's patient, progress and provider records.
 * Choosing a patient, by dialog or by id, fills m_chartPatient, which most other members read. The
 * patient's details and every stored perio record are then copied into the IPatient and its exam
 * collection. Exams move between IPerioExam and stored records through PerioRecordWrapper and the
 * ExamToRecord/RecordToExam encoders, and copying an exam is an encode followed by a decode. The
 * mouth filter is built only in SelectInitialPatient, so GetToothCodeStates and ChangeExamDate
 * need that call first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Rallato.Common;
using Rallato.Common.POAssist;
using Rallato.Controls;
using Rallato.Perio.Common;
using Rallato.Persist;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.POAssist.Progress.Mouth;
using Rallato.Shared.Legacy;
using Rallato.Perio.Business;
using Rallato.Shared.Forms;
using Rallato.PORep;
using Rallato.PORep.Progress;
using Rallato.PORep.Practice;

namespace Rallato.Perio.Database
{
	#region DatabaseFacade
	public class DatabaseFacade : IDataBase
	{
		#region Private Members
		/// <summary>
		/// Current chart patient. It is null until SelectInitialPatient or the selection dialog
		/// sets it, and PatientId, Progress, ExamCount and the name properties dereference it
		/// without a check.
		/// </summary>
		private Patient m_chartPatient;
		/// <summary>
		/// Built from the patient's progress items in SelectInitialPatient. GetToothCodeStates
		/// moves its ToDate and hands out this same instance, so every caller shares one filter and
		/// sees the last date set.
		/// </summary>
		private MouthFilter m_MouthFilter;
		#endregion

		#region Constructor

		public DatabaseFacade()
		{
		}

		#endregion

		// PATIENT -----------------------------------------------------------
		#region public object ChartPatient
		public object ChartPatient
		{
			get
			{
				return m_chartPatient;
			}
		}
		#endregion

		// EXAM -------------------------------------------------------------
		#region public bool WriteExamToDatabase( IPerioExam exam )
		public bool WriteExamToDatabase( IPerioExam exam )
		{
			// The wrapper starts with no record; EncodePerioRecord fills it from the exam before
			// Save persists it.
			PerioRecordWrapper rec = new PerioRecordWrapper(  );
			ExamToRecord.EncodePerioRecord( exam, rec );
			rec.Save(  );
			// The clean and saved flags are set only after Save returns without throwing.
			exam.Dirty = false;
			exam.HasExamBeenSaved = true;
			return false;
		}
		#endregion
		#region public void InitNewExam( IPerioExam exam, DateTime date, ProviderID dentalProvider )
		public void InitNewExam( IPerioExam exam, DateTime date, ProviderID dentalProvider )
		{
			// PatientId reads m_chartPatient, so a patient must already be selected.
			exam.PatientId = this.PatientId;

			// Decoding an empty PerioRecord gives the exam the defaults of a fresh record, and the
			// date and provider are then set over them.
			PerioRecord rec = new PerioRecord();
			PerioRecordWrapper wrapper = new PerioRecordWrapper( rec );
			RecordToExam.DecodePerioRecord( wrapper, exam );

			exam.DateOfExam = date;

			exam.DentalProviderId = dentalProvider;
		}
		#endregion
		#region public void CopyExam( IPerioExam inExam, IPerioExam outExam )
		public void CopyExam( IPerioExam inExam, IPerioExam outExam )
		{
			// Round trip through an unsaved wrapper: inExam is encoded and the result is decoded
			// into outExam, with nothing written to storage.
			PerioRecordWrapper rec = new PerioRecordWrapper(  );
			ExamToRecord.EncodePerioRecord(inExam, rec);
			RecordToExam.DecodePerioRecord( rec, outExam );
		}
		#endregion
		#region public bool DeleteExam( IPerioExam exam )
		public bool DeleteExam( IPerioExam exam )
		{
			// Only the patient id and the exam date are set before Delete, so those two values
			// alone pick the record.
			PerioRecord rec = new PerioRecord();
			rec.Date = exam.DateOfExam;
			rec.PatientId = exam.PatientId.Value;
			return rec.Delete(  );
		}
		#endregion
		#region public void ChangeExamDate( IPerioExam exam, IPerioExam newExam, DateTime newDate, ProviderID dentalProvider )
		public void ChangeExamDate( IPerioExam exam, IPerioExam newExam, DateTime newDate, ProviderID dentalProvider )
		{
			// Order matters: InitNewExam sets defaults and the current patient, then CopyExam
			// loads the old exam's data. The new date is assigned again after the copy so that it
			// is the date kept. The old exam's record is not touched here; only newExam is
			// written.
			this.InitNewExam( newExam, newDate, dentalProvider );
			this.CopyExam( exam, newExam );
			newExam.DateOfExam = newDate;

			// need to reinject the database since the date of the exam has changed
			// it also indicates that we want the ToothCodeState as of that new date
			( ( PerioExam ) newExam ).InjectDatabase( this.GetToothCodeStates( newDate ) );

			this.WriteExamToDatabase( newExam );
		}
		#endregion

		// EXAM COLLECTIONS -------------------------------------------------
		#region private void LoadAllExamsForPatient( Patient patient, IExams loading )
		private void LoadAllExamsForPatient( Patient patient, IExams loading )
		{
			// Clearing first means a reload replaces the collection instead of appending to it.
			loading.ClearExams();

			EntityCollection records = PerioRecord.LoadAllForPatient( patient.PatientId );
			// One exam is created per stored record, added in the order LoadAllForPatient returns
			// them.
			foreach ( PerioRecord rec in records )
			{
				PerioRecordWrapper wrapper = new PerioRecordWrapper( rec );
				IPerioExam exam = loading.CreateEmptyExam();
				RecordToExam.DecodePerioRecord( wrapper, exam );
				// and now we can finally mark it clean...
				exam.Dirty = false;
				exam.HasExamBeenSaved = true;

				loading.Add( exam );
			}
		}
		#endregion
		#region public void CreateNewExamForDate( PatientID patientId, DateTime date, ArrayList perioExams )
		public void CreateNewExamForDate( PatientID patientId, DateTime date, ArrayList perioExams )
		{
			PerioRecordWrapper wrapper = new PerioRecordWrapper();
			// A null patientId throws before anything is added. Otherwise an unsaved wrapper for
			// that patient and date is appended to perioExams.
			if ( patientId == null )
			{
				throw new Exception("Initialize _patientID in PerioExamCollection");
			}
			wrapper.PatientId = patientId;
			wrapper.Date = date;
			perioExams.Add( wrapper );
		}
		#endregion

		// MOUTH STATE ------------------------------------------------------
		#region public IPerioMouthFilter GetToothCodeStates( DateTime asOfWhen )
		public IPerioMouthFilter GetToothCodeStates( DateTime asOfWhen )
		{
			// Relies on SelectInitialPatient having set m_MouthFilter; before that, this line
			// dereferences null.
			m_MouthFilter.ToDate = asOfWhen;
			return m_MouthFilter;
		}
		#endregion


		// PATIENT / PROVIDER ------------------------------------------------
		#region public bool SelectAndLoadPatient( IPatient patient )

		
		public bool SelectAndLoadPatient( IPatient patient )
		{
			// Out parameters are always assigned by the callee, so m_chartPatient is replaced by
			// the dialog whether or not it returns OK.
			bool bShowMessage = true;
			if ( 
				Rallato.Shared.Forms.SelectPatientForm.Launch
					( out this.m_chartPatient, out bShowMessage, Password.GetLoggedUserId(), EPelneroModule.Perio ) 
				== SelectPatientForm.ReturnValueEnum.OK )
			{			
							
				// Non-patient and inactive statuses only show a warning, and loading still goes
				// ahead.
				if ( m_chartPatient.PatientStatus == EPatientStatus.NonPatient )
				{
					RallatoMessageBox.Show("Selected Patient has a Non-Patient Status", "Warning");			
				}

				if ( m_chartPatient.PatientStatus == EPatientStatus.Inactive )
				{
					RallatoMessageBox.Show("Selected Patient has an Inactive Status", "Warning");			
				}

				LoadPatient( patient );
				return true;
			}
			// Any non-OK dialog result leaves the IPatient as it was.
			return false;			
		} 
		
		#endregion
		#region private void LoadPatient( IPatient patient )
		private void LoadPatient( IPatient patient )
		{	
			// This runs before the Exams check, so the default provider is set even when the
			// exception below follows.
			patient.DefaultDentalProviderID = new ProviderID( m_chartPatient.PrimaryProvider.ProviderId );

			if ( patient.Exams == null )
			{
				throw new Exception(
					"Must inject but not fill Exams prior to calling SelectAndLoadPatient.");
			}
			// The caller must create Exams but leave it empty; this call fills it from the stored
			// records.
			this.LoadAllExamsForPatient( m_chartPatient, patient.Exams );
			patient.PatientId = new PatientID( m_chartPatient.PatientId );
			EPrivacyFlag privacyFlag = m_chartPatient.PrivacyFlags;
			// Any privacy flag other than None counts as a privacy request.
			patient.HasPrivacyRequests = privacyFlag == EPrivacyFlag.None ? false : true;
			( ( IPatientDetails ) patient ).Name.SetAll( 
				m_chartPatient.Name_FML,	// first middle Last
				m_chartPatient.LastName, 
				m_chartPatient.MiddleName.Length == 0 ? "" : m_chartPatient.MiddleName.Substring(0,1),
				m_chartPatient.FirstName,
				m_chartPatient.PreferredName );
			( ( IPatientDetails ) patient ).ChartNumber = m_chartPatient.ChartNumber;
			( ( IPatientDetails ) patient ).SSN = m_chartPatient.SSN;
			( ( IPatientDetails ) patient ).DOB = m_chartPatient.BirthDay.ToShortDateString();
		}
		#endregion
		#region private void InitProvider( Rallato.Perio.Common.IDentalProvider pProvider, Provider cProvider )
		private void InitProvider( Rallato.Perio.Common.IDentalProvider pProvider, Provider cProvider )
		{
			// ShortName reuses the provider id string, and EMail and WebAddress are always set
			// blank.
			pProvider.ProviderId = new ProviderID( cProvider.ProviderId );
			pProvider.Address.Line1 = cProvider.Street;
			pProvider.Address.Line2 = cProvider.Street2;
			pProvider.Address.City = cProvider.City;
			pProvider.Address.State = cProvider.State;
			pProvider.Address.Zip = cProvider.Zip;
			pProvider.EMail = "";
			pProvider.FullName = cProvider.Name_FMLT;
			pProvider.Phone = cProvider.Phone;
			pProvider.ShortName = cProvider.ProviderId;
			// For EProviderType.None and any type not listed, pProvider.Type keeps whatever value
			// it already held.
			switch ( cProvider.Type )
			{
				case EProviderType.Hygenist:
					pProvider.Type = ProviderType.Hygenist;
					break;
				case EProviderType.LaboratoryTech:
					pProvider.Type = ProviderType.Labrep;
					break;
				case EProviderType.Provider:
					pProvider.Type = ProviderType.Provider;
					break;
				case EProviderType.None:
					break;
			}
			pProvider.WebAddress = "";
		}
		#endregion
		#region public void SelectAndLoadProvider( IDentalProvider dentalProvider )
		public void SelectAndLoadProvider( IDentalProvider dentalProvider )
		{
			// The dialog starts from the provider currently on dentalProvider and may replace it
			// through ref. The selection is copied back only when the result is ProviderLoaded.
			Provider provider = new Provider( dentalProvider.ProviderId.Id );
			SelectProviderForm.EProvSelectResult result = SelectProviderForm.Launch( ref provider );
			if ( result == SelectProviderForm.EProvSelectResult.ProviderLoaded )
			{
				InitProvider( dentalProvider, provider );
			}
		}
		#endregion
		#region public void LoadDentalProvider( string providerID, IDentalProvider dentalProvider )
		public void LoadDentalProvider( string providerID, IDentalProvider dentalProvider )
		{
			Provider cProvider;
			// An id not in the cache falls back to a Provider built from a fixed id, so
			// dentalProvider is still filled.
			cProvider = RallatoSysCache.Users.FindById( providerID );
			if ( cProvider == null )
			{
				cProvider = new Provider( "DDS1" );
			}
			InitProvider( dentalProvider, cProvider );
		}
		#endregion


        private SomethingChanged ad;

        public event SomethingChanged PatientChanged
        {
            // Synchronized accessors lock on this instance while the backing delegate is combined
            // or removed.
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add
            {
                ad = ( SomethingChanged ) Delegate.Combine( ad, value );
            }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove
            {
                ad = ( SomethingChanged ) Delegate.Remove( ad, value );
            }
        }

		#region public bool SelectInitialPatient( PatientID patientID, IPatient patient )
		public bool SelectInitialPatient( PatientID patientID, IPatient patient )
		{
			try
			{
				// The patient and filter are built before the validity check, so m_chartPatient
				// and m_MouthFilter are replaced even for a patient that turns out not to exist.
				m_chartPatient = new Patient( patientID.Value );
				ProgressFilter filter = new ProgressFilter( m_chartPatient.Progress.Items );
				// Puts the filter in its default perio state before its MouthFilter is taken for
				// GetToothCodeStates.
				filter.SetToDefaultPerioState();
				m_MouthFilter = filter.MouthFilter;
				if ( !m_chartPatient.IsValid )
				{
					// NonExistantPatient becomes a false return. Any other exception is written to
					// the console and also returns false, so callers see only success or failure.
					throw new NonExistantPatient( patientID );
				}
				LoadPatient( patient );
				// Runs after all exams are loaded, selecting today's exam under the patient's
				// default provider.
				patient.Exams.SelectExam( DateTime.Today, patient.DefaultDentalProviderID );

				if ( patient.Exams == null )
				{
					throw new Exception(
						"Must inject but not fill Exams prior to calling SelectAndLoadPatient.");
				}
			}
			catch ( NonExistantPatient )
			{
				return false;
			}
			catch ( Exception e )
			{
				Console.WriteLine( "Error in DatabaseFacade:" + e.Message );
				return false;
			}
			return true;
		}
		#endregion
		#region public bool SelectPatient ( PatientID PatientId, IPatient patient )
		public bool SelectPatient ( PatientID PatientId, IPatient patient )
		{
			try
			{
				// Reuses the existing Patient object, so SelectInitialPatient must have run first.
				// The mouth filter is not rebuilt and stays the one made for the initial patient.
				m_chartPatient.Select( PatientId.Value );
				LoadPatient( patient );
				patient.Exams.SelectExam( DateTime.Today, 
					patient.DefaultDentalProviderID );

				if ( patient.Exams == null )
				{
					throw new Exception(
						"Must inject but not fill Exams prior to calling SelectAndLoadPatient.");
				}
			}
			catch ( Exception e )
			{
				Console.WriteLine( "Error DatabaseFacade.SelectPatient :" + e.Message );
				return false;
			}
			return true;
		}
		#endregion

		#region private PatientID PatientId
		/// <summary>
		/// Returns the PatientID of the current chart patient.
		/// </summary>		
		private PatientID PatientId
		{
			get
			{
				// A new PatientID is built from m_chartPatient on each read.
				return new PatientID( m_chartPatient.PatientId );
			}
		}
		#endregion
		#region private PatientProgress Progress
		private PatientProgress Progress
		{
			get
			{
				return m_chartPatient.Progress;
			}
		}
		#endregion

		// CONVENIENCE ------------------------------------------------------
		#region public bool ExamForDateExists( DateTime examDate )
		public bool ExamForDateExists( DateTime examDate )
		{
			// An illegal id is reported as NonExistantPatient carrying id 0, not the actual id.
			if ( !PatientId.IsLegal )
			{
				throw new NonExistantPatient( new PatientID( 0 ) );
			}
			return PerioRecordWrapper.ExamForDateExists( PatientId, examDate );
		}
		#endregion
		#region public void CreateNewExam( DateTime examDate )
		public void CreateNewExam( DateTime examDate )
		{
			// Called for the exception it throws on an illegal patient id; its bool result is not
			// read.
			ExamForDateExists( examDate );
			PerioRecordWrapper wrapper = new PerioRecordWrapper( new PatientID( 1 ), DateTime.Today );
			wrapper.PatientId = PatientId;	
			wrapper.Date = examDate;
		}
		#endregion

		// PROPERTIES -------------------------------------------------------
		#region public int ExamCount
		public int ExamCount 
		{ 
			get
			{
				// Counts the exams in the patient's progress items, not the records loaded into
				// IPatient.Exams.
				int count = m_chartPatient.Progress.Items.PerioExams.Length;
				return count;
			}
			set
			{
				// Any assignment to ExamCount throws.
				throw new System.Exception("stupid");
			}
		}
		#endregion
		#region public string FirstName
		public string FirstName
		{
			get
			{
				return m_chartPatient.FirstName;
			}
		}
		#endregion
		#region public string LastName
		public string LastName
		{
			get
			{
				return m_chartPatient.LastName;
			}
		}
		#endregion
		#region public string MiddleInitial
		public string MiddleInitial
		{
			get
			{
				// Uses the same one-letter rule as LoadPatient, so an empty middle name gives "".
				if ( m_chartPatient.MiddleName.Length > 0)
				{
					return m_chartPatient.MiddleName.Substring(0,1);
				}
				else
				{
					return "";
				}
			}
		}
		#endregion

	}

	#endregion

}
