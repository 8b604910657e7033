using System;
using Rallato.PORep.Misc;
using Rallato.PORep.Questionaire;
using Rallato.Persist;

namespace Rallato.Questionnaire
{
    public class QFiltering
    {
        #region DB Questionnaire Filtering

        public static EntityCollection QuestionnaireHasResponses(EntityCollection ec)
        {
            // Loading with patient -1 is used to get a collection of the right record type to
            // fill; the caller's ec is not changed.
            EntityCollection ecResult = QResponseSetRecord.LoadByPatient(null, -1);
            foreach (QResponseSetRecord qrsRec in ec)
            {
                if (qrsRec.HasResponses)
                {
                    ecResult.Add(qrsRec);
                }
            }
            return ecResult;
        }

        public static EntityCollection QuestionnaireNeedsResponses(EntityCollection ec, int patientID, string provID)
        {
            EntityCollection ecResp;
            // A patient ID of 0 switches the lookup to all responses for the provider instead.
            if (patientID != 0)
            {
                ecResp = QResponseSetRecord.LoadByPatient(null, patientID);
            }
            else
            {
                ecResp = QResponseSetRecord.LoadByProvider(null, provID);
            }
            EntityCollection ecResult = QFormRecord.LoadByFormId(null, -1);
            foreach (QFormRecord qfRec in ec)
            {
                bool doesntNeed = false;
                foreach (QResponseSetRecord qrsRec in ecResp)
                {
                    // A form counts as still needed only if no response of the patient or provider
                    // has its FormID.
                    if (qrsRec.FormID == qfRec.FormID)
                    {
                        doesntNeed = true;
                        break;
                    }
                }
                if (!doesntNeed)
                {
                    ecResult.Add(qfRec);
                }
            }
            return ecResult;
        }

        public static EntityCollection QuestionnairesFromWebOnly(EntityCollection ec)
        {
            EntityCollection ecResult = QResponseSetRecord.LoadByPatient(null, -1);
            foreach (QResponseSetRecord qrsRec in ec)
            {
                if (qrsRec.WebResponse)
                {
                    ecResult.Add(qrsRec);
                }
            }
            return ecResult;
        }

        /// <summary>
        /// This function returns a list of the most recent questionnaire
        /// response for each form. (Response Date)
        /// </summary>
        /// <param name="ec"></param>
        /// <returns></returns>
        public static EntityCollection MostRecentByFormIDAndResponseDate(EntityCollection ec)
        {
            // Each record is compared with every other, so the work grows with the square of the
            // count.
            EntityCollection ecResult = QResponseSetRecord.LoadByPatient(null, -1);
            foreach (QResponseSetRecord qrsRec in ec)
            {
                // First we get the top record(assume its the most recent)
                QResponseSetRecord topRecord = qrsRec;
                foreach (QResponseSetRecord qrsRec2 in ec)
                {
                    // With equal dates the later record in ec wins, and Contains then stops the
                    // same winner being added twice.
                    if (topRecord != qrsRec2 && topRecord.FormID == qrsRec2.FormID && // if the form at filter matches curs
                        topRecord.ResponseDate <= qrsRec2.ResponseDate ) // if the current date is older than filter
                    {
                        // Replace the topRecord with the curs. Note this will keep
                        // replacing the topRecord until we are out of questionnaires.
                        topRecord = qrsRec2;
                    }
                }
                // Make sure the record isnt in the list before we put it in there.
                if (!ecResult.Contains(topRecord))
                {
                    ecResult.Add(topRecord);
                }
            }
            return ecResult;
        }

        #endregion
    }
}
