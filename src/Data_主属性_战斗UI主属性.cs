/*
 * Holds battle UI state: the sun counter, the card slots and the current selection. At start it
 * creates the sun card slots, and each frame it shows the sun total in its text box.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using UnityEngine.SceneManagement;

public class Data_主属性_战斗UI主属性 : MonoBehaviour
{
    public int 阳光值;
    public int 阳光卡牌框最大卡槽=6;

    public bool 选卡阶段;

    public List<AudioClip> 种植音效 = new List<AudioClip>();
    public List<UI_卡牌放置> 阳光卡牌框组 = new List<UI_卡牌放置>();
    public List<UI_卡牌放置> 叶绿素卡牌框组 = new List<UI_卡牌放置>();

    public UI_卡牌放置 当前选择卡牌;
    public UI_地图格子 当前选择格子;

    public Text 阳光显示框;
    public GameObject 阳光卡牌框文件夹;
    public GameObject 阳光卡牌框;


    //生成
    private void Start()
    {
        if (阳光卡牌框文件夹)
        {
            for (int i = 0; i < 阳光卡牌框最大卡槽; i++)
            {
                // Creates 阳光卡牌框最大卡槽 slots, six by default, only when the folder is assigned.
                GameObject obj = Instantiate(阳光卡牌框, Vector2.zero, Quaternion.identity);
                obj.transform.SetParent(阳光卡牌框文件夹.transform);
                // Scale is reset after parenting, because parenting keeps the object's world
                // scale.
                obj.transform.localScale = new Vector2(1, 1);
                阳光卡牌框组.Add(obj.GetComponent<UI_卡牌放置>());
            }
        }
    }

    //显示
    private void Update()
    {
        显示状态();
    }
    void 显示状态()
    {
        if (阳光显示框)
        {
            阳光显示框.text = 阳光值.ToString();
        }
    }
}
