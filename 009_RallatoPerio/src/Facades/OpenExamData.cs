/*
 * Adds nothing to ChooseExamData; it only passes the patient to the base constructor.
 */
using Rallato.Perio.Business;
using Rallato.Perio.Common;
using Rallato.Perio.Facades;

namespace Rallato.Perio.Facades
{
	public class OpenExamData : ChooseExamData, IOpenExamData, IChooseExamData
	{
		public OpenExamData(IPatient patient) : base(patient)
		{
		}

	}
}
