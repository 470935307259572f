using UnityEngine;
using Photon.Pun;
/// <summary>
/// Holds no logic yet.
/// </summary>
public class syncedDoorDoor : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
