/*
 * Moves a sun pickup. While uncollected, it spins and arcs down to a floor height. Once picked, it
 * glides toward the sun counter on screen and is destroyed near it. Picking it up credits its
 * value right away.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_阳光 : MonoBehaviour
{
    public bool 拾取;
    public bool 被掠夺;
    public float X速度;
    public float Y速度;
    public float X速度衰减;
    public float Y速度衰减;
    public float Y底线;
    public int 阳光值 = 25;
    public List<AudioClip> 拾取音效 = new List<AudioClip>();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        移动();
    }
    void 移动()
    {
        // Spins at 80 degrees per scaled second in every state.
        transform.Rotate(new Vector3(0, 0, 1) * 80 * Time.deltaTime * Find.DT游戏主属性().GameSpeed);

        if (拾取)
        {
            if (Find.DT战斗UI主属性().阳光显示框)
            {
                // Each frame the sun closes 8% of the distance to the counter's world position.
                transform.position = Vector2.Lerp(transform.position, Camera.main.ScreenToWorldPoint(Find.DT战斗UI主属性().阳光显示框.transform.position), 0.08f);
            }
            if (Vector2.Distance(transform.position, Camera.main.ScreenToWorldPoint(Find.DT战斗UI主属性().阳光显示框.transform.position)) < 1f)
            {
                Destroy(gameObject);
            }
        }
        else if (!被掠夺)
        {
            if (transform.position.y > Y底线)
            {
                transform.Translate(new Vector2(X速度, Y速度) * Time.deltaTime * Find.DT游戏主属性().GameSpeed, Space.World);
                if (X速度衰减 > 0)
                {
                    if (X速度 > 0)
                    {
                        X速度 -= X速度衰减 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
                    }
                    if (X速度 < 0)
                    {
                        X速度 += X速度衰减 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
                    }
                    // Snaps the speed to zero once one more decay step would overshoot, so the
                    // drift never flips direction.
                    if (Mathf.Abs(X速度) <= X速度衰减 * Time.deltaTime * Find.DT游戏主属性().GameSpeed)
                    {
                        X速度 = 0;
                    }
                }
                if (Y速度衰减 > 0)
                {
                    Y速度 -= Y速度衰减 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
                }
            }
            // Clamps the sun to the floor, so it stays there once it has fallen.
            if (transform.position.y < Y底线)
            {
                transform.position = new Vector2(transform.position.x, Y底线);
            }
        }
    }




    //事件
    public void 拾取阳光()
    {
        // The 拾取 flag prevents crediting the same sun twice.
        if (!拾取)
        {
            if (拾取音效.Count > 0)
            {
                AudioPlay.Play(拾取音效[Random.Range(0, 拾取音效.Count)]);
            }

            if (Find.DT战斗UI主属性().阳光显示框)
            {
                拾取 = true;
                Find.DT战斗UI主属性().阳光值 += 阳光值;
            }
            else
            {
                // With no counter display, the sun is removed over the network instead of flying
                // to it.
                Photon.Pun.PhotonNetwork.Destroy(gameObject);
            }
        }
    }
}
