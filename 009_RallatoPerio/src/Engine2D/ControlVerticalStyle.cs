/*
 * Four vertical control styles; Both sits between Left and Right, not a flag.
 */
namespace Rallato.Perio.Engine2D
{
    public enum ControlVerticalStyle
    {
        Left = 0,
        Both = 1,
        Right = 2,
        SingleTooth = 3
    }
}
