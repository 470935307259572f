/*
 * Drives a networked projectile. Every client plays the fire sound, but only the owner launches it
 * and handles collisions. On a hit, the owner damages the target by RPC, spawns the onCollide
 * effect and, if destroyObOnHit is set, removes the projectile for all clients.
 */
using UnityEngine;
using Photon.Pun;

public class weaponProjectile : MonoBehaviour
{

    public float damage;
    public float startSpeed;
    
    public GameObject onCollide;
    public bool destroyObOnHit;
    public GameObject whoFiredThis;
    public AudioClip fireFX;
    // Start is called before the first frame update
    void Start()
    {
        if(fireFX != null)
        {
            this.GetComponent<reloadAudio>().PlayReloadAudio(fireFX);
        }
        if (!this.GetComponent<PhotonView>().IsMine)
        {
            return;
        }
        // An impulse changes velocity by startSpeed divided by the body's mass, so a body with a
        // mass of 1 leaves at startSpeed.
        this.GetComponent<Rigidbody>().AddForce(this.transform.forward * startSpeed, ForceMode.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision other)
    {
        if (!this.GetComponent<PhotonView>().IsMine)
        {
            return;
        }
            GameObject waiter = new GameObject();
        waiter.AddComponent<WaitTillDestory>().seconds = 5;
        waiter.transform.position = this.transform.position;
        if(other.collider.gameObject.GetComponent<entityHealth>() != null && other.collider.gameObject.GetComponent<PhotonView>() != null)
        {
            // AllBufferedViaServer sends the call through the server to every client and keeps it
            // for players who join later.
            other.collider.gameObject.GetComponent<PhotonView>().RPC("TakeDamage", RpcTarget.AllBufferedViaServer, damage, this.transform.position);
        }
        if(onCollide != null)
        {
            PhotonNetwork.Instantiate(onCollide.name, this.transform.position, this.transform.rotation);
        }

        if(destroyObOnHit)
        {
            PhotonNetwork.Destroy(this.gameObject);
        }
    }
}
