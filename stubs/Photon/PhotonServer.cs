// Stand-in for Photon (PUN) and its cloud: a server in the process with its rooms, and a client for each
// player (Runtime) that gets its messages and callbacks at its next frame start and sends its views at its
// frame end.
using System;
using System.Collections.Generic;
using System.Linq;
using Photon.Pun;
using UnityEngine;

namespace Photon.Realtime
{
    public enum DisconnectCause { DisconnectByServerLogic, DisconnectByClientLogic }

    public class AppSettings { public string AppVersion; }

    public class RoomOptions { public int MaxPlayers; }

    /// <summary>One player; the same object stands for that player on every client.</summary>
    public class Player
    {
        public string NickName { get; set; } = "";
        public int ActorNumber { get; internal set; } = -1;
        internal PhotonClient client;
    }

    public class Room
    {
        /// <summary>In joining order; the first is the master client.</summary>
        internal readonly List<Player> players = new List<Player>();
        internal int nextActor = 1;
        internal Room(int maxPlayers) { MaxPlayers = maxPlayers; }
        public int MaxPlayers { get; }
        public bool IsOpen { get; set; } = true;
        public int PlayerCount => players.Count;
        internal bool HasSeat => MaxPlayers <= 0 || players.Count < MaxPlayers;
    }

    /// <summary>The Photon cloud's stand-in. Replace Cloud with a new server for a fresh start.</summary>
    public class PhotonServer
    {
        public static PhotonServer Cloud = new PhotonServer();

        internal readonly List<Room> rooms = new List<Room>();
        readonly Dictionary<Runtime, PhotonClient> clients = new Dictionary<Runtime, PhotonClient>();

        /// <summary>The server drops the player's connection: it leaves its room and gets OnDisconnected next frame.</summary>
        public void Drop(Runtime player)
        {
            Find(player)?.Disconnect(DisconnectCause.DisconnectByServerLogic);
        }

        internal PhotonClient Find(Runtime r) => r != null && clients.TryGetValue(r, out PhotonClient c) ? c : null;
        internal PhotonClient ClientOf(Runtime r) => Find(r) ?? (clients[r] = new PhotonClient(this, r));
    }

    /// <summary>A player's Photon client: its connection, room, views by id, and the messages waiting for its next frame.</summary>
    internal class PhotonClient
    {
        readonly PhotonServer server;
        internal readonly Runtime runtime;
        internal readonly Player player = new Player();
        internal bool connected, connecting, offline;
        internal Room room;
        readonly Queue<(Room room, Action run)> inbox = new Queue<(Room, Action)>();
        readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();
        int lastSubId;
        bool loadingLevel, justLoaded;

        internal PhotonClient(PhotonServer server, Runtime runtime)
        {
            this.server = server;
            this.runtime = runtime;
            player.client = this;
            runtime.FrameStarted += () => { if (Live) Receive(); };
            runtime.FrameEnded += () => { if (Live) SendViews(); };
            runtime.SceneLoaded += scene => { if (Live) SceneViews(); };
        }

        bool Live => PhotonServer.Cloud == server;
        internal bool IsMasterClient => offline || room != null && room.players[0] == player;
        internal void Error(string text) => runtime.Log(text);

        // ---- messages ----

        /// <summary>Queued for the next frame start; a message from a room is dropped if the client has left that room.</summary>
        void Post(Room from, Action run) => inbox.Enqueue((from, run));

        IEnumerable<PhotonClient> Others => room == null ? Enumerable.Empty<PhotonClient>() : room.players.Where(p => p != player).Select(p => p.client);

        void Receive()
        {
            // PhotonNetwork.LoadLevel pauses the message queue until the new scene has started.
            if (loadingLevel) return;
            if (justLoaded) { justLoaded = false; return; }
            for (int n = inbox.Count; n > 0 && inbox.Count > 0 && !loadingLevel; n--)
            {
                var (from, run) = inbox.Dequeue();
                if (from == null || from == room) run();
            }
        }

        void Callback(string name, Action<MonoBehaviourPunCallbacks> call) => Post(null, () =>
        {
            foreach (MonoBehaviourPunCallbacks cb in runtime.Live().Where(g => g.activeInHierarchy)
                         .SelectMany(g => g.GetComponents<MonoBehaviourPunCallbacks>()).ToList())
                if (cb) Runtime.Guard(cb.GetType().Name + "." + name, () => call(cb));
        });

        internal void LoadLevel(string scene)
        {
            loadingLevel = true;
            runtime.RequestLoad(scene);
        }

        // ---- connection and rooms ----

        internal bool Connect()
        {
            if (connected || connecting) { Error("ConnectUsingSettings() failed: the client is not disconnected."); return false; }
            connecting = true;
            Post(null, () => { connecting = false; connected = true; });
            Callback("OnConnectedToMaster", cb => cb.OnConnectedToMaster());
            return true;
        }

        internal void Disconnect(DisconnectCause cause)
        {
            if (!connected && !connecting) return;
            if (room != null) Leave();
            connected = connecting = false;
            inbox.Clear();
            Callback("OnDisconnected", cb => cb.OnDisconnected(cause));
        }

        bool OnMaster(string call)
        {
            if (connected && room == null) return true;
            Error(call + " failed: the client is not on the master server.");
            return false;
        }

        internal bool JoinRandomRoom()
        {
            if (!OnMaster("JoinRandomRoom")) return false;
            Room found = server.rooms.FirstOrDefault(r => r.IsOpen && r.HasSeat);
            if (found != null) Join(found);
            else Callback("OnJoinRandomFailed", cb => cb.OnJoinRandomFailed(32760, "No match found"));
            return true;
        }

        internal bool CreateRoom(RoomOptions options)
        {
            if (!OnMaster("CreateRoom")) return false;
            var created = new Room(options?.MaxPlayers ?? 0);
            server.rooms.Add(created);
            // Creating a room calls only OnJoinedRoom here; PUN calls OnCreatedRoom before it.
            Join(created);
            return true;
        }

        void Join(Room r)
        {
            r.players.Add(player);
            player.ActorNumber = r.nextActor++;
            room = r;
            Callback("OnJoinedRoom", cb => cb.OnJoinedRoom());
        }

        internal bool LeaveRoom()
        {
            if (room == null) { Error("LeaveRoom failed: the client is not in a room."); return false; }
            Leave();
            // Leaving a room calls only OnConnectedToMaster here; PUN calls OnLeftRoom before it.
            Callback("OnConnectedToMaster", cb => cb.OnConnectedToMaster());
            return true;
        }

        void Leave()
        {
            room.players.Remove(player);
            if (room.players.Count == 0) server.rooms.Remove(room);
            room = null;
            player.ActorNumber = -1;
        }

        // ---- views ----

        internal PhotonView View(int id)
        {
            if (!views.TryGetValue(id, out PhotonView v)) return null;
            if (!v) views.Remove(id);
            return v ? v : null;
        }

        void Register(PhotonView v, int id, Player owner, bool scene)
        {
            v.ViewID = id;
            v.owner = owner;
            v.sceneView = scene;
            views[id] = v;
        }

        static IEnumerable<PhotonView> ViewsIn(GameObject go) => go.transform.Hierarchy().SelectMany(g => g.GetComponents<PhotonView>());

        /// <summary>Views that come with a scene get ids in creation order, the same on every client.</summary>
        void SceneViews()
        {
            foreach (int id in views.Keys.ToList()) View(id);
            int next = 0;
            foreach (GameObject go in runtime.Live().Where(g => !g.transform.root.gameObject.keepOnLoad).ToList())
                foreach (PhotonView v in go.GetComponents<PhotonView>())
                    if (v.ViewID == 0) Register(v, ++next, null, true);
            justLoaded = loadingLevel;
            loadingLevel = false;
        }

        int NewViewId()
        {
            for (int tries = 0; tries < 999; tries++)
            {
                lastSubId = lastSubId % 999 + 1;
                int id = player.ActorNumber * 1000 + lastSubId;
                if (View(id) == null) return id;
            }
            throw new InvalidOperationException("No free view id.");
        }

        internal GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation)
        {
            if (room == null && !offline) { Error("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room."); return null; }
            if (!PhotonNetwork.PrefabPool.ResourceCache.TryGetValue(prefabName, out GameObject prefab) || prefab == null)
            {
                Error("Failed to Instantiate prefab: " + prefabName + ". It is not registered.");
                return null;
            }
            GameObject go = UnityEngine.Object.Instantiate(prefab, position, rotation);
            int[] ids = ViewsIn(go).Select(v => { int id = NewViewId(); Register(v, id, player, false); return id; }).ToArray();
            Player owner = player;
            foreach (PhotonClient other in Others)
                other.Post(room, () => other.Copy(prefabName, position, rotation, ids, owner));
            return go;
        }

        void Copy(string prefabName, Vector3 position, Quaternion rotation, int[] ids, Player owner)
        {
            if (!PhotonNetwork.PrefabPool.ResourceCache.TryGetValue(prefabName, out GameObject prefab) || prefab == null) return;
            GameObject go = UnityEngine.Object.Instantiate(prefab, position, rotation);
            PhotonView[] copies = ViewsIn(go).ToArray();
            for (int i = 0; i < copies.Length && i < ids.Length; i++) Register(copies[i], ids[i], owner, false);
        }

        internal void Destroy(GameObject go)
        {
            PhotonView v = go.GetComponent<PhotonView>() ?? ViewsIn(go).FirstOrDefault();
            if (v == null || v.ViewID == 0 || room == null) { UnityEngine.Object.Destroy(go); return; }
            if (!v.IsMine) { Error("Failed to 'network-remove' GameObject. Client is neither owner nor MasterClient: " + go.name); return; }
            UnityEngine.Object.Destroy(go);
            int id = v.ViewID;
            foreach (PhotonClient other in Others)
                other.Post(room, () => { PhotonView copy = other.View(id); if (copy) UnityEngine.Object.Destroy(copy.gameObject); });
        }

        internal void Rpc(PhotonView v, string method, Player to, object[] args)
        {
            if (v.ViewID == 0 || room == null) { PhotonView.Execute(v, method, args); return; }
            if (to == null || to == player) PhotonView.Execute(v, method, args);
            int id = v.ViewID;
            foreach (PhotonClient other in Others)
                if (to == null || to == other.player)
                    other.Post(room, () => { PhotonView copy = other.View(id); if (copy) PhotonView.Execute(copy, method, (object[])args.Clone()); });
        }

        /// <summary>At the end of each frame the views this client owns write their streams for the others' copies.</summary>
        void SendViews()
        {
            // Views are written at the end of every frame here, while PUN serializes them only at
            // PhotonNetwork.SerializationRate, ten times a second by default.
            if (room == null || !Others.Any()) return;
            foreach (PhotonView v in views.Keys.ToList().Select(View).Where(v => v != null && v.gameObject.activeInHierarchy && v.IsMine))
            {
                IPunObservable[] observed = v.gameObject.GetComponents<IPunObservable>();
                if (observed.Length == 0) continue;
                var stream = new PhotonStream(true, new List<object>());
                var info = new PhotonMessageInfo();
                foreach (IPunObservable o in observed)
                    Runtime.Guard(o.GetType().Name + ".OnPhotonSerializeView", () => o.OnPhotonSerializeView(stream, info));
                object[] data = stream.data.ToArray();
                int id = v.ViewID;
                foreach (PhotonClient other in Others)
                    other.Post(room, () => other.ReadView(id, data));
            }
        }

        void ReadView(int id, object[] data)
        {
            PhotonView v = View(id);
            if (v == null) return;
            var stream = new PhotonStream(false, data.ToList());
            var info = new PhotonMessageInfo();
            foreach (IPunObservable o in v.gameObject.GetComponents<IPunObservable>())
                Runtime.Guard(o.GetType().Name + ".OnPhotonSerializeView", () => o.OnPhotonSerializeView(stream, info));
        }
    }
}
