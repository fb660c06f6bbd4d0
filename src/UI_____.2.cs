using UnityEngine;
using UnityEngine.SceneManagement;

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
    /// Destroys the tagged wave controller before loading the scene, so it does not carry over into
    /// the new scene.
    /// </summary>
    public void 点击()
    {
        GameObject 关卡波数控制器 = GameObject.FindGameObjectWithTag("关卡波数控制器");

        if (关卡波数控制器)
        {
            Destroy(关卡波数控制器);
        }

        SceneManager.LoadScene(场景名);
    }
}
