using UnityEngine;

/// <summary>
/// The spawned player; client is the client object that spawned it.
/// </summary>
public class playerMovement : MonoBehaviour
{
    public GameObject client;
}
