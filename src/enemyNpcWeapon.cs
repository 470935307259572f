/*
 * Runs an NPC's weapon. The index currentWeapon selects both the itemTemplate in temps and the
 * model pair in models and leftModels, so all three arrays must line up. enemyNpcBrain calls
 * AttemptToAttack, which is gated by a cooldown. It either fires a networked projectile, starts a
 * reload animation when the clip is empty, or runs a delayed melee sweep. reloading stays set
 * until Reload refills the clip. Weapon changes go through the buffered RefreshModels RPC, so
 * every client shows the same model and animator state.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemyNpcWeapon : MonoBehaviour
{
    public itemTemplate[] temps;
    public GameObject[] models;
    public GameObject[] leftModels;
    public int currentWeapon = 0;
    public int currentAmmo = 0;
    /// <summary>
    /// Seconds left until the next action is allowed. It may go negative, and any value at or below
    /// zero allows an action.
    /// </summary>
    float currentCooldownLeft=0;

    [SerializeField]
    GameObject droppedWeapom;

    bool lastaim;
    bool reloading;
    GameObject pipBoy;

    public GameObject neck;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<PhotonView>().RPC("RefreshModels", RpcTarget.AllBuffered, currentWeapon);
    }

    // Update is called once per frame
    void Update()
    {
        if (!GetComponent<PhotonView>().IsMine)
        {
            return;
        }
        // Only the owning client counts the cooldown down.
        currentCooldownLeft -= Time.deltaTime;

    }

    public void AttemptToReload()
    {
        if (currentCooldownLeft <= 0)
        {
            if (currentWeapon != 0)
            {
                if (!lastaim)
                {
                    // A reload starts only when a weapon other than 0 is held and its clip is not
                    // already full.
                    if (currentAmmo != temps[currentWeapon].equipable.clipSize)
                    {
                        GetComponent<Animator>().SetTrigger("reload");
                        reloading = true;
                    }
                }
            }
        }
    }

    public void AttemptToAttack()
    {
        if (currentCooldownLeft <= 0)
        {
            if (!reloading)
            {
                // A ranged weapon fires while it has ammo; at zero ammo it starts a reload
                // instead.
                if (!temps[currentWeapon].equipable.melee)
                {
                    if (currentAmmo <= 0)
                    {
                        if (!lastaim)
                        {
                            GetComponent<Animator>().SetTrigger("reload");
                            reloading = true;
                        }
                    }
                    else
                    {
                        FireGun();
                        currentAmmo--;
                    }

                }
                else
                {
                    Debug.Log("mele");
                    StartCoroutine(SwingMelee());
                }
                // The cooldown is reset after every accepted attempt, including one that only
                // starts a reload; for example, a fireRate of 0.5 allows the next attempt half a
                // second later.
                currentCooldownLeft = temps[currentWeapon].equipable.fireRate;
            }
        }
    }

    void FireGun()
    {
        GetComponent<Animator>().SetTrigger("fire");
        // A temporary object gives a default fire point two units ahead. It is used only when the
        // current model has no firePoint child, and it is destroyed after the projectile spawns.
        GameObject aim = new GameObject();
        Transform firePoint = aim.transform;
        firePoint.position = transform.position + transform.forward*2;
        firePoint.rotation = transform.rotation;
        if (models[currentWeapon].GetComponentInChildren<firePoint>() != null)
        {
            firePoint = models[currentWeapon].GetComponentInChildren<firePoint>().transform;
        }
        // The projectile is spawned by prefab name through Photon, so a prefab with that name must
        // be available to PhotonNetwork.Instantiate.
        GameObject projectile = PhotonNetwork.Instantiate(temps[currentWeapon].equipable.projectile.name, firePoint.position, firePoint.rotation);
        Destroy(aim);
        RaycastHit hit;
        // If the forward ray hits something, the projectile is aimed at the hit point; otherwise
        // it takes this NPC's facing.
        if (Physics.Raycast(transform.position+transform.forward, transform.forward, out hit))
        {
            projectile.transform.LookAt(hit.point);
            Debug.Log(hit.collider);
        }
        else
        {
            projectile.transform.rotation = transform.rotation;
        }
    }

    IEnumerator SwingMelee()
    {
        GetComponent<Animator>().SetTrigger("fire");
        Debug.Log("mele");
        // Damage is applied after the template's meleeDelay, to whatever lies along a 3-unit ray
        // at that moment.
        yield return new WaitForSeconds(temps[currentWeapon].equipable.meleeDelay);
        foreach(RaycastHit hit in Physics.RaycastAll(transform.position, transform.forward, 3))
        {
            // Targets with a PhotonView take damage through a buffered TakeDamage RPC. Targets
            // without one lose the rounded damage from their parent worldBuildingManager's hp, on
            // this client only.
            if (hit.collider.gameObject.GetComponent<entityHealth>() != null)
            {
                if (hit.collider.gameObject.GetComponent<PhotonView>() != null)
                {
                    hit.collider.gameObject.GetComponent<PhotonView>().RPC("TakeDamage", RpcTarget.AllBufferedViaServer, temps[currentWeapon].equipable.damage, hit.point);
                }
                else
                {
                    hit.collider.GetComponentInParent<worldBuildingManager>().hp -= Mathf.RoundToInt(temps[currentWeapon].equipable.damage);
                }
            }
        }
    }

    [Photon.Pun.PunRPC]
    void RefreshModels(int current)
    {

        foreach (GameObject obj in models)
        {
            obj.SetActive(false);
        }
        foreach (GameObject obj in leftModels)
        {
            obj.SetActive(false);
        }
        // current must be a valid index into both models and leftModels.
        models[current].SetActive(true);
        leftModels[current].SetActive(true);

        currentWeapon = current;
        GetComponent<Animator>().SetInteger("weaponID", current);
        GetComponent<Animator>().SetTrigger("equip");
    }

    public void DropWeapon()
    {
        if (currentWeapon != 0)
        {
            // The dropped item stores the weapon index. Weapon 0 counts as unarmed and is never
            // dropped.
            GameObject drop = PhotonNetwork.Instantiate("DroppedItem", transform.position + transform.forward, transform.rotation);
            drop.GetComponent<droppedItem>().currentId = currentWeapon;
            currentWeapon = 0;
            currentAmmo = 0;
            GetComponent<PhotonView>().RPC("RefreshModels", RpcTarget.AllBuffered, currentWeapon);
        }
        
    }

    public void PickupWeapon(weaponTemplate template)
    {
        if (currentWeapon != 0)
        {
            DropWeapon();
        }
        // The template's weaponID becomes the index, so it must match the layout of temps and
        // models; currentAmmo is not changed here.
        currentWeapon = template.weaponID;
        GetComponent<PhotonView>().RPC("RefreshModels", RpcTarget.AllBuffered, currentWeapon);
        
    }

    public void Reload()
    {
        reloading = false;
        currentAmmo = temps[currentWeapon].equipable.clipSize;
    }
}
