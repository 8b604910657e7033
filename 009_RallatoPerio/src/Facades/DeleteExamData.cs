/*
 * Reuses the ChooseExamData behaviour unchanged under the IDeleteExamData interface.
 */
using Rallato.Perio.Common;

namespace Rallato.Perio.Facades
{
    public class DeleteExamData : Rallato.Perio.Facades.ChooseExamData, IDeleteExamData
    {
        public DeleteExamData(IPatient patient)
            : base(patient)
        {
        }
    }
}
