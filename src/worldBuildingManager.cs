using UnityEngine;
using Photon.Pun;
/// <summary>
/// Sends hp changes to all clients and hides the building when hp reaches zero.
/// </summary>
public class worldBuildingManager : MonoBehaviour
{

    public int hp;

    int last;

    // The hp last sent or received with UpdateBuilding; a change that came from it is not sent again.
    internal int received;

    // Start is called before the first frame update
    void Start()
    {
        last = received = hp;
    }

    // Update is called once per frame
    void Update()
    {
        if(last != hp)
        {
            // Runs on every client whose hp changed, including when the value came from the RPC; only a change made
            // here is sent.
            GetComponentInChildren<entityHealth>().SpawnFX();
           
            int id = 0;
            foreach(worldBuildingManager w in GetComponentInParent<worldBuildingController>().buildings)
            {
                if(w == this)
                {
                    // Id is this building's index in the parent list; it stays 0 if not found.
                    id = System.Array.IndexOf(GetComponentInParent<worldBuildingController>().buildings, w);
                }
            }
            if (hp != received)
            {
                GetComponentInParent<PhotonView>().RPC("UpdateBuilding", RpcTarget.AllBufferedViaServer, id, hp);
            }
            last = hp;
        }

        if(hp <= 0)
        {
            // At zero or below the object is disabled, so Update stops and later hp changes are
            // not sent.
            this.gameObject.SetActive(false);
        }
    }
}
