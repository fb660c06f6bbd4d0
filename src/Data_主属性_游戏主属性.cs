/*
 * Shared game settings and registries. GameSpeed scales every timer, and 0 pauses them. Update
 * removes destroyed objects from both unit lists each frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data_主属性_游戏主属性 : MonoBehaviour
{
    public float GameSpeed=1;

    public float 搜索间隔=0.2f;
    public float 搜索间隔2 = 1f;
    public float 搜索数;
    public float 搜索数2;

    public float 过界上限 = 26;

    public List<GameObject>  单位集1 = new List<GameObject>();
    public List<GameObject>  单位集2 = new List<GameObject>();
    public List<GameObject> 地图格子集 = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < 单位集1.Count; i++)
        {
            if (!单位集1[i])
            {
                单位集1.Remove(单位集1[i]);
                // Stepping back one index keeps the entry that moved into this slot from being
                // skipped.
                i--;
            }
        }

        for (int i = 0; i < 单位集2.Count; i++)
        {
            if (!单位集2[i])
            {
                单位集2.Remove(单位集2[i]);
                i--;
            }
        }
    }
}
