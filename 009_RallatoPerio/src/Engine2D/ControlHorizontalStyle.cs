/*
 * Three horizontal control styles; Upper is the default, zero.
 */
namespace Rallato.Perio.Engine2D
{
    public enum ControlHorizontalStyle
    {
        Upper = 0,
        Both = 1,
        Lower = 2
    }
}
