/*
 * Declares a dialog class whose constructor and ShowDialog method have empty bodies.
 */
namespace Rallato.Perio.NavigationSetup
{
    public class MouthNavigationSetupDialog
    {
        public MouthNavigationSetupDialog()
        {
        }

        public void ShowDialog()
        {
        }
    }
}
