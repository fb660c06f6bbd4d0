/*
 * Joins a shared online room from a connect button. If already connected, it joins a random room
 * at once; otherwise it turns off offline mode and connects, and OnConnectedToMaster then hides
 * the button and joins. A failed random join creates a room for up to 20 players, and joining
 * shows 阳光卡牌框.
 */
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
using Photon.Realtime;
public class 进入联机 : MonoBehaviourPunCallbacks
{
    public GameObject 连接按钮;
    public GameObject 阳光卡牌框;
    public GameObject a;
    private void Start() {
        
    }
    private void Update() {
        
    }
    public void 开始连接() {
        // The object in a is destroyed before any connection attempt, even if connecting later
        // fails.
        Destroy(a);
        if (PhotonNetwork.IsConnected)
        {
            PhotonNetwork.JoinRandomRoom();
        }
        else
        {
            PhotonNetwork.OfflineMode = false;
            PhotonNetwork.ConnectUsingSettings();
        }
    }
    public override void OnJoinRandomFailed(short returnCode, string message) {
        Debug.Log("PUN");
        Debug.Log("加入房间失败");
        Debug.Log("建立新房间");
        PhotonNetwork.CreateRoom(null, new RoomOptions() { MaxPlayers = 20 });  //按给出的规则createroom
    }
    public override void OnJoinedRoom() {
        Debug.Log("PUN");
        Debug.Log("加入房间成功");
        阳光卡牌框.SetActive(true);
    }
    public override void OnConnectedToMaster() {
        Debug.Log("PUN");
        Debug.Log("连接成功!");
        连接按钮.SetActive(false);
        if (PhotonNetwork.IsConnected) {
            PhotonNetwork.JoinRandomRoom();
        }

    }
    public override void OnDisconnected(DisconnectCause cause)
    {
        Debug.LogWarningFormat("PUN");
        Debug.Log("连接断开");
                
    }
}
