/*
 * Side of a tooth; Undefined is zero, the default for unset values.
 */
namespace Rallato.Perio.Engine2D
{
    public enum ToothPositionSide
    {
        Undefined = 0,
        Left = 1,
        Right = 2
    }
}
