/*
 * Lets the client that owns this object spawn its networked player once. Start reads the room's
 * "mapSelected" custom property. Update runs only for the owner and waits until the active scene
 * has that name, is loaded, and Space is pressed. SpawnPlayer then places a "Player" prefab above
 * a random spawn point, links it back to this object and sets spawned, so it never runs again.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.SceneManagement;
public class spawnPlayer : MonoBehaviour
{

    object selectedMap;
    public bool spawned;

    public GameObject playerSpawned;
    // Start is called before the first frame update
    void Start()
    {
        if (!this.GetComponent<PhotonView>().IsMine)
        {
            return;
        }
       
        PhotonNetwork.CurrentRoom.CustomProperties.TryGetValue("mapSelected", out selectedMap);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!this.GetComponent<PhotonView>().IsMine)
        {
            return;
        }
        if (!spawned)
        {
            if (SceneManager.GetActiveScene().name == selectedMap.ToString() )
            {
                if(SceneManager.GetActiveScene().isLoaded)
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    SpawnPlayer();
                }
            }
        }
    }

    void SpawnPlayer()
    {
        if (!spawned)
        {
           
                List<spawnPos> spawnPoints = new List<spawnPos>();
                foreach (spawnPos sp in GameObject.FindObjectsOfType<spawnPos>())
                {
                    spawnPoints.Add(sp);
                }

            // The int overload of Random.Range excludes its upper bound, so the index stays within
            // the list.
            spawnPos chosen = spawnPoints[Random.Range(0, spawnPoints.Count)];
            GameObject player = PhotonNetwork.Instantiate("Player", chosen.transform.position + Vector3.up,  chosen.transform.rotation);
            player.GetComponent<playerMovement>().client = this.gameObject;
            spawned = true;
            playerSpawned = player;
        }
    }
}
