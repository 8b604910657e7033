/*
 * Mirrors TreatmentPenType value for value, so casting between the two keeps Thick and Thin.
 */
namespace Rallato.Perio.Engine2D
{
    public enum TreatmentPenTypeForExamComparison
    {
        Thick = 0,
        Thin = 1
    }
}
