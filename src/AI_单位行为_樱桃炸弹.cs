/*
 * Runs a one-shot explosive unit: it registers in 单位集1 and fades in the "redy" clip, and animation
 * frame events drive the rest. The REDY event switches to "death". The ATTACK event zeroes the
 * bomb's own health and plays a sound, and on the owning client it damages every unit in both unit
 * lists that passes 判断目标_爆炸. The DEATH event lets the owner remove the object over the network.
 * Each Update keeps the playing clip, its speed and its sorting order in step with Data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cherry bomb unit: plays "redy", then "death", and on the ATTACK frame event deals 攻击力 × 攻击力倍数 to
/// every qualifying unit in 单位集1 and 单位集2 near it.
/// </summary>
public class AI_单位行为_樱桃炸弹 : Photon.Pun.MonoBehaviourPun
{
    public Data_主属性_单位 Data;
    public float 攻击力 = 1000;
    public string 武器类型 = "灰烬";
    public string 伤害类型 = "爆炸";
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public string 播放动画;
    void Start()
    {
        var 全局 = Find.DT游戏主属性();
        // 序号 is the list position at registration and is added to the sorting order, so units
        // standing at the same spot draw in a stable order.
        Data.序号 = 全局.单位集1.Count;
        全局.单位集1.Add(gameObject);

        Data.Arm.AddDBEventListener("frameEvent", 自定义事件);
        Data.当前动画 = "redy";
    }
    void Update()
    {
        动画切换();
        动画速度();
        动画深度();
        临界点();
    }
    void 动画切换()
    {
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;
            var 随机数 = 0;
            switch (播放动画)
            {
                case "redy":
                    随机数 = 1;
                    break;
                case "death":
                    随机数 = 1;
                    break;
            }
            // Random.Range on ints excludes the maximum, so Range(0, 1) is always 0 and "redy"
            // plays the clip "redy0". A name not in the switch uses Range(0, 0), which also gives
            // 0.
            随机数 = Random.Range(0, 随机数);
            Data.Arm.animation.FadeIn(播放动画 + 随机数, -1f, -1, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
        }  
    }
    void 动画速度()
    {
        switch (播放动画)
        {
            case "redy":
                // A new random factor is drawn every frame. The speed also scales with 全局速度, 移动速度
                // and the global GameSpeed, so a GameSpeed of 0 freezes the clip.
                Data.Arm.animation.timeScale = Random.Range(0.9f, 1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "death":
                Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    void 动画深度()
    {
        if (Data.当前动画 == "death")
        {
            // Lower y draws in front, and x is truncated before the multiply. Example: y 1.3, x
            // 2.7 and 序号 3 give -65 + 10 + 3 = -52 normally, or 948 while dying, so the +1000
            // lifts the exploding bomb above nearby units.
            Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号 + 1000;
        }
        else
        {
            Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号;
        }
    }
    void 临界点()
    {
        if (Data.生命值 <= 0 && Data.当前动画 != "death")
        {
            // Clearing 播放动画 ensures 动画切换 sees a mismatch and fades the death clip in on the next
            // Update.
            播放动画 = "";
            Data.当前动画 = "death";
        }
    }
    void 自定义事件(string type, DragonBones.EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "ATTACK":
                // Zeroing its own health marks the bomb as spent; 临界点 only switches to "death" if
                // that clip is not already playing.
                Data.生命值 = 0;
                if (攻击音效.Count > 0)
                {
                    AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);
                }
                // Only the owning client applies damage; other copies of the bomb only play the
                // sound.
                if (photonView.IsMine)
                {
                    List<GameObject> 目标 = new List<GameObject>();
                    // Both lists: the networked units register in 单位集1, the others by side.
                    目标.AddRange(Find.DT游戏主属性().单位集1);
                    目标.AddRange(Find.DT游戏主属性().单位集2);
                    for (var 序号 = 0; 序号 < 目标.Count; 序号++)
                    {
                        // Destroyed objects can remain in the lists and compare as false in Unity,
                        // so they are skipped.
                        if (目标[序号])
                        {
                            var DT单位 = 目标[序号].GetComponent<Data_主属性_单位>();
                            if (判断目标_爆炸(DT单位))
                            {
                                Send传递参数.伤害响应(目标[序号], 攻击力 * Data.攻击力倍数, 武器类型, 伤害类型, true, gameObject);
                            }
                        }
                    }
                }
                break;
            case "REDY":
                Data.当前动画 = "death";
                break;
            case "DEATH":
                // Only the owner destroys the networked object, and the removal reaches the other
                // clients through Photon.
                if (photonView.IsMine)
                {
                    Photon.Pun.PhotonNetwork.Destroy(gameObject);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Accepts a unit only if it is alive, not 非实体, on a different 阵营 and of one of four collision
    /// types. It must also be inside a box of 7 + X体积 by 5 + Y体积 around the bomb. Example: X体积 1 at
    /// dx 7.5 passes because 7.5 &lt; 8, but at dx 8 it fails, since the bound is strict.
    /// </summary>
    bool 判断目标_爆炸(Data_主属性_单位 data)
    {
        bool result = true;
        if (result)
        {
            if (data.生命值 <= 0 || data.非实体 == true)
            {
                result = false;
            }
        }
        if (result)
        {
            if (data.阵营 == Data.阵营)
            {
                result = false;
            }
        }
        if (result)
        {
            if (data.碰撞类型 != "地面" && data.碰撞类型 != "浮空" && data.碰撞类型 != "低矮" && data.碰撞类型 != "伏地")
            {
                result = false;
            }
        }
        if (result)
        {
            if (Mathf.Abs(data.transform.position.x - transform.position.x) >= 7 + data.X体积)
            {
                result = false;
            }
        }
        if (result)
        {
            if (Mathf.Abs(data.transform.position.y - transform.position.y) >= 5 + data.Y体积)
            {
                result = false;
            }
        }
        return result;
    }
}
