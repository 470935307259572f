using UnityEngine;
using Photon.Pun;

/// <summary>
/// A button the local player presses with E from within 4 units.
/// </summary>
public class playerButton : MonoBehaviour
{
    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            foreach (playerMovement player in FindObjectsOfType<playerMovement>())
            {
                if (player.GetComponent<PhotonView>().IsMine && Vector3.Distance(player.transform.position, transform.position) <= 4)
                {
                    OnButtonPress();
                    return;
                }
            }
        }
    }

    public virtual void OnButtonPress()
    {
    }
}
