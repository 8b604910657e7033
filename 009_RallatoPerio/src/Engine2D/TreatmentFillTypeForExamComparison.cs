/*
 * Same six values as TreatmentFillType minus Erase, so casts between them keep names.
 */
namespace Rallato.Perio.Engine2D
{
    public enum TreatmentFillTypeForExamComparison
    {
        Solid = 0,
        Hatched = 1,
        Dotted = 2,
        Outlined = 3,
        SolidTranslucent = 4,
        None = 5
    }
}
