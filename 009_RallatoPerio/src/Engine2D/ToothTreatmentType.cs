/*
 * Five treatment kinds numbered 0 to 4; TP is the zero default.
 */
namespace Rallato.Perio.Engine2D
{
    public enum ToothTreatmentType
    {
        TP = 0,
        Complete = 1,
        Existing = 2,
        ExistO = 3,
        Condition = 4
    }
}
