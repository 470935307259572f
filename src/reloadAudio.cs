using UnityEngine;

/// <summary>
/// Plays a clip once through this object's AudioSource.
/// </summary>
public class reloadAudio : MonoBehaviour
{
    public void PlayReloadAudio(AudioClip clip)
    {
        PlayReloadAudio(clip, 1);
    }

    public void PlayReloadAudio(AudioClip clip, float volume)
    {
        GetComponent<AudioSource>().PlayOneShot(clip, volume);
    }
}
