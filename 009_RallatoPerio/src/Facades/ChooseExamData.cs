/*
 * Holds the exam dates a user picks for a patient and gives access to that patient's existing exam
 * dates. The first entry of SelectedExamDates also serves as Date, and DateWasSelected is true
 * exactly when the list has at least one entry, so all three read the same list.
 */
using System;
using System.Collections;
using Rallato.Perio.Common;

namespace Rallato.Perio.Facades
{
    public class ChooseExamData : IChooseExamData
    {
        private ArrayList _selectedExamDates = new ArrayList();
        private DateTime _date;
        private bool _dateSelected;
        private IPatient _patient;

        public ChooseExamData(IPatient patient)
        {
            _patient = patient;
        }

        public DateTime Date
        {
            get
            {
                // An empty selection returns the default DateTime value instead of throwing.
                if (_selectedExamDates.Count > 0)
                    return (DateTime)_selectedExamDates[0];
                return new DateTime();
            }

            set
            {
                // Replaces the first entry when one exists; otherwise appends, so setting Date on
                // an empty list makes DateWasSelected true.
                if (_selectedExamDates.Count > 0)
                    _selectedExamDates[0] = value;
                else
                    _selectedExamDates.Add(value);
            }
        }

        public bool DateWasSelected
        {
            get
            {
                // Derived from the list count alone; the setter's _dateSelected value does not
                // affect what this getter returns.
                if (_selectedExamDates.Count > 0)
                    return true;
                else
                    return false;
            }
            set
            {
                _dateSelected = value;
            }
        }

        public ArrayList ExamDates()
        {
            return CurrentPatient.Exams.ExistingExamDates();
        }

        public ArrayList ExamDates(bool ExcludeTodaysExamIfNew)
        {
            // Passes the flag straight to the patient's ExistingExamDates overload.
            return CurrentPatient.Exams.ExistingExamDates(ExcludeTodaysExamIfNew);
        }

        public ArrayList SelectedExamDates
        {
            get
            {
                return _selectedExamDates;
            }
            set
            {
                // The assigned list must not be null, because Date and DateWasSelected both read
                // its Count.
                _selectedExamDates = value;
            }
        }

        private IPatient CurrentPatient
        {
            get
            {
                return _patient;
            }
        }
    }
}
