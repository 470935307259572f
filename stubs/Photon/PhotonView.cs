// Stand-in for Photon PUN's PhotonView, RPCs and serialization. Objects whose views share a ViewID are copies of one
// networked object; an RPC reaches every copy, and what the owner's observers write, the other copies' observers read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>
    /// ViewIDs come from a counter at construction, and RPC and the owner's Update reach the other
    /// copies by scanning the scene for that ID; unlike PUN, RpcTarget is ignored, calls run at
    /// once with nothing buffered, and state goes out every frame.
    /// </summary>
    public class PhotonView : MonoBehaviour
    {
        static int lastViewID;
        public int ViewID { get; set; } = ++lastViewID;
        public bool IsMine { get; set; } = true;

        IEnumerable<PhotonView> Copies() => FindObjectsOfType<PhotonView>().Where(view => view.ViewID == ViewID);

        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            foreach (PhotonView view in Copies())
                foreach (Component component in view.gameObject.components.ToList())
                {
                    MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (method != null && method.IsDefined(typeof(PunRPC))) method.Invoke(component, parameters);
                }
        }

        void Update()
        {
            if (!IsMine) return;
            PhotonStream written = new PhotonStream(true, new Queue<object>());
            foreach (IPunObservable observer in Observers(this)) observer.OnPhotonSerializeView(written, new PhotonMessageInfo());
            foreach (PhotonView copy in Copies().Where(view => !view.IsMine))
            {
                PhotonStream read = new PhotonStream(false, new Queue<object>(written.items));
                foreach (IPunObservable observer in Observers(copy)) observer.OnPhotonSerializeView(read, new PhotonMessageInfo());
            }
        }

        static IEnumerable<IPunObservable> Observers(PhotonView view) => view.gameObject.components.OfType<IPunObservable>();
    }

    public enum RpcTarget { AllBuffered, AllBufferedViaServer }

    public class PunRPC : Attribute { }

    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    public struct PhotonMessageInfo { }

    public class PhotonStream
    {
        internal readonly Queue<object> items;
        public bool IsWriting { get; }

        internal PhotonStream(bool isWriting, Queue<object> items)
        {
            IsWriting = isWriting;
            this.items = items;
        }

        public void Serialize<T>(ref T value)
        {
            if (IsWriting) items.Enqueue(value);
            else value = (T)items.Dequeue();
        }

        public object ReceiveNext() => items.Dequeue();
    }
}
