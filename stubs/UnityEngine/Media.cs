// Stand-in for the Unity engine's Animator (keeps its parameters, readable) and AudioSource (prints and keeps what it plays).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Parameters are only stored; no transitions run, so a trigger, unlike in Unity, stays set.
    /// </summary>
    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;
    }

    public class AudioSource : Component
    {
        public List<AudioClip> played { get; } = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            played.Add(clip);
            Debug.Log(gameObject.name + " plays " + clip.name + " at volume " + volumeScale);
        }
    }
}
