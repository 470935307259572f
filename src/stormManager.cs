/*
 * Flashes lightning in an endless loop. The coroutine started in Start waits a random time between
 * min and max seconds, shows the lightning object and plays the clip, then hides the lightning
 * again after length seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class stormManager : MonoBehaviour
{
    public GameObject lightning;
    public AudioClip clip;

    public float min;
    public float max;

    public float length;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(UpdateStorm());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator UpdateStorm()
    {
        while(true)
        {
            yield return new WaitForSeconds(Random.Range(min, max));
            lightning.SetActive(true);
            GetComponent<reloadAudio>().PlayReloadAudio(clip, 25);
            yield return new WaitForSeconds(length);
            lightning.SetActive(false);

        }
    }


}
