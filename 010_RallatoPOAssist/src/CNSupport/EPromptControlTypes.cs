/*
 * Short-backed codes that name the kind of control a prompt shows; values skip some numbers above
 * 7.
 */
namespace Rallato.POAssist.CNSupport
{
	public enum EPromptControlTypes : short
	{
		Undefined = 0,
		Confirmation = 1,
		SingleSelection = 2,
		MultiSelection = 3,
		Date = 4,
		NumberAmount = 5,
		Text = 6,
		SelectQuadrant = 7,
		SelectThooth = 9,
		SelectSextant = 11,
		SelectSurfaces = 13,
	}
}
