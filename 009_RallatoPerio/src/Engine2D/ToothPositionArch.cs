/*
 * Arch of a tooth; Undefined is zero, so new fields start there.
 */
namespace Rallato.Perio.Engine2D
{
    public enum ToothPositionArch
    {
        Undefined = 0,
        Upper = 1,
        Lower = 2
    }
}
