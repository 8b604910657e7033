/*
 * Supplies questionnaire report XML and whether to preview it.
 */
namespace Rallato.Common.Reports
{
	public interface IQuestionnaireReport
	{
		string GetXML{get;}
		bool Preview{get;}
	}
}
