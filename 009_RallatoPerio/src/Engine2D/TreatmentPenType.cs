/*
 * Two pen widths for drawing treatments; Thick is the zero default.
 */
namespace Rallato.Perio.Engine2D
{
    public enum TreatmentPenType
    {
        Thick = 0,
        Thin = 1
    }
}
