using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using UnityEngine.SceneManagement;

public class UI_转换关卡场景 : MonoBehaviour
{
    public string 场景名;
    public GameObject 关卡波数单位;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }




    //事件
    public void 点击()
    {
        // The wave object is kept across the scene load so the level scene can read it after
        // loading.
        DontDestroyOnLoad(Instantiate(关卡波数单位));
        SceneManager.LoadScene(场景名);
    }
}
