using UnityEngine;

/// <summary>
/// Each biome flag is copied to its object every frame, so the flags set by biomeTrigger decide
/// which objects are shown.
/// </summary>
public class biomeDetector : MonoBehaviour
{
    public bool winter;
    public bool beach;
    public bool river;
    public bool alpine;
    public GameObject winterob;
    public GameObject beachob;
    public GameObject riverob;
    public GameObject alpineob;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        winterob.SetActive(winter);
        beachob.SetActive(beach);
        riverob.SetActive(river);
        alpineob.SetActive(alpine);


    }
}
