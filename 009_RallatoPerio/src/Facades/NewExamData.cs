/*
 * Holds the state of a new-exam dialog: the chosen date, whether one was picked, the provider and
 * the known exam dates. It checks dates against the patient's exams and loads the provider through
 * the database. SelectAndLoadProvider needs DentalProviderId set first.
 */
using System;
using System.Collections;
using Rallato.Perio.Business;
using Rallato.Perio.Common;
using Rallato.Perio.Facades;

namespace Rallato.Perio.Facades
{
	/// <summary> 
	/// A NewExamData object will be sent to the PPUINewExam to build and maintain the 
	/// status of the New Exam dialog box.
	/// </summary>
	public class NewExamData : INewExamData 
	{
		private bool dateWasSelected = false;
		private DateTime selectedDate;
		private ProviderID _provider;
		private IDataBase _database;
		private IPatient _patient;
		private ArrayList existingExamDates = new ArrayList();

		public NewExamData(IDataBase database, IPatient patient)
		{
			_database = database;
			_patient = patient;
		}

		
		#region INewExamData Members


		public bool DoesDateExist(DateTime dateOfProposedNewExam)
		{
			return _patient.Exams.HasExamOn(dateOfProposedNewExam);
		}

		public ArrayList ExistingExamDates
		{
			get
			{
				return existingExamDates;			
			}

			// Appends rather than replaces, so setting this twice keeps both lists; every item
			// must be a DateTime or the loop throws InvalidCastException.
			set
			{
				foreach(DateTime dt in value) 
				{
					existingExamDates.Add(dt);
				}
			}
		}

		public ProviderID DentalProviderId
		{
			get
			{
				return _provider;
			}
			set
			{
				_provider = value;
			}
		}

		public DateTime SelectedDate
		{
			get
			{
				return selectedDate;
			}
			set
			{
				selectedDate = value;
			}
		}

		public bool DateWasSelected
		{
			get
			{
				return dateWasSelected;
			}
			set
			{
				dateWasSelected = value;
			}
		}

		public void SelectAndLoadProvider()
		{
			IDentalProvider provider = new DentalProvider();

			// Loads by the current id into a fresh provider, then replaces _provider with the id
			// the loaded provider carries.
			_database.LoadDentalProvider(DentalProviderId.Id, provider);
			_database.SelectAndLoadProvider(provider);
			_provider = provider.ProviderId;
		}

		public bool IsSelectedExamCurrentExamAndNotSaved(DateTime selectedDate)
		{
			bool isCurrentAndNotSaved = false;
			// True only when the date equals the current exam's date to the tick, time included,
			// and that exam is unsaved.
			if (selectedDate.Equals(_patient.CurrentExam.DateOfExam) && 
				!_patient.CurrentExam.HasExamBeenSaved)
			{
				isCurrentAndNotSaved = true;
			}

			return isCurrentAndNotSaved;
		}


		#endregion
	}
}
