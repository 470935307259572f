/*
 * Keeps obj's rotation in step over Photon. The owner writes the rotation at each serialization,
 * and other clients ease toward the rotation they receive instead of snapping to it.
 */
using UnityEngine;
using Photon.Pun;
public class syncRotation : MonoBehaviour, IPunObservable
{
    public GameObject obj;
    void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            Quaternion quaternion = obj.transform.rotation;
            stream.Serialize(ref quaternion);

        }
        else
        {

            obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, (Quaternion)stream.ReceiveNext(), Time.deltaTime * 10);
        }
    }
}
