/*
 * Declares an empty class whose only member is a no-argument constructor.
 */
namespace Rallato.Perio.DataGrid
{
	public class FurcationMenu
	{
		public FurcationMenu()
		{
		}
	}
}
