/*
 * Five tooth drawing parts, numbered consecutively from 0x1f5 rather than zero.
 */
namespace Rallato.Perio.Engine2D
{
    public enum ToothPaintParts
    {
        Lingual = 0x1f5,
        Occlusal = 0x1f6,
        FacialRoot = 0x1f7,
        FacialCrown = 0x1f8,
        LingualRoot = 0x1f9
    }
}
