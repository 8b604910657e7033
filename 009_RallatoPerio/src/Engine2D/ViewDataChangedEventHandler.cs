/*
 * Parameterless callback with no arguments, used to announce that view data changed.
 */
namespace Rallato.Perio.Engine2D
{
    public delegate void ViewDataChangedEventHandler();
}
