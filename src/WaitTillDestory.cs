using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Removes its own GameObject once the set number of seconds has passed.
/// </summary>
public class WaitTillDestory : MonoBehaviour
{
    
    public float seconds;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Die());
    }

    IEnumerator Die()
    {
        // With seconds at zero or less this waits about one frame.
        yield return new WaitForSeconds(seconds);

        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
