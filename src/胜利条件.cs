/*
 * Ends the match when a unit crosses this trigger: a locally owned unit with 植物类型 "僵尸" and 生命值
 * above 生命值临界点 makes its owner send the 胜利结算 RPC through the PhotonView on the object tagged
 * "UI屏幕画布".
 */
using Photon.Pun;
using UnityEngine;

public class 胜利条件 : MonoBehaviourPunCallbacks
{
    private void Start() {
        
    }
    private void Update() {
       
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.GetComponent<Data_主属性_单位>() && collision.GetComponent<Data_主属性_单位>().植物类型 == "僵尸" && collision.GetComponent<Data_主属性_单位>().生命值 > collision.GetComponent<Data_主属性_单位>().生命值临界点 && collision.gameObject.GetPhotonView().IsMine) {
            Photon.Realtime.Player[] players = PhotonNetwork.PlayerList;
            for (int i = 0; i < players.Length; i++) {
                if (players[i] != collision.gameObject.GetPhotonView().Owner) {
                    // Every other player receives 2 and the unit's owner receives 1; because of
                    // the IsMine check, only the owner's client sends these.
                    GameObject.FindGameObjectWithTag("UI屏幕画布").GetPhotonView().RPC("胜利结算", players[i], (2));
                }
            }
            for (int i = 0; i < players.Length; i++) {
                if (players[i] == collision.gameObject.GetPhotonView().Owner) {
                    GameObject.FindGameObjectWithTag("UI屏幕画布").GetPhotonView().RPC("胜利结算", players[i], (1));
                }
            }
        }
    }
}
