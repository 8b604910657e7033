/*
 * Quadrant of a tooth; Undefined is zero, so unset values read as Undefined.
 */
namespace Rallato.Perio.Engine2D
{
    public enum ToothPositionQuad
    {
        Undefined = 0,
        UL = 1,
        UR = 2,
        LR = 3,
        LL = 4
    }
}
