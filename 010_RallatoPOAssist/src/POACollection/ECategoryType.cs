/*
 * Two categories, Procedure (0) and Diagnostic (1), numbered implicitly.
 */
namespace Rallato.POAssist.POACollection
{
	public enum ECategoryType
	{
		Procedure,
		Diagnostic
	}
}
