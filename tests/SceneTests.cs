/*
 * Tests scene-level scripts: player spawning in the selected map, the master turning a building
 * placeholder into the networked house, opening a door by looking at it and pressing E, building
 * hp reaching every copy, the master and owner gates, and timed removal. Each test builds its
 * objects, then drives the engine with Frames, pressing keys for those frames. The House and
 * RemoteCopy helpers supply a networked building and a second client's copy of it, sharing its
 * ViewID but not owned here.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : EngineTest
{
    [Fact]
    public void SpaceInTheLoadedSelectedMapSpawnsOnePlayerAtASpawnPoint()
    {
        // spawnPlayer compares the active scene with this room property.
        PhotonNetwork.CurrentRoom.CustomProperties["mapSelected"] = "desert";
        GameObject player = new GameObject("Player");
        player.AddComponent<PhotonView>();
        player.AddComponent<playerMovement>();
        PhotonNetwork.Prefabs["Player"] = Engine.Prefab(player);
        new GameObject("Spawn").AddComponent<spawnPos>().transform.position = new Vector3(5, 0, 2);
        GameObject client = new GameObject("Client");
        client.AddComponent<PhotonView>();
        client.AddComponent<spawnPlayer>();

        Frames(1);
        Frames(1, KeyCode.Space);
        // Until the active scene is the selected map, Space spawns nothing.
        Assert.Empty(Object.FindObjectsOfType<playerMovement>());

        SceneManager.LoadScene("desert");
        Frames(1, KeyCode.Space);
        // A second Space press must not spawn a second player.
        Frames(1, KeyCode.Space);
        playerMovement spawned = Assert.Single(Object.FindObjectsOfType<playerMovement>());
        // The spawn point is at (5,0,2), and the player appears one unit above it.
        Assert.Equal(new Vector3(5, 1, 2), spawned.transform.position);
        Assert.Same(client, spawned.client);
    }

    [Fact]
    public void TheMasterPlacesTheBuildingAndEveryClientRemovesThePlaceholder()
    {
        PhotonNetwork.Prefabs["House"] = Engine.Prefab(new GameObject("House").AddComponent<worldBuildingController>().gameObject);
        buildingManager placeholder = new GameObject().AddComponent<buildingManager>();
        placeholder.prefabName = "House";
        placeholder.transform.position = new Vector3(3, 0, 4);
        Frames(1);
        // The master puts the house exactly where the placeholder stood.
        Assert.Equal(new Vector3(3, 0, 4), Assert.Single(Object.FindObjectsOfType<worldBuildingController>()).transform.position);

        PhotonNetwork.IsMasterClient = false;
        // On a client that is not master, a placeholder spawns no house, and after the frame no
        // placeholder remains.
        new GameObject().AddComponent<buildingManager>().prefabName = "House";
        Frames(1);
        Assert.Single(Object.FindObjectsOfType<worldBuildingController>());
        Assert.Empty(Object.FindObjectsOfType<buildingManager>());
    }

    [Fact]
    public void EFacingTheDoorOpensItAndASecondEClosesIt()
    {
        House(out SyncedDoor door, out _);
        // The camera at (0,1,0) faces +z with its default rotation, so it looks straight at the
        // door collider placed 3 units ahead at (0,1,3).
        new GameObject("Camera").AddComponent<buildingInteraction>().transform.position = new Vector3(0, 1, 0);
        Frames(1);

        Frames(2, KeyCode.E);
        Assert.True(door.currentState);
        Assert.True(door.anim.GetBool("open"));
        Assert.Equal(new[] { "open" }, door.GetComponent<AudioSource>().played.ConvertAll(c => c.name));

        // A second E toggles the door back, playing the close clip after the open one.
        Frames(2, KeyCode.E);
        Assert.False(door.anim.GetBool("open"));
        Assert.Equal(new[] { "open", "close" }, door.GetComponent<AudioSource>().played.ConvertAll(c => c.name));
    }

    [Fact]
    public void AnHpChangeSpawnsTheEffectReachesEveryCopyAndZeroHidesTheBuilding()
    {
        worldBuildingController house = House(out _, out GameObject effect);
        GameObject copy = RemoteCopy(house.gameObject);
        Frames(1);
        // The starting hp spawns no effect; only a change does.
        Assert.Null(GameObject.FindGameObjectWithTag("Effect"));

        house.buildings[0].hp = 40;
        Frames(1);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Effect"));
        // The new hp reaches the remote copy within the same frame.
        Assert.Equal(40, copy.GetComponent<worldBuildingController>().buildings[0].hp);

        // A copy that got an hp sends it no more, so it cannot undo a later hit made on the other client.
        worldBuildingManager copied = copy.GetComponent<worldBuildingController>().buildings[0];
        copied.hp -= 10;
        Frames(1);
        copied.hp -= 10;
        Frames(1);
        // The owner's building also ends at 20, which is 40 less the copy's two hits of 10.
        Assert.Equal(20, house.buildings[0].hp);
        Assert.Equal(20, copied.hp);

        // At hp 0 the building object is switched off, on the owner and on the copy alike.
        house.buildings[0].hp = 0;
        Frames(1);
        Assert.False(house.buildings[0].gameObject.activeSelf);
        Assert.False(copy.GetComponent<worldBuildingController>().buildings[0].gameObject.activeSelf);
    }

    [Fact]
    public void GatesSwitchOffTheirObjectOnlyForAnotherClientsOrTheMastersObject()
    {
        GameObject masterOnly = new GameObject();
        masterOnly.AddComponent<disableIfNotMaster>();
        GameObject owned = new GameObject();
        owned.AddComponent<PhotonView>();
        GameObject mineOnly = new GameObject();
        mineOnly.transform.SetParent(owned.transform);
        mineOnly.AddComponent<disableIfNotMine>();
        Frames(1);
        Assert.True(masterOnly.activeSelf && mineOnly.activeSelf);

        // Reset starts a fresh scene within the test, this time as a client that is neither master
        // nor owner of the view.
        Engine.Reset();
        PhotonNetwork.IsMasterClient = false;
        masterOnly = new GameObject();
        masterOnly.AddComponent<disableIfNotMaster>();
        owned = new GameObject();
        owned.AddComponent<PhotonView>().IsMine = false;
        mineOnly = new GameObject();
        mineOnly.transform.SetParent(owned.transform);
        mineOnly.AddComponent<disableIfNotMine>();
        Frames(1);
        Assert.False(masterOnly.activeSelf);
        Assert.False(mineOnly.activeSelf);
        // Only the gate's own child object goes off; the object holding the view stays active.
        Assert.True(owned.activeSelf);
    }

    [Fact]
    public void TheObjectRemovesItselfAfterItsSeconds()
    {
        new GameObject().AddComponent<WaitTillDestory>().seconds = 1;
        Frames(10);
        // One second is still running after 10 frames, and the object is gone on the 11th.
        Assert.Single(Object.FindObjectsOfType<WaitTillDestory>());
        Frames(1);
        Assert.Empty(Object.FindObjectsOfType<WaitTillDestory>());
    }
}
