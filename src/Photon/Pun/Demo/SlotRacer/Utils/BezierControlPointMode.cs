/*
 * Enumerates Bezier control point modes, with explicit values zero to two.
 */
namespace Photon.Pun.Demo.SlotRacer.Utils
{
    public enum BezierControlPointMode
    {
        Free = 0,
        Aligned = 1,
        Mirrored = 2,
    }
}
