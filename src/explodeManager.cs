/*
 * Deals area damage once, when spawned, and only on the owning client. The damage falls linearly
 * from full at the center to zero at range.
 */
using UnityEngine;

public class explodeManager : MonoBehaviour
{
    public float damage;
    public float range;
    // Start is called before the first frame update
    void Start()
    {
        if (!GetComponent<Photon.Pun.PhotonView>().IsMine)
        { return; }
        BlowUp();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void BlowUp()
    {
        // Scans every entityHealth in the scene, so the cost grows with the number of entities.
        foreach (entityHealth health in FindObjectsOfType<entityHealth>())
        {
            if (Vector3.Distance(health.transform.position, transform.position) <= range)
            {
                // For example, damage 100, range 10 and a target 4 units away give 100/10*(10-4) =
                // 60.
                float newDamage = (damage / range) * (range - Vector3.Distance(health.transform.position, transform.position));
                // Networked entities get a buffered TakeDamage RPC. Other entities lose the
                // rounded damage from their parent worldBuildingManager's hp.
                if (health.GetComponent<Photon.Pun.PhotonView>() != null)
                {
                    health.GetComponent<Photon.Pun.PhotonView>().RPC("TakeDamage", Photon.Pun.RpcTarget.AllBufferedViaServer, newDamage, health.transform.position);
                }
                else
                {
                    health.GetComponentInParent<worldBuildingManager>().hp -= Mathf.RoundToInt(newDamage);
                }
            }
        }
    }
}
