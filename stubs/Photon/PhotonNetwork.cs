// Stand-in for Photon PUN's PhotonNetwork and the Realtime room: this client alone in a room.
// Prefabs are found by name in Prefabs, which the host fills, as PUN finds them in the resources.
using System.Collections.Generic;
using UnityEngine;

namespace Photon.Pun
{
    public static class PhotonNetwork
    {
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        public static bool IsMasterClient { get; set; } = true;
        public static Realtime.Room CurrentRoom { get; set; }

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation) =>
            Object.Instantiate(Prefabs[prefabName], position, rotation);

        public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation) =>
            Instantiate(prefabName, position, rotation);

        public static void Destroy(GameObject targetGo) => Object.Destroy(targetGo);
    }
}

namespace Photon.Realtime
{
    public class Room
    {
        public Dictionary<object, object> CustomProperties { get; } = new Dictionary<object, object>();
    }
}
