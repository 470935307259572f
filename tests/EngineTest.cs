using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Xunit;

// The engine and network stand-ins keep one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test in an empty scene, this client the master of a new room.</summary>
public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
        PhotonNetwork.IsMasterClient = true;
        PhotonNetwork.CurrentRoom = new Room();
    }

    protected static void Frames(int count, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys) Input.Press(key);
        for (int i = 0; i < count; i++) Engine.Step();
    }

    /// <summary>The same networked object as another client holds it: a copy sharing its ViewID, not owned here.</summary>
    protected static GameObject RemoteCopy(GameObject owned)
    {
        GameObject copy = Object.Instantiate(owned);
        copy.GetComponent<PhotonView>().ViewID = owned.GetComponent<PhotonView>().ViewID;
        copy.GetComponent<PhotonView>().IsMine = false;
        return copy;
    }

    /// <summary>A networked building: controller (view) > building (hp, door state, sounds) > door collider and health.</summary>
    protected static worldBuildingController House(out SyncedDoor door, out GameObject effect)
    {
        worldBuildingController controller = new GameObject("House").AddComponent<worldBuildingController>();
        controller.gameObject.AddComponent<PhotonView>();
        GameObject building = new GameObject("Building");
        building.transform.SetParent(controller.transform);
        building.AddComponent<worldBuildingManager>().hp = 100;
        door = building.AddComponent<SyncedDoor>();
        building.AddComponent<reloadAudio>();
        building.AddComponent<AudioSource>();
        door.anim = building.AddComponent<Animator>();
        door.animBool = "open";
        door.open = new AudioClip { name = "open" };
        door.close = new AudioClip { name = "close" };
        GameObject doorway = new GameObject("Door");
        doorway.transform.SetParent(building.transform);
        doorway.transform.position = new Vector3(0, 1, 3);
        doorway.AddComponent<syncedDoorDoor>();
        doorway.AddComponent<Collider>();
        effect = Engine.Prefab(new GameObject("Smoke") { tag = "Effect" });
        building.AddComponent<entityHealth>().fx = effect;
        controller.buildings = new[] { building.GetComponent<worldBuildingManager>() };
        return controller;
    }
}
