namespace Rallato.POAssist.Progress.Items
{
	using System;
	using Rallato.PORep.Progress;


	/// <summary>
	/// This wrapper is read-only: every database operation and validation reports
	/// GenericOperationFailure.
	/// </summary>
	public class		PerioExamContainer : IProgressItemContainer, IPatientRelatedDBAware
	{
		private PerioRecord m_perioExam;

		public PerioExamContainer( PerioRecord record )
		{
			m_perioExam = record;
		}
        #region IProgressItemContainer Members

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.DbAdd"/>
        /// </summary>
        public DBOpResult DbAdd(Patient patient)
        {
            return new DBOpResult(EDBResult.GenericOperationFailure);
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.DbUpdate"/>
        /// </summary>
        public DBOpResult DbUpdate(Patient patient)
        {
            return new DBOpResult(EDBResult.GenericOperationFailure);
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.DbDelete"/>
        /// </summary>
        public DBOpResult DbDelete(Patient patient)
        {
            return new DBOpResult(EDBResult.GenericOperationFailure);
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.Validate"/>
        /// </summary>
        public DBOpResult Validate(EValidationOperation eOperation, Patient patient)
        {
            return new DBOpResult(EDBResult.GenericOperationFailure);
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.Reload"/>
        /// </summary>
        public DBOpResult Reload(Patient patient)
        {
            return new DBOpResult(EDBResult.GenericOperationFailure);
        }

        /// <summary>
        /// <see cref="Rallato.POAssist.Progress.IProgressItemContainer.UniqueIdentifier"/>
        /// </summary>
        public long UniqueIdentifier
        {
            get {
                long longData = 0;

                // The type tag 1 sits at bit 48 and the exam date is added as yyyymmdd. Example:
                // 2019-03-05 gives 2^48 + 20190305. Two exams on the same day share an identifier.
                longData = 1;
                longData <<= 48;
                longData += m_perioExam.Date.Day + m_perioExam.Date.Month * 100 + m_perioExam.Date.Year * 10000;
                
                return longData;
            }
        }
        /// <summary>
        /// The date of the perioproving
        /// </summary>
        public DateTime Date
        {
            get 
            {
                return m_perioExam.Date;
            }
        }
        /// <summary>
        /// The provider id of the account which did the perio probing work
        /// </summary>
        public string ProviderId
        {
            get 
            {
                return m_perioExam.ProviderId;
            }
        }

        /// <summary>
        /// The note appended to the perioexam detailing the status of the perioprobe.
        /// </summary>
        public string Note
        {
            // Always returns an empty string; the underlying record's note is not read.
            get { return ""; }
        }

        #endregion
    }
}
