/*
 * In the battle scene, copies the first two players' nicknames into two labels every frame and
 * handles the match-result RPC.
 */
using UnityEngine;
using Photon.Pun;
using UnityEngine.UI;
public class 联网管理_战斗 : MonoBehaviourPunCallbacks
{
    public Text 名字1;
    public Text 名字2;
    private void Start() {
    }
    private void Update() {
        if (PhotonNetwork.InRoom) {
            Photon.Realtime.Player[] players = PhotonNetwork.PlayerList;
            if (players.Length >= 2) {
                名字1.text = players[0].NickName;
                名字2.text = players[1].NickName;
            }
        }
    }
    /// <summary>
    /// Stores the result for the lobby's Start to read, then leaves the room and loads the lobby
    /// scene.
    /// </summary>
    [PunRPC]
    public void 胜利结算(int 胜利) {
        PlayerPrefs.SetInt("胜利", 胜利);
        PhotonNetwork.LeaveRoom(true);
        PhotonNetwork.LoadLevel("大厅");
    }
}
