/*
 * Parameterless callback with no data, used to signal that the GUI view changed.
 */
namespace Rallato.Perio.GraphicalPerio
{
    public delegate void GUIViewChangedEventHandler();
}
