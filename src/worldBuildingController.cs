/*
 * Receives building RPCs for an indexed array of worldBuildingManager objects and ignores any id
 * that is out of range or whose slot is empty.
 */
using UnityEngine;
using Photon.Pun;
public class worldBuildingController : MonoBehaviour
{

    public worldBuildingManager[] buildings;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    [PunRPC]
    public void UpdateBuilding(int id, int hp)
    {
        if (buildings == null || id < 0 || id >= buildings.Length || buildings[id] == null)
        {
            return;
        }
        // Setting received to the same hp marks the change as remote, so the manager's Update
        // applies it without sending it back.
        buildings[id].received = hp;
        buildings[id].hp = hp;
    }

    [PunRPC]
    public void OpenDoor(int id, bool open)
    {
        if (buildings == null || id < 0 || id >= buildings.Length || buildings[id] == null)
        {
            return;
        }
        SyncedDoor door = buildings[id].gameObject.GetComponent<SyncedDoor>();
        if (door == null)
        {
            return;
        }
        door.currentState = open;
    }
}
