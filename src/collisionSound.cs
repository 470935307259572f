using UnityEngine;
/// <summary>
/// Plays soundFX through the required reloadAudio on every collision, whatever was hit.
/// </summary>
[RequireComponent(typeof(reloadAudio))]
public class collisionSound : MonoBehaviour
{
    public AudioClip soundFX;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision collision)
    {
        GetComponent<reloadAudio>().PlayReloadAudio(soundFX);
    }
}
