/*
 * Holds the data for changing the current exam's date. The constructor records the current exam's
 * date as OldDate and takes the list of existing exam dates once. After the caller sets NewDate,
 * ChangeExamDate passes both dates to IExams and then records whether the date actually differed.
 */
using System;
using System.Collections;
using Rallato.Perio.Common;

namespace Rallato.Perio.Facades
{
    public class ChangeExamDateData : IChangeExamDateData
    {
        private IExams _exams;
        private bool dateWasSelected;
        private DateTime _newDate;
        private DateTime _oldDate;
        private ArrayList _existingExamDates;

        public ChangeExamDateData(IExams exams)
        {
            _exams = exams;
            OldDate = exams.CurrentExam.DateOfExam;
            // A one-time snapshot taken at construction; it is not refreshed after ChangeExamDate
            // runs.
            ExistingExamDates = _exams.ExistingExamDates();
        }

        public ArrayList ExistingExamDates
        {
            get
            {
                return _existingExamDates;
            }

            set
            {
                _existingExamDates = value;
            }
        }

        public void ChangeExamDate()
        {
            // The change is requested even when NewDate equals OldDate; only the flag set below
            // reflects whether the two differ.
            _exams.ChangeExamDate(OldDate, NewDate);
            // If NewDate was never set, it holds the default DateTime, so the flag is true unless
            // OldDate also equals that value.
            if (OldDate != NewDate)
                DateWasSelected = true;
            else
                DateWasSelected = false;
        }
        #region IChangeExamDateData Members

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

        public DateTime OldDate
        {
            get
            {
                return _oldDate;
            }
            set
            {
                _oldDate = value;
            }
        }

        public DateTime NewDate
        {
            get
            {
                return _newDate;
            }
            set
            {
                _newDate = value;
            }
        }
        #endregion
    }
}
