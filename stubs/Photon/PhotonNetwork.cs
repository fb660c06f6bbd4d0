// Stand-in for Photon (PUN): PhotonNetwork, the static face of the current player's client, its server
// settings and the prefab registry that PhotonNetwork.Instantiate makes its objects from.
using System.Collections.Generic;
using System.Linq;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    public class ServerSettings { public AppSettings AppSettings = new AppSettings(); }

    /// <summary>Prefabs by name, as Unity's Resources folder holds them; the example fills it.</summary>
    public class DefaultPool { public readonly Dictionary<string, GameObject> ResourceCache = new Dictionary<string, GameObject>(); }

    public static class PhotonNetwork
    {
        public static ServerSettings PhotonServerSettings { get; } = new ServerSettings();
        public static DefaultPool PrefabPool { get; } = new DefaultPool();

        static PhotonClient Client => PhotonServer.Cloud.ClientOf(Runtime.Current);

        public static bool IsConnected => Client.connected;
        public static bool InRoom => Client.room != null;
        public static bool IsMasterClient => Client.IsMasterClient;
        public static bool OfflineMode { get => Client.offline; set => Client.offline = value; }
        public static string NickName { get => Client.player.NickName; set => Client.player.NickName = value; }
        public static Room CurrentRoom => Client.room;
        public static Player[] PlayerList => Client.room?.players.ToArray() ?? new Player[0];

        public static bool ConnectUsingSettings() => Client.Connect();
        public static bool JoinRandomRoom() => Client.JoinRandomRoom();
        public static bool CreateRoom(string roomName, RoomOptions roomOptions = null) => Client.CreateRoom(roomOptions);
        public static bool LeaveRoom(bool becomeInactive = true) => Client.LeaveRoom();
        public static void Disconnect() => Client.Disconnect(DisconnectCause.DisconnectByClientLogic);
        /// <summary>Loads the scene on this client; incoming messages wait until the new scene has started.</summary>
        public static void LoadLevel(string levelName) => Client.LoadLevel(levelName);

        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation) => Client.Instantiate(prefabName, position, rotation);
        public static void Destroy(GameObject targetGo)
        {
            if (targetGo) Client.Destroy(targetGo);
        }
    }
}
