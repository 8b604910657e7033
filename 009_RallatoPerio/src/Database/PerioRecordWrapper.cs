namespace Rallato.Perio.Database {
	using System;
	using Rallato.Perio.Common;
	using Rallato.PORep.Progress;
	using Rallato.Persist;

	/// <summary>
	/// Wrapper for IPerioRecords using PerioRecord Objects
	/// </summary>
	public class PerioRecordWrapper: IPerioRecord {
		PerioRecord _record;

		private void InitializeNewPerioRecord(PerioRecord record, DateTime date, PatientID patientID ) 
		{
			record.Date = date;
			record.PatientId = patientID.Value;
			record.ExamData = ExamToRecord.NewExamData();
			record.Notes    = new byte[14];
			// Default values for a record that the database does not yet hold.
			record.ProviderId = "DDS1";
			record.CaseType=0;
			record.PatientStatus=0;
			record.PerioStatus=0;
		}

		public PerioRecordWrapper (PatientID patientId, DateTime date) {
			if(patientId == null || !patientId.IsLegal) {
				throw new IllegalPatientID();
			}
			_record = new PerioRecord ( patientId.Value, date );
			
			// A loaded PatientId of 0 means no stored record was found for this patient and date,
			// so a new default record is built.
			if (_record.PatientId == 0) {
				_record = new PerioRecord();
				InitializeNewPerioRecord(_record, date, patientId);
			}
		}
		public PerioRecordWrapper () {
			_record = new PerioRecord();
		}
		public PerioRecordWrapper (PerioRecord record) {
			_record = record;
		}
		public short CaseType {
			get { return _record.CaseType; }
			set { _record.CaseType = value; }
		}
		public DateTime Date {
			get { return _record.Date; }
			set { _record.Date = value; }
		}
		public byte[] Notes {
			get { 
				if ( _record.Notes == null ) {
					_record.Notes = new byte[14];
				}
				return _record.Notes; 
			}
			set { _record.Notes = value; }
		}
		public short PatientStatus {
			get { return _record.PatientStatus; }
			set { _record.PatientStatus = value; }
		}
		public short PerioStatus {
			get { return _record.PerioStatus; }
			set { _record.PerioStatus = value; }
		}
		public byte[] ExamData {
			get { 
				if ( _record.ExamData == null ) {
					_record.ExamData = new byte[LegacyExamDataPerioRecordInfo.ExamDataSize];
				}
				return _record.ExamData; 
			}
			set { _record.ExamData = value; }
		}
		public String ProviderId {
			get { return _record.ProviderId; }
			set { _record.ProviderId = value; }
		}
		public PatientID PatientId {
			get {
				if(_record == null) {
					throw new Exception("record not set" );
				}
				return new PatientID( _record.PatientId );
			}
			set { _record.PatientId = value.Value; }
		}
		public String MiscNotes {
			get { return _record.MiscNote; }
			set { _record.MiscNote = value; }
		}

		public bool Save () {
			
			// Checks whether a stored record with this key exists; if none does, the record is
			// inserted, otherwise it is updated in place.
			PerioRecord test = new PerioRecord(_record.PatientId, _record.Date);
			if(test.PatientId == 0) {
				return _record.Save();
			}
			//else
			_record.KeyValueChanged = false;
			return _record.Update();
		}
		
		/// <summary>
		///  deletes the record if it exists, throws an exception otherwise
		/// </summary>
		public void Delete () {
			if(!_record.Delete()) {
				throw new CanNotDeleteNonExistantRecord(this.PatientId, this.Date);
			}
		}

		/// <summary>
		///  deletes the record if it exists
		/// </summary>
		public static void DeleteIfExists( PatientID id, DateTime date ) {
			PerioRecord record = new PerioRecord(id.Value, date);
			record.Delete();
		}

		/// <summary>
		///  Returns true if there is a perio record in the database on passed patient ID and exam Date
		/// </summary>
		public static bool ExamForDateExists( PatientID patientID, DateTime examDate) {
			PerioRecord record = new PerioRecord ();
			return record.Load(patientID.Value, examDate);
		}

		public void ChangeDate(DateTime newDate) {
			DateTime oldDate = Date;
			// Saves under the new date first and then removes the old row, so a failed save leaves
			// the old record in place. If the new date equals the old one, nothing is deleted.
			Date = newDate;
			if (Save () && newDate != oldDate) {
				DeleteIfExists(PatientId, oldDate);
			}
		}
	}
}
