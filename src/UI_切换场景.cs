using UnityEngine;
using UnityEngine.SceneManagement;
using Photon.Pun;

public class UI_切换场景 : MonoBehaviour
{
    public string 场景名;

    void Start()
    {
        
    }

    void Update()
    {

    }


    /// <summary>
    /// Destroys the tagged wave controller and, if the client is in a Photon room, disconnects, which
    /// leaves the room, before loading the scene, so neither carries over into the new scene; the
    /// lobby then connects afresh.
    /// </summary>
    public void 点击()
    {
        GameObject 关卡波数控制器 = GameObject.FindGameObjectWithTag("关卡波数控制器");

        if (关卡波数控制器)
        {
            Destroy(关卡波数控制器);
        }

        if (PhotonNetwork.InRoom)
        {
            PhotonNetwork.Disconnect();
        }

        SceneManager.LoadScene(场景名);
    }
}
