/*
 * Sets a biome flag on any object with a biomeDetector while it is inside this trigger volume.
 * Entering sets the flag that matches currentBiome to true, and leaving sets it back to false.
 * biomeDetector copies those flags onto its biome objects every frame, so these two callbacks
 * decide which biome objects are active.
 */
using UnityEngine;

public class biomeTrigger : MonoBehaviour
{
    public biome currentBiome;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        // Colliders without a biomeDetector are ignored.
        if (other.gameObject.GetComponent<biomeDetector>() != null)
        {
            if (currentBiome == biome.winter)
            {
                other.gameObject.GetComponent<biomeDetector>().winter = true;
            }
            if (currentBiome == biome.beach)
            {
                other.gameObject.GetComponent<biomeDetector>().beach = true;
            }
            if (currentBiome == biome.river)
            {
                other.gameObject.GetComponent<biomeDetector>().river = true;
            }
            if (currentBiome == biome.alpine)
            {
                other.gameObject.GetComponent<biomeDetector>().alpine = true;
            }

        }

    }
    /// <summary>
    /// Leaving this volume clears the flag even if the object is still inside another volume of the
    /// same biome.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.GetComponent<biomeDetector>() != null)
        {
            if (currentBiome == biome.winter)
            {
                other.gameObject.GetComponent<biomeDetector>().winter = false;
            }
            if (currentBiome == biome.beach)
            {
                other.gameObject.GetComponent<biomeDetector>().beach = false;
            }
            if (currentBiome == biome.river)
            {
                other.gameObject.GetComponent<biomeDetector>().river = false;
            }
            if (currentBiome == biome.alpine)
            {
                other.gameObject.GetComponent<biomeDetector>().alpine = false;
            }
        }
    }

}
