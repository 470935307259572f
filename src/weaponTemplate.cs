using UnityEngine;
/// <summary>
/// Data asset holding the stats of one weapon, made from the Unity create menu.
/// </summary>
[CreateAssetMenu]
public class weaponTemplate : ScriptableObject
{

    public string hudName;
    public int weaponID;
    
    public bool melee;

    public float meleeDelay;
    public float fireRate;
    public int clipSize;

    /// <summary>
    /// Recoil is split per axis.
    /// </summary>
    public float recoilX;
    public float recoilY;

    public float damage;

    public GameObject projectile;
    

    public itemTemplate itemTemp;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
