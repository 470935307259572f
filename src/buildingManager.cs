using Photon.Pun;

using UnityEngine;

public class buildingManager : MonoBehaviour
{
    public string prefabName;
    // Start is called before the first frame update
    void Start()
    {
        // Only the master client spawns the scene object, and every client destroys this one, so
        // the prefab is spawned by one client only.
        if (!PhotonNetwork.IsMasterClient)
        {
            Destroy(gameObject);
        }
        else
        {
            PhotonNetwork.InstantiateSceneObject(prefabName, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
