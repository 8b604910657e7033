/*
 * Bridge line choices, where Both (3) equals Mesial (1) plus Distal (2).
 */
namespace Rallato.Perio.Engine2D
{
    internal enum BridgeLinesType
    {
        None = 0,
        Mesial = 1,
        Distal = 2,
        Both = 3
    }
}
