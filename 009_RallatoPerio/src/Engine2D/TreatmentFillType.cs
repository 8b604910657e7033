/*
 * Fill styles for drawing treatments; Erase shares value 3 with Outlined, so they compare equal.
 */
namespace Rallato.Perio.Engine2D
{
    public enum TreatmentFillType
    {
        Solid = 0,
        Hatched = 1,
        Dotted = 2,
        Outlined = 3,
        SolidTranslucent = 4,
        None = 5,
        Erase = Outlined
    }
}
