using UnityEngine;
using Photon.Pun;

/// <summary>
/// Health of a thing that can be hurt; shows its effect on each hit.
/// </summary>
public class entityHealth : MonoBehaviour
{
    public float health = 100;
    public GameObject fx;

    public void SpawnFX()
    {
        if (fx != null)
        {
            Instantiate(fx, transform.position, transform.rotation);
        }
    }

    [PunRPC]
    public void TakeDamage(float damage, Vector3 hitPoint)
    {
        health -= damage;
        SpawnFX();
        if (GetComponent<enemyNpcBrain>() != null)
        {
            GetComponent<enemyNpcBrain>().Attacked();
        }
        // Only the owner removes it, so it is destroyed once for everybody.
        if (health <= 0 && GetComponent<PhotonView>().IsMine)
        {
            PhotonNetwork.Destroy(gameObject);
        }
    }
}
