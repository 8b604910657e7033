/*
 * Callback that receives a PerioAppearanceEventArgs describing an appearance change.
 */
namespace Rallato.Perio.GUISettings
{
    public delegate void PerioAppearanceEventHandler(PerioAppearanceEventArgs e);
}
