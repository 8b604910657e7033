/*
 * Kinds of theme, starting with Shared at zero. Default and DefaultTheme alias Defualt, and
 * UserCreated aliases User.
 */
namespace Rallato.Common.Interfaces.Settings
{
	public enum EThemeType : int
	{
		Shared = 0,
		User,
		Reserved,
		Temporary,
		Defualt,
		Blue_Haven,
		Perio,
		Default = Defualt,
		DefaultTheme = Defualt,
		UserCreated = User
	}
}
