namespace Rallato.Perio.Database {
using System;
using Rallato.Perio.Common;

/// <summary>
///  A no exam on this date error
/// </summary>
public class NoExamOnDate: Exception {
	/// <summary>
	/// Logs to the console when built; the base Exception message stays the default.
	/// </summary>
	public NoExamOnDate (DateTime date) {
		Console.WriteLine("No exam in database on: " + date.ToString());
	}
}

/// <summary>
///  No record on this date exception
/// </summary>
public class CanNotDeleteNonExistantRecord: Exception {
	/// <summary>
	///  Thrown if user tries to delete a non-existing record.
	/// </summary>
	public CanNotDeleteNonExistantRecord( PatientID patientID, DateTime date) {
		// Fails with a null reference if patientID is null, because the argument is read while the
		// exception is being built.
		Console.WriteLine("Can't delete a non-existant record. PatientID = " 
			+ patientID.Value.ToString() + " date:" + date.ToString());
	}
}
}
