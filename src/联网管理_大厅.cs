/*
 * Runs two-player lobby matchmaking: it connects with the project's Photon settings, restores the
 * saved name, and shows the last match result stored under the PlayerPrefs key "胜利". The start
 * button's label doubles as its state, switching between joining a random room and leaving one; a
 * failed random join creates a fresh two-slot room. Once the room holds two players, Update loads
 * the battle scene once and closes the room.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;
public class 联网管理_大厅 : MonoBehaviourPunCallbacks
{
    public string 版本号;
    public Text 版本信息;
    public Text 信息板;
    public Button 开始按钮;
    public InputField 名字输入;
    public Text 名字;
    public bool 进入房间 = false;
    // Start is called before the first frame update
    void Start() {
        名字输入.text = PlayerPrefs.GetString("玩家名字", "");
        if (!PhotonNetwork.IsConnected) {
            PhotonNetwork.ConnectUsingSettings();
            信息板.text = "正在连接服务器";
        }
        版本信息.text = "版本" + PhotonNetwork.PhotonServerSettings.AppSettings.AppVersion + System.Environment.NewLine + "作者：示例作者";
        // A value of 1 or 2 is written by 胜利结算 before returning here; 0 or a missing key leaves
        // the message unchanged, and OnConnectedToMaster later resets it to 0 so the result shows
        // only once.
        if (PlayerPrefs.GetInt("胜利") == 1) {
            信息板.text = "你胜利了";
        }
        if (PlayerPrefs.GetInt("胜利") == 2) {
            信息板.text = "你失败了";
        }
    }
    void Update() {
        if (PhotonNetwork.IsConnected && PhotonNetwork.InRoom && PhotonNetwork.CurrentRoom.PlayerCount >= 2 && !进入房间) {
            进入房间 = true;
            PhotonNetwork.LoadLevel("战斗房间");
            // Closing the room stops further random joins from landing in a match already
            // underway; the 进入房间 flag keeps this from repeating every frame.
            PhotonNetwork.CurrentRoom.IsOpen = false;
        }
    }
    public void 开始匹配() {
        if (名字.text == "") {
                PhotonNetwork.NickName = "无名氏";
        }
        else {
            PhotonNetwork.NickName = 名字.text;
        }
        // Saves the raw text, so an empty name is stored empty while the nickname falls back to
        // the default.
        PlayerPrefs.SetString("玩家名字", 名字.text);
        if (开始按钮.transform.GetChild(0).GetComponent<Text>().text == "开 始 匹 配") { 
                PhotonNetwork.JoinRandomRoom();
        }
        else {
                PhotonNetwork.LeaveRoom(true);
                开始按钮.transform.GetChild(0).GetComponent<Text>().text = "开 始 匹 配";
        }
    }
    public override void OnConnectedToMaster() {
        开始按钮.interactable = true;
        if (PlayerPrefs.GetInt("胜利", 0) == 0) {
            信息板.text = "已成功连接服务器";
        }
        else {
            PlayerPrefs.SetInt("胜利", 0);
        }
    }
    public override void OnDisconnected(DisconnectCause cause) {
        信息板.text = "断开连接...服务器可能已满...";
        开始按钮.transform.GetChild(0).GetComponent<Text>().text = "开 始 匹 配";
        PhotonNetwork.ConnectUsingSettings();
    }
    public override void OnJoinRandomFailed(short returnCode, string message) {
        PhotonNetwork.CreateRoom(null, new RoomOptions() { MaxPlayers = 2 });
    }
    public override void OnJoinedRoom() {
        信息板.text = "匹配中...";
        开始按钮.transform.GetChild(0).GetComponent<Text>().text = "断 开 连 接";
    }
}
