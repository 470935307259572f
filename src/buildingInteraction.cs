/*
 * Each time E is pressed, casts a ray up to 4 units along this object's forward direction. If the
 * ray hits a door, it asks the building's controller, over Photon, to toggle that door on every
 * client.
 */
using UnityEngine;

public class buildingInteraction : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position, transform.forward, out hit, 4))
            {
                if(hit.collider.GetComponent<syncedDoorDoor>() != null)
                {
                    // ID is the index of the hit building in its controller's buildings array, or
                    // -1 if the building is not in the array.
                    int ID = System.Array.IndexOf(hit.collider.GetComponentInParent<worldBuildingController>().buildings, hit.collider.GetComponentInParent<worldBuildingManager>());
                    Debug.Log("ID: " + ID);
                    // The RPC goes through the server and is buffered, so clients that join later
                    // replay the toggle. The requested state is the inverse of the door's current
                    // state.
                    hit.collider.GetComponent<syncedDoorDoor>().GetComponentInParent<worldBuildingController>().GetComponent<Photon.Pun.PhotonView>().RPC("OpenDoor", Photon.Pun.RpcTarget.AllBufferedViaServer, ID, !hit.collider.GetComponentInParent<SyncedDoor>().currentState);
                }
                
            }
        }
    }
}
