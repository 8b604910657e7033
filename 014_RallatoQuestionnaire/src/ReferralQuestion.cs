using System;

namespace Rallato.Questionnaire
{
    /// <summary>
    /// Specialized lookup question to get the referral associated with the patient.
    /// </summary>
    public class ReferralQuestion : GeneralQuestionWithResponse, ICloneable
    {
        /// <summary>
        /// Constructor to set the references on this lookup question.
        /// </summary>
        public ReferralQuestion(eQuestionTypes type, QuestionnaireData qData)
            : base(type, qData)
        {
            Text = null;  // We will have to get the actual data later.
        }

        /// <summary>
        /// Fills the question with the patient's most recent referral.
        /// </summary>
        /// <param name="patient"></param>
        public override void AddInfo(Rallato.POAssist.Patient patient)
        {
            // If there is no recent referral, the current Response is left as it is rather than
            // cleared.
            if (patient.ByReferralMostRecent != null)
            {
                AddReferral(patient.ByReferralMostRecent.Name_TLFM);
            }
        }

        public override void AddData(QuestionManager question)
        {
            UniqueID = question.QuestionUniqueID;
        }

        public void AddReferral(string name)
        {
            // The check is made on the untrimmed name. A name of only spaces therefore passes and
            // stores an empty value. A null name throws at Trim.
            string refName = name.Trim();

            if (name.Length > 0)
            {
                Response = new ResponseData(QuestionnaireData.RESPONSE_ELEMENT_TEXT, refName, (short)eResponseTypes.ReferringDentist);
            }
        }

        public object Clone()
        {
            // The clone is shallow, so it shares the same Response object.
            return MemberwiseClone();
        }

        public string GetReferral()
        {
            return Response == null ? "" : this.Response.Value;
        }

    }
}
