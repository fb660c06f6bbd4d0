/*
 * Ends the game in defeat when a side-2 zombie with health above its 生命值临界点 enters this trigger.
 * The speed drops to 0, the defeat sound plays and the hidden failure screen is shown.
 */
using UnityEngine;

public class UI_失败底线 : MonoBehaviour
{
    public AudioClip 失败音效;
    public GameObject 失败界面;

    void Start()
    {
        失败界面 = GameObject.FindGameObjectWithTag("失败界面");

        失败界面.SetActive(false);
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Data_主属性_单位 data = collision.GetComponent<Data_主属性_单位>();

        if (data && data.阵营 == 2 && data.植物类型 == "僵尸")
        {
            if (data.生命值 > data.生命值临界点)
            {
                Find.DT游戏主属性().GameSpeed = 0;

                AudioPlay.Play(失败音效);

                失败界面.SetActive(true);
            }
        }
    }
}
