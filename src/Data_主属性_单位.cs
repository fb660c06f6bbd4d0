/*
 * Holds a unit's shared state and applies it every frame. It rebuilds speed multipliers and tint
 * from the active statuses, ticks their timers, mirrors the unit by facing and fades the armature
 * tint. Damage and statuses arrive through SendMessage. Damage is split between armor and health
 * locally, then applied on all clients by RPC. Animation, facing, faction and health values stream
 * from the owner to the other clients.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Photon.Pun;

public class Data_主属性_单位 : MonoBehaviourPun, IPunObservable
{
    public float 全局速度 = 1;
    public float 移动速度 = 1;
    public float 攻击速度 = 1;
    /// <summary>
    /// A positive value faces right. A negative value mirrors the unit through its x scale.
    /// </summary>
    public float 方向 = 1;
    public float 尺寸 = 1;

    public int 体型 = 1;
    public int 阵营 = 1;

    public string 碰撞类型 = "地面";
    public string 生物类型 = "生物";
    public string 植物类型 = "植物";
    public string 种族 = "";
    public string 名称 = "";

    public float 攻击力倍数 = 1;
    public float 冷却倍数 = 1;

    public float 生命值上限;
    public float 生命值;
    public float 生命值临界点;
    public int 临界点;

    public string 防具;
    public float 防具生命值上限;
    public float 防具生命值;
    public int 防具临界点;

    public UnityArmatureComponent Arm;
    public string 当前动画;

    public int 序号;
    public int 阵营S;

    /// <summary>
    /// Vertical offset of the armature above the unit's transform.
    /// </summary>
    public float 高度;
    public float X体积;
    public float Y体积;

    public bool 障碍物;
    public bool 占格;
    public bool 容器植物;
    public bool 非实体;
    public bool 手持物品;

    /// <summary>
    /// Parallel to 状态时间 by index. A duration of -1 never counts down.
    /// </summary>
    public List<string> 状态 = new List<string>();
    public List<float> 状态时间 = new List<float>();
    /// <summary>
    /// Four tint slots, averaged into the display tint: slot 0 for the hurt flash, 1 for cold, 2
    /// for buffs and 3 for poison.
    /// </summary>
    public Color[] 颜色 = {Color.white, Color.white, Color.white, Color.white};
    public Color 当前颜色 = Color.white;

    public GameObject 目标;
    public bool 无法受到伤害;
    public bool 无法移动;
    public bool 无法攻击;
    public bool 无法冰冻;
    public bool 无法冻结;
    public bool 无法中毒;
    public bool 消除溅射;

    public List<AudioClip> 防具音效 = new List<AudioClip>();
    public List<AudioClip> 被攻击音效 = new List<AudioClip>();

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        状态切换();
        方向切换();
        颜色切换();
    }
    void 方向切换()
    {
        transform.localScale = new Vector3(方向 * 尺寸, 尺寸, 1);
        Arm.transform.position = new Vector2(transform.position.x, transform.position.y + 高度);
    }
    void 颜色切换()
    {
        // Averages the four slots. Example: only the hurt flash (5,5,5) with three whites gives
        // (2,2,2), brighter than normal. The current tint then closes 10% of the gap each frame.
        Color 正常 = Color.Lerp(Color.Lerp(颜色[0], 颜色[1], 0.5f), Color.Lerp(颜色[2], 颜色[3], 0.5f), 0.5f);
        当前颜色 = Color.Lerp(当前颜色, 正常, 0.1f);

        for (int i = 0; i < Arm.transform.childCount; i++)
        {
            Arm.transform.GetChild(i).GetComponent<MeshRenderer>().material.color = 当前颜色;
        }
    }
    void 状态切换()
    {
        // Speeds and tints are rebuilt from scratch each frame, so the effects of active statuses
        // multiply together. Example: 冰冻 with 旗帜僵尸加速 gives 0.5 × 1.5 = 0.75, and 冻结 makes it 0.
        全局速度 = 1;
        移动速度 = 1;
        攻击速度 = 1;
        颜色[0] = new Color(1, 1, 1);
        颜色[1] = new Color(1, 1, 1);
        颜色[2] = new Color(1, 1, 1);
        颜色[3] = new Color(1, 1, 1);

        if (状态.Count > 0)
        {
            for (int i = 0; i < 状态.Count; i++)
            {
                switch (状态[i])
                {
                    case "受伤":
                        颜色[0] = new Color(5, 5, 5);
                        break;
                    case "豌豆田":
                        颜色[2] = new Color(3, 1, 1);
                        攻击速度 *= 1.5f;
                        break;
                    case "大嘴花冷却":
                        颜色[2] = new Color(0, 0, 0);
                        break;
                    case "旗帜僵尸加速":
                        颜色[2] = new Color(5, 1, 1);
                        全局速度 *= 1.5f;
                        break;
                    case "愤怒肥料":
                        颜色[2] = new Color(20, 1, 1);
                        全局速度 *= 3;
                        break;
                    case "报纸僵尸":
                        if (生命值 > 0)
                        {
                            移动速度 *= 4;
                        }
                        break;
                    case "冰冻":
                        颜色[1] = new Color(1, 1, 15);
                        全局速度 *= 0.5f;
                        break;
                    case "冻结":
                        颜色[1] = new Color(1, 1, 30);
                        全局速度 *= 0f;
                        break;
                    case "毒西瓜":
                        颜色[3] = new Color(1, 10, 1);
                        // Drains 10 health per scaled second for as long as the status lasts.
                        生命值 -= 10 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
                        break;
                }

                if (状态时间[i] != -1)
                {
                    状态时间[i] -= Time.deltaTime * Find.DT游戏主属性().GameSpeed;
                    if (状态时间[i] <= 0)
                    {
                        状态.Remove(状态[i]);
                        状态时间.Remove(状态时间[i]);
                        // The next status has moved into this index.
                        i--;
                    }
                }
            }
        }
    }
    


    void 伤害响应(object[] obj)
    {
        // The indices follow the order packed by Send传递参数.伤害响应.
        GameObject 伤害来源 = (GameObject)obj[4];
        float 伤害值 = (float)obj[0];
        string 武器类型 = (string)obj[1];
        string 伤害类型 = (string)obj[2];
        bool 防具穿透 = (bool)obj[3];

        float 防具伤害值 = 0;
        // Armor absorbs damage first unless armor-piercing. Example: armor 15 and damage 20 give
        // 15 armor damage and 5 health damage. Armor 30 takes all 20.
        if (!防具穿透)
        {
            if (防具生命值 > 0)
            {
                if (防具生命值 > 伤害值)
                {
                    防具伤害值 = 伤害值;
                    伤害值 = 0;
                }
                else
                {
                    防具伤害值 = 防具生命值;
                    伤害值 -= 防具生命值;
                }

                if (伤害类型 == "物理" && 防具音效.Count > 0)
                {
                    AudioPlay.Play(防具音效[UnityEngine.Random.Range(0, 防具音效.Count)]);
                }
            }
            else
            {
                if (伤害类型 == "物理" && 被攻击音效.Count>0)
                {
                    AudioPlay.Play(被攻击音效[UnityEngine.Random.Range(0, 被攻击音效.Count)]);
                }
            }
        }

        // The split is computed once on the caller's client. The resulting amounts are then
        // applied on every client, and the hit sounds play only locally.
        photonView.RPC("伤害响应S", RpcTarget.All, 伤害值, 防具伤害值);
    }
    [PunRPC]
    void 伤害响应S(float 伤害值, float 防具伤害)
    {
        // The 0.2 second hurt status produces the white flash through tint slot 0.
        Send传递参数.状态附加响应(gameObject, "受伤", 0.2f);
        生命值 -= 伤害值;
        防具生命值 -= 防具伤害;
    }

    
    /// <summary>
    /// A repeated status keeps a single entry, and its timer only ever grows to the longer of the
    /// two durations.
    /// </summary>
    void 状态响应(object[] obj)
    {
        string 状态类型 = (string)obj[0];
        float 持续时间 = (float)obj[1];

        bool 已存在 = false;
        for (int i = 0; i < 状态.Count; i++)
        {
            if (状态[i] == 状态类型)
            {
                if (状态时间[i] < 持续时间)
                {
                    状态时间[i] = 持续时间;
                }
                已存在 = true;
            }
        }

        if (!已存在)
        {
            状态.Add(状态类型);
            状态时间.Add(持续时间);
        }
    }





    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // The read order must match the write order exactly, seven values in the same sequence.
        if (stream.IsWriting)
        {
            stream.SendNext(当前动画);
            stream.SendNext(方向);
            stream.SendNext(阵营);
            stream.SendNext(生命值);
            stream.SendNext(生命值上限);
            stream.SendNext(防具生命值);
            stream.SendNext(防具生命值上限);
        }
        else
        {
            当前动画 = (string)stream.ReceiveNext();
            方向 = (float)stream.ReceiveNext();
            阵营 = (int)stream.ReceiveNext();
            生命值 = (float)stream.ReceiveNext();
            生命值上限 = (float)stream.ReceiveNext();
            防具生命值 = (float)stream.ReceiveNext();
            防具生命值上限 = (float)stream.ReceiveNext();
        }
    }


}
