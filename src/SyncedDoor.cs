using UnityEngine;
using Photon.Pun;
/// <summary>
/// Plays a sound when currentState flips and keeps the animator bool matched to it.
/// </summary>
public class SyncedDoor : MonoBehaviour
{

    public AudioClip open;
    public AudioClip close;

    public string animBool;

    public Animator anim;
  

    public bool currentState; //true == open, false == closed
    bool laststate;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Compares with last frame's state so the sound plays once per change, not every frame.
        if(laststate != currentState)
        {
            ChangeDoorState();
        }
        laststate = currentState;
        // Set every frame so the animator follows changes made by the OpenDoor RPC.
        anim.SetBool(animBool, currentState);
    }

    void ChangeDoorState()
    {
        if(currentState)
        {
            this.GetComponent<reloadAudio>().PlayReloadAudio(open);
        }
        else
        {
            this.GetComponent<reloadAudio>().PlayReloadAudio(close);
        }
    }
}
