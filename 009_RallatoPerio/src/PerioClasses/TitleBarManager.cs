namespace Rallato.Perio.PerioClasses
{
    using Rallato.Perio.Common;

    /// <summary>
    /// Builds window title text that shows the current patient.
    /// </summary>
    public class TitleBarManager
    {
        private IPatient m_Patient;

        /// <summary>
        /// The patient shown in the title. A null value is ignored.
        /// </summary>
        public IPatient Patient
        {
            get { return m_Patient; }
            set
            {
                // A null value is dropped so that a patient, once set, is never cleared by this
                // setter.
                if (value != null)
                {
                    m_Patient = value;
                }
            }
        }


        public TitleBarManager()
        {
        }


        public TitleBarManager(IPatient inPatient)
        {
            Patient = inPatient;
        }


        /// <summary>
        /// Returns the window text followed by the patient's name.
        /// </summary>
        public string GetPerioTitleString(string windowStr)
        {
            string title = windowStr;
            if (Patient != null)
            {
                // The name already ends in a space, so the window text should carry its own
                // trailing separator.
                title += BuildPatientName();
                if (Patient.HasPrivacyRequests)
                {
                    title += "  [PRIVACY REQUESTS]";
                }
            }
            return title;
        }


        /// <summary>
        /// Returns the window text followed by the patient's name and the exam information.
        /// </summary>
        public string GetPerioTitleString(string windowStr, string examInfo)
        {
            string title = windowStr;
            if (Patient != null)
            {
                title += BuildPatientName();
                // Added even when examInfo is empty, leaving a trailing space.
                title += " " + examInfo;
                if (Patient.HasPrivacyRequests)
                {
                    title += " - [PRIVACY REQUESTS]";
                }
            }
            return title;
        }


        private string BuildPatientName()
        {
            // The patient must also implement IPatientDetails, or this cast throws
            // InvalidCastException.
            IPatientDetails details = (IPatientDetails)Patient;

            // Example: "Smith, John Q. (Jack) "; the middle initial and preferred name are left
            // out when empty.
            string name = details.Name.LastName + ", ";
            name += details.Name.FirstName + " ";
            if (details.Name.MiddleInitial.Length > 0)
            {
                name += details.Name.MiddleInitial + ". ";
            }
            if (details.Name.PreferredName.Length > 0)
            {
                name += "(" + details.Name.PreferredName + ") ";
            }
            return name;
        }
    }
}
