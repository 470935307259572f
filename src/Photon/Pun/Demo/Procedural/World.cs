/*
 * Enumerations for procedural world settings, each member with an explicit integer value.
 */
using Photon.Pun.Demo.Procedural;
using Photon.Pun.Demo.SlotRacer.Utils;
using UnityEngine;
using UnityEngine.Profiling;

namespace Photon.Pun.Demo.Procedural
{
    /// <summary>
    /// WorldSize values double at each step, from Tiny at 16 to Large at 128.
    /// </summary>
    public enum WorldSize
    {
        Tiny = 16,
        Small = 32,
        Medium = 64,
        Large = 128,
    }

    public enum ClusterSize
    {
        Small = 4,
        Medium = 16,
        Large = 64,
    }

    public enum WorldType
    {
        Flat = 4,
        Standard = 8,
        Mountain = 16,
    }

}
