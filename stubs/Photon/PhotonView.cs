// Stand-in for Photon (PUN): PhotonView with its RPCs, the PUN behaviours and callbacks, the serialization
// stream and PhotonTransformView.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    public enum RpcTarget { All }

    [AttributeUsage(AttributeTargets.Method)] public class PunRPC : Attribute { }

    public static class PunExtensions
    {
        public static PhotonView GetPhotonView(this GameObject go) => go.GetComponent<PhotonView>();
    }

    public class PhotonView : MonoBehaviour
    {
        /// <summary>0: a local view (made by plain Instantiate); 1-999: a scene view; ActorNumber*1000+n: made by PhotonNetwork.Instantiate.</summary>
        [field: NonSerialized] public int ViewID { get; internal set; }
        [NonSerialized] internal Player owner;
        [NonSerialized] internal bool sceneView;

        public Player Owner => owner;

        /// <summary>Owned by this client's player; a scene view is the master client's.</summary>
        public bool IsMine
        {
            get
            {
                PhotonClient c = PhotonServer.Cloud.Find(gameObject.world);
                if (ViewID == 0 || c == null) return false;
                return owner != null ? owner == c.player : sceneView && c.IsMasterClient;
            }
        }

        // Makes sure the player's client exists before a scene with views finishes loading, so they get scene ids.
        void Awake()
        {
            if (gameObject.world != null) PhotonServer.Cloud.ClientOf(gameObject.world);
        }

        PhotonClient Client => PhotonServer.Cloud.ClientOf(gameObject.world ?? Runtime.Current);

        public void RPC(string methodName, RpcTarget target, params object[] parameters) => Client.Rpc(this, methodName, null, parameters ?? new object[0]);
        public void RPC(string methodName, Player targetPlayer, params object[] parameters)
        {
            if (targetPlayer != null) Client.Rpc(this, methodName, targetPlayer, parameters ?? new object[0]);
        }

        static readonly Dictionary<(Type, string), MethodInfo> rpcMethods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo RpcMethod(Type type, string name)
        {
            if (rpcMethods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.IsDefined(typeof(PunRPC)));
            return rpcMethods[(type, name)] = found;
        }

        /// <summary>Runs the [PunRPC] method, whatever its access, on every behaviour of the view's object that has it.</summary>
        internal static void Execute(PhotonView view, string method, object[] args)
        {
            if (!view) return;
            bool found = false;
            foreach (MonoBehaviour mb in view.gameObject.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = RpcMethod(mb.GetType(), method);
                if (m == null) continue;
                found = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] a = ps.Select((p, i) => i >= args.Length ? null
                    : args[i] == null || p.ParameterType.IsInstanceOfType(args[i]) ? args[i] : Convert.ChangeType(args[i], p.ParameterType)).ToArray();
                Runtime.Guard(mb.GetType().Name + "." + method, () => m.Invoke(mb, a));
            }
            if (!found) Runtime.Current?.Log($"PhotonView with ID {view.ViewID} has no method \"{method}\" marked with the [PunRPC] attribute.");
        }
    }

    public class MonoBehaviourPun : MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviourPun
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnJoinRandomFailed(short returnCode, string message) { }
        public virtual void OnDisconnected(DisconnectCause cause) { }
    }

    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    /// <summary>What the owner's view writes at the end of a frame, read back in the same order by the other clients' copies.</summary>
    public class PhotonStream
    {
        internal readonly List<object> data;
        int next;
        internal PhotonStream(bool writing, List<object> data) { IsWriting = writing; this.data = data; }
        public bool IsWriting { get; }
        public void SendNext(object obj) => data.Add(obj);
        public object ReceiveNext() => data[next++];
    }

    public struct PhotonMessageInfo { }

    /// <summary>Carries position, scale and rotation from the owner to the other clients' copies.</summary>
    public class PhotonTransformView : MonoBehaviourPun, IPunObservable
    {
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                stream.SendNext(transform.position);
                stream.SendNext(transform.localScale);
                stream.SendNext(transform.rotation);
            }
            else
            {
                transform.position = (Vector3)stream.ReceiveNext();
                transform.localScale = (Vector3)stream.ReceiveNext();
                transform.rotation = (Quaternion)stream.ReceiveNext();
            }
        }
    }
}
