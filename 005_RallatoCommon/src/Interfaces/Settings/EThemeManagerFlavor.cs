/*
 * Lists theme manager flavors, with Undefined as the zero default.
 */
namespace Rallato.Common.Interfaces.Settings
{
	public enum EThemeManagerFlavor : int
	{
		Undefined = 0,
		Theme,
		Options,
		Template,
		StandAlone,
		ExamFormThemes,
		Record
	}
}
